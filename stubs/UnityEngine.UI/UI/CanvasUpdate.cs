// Stand-in for Unity UI (UnityEngine.UI): the stages of a canvas rebuild.
namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
        Prelayout,
        Layout,
        PostLayout,
        PreRender,
        LatePreRender,
        MaxUpdateValue
    }
}

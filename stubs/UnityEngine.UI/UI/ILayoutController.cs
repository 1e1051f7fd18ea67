// Stand-in for Unity UI (UnityEngine.UI): a component that drives the layout of rect transforms.
namespace UnityEngine.UI
{
    public interface ILayoutController
    {
        void SetLayoutHorizontal();

        void SetLayoutVertical();
    }
}

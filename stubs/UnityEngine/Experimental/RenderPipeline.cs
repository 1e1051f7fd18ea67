// Stand-in for the Unity engine (UnityEngine.Experimental.Rendering): the render pipeline interface; plain.
namespace UnityEngine.Experimental.Rendering
{
    public interface IRenderPipeline
    {
        bool disposed { get; }
    }
}

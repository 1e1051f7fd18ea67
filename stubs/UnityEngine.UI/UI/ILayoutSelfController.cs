// Stand-in for Unity UI (UnityEngine.UI): a layout controller that drives its own rect transform.
namespace UnityEngine.UI
{
    public interface ILayoutSelfController : ILayoutController
    {
    }
}

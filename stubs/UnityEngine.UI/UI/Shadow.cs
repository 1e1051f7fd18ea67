// Stand-in for Unity UI (UnityEngine.UI): a drop-shadow mesh effect; nothing is drawn.
namespace UnityEngine.UI
{
    public class Shadow : BaseMeshEffect
    {
        public override void ModifyMesh(VertexHelper vh)
        {
        }
    }
}

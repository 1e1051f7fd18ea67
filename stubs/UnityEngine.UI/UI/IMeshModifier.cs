// Stand-in for Unity UI (UnityEngine.UI): a component that changes the mesh of a graphic.
namespace UnityEngine.UI
{
    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }
}

// Stand-in for Unity UI (UnityEngine.UI): the base of mesh effects; no mesh is built, so it is never called.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}

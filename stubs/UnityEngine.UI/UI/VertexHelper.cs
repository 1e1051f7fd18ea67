// Stand-in for Unity UI (UnityEngine.UI): the vertices of a UI mesh being built.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing can add vertices here, so the helper stays empty, unlike Unity's.
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount
        {
            get { return vertices.Count; }
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            stream.AddRange(vertices);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i)
        {
            vertex = vertices[i];
        }

        public void SetUIVertex(UIVertex vertex, int i)
        {
            vertices[i] = vertex;
        }
    }
}

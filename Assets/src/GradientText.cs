/*
 * Recolors the graphic's mesh with a vertical gradient: it finds the lowest and highest vertex y,
 * then blends each vertex from bottomColor to topColor by its relative height.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/GradientText")]
public class GradientText : BaseMeshEffect 
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper helper) {
        if (!IsActive() || helper.currentVertCount == 0) return;

        var vertices = new System.Collections.Generic.List<UIVertex>();
        helper.GetUIVertexStream(vertices);

        float bottomY = vertices[0].position.y;
        float topY = vertices[0].position.y;

        for (int i = 1; i < vertices.Count; ++i) {
            float y = vertices[i].position.y;
            if (y > topY) {
                topY = y;
            } else if (y < bottomY) {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        var vertex = new UIVertex();
        for (int i = 0; i < helper.currentVertCount; ++i) {
            helper.PopulateUIVertex(ref vertex, i);
            // A vertex at bottomY gets t = 0 and pure bottomColor; with y spanning 0 to 40, a
            // vertex at y = 10 is a quarter of the way to topColor.
            vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
            helper.SetUIVertex(vertex, i);
        }
    }
}

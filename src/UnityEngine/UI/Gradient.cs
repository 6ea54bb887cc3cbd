/*
 * UI mesh effect that tints a graphic from bottom to top. Each vertex colour is multiplied by a
 * blend running from bottomColor at the lowest vertex to topColor at the highest, weighted by the
 * vertex's height within that span.
 */
namespace UnityEngine.UI
{
    using System.Collections.Generic;

    [AddComponentMenu("UI/Effects/Gradient")]
    public class Gradient : BaseMeshEffect
    {
        [SerializeField]
        private Color topColor = Color.white;
        [SerializeField]
        private Color bottomColor = Color.black;

        public override void ModifyMesh(VertexHelper vertexHelper)
        {
            if (!base.IsActive())
            {
                return;
            }
            List<UIVertex> vertexList = new List<UIVertex>();
            // The stream lists every triangle's three vertices separately, so after Clear it is
            // written back as a triangle stream.
            vertexHelper.GetUIVertexStream(vertexList);
            this.ModifyVertices(vertexList);
            vertexHelper.Clear();
            vertexHelper.AddUIVertexTriangleStream(vertexList);
        }

        public void ModifyVertices(List<UIVertex> vertexList)
        {
            if (!base.IsActive() || vertexList.Count == 0)
            {
                return;
            }
            int count = vertexList.Count;
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;
            // The first vertex seeds both limits, so a single else-if comparison per vertex is
            // enough.
            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                }
                else if (y < bottomY)
                {
                    bottomY = y;
                }
            }
            float uiElementHeight = topY - bottomY;
            for (int i = 0; i < count; i++)
            {
                UIVertex vertex = vertexList[i];
                // With bottomY 0 and topY 100, a vertex at y 25 gets the colour 25% of the way
                // from bottomColor to topColor, multiplied into its own colour.
                vertex.color = vertex.color * Color.Lerp(this.bottomColor, this.topColor, (vertex.position.y - bottomY) / uiElementHeight);
                vertexList[i] = vertex;
            }
        }
    }
}

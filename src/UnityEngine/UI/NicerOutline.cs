/*
 * UI mesh effect that draws eight copies of a graphic in the effect colour, offset by
 * effectDistance toward the four diagonals, left, right, up and down. ModifyMesh expands the mesh
 * into a triangle stream. ModifyVertices then chains ApplyShadow calls, each turning the latest
 * block into a shadow and appending fresh copies of the originals. The property setters mark the
 * graphic for a vertex rebuild.
 */
namespace UnityEngine.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [AddComponentMenu("UI/Effects/Nicer Outline")]
    public class NicerOutline : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        /// <summary>
        /// Turns verts[start..end) into shifted shadow vertices in place and appends an unshifted
        /// copy of each. The originals therefore always come last and are drawn over the shadows.
        /// </summary>
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            // Reserving double the count up front avoids repeated growth while items are appended.
            int capacity = verts.Count * 2;
            if (verts.Capacity < capacity)
            {
                verts.Capacity = capacity;
            }
            for (int i = start; i < end; i++)
            {
                UIVertex item = verts[i];
                verts.Add(item);
                Vector3 position = item.position;
                position.x += x;
                position.y += y;
                item.position = position;
                Color32 shadowColor = color;
                if (this.m_UseGraphicAlpha)
                {
                    // Scales the shadow alpha by the source vertex alpha, read before verts[i] is
                    // overwritten; 128 over a vertex alpha of 128 gives 128*128/255 = 64.
                    shadowColor.a = (byte) ((shadowColor.a * verts[i].color.a) / 0xff);
                }
                item.color = shadowColor;
                verts[i] = item;
            }
        }

        public override void ModifyMesh(VertexHelper vertexHelper)
        {
            if (!base.IsActive())
            {
                return;
            }
            List<UIVertex> vertexList = new List<UIVertex>();
            vertexHelper.GetUIVertexStream(vertexList);
            this.ModifyVertices(vertexList);
            vertexHelper.Clear();
            vertexHelper.AddUIVertexTriangleStream(vertexList);
        }

        public void ModifyVertices(List<UIVertex> verts)
        {
            if (!base.IsActive())
            {
                return;
            }
            Text text = base.GetComponent<Text>();
            float bestFitScale = 1f;
            if ((text != null) && text.resizeTextForBestFit)
            {
                // With fontSizeUsedForBestFit 20 and resizeTextMaxSize 41, the scale is 20/40 =
                // 0.5, so distance (1, -1) becomes (0.5, -0.5).
                bestFitScale = (float) text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }
            float x = this.effectDistance.x * bestFitScale;
            float y = this.effectDistance.y * bestFitScale;
            int start = 0;
            int end = verts.Count;
            // Starting from N vertices, each call shades the last N and appends N originals. After
            // eight calls the list holds 9N: eight shadow blocks, then the originals.
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, y);
            // end was captured before the call, so start now points at the copies just appended.
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, -y);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, y);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, -y);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, x, 0f);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, -x, 0f);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, y);
            start = end;
            end = verts.Count;
            this.ApplyShadow(verts, this.effectColor, start, verts.Count, 0f, -y);
        }

        public Color effectColor
        {
            get
            {
                return this.m_EffectColor;
            }
            set
            {
                this.m_EffectColor = value;
                if (base.graphic != null)
                {
                    base.graphic.SetVerticesDirty();
                }
            }
        }

        public Vector2 effectDistance
        {
            get
            {
                return this.m_EffectDistance;
            }
            set
            {
                // Each axis is clamped to -600..600.
                if (value.x > 600f)
                {
                    value.x = 600f;
                }
                if (value.x < -600f)
                {
                    value.x = -600f;
                }
                if (value.y > 600f)
                {
                    value.y = 600f;
                }
                if (value.y < -600f)
                {
                    value.y = -600f;
                }
                // Only a real change marks the vertices dirty, so reassigning the same value
                // causes no rebuild.
                if (this.m_EffectDistance != value)
                {
                    this.m_EffectDistance = value;
                    if (base.graphic != null)
                    {
                        base.graphic.SetVerticesDirty();
                    }
                }
            }
        }

        public bool useGraphicAlpha
        {
            get
            {
                return this.m_UseGraphicAlpha;
            }
            set
            {
                this.m_UseGraphicAlpha = value;
                if (base.graphic != null)
                {
                    base.graphic.SetVerticesDirty();
                }
            }
        }
    }
}

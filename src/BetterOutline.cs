using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Outline made of eight shadow copies around the text: four diagonal and four axis-aligned.
/// </summary>
[AddComponentMenu("UI/ToJ Effects/Better Outline", 0)]
[RequireComponent(typeof(Text))]
public class BetterOutline : Shadow
{
    protected BetterOutline()
    { }

    /// <summary>
    /// A method which can be overridden to receive modify the vertex attributes for the Graphic.
    /// </summary>
    /// <param name="vh">The VertexHelper interface used to communicate vertex data.</param>
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        // ApplyShadowZeroAlloc shifts the vertices in place and appends an unshifted copy. So the
        // originals move to the end, and start/end always pick the newest copy.
        int neededCapacity = verts.Count;

        int start = 0;
        int end = 0;

        // Diagonal components
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x != 0 && y != 0)
                {
                    start = end;
                    end = verts.Count;
                    // 0.707 scales diagonals to the axis length. Example: distance (2,2) gives
                    // (±1.414, ±1.414), a length of 2.
                    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, x * effectDistance.x * 0.707f, y * effectDistance.y * 0.707f);
                }
            }
        }

        // Horizontal and vertical components
        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0f);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0f);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0f, -effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0f, effectDistance.y);

        // After eight passes the count is 9×N. Example: 60 text vertices give 540, and the first
        // 480 are shadows. Only those get uv1 zeroed.
        if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
        {// If a fancy shader is being used

            for (int i = 0; i < verts.Count - neededCapacity; i++)
            { //loops number of times vertex has been altered	
                UIVertex shadow_vertex = verts[i];
                shadow_vertex.uv1 = new Vector2(0, 0); //set uv1 to 0
                verts[i] = shadow_vertex; //save vertex data back to verts[i]
            }
        }
        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}

/*
 * Draws a blurred drop shadow under UI Text by stamping nine translucent copies of the glyph
 * vertices before the text: one at the shadow offset and eight around it at blurSpread steps. Both
 * property setters mark the vertices dirty so ModifyMesh runs again with the new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

[RequireComponent(typeof(Text))]
[AddComponentMenu("UI/ToJ Effects/Soft Shadow", 3)]
public class SoftShadow : Shadow
{
    [SerializeField]
    private float m_BlurSpread = 1f;

    protected SoftShadow()
    { }

    public float blurSpread
    {
        get
        { return m_BlurSpread; }

        set
        {
            m_BlurSpread = value;
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    [SerializeField]
    private bool m_OnlyInitialCharactersDropShadow = true;

    public bool onlyInitialCharactersDropShadow
    {
        get
        { return m_OnlyInitialCharactersDropShadow; }

        set
        {
            m_OnlyInitialCharactersDropShadow = value;
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive ())
			return;

		var verts = new List<UIVertex> ();
		vh.GetUIVertexStream (verts);

        
        int neededCapacity = verts.Count;
		Text tex = GetComponent<Text> ();
        List<UIVertex> shadowVertices = new List<UIVertex>();
        if (onlyInitialCharactersDropShadow)
        {
            // Takes the last six vertices per visible character, which is the copy drawn on top
            // after earlier mesh effects, so only the text itself casts the shadow.
            shadowVertices = verts.GetRange(neededCapacity - tex.cachedTextGenerator.characterCountVisible * 6, tex.cachedTextGenerator.characterCountVisible * 6);
        }
        else
                shadowVertices = verts;
            Color _shadowColor = effectColor;
        // Each copy gets a quarter of the effect alpha, so overlapping copies darken the middle
        // while the edges fade.
        _shadowColor.a /= 4;

        int start;
        // Each ApplyShadowZeroAlloc call turns its range into shadow and appends an unchanged
        // copy, and each loop pass shifts the copy the previous pass appended. N vertices grow to
        // 10N, and the first 9N are shadows.
        int end = shadowVertices.Count;
        ApplyShadowZeroAlloc(shadowVertices, _shadowColor, 0, shadowVertices.Count, effectDistance.x, effectDistance.y);
        for (int x = -1; x <= 1; x++) 
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x != 0 || y != 0)
                {
                    start = end;
                    end = shadowVertices.Count;
                    ApplyShadowZeroAlloc(shadowVertices, _shadowColor, start, shadowVertices.Count, effectDistance.x + x * blurSpread, effectDistance.y + y * blurSpread);
                }
            }
        }

        if (onlyInitialCharactersDropShadow)
        {
            // Drops the untouched copy of the selected vertices and appends the full original
            // stream, so the shadows sit beneath everything, outlines included.
            shadowVertices.RemoveRange(shadowVertices.Count - tex.cachedTextGenerator.characterCountVisible * 6, tex.cachedTextGenerator.characterCountVisible * 6);
            shadowVertices.AddRange(verts);
        }

        if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
        {// If a fancy shader is being used
            // Count minus neededCapacity equals the shadow count in both modes. For example, 2
            // characters after an 8-copy outline give 108 vertices, then 108 shadows plus 108
            // originals, and 216 minus 108 covers exactly the shadows.
            for (int i = 0; i < shadowVertices.Count - neededCapacity; i++)
            { //loops number of times vertex has been altered	
                UIVertex shadow_vertex = shadowVertices[i];
                shadow_vertex.uv1 = new Vector2(0, 0); //set uv1 to 0
                shadowVertices[i] = shadow_vertex; //save vertex data back to verts[i]
            }
        }
        
		vh.Clear ();
		vh.AddUIVertexTriangleStream (shadowVertices);
    }
}

// Stand-in for Unity's UI (UnityEngine.UI.BaseMeshEffect, Shadow): components that change the
// mesh of the Graphic on the same object when it is rebuilt.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour
	{
		Graphic m_Graphic;

		/// <summary>The Graphic on the same object.</summary>
		protected Graphic graphic
		{
			get
			{
				if (m_Graphic == null)
					m_Graphic = GetComponent<Graphic>();
				return m_Graphic;
			}
		}

		public abstract void ModifyMesh(VertexHelper vh);

		protected virtual void OnEnable()
		{
			if (graphic != null)
				graphic.SetVerticesDirty();
		}

		protected virtual void OnDisable()
		{
			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);

		protected Shadow()
		{ }

		public Color effectColor
		{
			get { return m_EffectColor; }
			set
			{
				m_EffectColor = value;
				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}

		public Vector2 effectDistance
		{
			get { return m_EffectDistance; }
			set
			{
				m_EffectDistance = value;
				if (graphic != null)
					graphic.SetVerticesDirty();
			}
		}

		/// <summary>
		/// For each vertex in [start, end): appends an unshifted copy at the end of the list, then
		/// moves the vertex in place by (x, y) and gives it the shadow colour (its alpha scaled by
		/// the vertex's own alpha). So the range becomes the shadow and the copy, drawn after it,
		/// the text on top.
		/// </summary>
		protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			for (int i = start; i < end; i++)
			{
				UIVertex vt = verts[i];
				verts.Add(vt);

				Vector3 v = vt.position;
				v.x += x;
				v.y += y;
				vt.position = v;
				Color32 c = color;
				c.a = (byte)(c.a * vt.color.a / 255);
				vt.color = c;
				verts[i] = vt;
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive())
				return;
			var verts = new List<UIVertex>();
			vh.GetUIVertexStream(verts);
			ApplyShadowZeroAlloc(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
			vh.Clear();
			vh.AddUIVertexTriangleStream(verts);
		}
	}
}

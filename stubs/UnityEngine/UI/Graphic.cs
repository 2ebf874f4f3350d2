// Stand-in for Unity's UI (UnityEngine.UI.Graphic, MaskableGraphic): the base of every drawn UI
// component. It keeps colour and material. Nothing is drawn, but marking the vertices dirty
// builds the mesh (one quad over the rect) and hands it to the mesh effects on the same object,
// as a canvas rebuild would.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
					s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
				return s_DefaultMaterial;
			}
		}

		public virtual Color color
		{
			get { return m_Color; }
			set
			{
				if (m_Color == value)
					return;
				m_Color = value;
				SetVerticesDirty();
			}
		}

		/// <summary>The material set on this graphic, or the default UI material.</summary>
		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		/// <summary>Sizes the rect to the content's own size; a plain graphic has none.</summary>
		public virtual void SetNativeSize()
		{
		}

		/// <summary>Rebuilds the mesh and runs every mesh effect on this object over it.</summary>
		public virtual void SetVerticesDirty()
		{
			if (!IsActive())
				return;
			var vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (var effect in GetComponents<BaseMeshEffect>())
				effect.ModifyMesh(vh);
		}

		protected virtual void OnEnable()
		{
			SetVerticesDirty();
		}

		/// <summary>One quad over the rect, in the graphic's colour.</summary>
		protected virtual void OnPopulateMesh(VertexHelper vh)
		{
			var rt = rectTransform;
			Rect r = rt != null ? rt.rect : new Rect(0, 0, 0, 0);
			vh.AddUIVertexQuad(Quad(r.x, r.y, r.x + r.width, r.y + r.height, color));
		}

		/// <summary>The four corners of a quad: bottom left, top left, top right, bottom right.</summary>
		protected static UIVertex[] Quad(float xMin, float yMin, float xMax, float yMax, Color32 c)
		{
			return new UIVertex[]
			{
				new UIVertex { position = new Vector3(xMin, yMin, 0), color = c, uv0 = new Vector2(0, 0) },
				new UIVertex { position = new Vector3(xMin, yMax, 0), color = c, uv0 = new Vector2(0, 1) },
				new UIVertex { position = new Vector3(xMax, yMax, 0), color = c, uv0 = new Vector2(1, 1) },
				new UIVertex { position = new Vector3(xMax, yMin, 0), color = c, uv0 = new Vector2(1, 0) },
			};
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}

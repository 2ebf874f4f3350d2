// Stand-in for Unity's UI (UnityEngine.UI.Text): keeps its text, font and size. Its mesh lays
// every character out as one quad of fontSize, left to right, so a text of n characters gives
// 6n vertices and cachedTextGenerator.characterCountVisible is n.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] string m_Text = "";
		TextGenerator m_TextCache;

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set
			{
				if (m_FontSize == value)
					return;
				m_FontSize = value;
				SetVerticesDirty();
			}
		}

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value)
					return;
				m_Text = value;
				SetVerticesDirty();
			}
		}

		/// <summary>The layout of the current text.</summary>
		public TextGenerator cachedTextGenerator
		{
			get
			{
				if (m_TextCache == null)
					m_TextCache = new TextGenerator();
				m_TextCache.characterCountVisible = (m_Text ?? "").Length;
				return m_TextCache;
			}
		}

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			var rt = rectTransform;
			Rect r = rt != null ? rt.rect : new Rect(0, 0, 0, 0);
			int count = cachedTextGenerator.characterCountVisible;
			for (int i = 0; i < count; i++)
			{
				float x = r.x + i * m_FontSize;
				vh.AddUIVertexQuad(Quad(x, r.y, x + m_FontSize, r.y + m_FontSize, color));
			}
		}
	}
}

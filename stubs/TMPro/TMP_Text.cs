// Stand-in for TextMeshPro (TMPro): the text components keep their text, font asset, material
// and size; nothing is drawn. TMP_Asset itself is the project's own file in src/TMPro.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_FontAsset : TMP_Asset
	{
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = "";
		[SerializeField] protected TMP_FontAsset m_fontAsset;
		[SerializeField] protected Material m_fontMaterial;
		[SerializeField] protected float m_fontSize = 36f;

		public virtual string text
		{
			get { return m_text; }
			set
			{
				value = value ?? "";
				if (m_text == value)
					return;
				m_text = value;
				SetVerticesDirty();
			}
		}

		public TMP_FontAsset font
		{
			get { return m_fontAsset; }
			set { m_fontAsset = value; }
		}

		/// <summary>The material set on this text, else the font asset's own material.</summary>
		public virtual Material fontMaterial
		{
			get { return m_fontMaterial != null ? m_fontMaterial : (m_fontAsset != null ? m_fontAsset.material : null); }
			set { m_fontMaterial = value; }
		}

		public float fontSize
		{
			get { return m_fontSize; }
			set { m_fontSize = value; }
		}

		public void SetText(string sourceText) { text = sourceText; }
	}

	/// <summary>Text in the world, outside a canvas.</summary>
	public class TextMeshPro : TMP_Text
	{
	}

	/// <summary>Text on a canvas.</summary>
	public class TextMeshProUGUI : TMP_Text
	{
	}
}

// Stand-in for Unity's UI (UnityEngine.UI.Image, RawImage): images keep their sprite and fill
// amount; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set
			{
				if (m_Sprite == value)
					return;
				m_Sprite = value;
				SetVerticesDirty();
			}
		}

		/// <summary>How much of the image is shown, 0 to 1.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		/// <summary>Sizes the rect to the sprite's pixel size; no sprite leaves it as it is.</summary>
		public override void SetNativeSize()
		{
			if (m_Sprite == null || rectTransform == null)
				return;
			rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
		}
	}

	public class RawImage : MaskableGraphic { }
}

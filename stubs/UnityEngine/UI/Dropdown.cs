// Stand-in for Unity's UI (UnityEngine.UI.Dropdown): keeps its options and the chosen index;
// RefreshShownValue writes the chosen option's text into the caption.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public Sprite image;

			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}

		[SerializeField] Text m_CaptionText;
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;

		public List<OptionData> options
		{
			get { return m_Options; }
			set { m_Options = value; }
		}

		/// <summary>The chosen option's index, kept inside the options.</summary>
		public int value
		{
			get { return m_Value; }
			set
			{
				m_Value = m_Options.Count == 0 ? 0 : Mathf.Clamp(value, 0, m_Options.Count - 1);
				RefreshShownValue();
			}
		}

		public void RefreshShownValue()
		{
			if (m_CaptionText != null)
				m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
		}
	}
}

using System.Text;

/// <summary>
/// Cleans names typed by the player before they are drawn with the game's fonts.
/// </summary>
public static class FontFilter
{
	/// <summary>
	/// Drops what the fonts cannot draw: control characters and characters outside the basic
	/// plane (emoji and the like, stored as surrogate pairs).
	/// </summary>
	public static string Filte(string _str)
	{
		StringBuilder sb = new StringBuilder();
		foreach(char c in _str)
		{
			if(char.IsControl(c) || char.IsSurrogate(c)) continue;
			sb.Append(c);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Keeps at most _length characters.
	/// </summary>
	public static string SubStringLength(string _str, int _length)
	{
		return (_str.Length > _length) ? _str.Substring(0, _length) : _str;
	}
}

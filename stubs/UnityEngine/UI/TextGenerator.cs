// Stand-in for the Unity engine (UnityEngine.TextGenerator): the layout result of a Text. Every
// character of the text is laid out as one quad of six vertices.
namespace UnityEngine
{
	public class TextGenerator
	{
		public int characterCountVisible { get; internal set; }
	}
}

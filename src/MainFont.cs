using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's text label: drives the UI Text on the same object (added when the object has
/// none). Rich text such as &lt;color=red&gt; is kept as written.
/// </summary>
public class MainFont : MonoBehaviour {

	Text txt;

	public void SetText(string _msg){
		GetTxt().text = _msg;
	}

	public string GetText(){
		return GetTxt().text;
	}

	public void SetColor(Color _color){
		GetTxt().color = _color;
	}

	public Color GetColor(){
		return GetTxt().color;
	}

	Text GetTxt(){
		if (txt == null) {
			txt = GetComponent<Text>();
			if (txt == null) {
				txt = gameObject.AddComponent<Text>();
			}
		}
		return txt;
	}
}

using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

/// <summary>
/// A "x123" label on the UI Text of the same object that can count its amount up from zero (the
/// reward icons of IconEmitter2DUI).
/// </summary>
public class SelfCountingLabel_Text : MonoBehaviour {

	const float COUNT_TIME = 0.5f;

	Vector3 baseScale = Vector3.one;

	void Awake(){
		baseScale = transform.localScale;
	}

	/// <summary>
	/// Shows _value: counted up from 0 over COUNT_TIME when _count is set, at once otherwise; with
	/// _punch the label gives a short punch once the amount is reached.
	/// </summary>
	public void AssignValueFromZero(ObscuredDouble _value, bool _count, bool _punch){
		double target = _value;
		LeanTween.cancel(gameObject);
		transform.localScale = baseScale;
		if (!_count) {
			Show(target, _punch);
			return;
		}
		Show(0, false);
		LeanTween.value(gameObject, (float _v) => Show(_v, false), 0f, (float)target, COUNT_TIME).setOnComplete(() => {
			Show(target, _punch);
		});
	}

	void Show(double _value, bool _punch){
		GetComponent<Text>().text = string.Format("x{0}", FormatUtils.FormatPickCoin(_value));
		if (_punch) {
			LeanTween.scale(gameObject, baseScale * 1.2f, 0.1f).setOnComplete(() => {
				LeanTween.scale(gameObject, baseScale, 0.1f);
			});
		}
	}
}

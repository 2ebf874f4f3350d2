using UnityEngine;
using UnityEngine.UI;

// ==============================================
// 
// 類別說明
// 冒險模式中的，第幾回合文字提醒。
//
//
// 函式說明：
// SetText - 設置文字
// SetColor - 設置顏色
// PlayAnim - 播放動畫。
//
// 
// ==============================================
public class AdventureRoundFont : MonoBehaviour {

	// ----------------
	//
	// Public Variable
	//
	// ----------------

	public RectTransform rectTranSelf;				//RectTransform
	public RectTransform rectTranChild;				//RectTransform
	public MainFont txtMsg;


	// ----------------
	//
	// Standart Function
	//
	// ----------------



	/* ----------
	 * Fn : Start
	 * Desc :
	 *   Standart Function.
	 * ---------- */
	void Start () {

	}

	/* ----------
	 * Fn : SetText
	 * Desc :
	 *   設置文字
	 * ---------- */
	public void SetText(string _msg, bool _anim = false){
		txtMsg.SetText(_msg);

		if (_anim) {
			PlayAnim ();
		}
	}

	/* ----------
	 * Fn : SetColor
	 * Desc :
	 *   設置顏色
	 * ---------- */
	public void SetColor(Color _color){
		txtMsg.SetColor(_color);
	}

	/* ----------
	 * Fn : PlayAnim
	 * Desc :
	 *   播放動畫。
	 * ---------- */
	public void PlayAnim(float _delay = 0){
		LeanTween.pause (rectTranChild.gameObject);
		LeanTween.cancel (rectTranChild.gameObject);
		// Resets to rest before the delay so a restarted bounce never begins from a mid-hop
		// offset.
		rectTranChild.anchoredPosition3D = new Vector3(0, 0, 0);
		
		LeanTween.delayedCall (_delay, () => {
			float _time = 0.1f;
			// Hops up 25 units and back in 0.2 s in total.
			LeanTween.moveLocal (rectTranChild.gameObject, new Vector3 (0, 25f, 0), _time).setOnComplete (() => {
				LeanTween.moveLocal (rectTranChild.gameObject, new Vector3 (0, 0f, 0), _time).setOnComplete (() => {
					
				});
			});
		});
		
	}

}

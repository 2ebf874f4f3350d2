/*
 * Draws one adventure info row. Init shows a star count, a round message and, unless the tier is
 * already finished, that tier's reward. PlayAction slides the child rect from startPointX to zero
 * at speed units per second after an optional delay. The slide runs as a coroutine kept in
 * ienumMove, so StopAction or a repeated PlayAction can cancel it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

// ==============================================
//
// 類別說明：
//
// 冒險關卡資訊列。顯示星星數、回合數與獎勵。
//
//
// 函式說明：
// Init - 初始化
// Show - 顯示開關
// SetStar - 星星設置
// PlayAction - 播放移入動畫
// StopAction - 停止移入動畫
// 
// ==============================================
public class AdventureInforRowObj : MonoBehaviour {

	// ----------------
	//
	// Public Variable
	//
	// ----------------

	[Header("Setting")]
	public int star = 3;			//Int
	/// <summary>
	/// These set the slide's start offset and its speed in local units per second. With 100 and
	/// 100, the slide takes about one second.
	/// </summary>
	public float startPointX = 100;	//Float
	public float speed = 100;		//Float

	public RectTransform rectTranSelf;		//RectTransform
	public RectTransform rectTranChild;		//RectTransform

	[Header("UI")]
	public MainFont txtMsg;
	public ResTypeAndValueRowObj resObj;	//ResTypeAndValueRowObj

	[Header("Star")]
	public List<Image> imgStars;//List


	// ----------------
	//
	// Private Variable
	//
	// ----------------

	float timeCounter;// Float

	/// <summary>
	/// Handle to the running slide coroutine; it is null when no slide runs.
	/// </summary>
	IEnumerator ienumMove; //IEnumerator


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
	 * Fn : Init
	 * Desc :
	 *   初始化。
	 * ---------- */
	public void Init(int _star, int _round, int _resType, long _count, bool _finish){
		star = _star;
		SetStar (_star);

		// 設置回合文字
		string _text = GameText.getInstance().GetMessage(34);
		_text = GameText.getInstance().GetStringNewLineFormat(_text);
		// The round number fills the message's format placeholder after GameText applies its
		// newline formatting.
		txtMsg.SetText(string.Format (_text, _round));

		// 確認是否完成
		if( _finish ) {
			// A finished tier hides the reward item.
			resObj.gameObject.SetActive (false);

		} else {	// 提示獎勵
			resObj.gameObject.SetActive (true);
			resObj.Init (_resType, _count, -1);
		}
			
	}

	/* ----------
	 * Fn : Show
	 * Desc :
	 *   顯示視窗開關。
	 * ---------- */
	public void Show(bool _show){

	}

	// 星星設置
	public void SetStar(int _star){
		for (int i = 0; i < imgStars.Count; i++) {
			imgStars [i].gameObject.SetActive (_star > i);
		}
	}

	//For 檢測
	[ContextMenu("SetStar0")]
	public void SetStar0(){
		SetStar (0);
	}
	[ContextMenu("SetStar1")]
	public void SetStar1(){
		SetStar (1);
	}
	[ContextMenu("SetStar2")]
	public void SetStar2(){
		SetStar (2);
	}
	[ContextMenu("SetStar3")]
	public void SetStar3(){
		SetStar (3);
	}

	[ContextMenu("PlayAnim")]
	public void PlayAction(float _delay = 0){
		// Stopping first keeps only one slide running at a time, so a second call restarts the
		// slide from startPointX.
		StopAction ();
		ienumMove = IEnumMove(_delay);
		StartCoroutine (ienumMove);
	}
	IEnumerator IEnumMove(float _delay){
		// 設置初始位置
		rectTranChild.localPosition = new Vector3 (startPointX, 0, 0);

		// 等待時間
		yield return new WaitForSeconds (_delay);

		// 進行移動
		while (true) {
			Vector3 _point = rectTranChild.localPosition;
			// The row moves left each frame by elapsed time times speed, so the rate does not
			// depend on the frame rate.
			_point.x -= (Time.deltaTime * speed);
			rectTranChild.localPosition = _point;

			// 停止條件
			if( _point.x <= 0 ){
				// The loop stops once x reaches or passes zero, and the overshoot is removed by
				// the snap to zero after the loop.
				break;
			}

			// 指定下一個時間
			yield return new WaitForEndOfFrame ();
		}
		// 定位到完成點
		rectTranChild.localPosition = Vector3.zero;
	}
	public void StopAction(){
		if (ienumMove != null) {
			StopCoroutine (ienumMove);
			ienumMove = null;
		}

	}
}

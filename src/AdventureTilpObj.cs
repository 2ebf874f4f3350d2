/*
 * Shows a floating hint with an optional icon and message. Init places it at the mouse, or over a
 * world transform, by mapping screen coordinates into the canvas reference resolution, then fills
 * the icon and text and by default starts an upward drift. FadeOut scales the content and may
 * slide it sideways, and DelayDelete destroys the whole object after one second. All tweens act on
 * the child rect, so the placed root keeps its position.
 */
using UnityEngine;
using UnityEngine.UI;

// ==============================================
//
// 類別說明：
//
// 提示式對話框物件。用於血量或是攻擊值的提示用
//
//
// 函式說明：
// Init - 初始化
// Delete - 刪除
// MoveUp - 往上移動式的漸消提示
// MoveCanvasRenderer - 透過改變錨點值來改變位置
// FadeOut - 縮小並且漸漸消失
// DelayDelete - 延遲刪除
// 
// ==============================================
public class AdventureTilpObj : MonoBehaviour {

	// ----------------
	//
	// Public Variable
	//
	// ----------------
	public CanvasScaler canvasScaler;			//CanvasScaler
	public RectTransform tranTilpSelf;			//RectTransform
	public RectTransform tranTilpChild;			//RectTransform
	public Image imgIcon;						//Image
	public Transform tranMsgBox;				//Transform
	public MainFont txtTilpMsg;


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
	 *   初始化
	 * ---------- */
	public void Init(Transform _point, Sprite _sprite, string _msg, bool _anim = true){
		// 透過2D空間格式，最出位置
		// 位置
		if (_point == null) {
			Vector3 _pos1 = Input.mousePosition;
			// Screen pixels are scaled to the reference resolution and shifted so the center is at
			// 0,0. For example, with a 1920-wide reference and a 960-wide screen, mouse x 480
			// gives 480/960*1920-960 = 0, the center.
			float posX1 = _pos1.x / Screen.width * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
			float posY1 = _pos1.y / Screen.height * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;
			tranTilpSelf.anchoredPosition3D = new Vector3(posX1, posY1, 0);

		} else {
			// With a target transform, its world position is first projected through the main
			// camera and then mapped the same way.
			Vector3 _pos2 = Camera.main.WorldToScreenPoint (_point.position);
			float posX2 = _pos2.x / Screen.width * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
			float posY2 = _pos2.y / Screen.height * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;
			tranTilpSelf.anchoredPosition3D = new Vector3(posX2, posY2, 0);
		}
			

		// 圖片
		if (_sprite != null) {
			imgIcon.sprite = _sprite;
			imgIcon.gameObject.SetActive (true);
		} else {
			imgIcon.gameObject.SetActive (false);
		}

		// 文字
		if (string.IsNullOrEmpty (_msg) || _msg == string.Empty) {
			// A null or empty message hides the message box entirely.
			tranMsgBox.gameObject.SetActive (false);
		} else {
			txtTilpMsg.SetText(GameText.getInstance().GetStringNewLineFormat(_msg));
			tranMsgBox.gameObject.SetActive (true);
		}

		// 撥放動畫
		if (_anim) {
			MoveUp ();
		}
	}

	/* ----------
	 * Fn : Delete
	 * Desc :
	 *   刪除。
	 * ---------- */
	public void Delete(){
		Destroy (tranTilpSelf.gameObject);
	}

	/* ----------
	 * Fn : MoveUp
	 * Desc :
	 *   往上移動式的漸消提示
	 * ---------- */
	public void MoveUp(){
		
		LeanTween.pause (tranTilpChild.gameObject);
		LeanTween.cancel (tranTilpChild.gameObject);

		float _time = 1.0f;
		// The content drifts up to local y 100 over one second with an ease-out. This call does
		// not fade or delete the hint.
		LeanTween.moveLocalY (tranTilpChild.gameObject, 100, _time).setEase (LeanTweenType.easeOutQuad);
	}

	/* ----------
	 * Fn : MoveCanvasRenderer
	 * Desc :
	 *   透過改變錨點值來改變位置。
	 * ---------- */
	public void MoveCanvasRenderer(float _val){
		// Sets only the vertical offset of the content and zeroes x.
		tranTilpChild.anchoredPosition3D = new Vector3(0, _val, 0);
	}

	/* ----------
	 * Fn : FadeOut
	 * Desc :
	 *   縮小並且漸漸消失。
	 * ---------- */
	public void FadeOut(bool _scaleUp, int _direct){
		
		LeanTween.pause (tranTilpChild.gameObject);
		LeanTween.cancel (tranTilpChild.gameObject);

		float _time = 1.0f;
		// The content scales up to 2 or down to 0.5 over one second. A nonzero _direct also slides
		// it 100 units right if positive or left if negative, and 0 leaves x unchanged.
		LeanTween.scale (tranTilpChild.gameObject, _scaleUp ? new Vector3 (2, 2, 2) : new Vector3 (0.5f, 0.5f, 0.5f), _time).setEase (LeanTweenType.easeOutQuad);
		if (_direct != 0) {
			LeanTween.moveLocalX (tranTilpChild.gameObject, _direct > 0 ? 100 : -100, _time).setEase (LeanTweenType.easeOutQuad);
		}
	}

	/* ----------
	 * Fn : DelayDelete
	 * Desc :
	 *   延遲刪除。
	 * ---------- */
	public void DelayDelete(){
		float _delayTime = 1.0f;
		// Destroys the root after one second, the same length as the tweens above.
		LeanTween.delayedCall (_delayTime, () => {
			Delete ();
		});
	}
}

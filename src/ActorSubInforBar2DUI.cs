/*
 * Shows the civilian count and the defence count against its cap in a status bar, and can give the
 * bar a quick scale pulse. UpdateSubValue reads the counts from StaticHelper, caches them in
 * civilCount and defenceCount, and writes them into the two labels. The two center-point getters
 * hand other code the transform placed at each label.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// ==============================================
//
// 類別說明：
//
// 顯示玩家所持有的基本資訊。
//
//
// 函式說明：
// Init - 初始化
// PlayAnim - 播放動畫
// UpdateSubValue - 更新平民數以及防禦隊數
// 
// ==============================================
public class ActorSubInforBar2DUI : MonoBehaviour {


	// ----------------
	//
	// Public Variable
	//
	// ----------------

	[Header("Layer")]
	public Transform tranMain;		//Transform
	public Transform tranChild;		//Transform
	
	[Header("Civil")]
	public MainFont txtCivil;
	public Transform tranCivilCenterPoint;

	[Header("Defence")]
	public MainFont txtDefence;
	public Transform tranDefCenterPoint;

	[Header("State")]
	public long civilCount = -1;
	public long defenceCount = -1;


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
	public void Init(){
	}

	/* ----------
	 * Fn : UpdateSubValue
	 * Desc :
	 *   更新平民數以及防禦隊數
	 * ---------- */
	public void UpdateSubValue(bool _anim){
		// The pulse is started first, and the text is then set in the same call.
		if( _anim ){
			PlayAnim();
		}

		civilCount = StaticHelper.GetCivilCount();
		defenceCount = StaticHelper.GetDefenceCount();
		long _maxDefenceCount = StaticHelper.GetMaxDefenceCount();

		txtCivil.SetText(string.Format("{0}", civilCount));
		// At or over the cap, the current count is wrapped in red rich-text tags. For example, 5
		// of 5 shows a red 5 followed by /5, while 4 of 5 shows plain 4/5.
		if (defenceCount >= _maxDefenceCount) {
			txtDefence.SetText(string.Format("<color=red>{0}</color>/{1}", defenceCount, _maxDefenceCount));
		} else {
			txtDefence.SetText(string.Format("{0}/{1}", defenceCount, _maxDefenceCount));
		}
	}

	/* ----------
	 * Fn : PlayAnim
	 * Desc :
	 *   播放動畫。
	 * ---------- */
	public void PlayAnim(){
		// Stopping any running tween and resetting the scale to one keeps repeated calls from
		// compounding. Without this, a second pulse would start from a mid-tween scale.
		LeanTween.pause (tranChild.gameObject);
		LeanTween.cancel (tranChild.gameObject);
		tranChild.transform.localScale = Vector3.one;
		
		// The pulse runs in three 0.05 s steps: shrink to 0.9, grow to 1.1, then settle at 1.0,
		// about 0.15 s in all. The last callback sets the scale to exactly one.
		LeanTween.scale (tranChild.gameObject, new Vector3 (0.9f, 0.9f, 0.9f), 0.05f).setOnComplete (() => {
			LeanTween.scale (tranChild.gameObject, new Vector3 (1.1f, 1.1f, 1.1f), 0.05f).setOnComplete (() => {
				LeanTween.scale (tranChild.gameObject, new Vector3 (1.0f, 1.0f, 1.0f), 0.05f).setOnComplete (() => {
					tranChild.transform.localScale = new Vector3(1f,1f,1f);
				});
			});
		});
	}

	/* ----------
	 * Fn : GetCivilCenterPoint
	 * Desc :
	 *   取得平民中心點用於建立訊息氣泡。
	 * ---------- */
	public Transform GetCivilCenterPoint(){
		return tranCivilCenterPoint;
	}

	/* ----------
	 * Fn : GetDefCenterPoint
	 * Desc :
	 *   取得防禦中心點用於建立訊息氣泡。
	 * ---------- */
	public Transform GetDefCenterPoint(){
		return tranDefCenterPoint;
	}
}

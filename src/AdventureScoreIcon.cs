using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

// ==============================================
//
// 類別說明：
//
// 顯示冒險模式中，關卡所配置的分數
//
//
// 函式說明：
// SetColor - 設置顏色。
// SetSize - 設置大小。
// 
// ==============================================
public class AdventureScoreIcon : MonoBehaviour {


	// ----------------
	//
	// Public Variable
	//
	// ----------------

	public Image imgScore;				//Image
	public Image imgSize;				//Image
	public List<Sprite> sprites;		//List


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
	 * Fn : SetColor
	 * Desc :
	 *   設置顏色。
	 * ---------- */
	public void SetColor(Color _color){
		imgScore.color = _color;
	}

	/* ----------
	 * Fn : SetSize
	 * Desc :
	 *   設置大小。
	 * ---------- */
	public void SetSize(bool _big){
		// Needs at least two sprites: index 0 is small and index 1 is big.
		imgSize.sprite = sprites [(_big ? 1 : 0)];
	}
}

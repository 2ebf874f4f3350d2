/*
 * Shows a slide-in panel whose icons reflect which power slots the user's floor level has
 * unlocked. Awake registers the static instance, hides the panel and parks it 1000 units up.
 * Opening activates it and slides it to 0 over 0.6 s, and Closing slides it back and deactivates
 * it on completion. Setup recolors the icons separately from opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerRoom : MonoBehaviour {

	private static PowerRoom instance;
	public RectTransform rect;
	public Image[] manPower = new Image[5];
	public Image[] forcePower = new Image[4];
	public static PowerRoom GetInstance(){
		return instance;
	}

	/// <summary>
	/// The instance is set before deactivating, so GetInstance works while the panel is hidden.
	/// </summary>
	void Awake(){
		instance = this;
		gameObject.SetActive (false);
		rect.anchoredPosition3D = new Vector3 (0, 1000);
	}

	public void Setup(){
		dataInput ();
	}
	public void Opening(){
		gameObject.SetActive(true);
		LeanTween.moveY (rect,0,0.6f).setEase (LeanTweenType.easeOutCubic);
	}
	public void Closing(){
		LeanTween.moveY (rect,1000,0.6f).setEase (LeanTweenType.easeOutCubic).setOnComplete(()=>{
			gameObject.SetActive (false);
		});
	}
	public void Exit(){
		
	}

	/// <summary>
	/// White marks unlocked and black marks locked, at thresholds 10, 15, 20, 25 and 30. Level 22
	/// whitens indices 0–2 and blackens 3 and 4. Index 0 is never blackened here, and forcePower
	/// gets no fifth entry.
	/// </summary>
	private void dataInput(){
		var level = (int)StaticHelper.GetUserProfile ().getUserFloorLevel ();
		if (level >= 10) {
			manPower [0].color = new Color (1, 1, 1, 1);
			forcePower [0].color = new Color (1, 1, 1, 1);
		}

		if (level >= 15) {
			manPower [1].color = new Color (1, 1, 1, 1);
			forcePower [1].color = new Color (1, 1, 1, 1);
		} else {
			manPower [1].color = new Color (0, 0, 0, 1);
			forcePower [1].color = new Color (0, 0, 0, 1);
		}

		if (level >= 20) {
			manPower [2].color = new Color (1, 1, 1, 1);
			forcePower [2].color = new Color (1, 1, 1, 1);
		} else {
			manPower [2].color = new Color (0, 0, 0, 1);
			forcePower [2].color = new Color (0, 0, 0, 1);
		}

		if (level >= 25) {
			manPower [3].color = new Color (1, 1, 1, 1);
			forcePower [3].color = new Color (1, 1, 1, 1);
		} else {
			manPower [3].color = new Color (0, 0, 0, 1);
			forcePower [3].color = new Color (0, 0, 0, 1);
		}

		if (level >= 30) {
			manPower [4].color = new Color (1, 1, 1, 1);
		} else {
			manPower [4].color = new Color (0, 0, 0, 1);
		}
	}

	public void PressExit(){
	}
}

using UnityEngine;

/// <summary>
/// The gem counter of the top bar: when its label takes a new value, the gem icon pops.
/// </summary>
public class MainDiamondManager : MonoBehaviour
{
	static MainDiamondManager instance = null;

	public Transform tranIcon;

	void Awake()
	{
		instance = this;
	}

	public static MainDiamondManager GetInstance()
	{
		return instance;
	}

	public void UpdateDiamond()
	{
		LeanTween.cancel(tranIcon.gameObject);
		tranIcon.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		LeanTween.scale(tranIcon.gameObject, Vector3.one, 0.2f);
	}
}

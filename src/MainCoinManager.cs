using UnityEngine;

/// <summary>
/// The coin counter of the top bar: when its label takes a new value, the coin icon pops.
/// </summary>
public class MainCoinManager : MonoBehaviour
{
	static MainCoinManager instance = null;

	public Transform tranIcon;

	void Awake()
	{
		instance = this;
	}

	public static MainCoinManager GetInstance()
	{
		return instance;
	}

	public void UpdatCoin()
	{
		LeanTween.cancel(tranIcon.gameObject);
		tranIcon.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		LeanTween.scale(tranIcon.gameObject, Vector3.one, 0.2f);
	}
}

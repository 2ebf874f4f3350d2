using UnityEngine;

/// <summary>
/// A fight effect on the battle ground (dust and noise over the armies). It stays hidden while the
/// armies march and shows from the start of the fight until the battle closes.
/// </summary>
public class MoMoMoMo : MonoBehaviour
{
	public void Setup()
	{
		gameObject.SetActive(false);
	}

	public void Ready()
	{
		gameObject.SetActive(true);
	}

	public void Stop()
	{
		gameObject.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// The tutorial of the explore mode. Its object stays active while the tutorial runs, which the
/// explore and battle screens check before each step. Each PressNext shows the next panel of Steps;
/// after the last one the tutorial is marked done (PlayerPrefs key PREFS_DONE) and its object hides
/// for good. The steps follow the first battle: the land is shown, the battle opens, the player's
/// dice are thrown, the result comes.
/// </summary>
public class MelsatixTutorScript : MonoBehaviour
{
	public const string PREFS_DONE = "MelsatixTutorDone";

	private static MelsatixTutorScript instance;

	public GameObject[] Steps;
	public int step = -1;

	public static MelsatixTutorScript GetInstance() { return instance; }

	/// <summary>
	/// The object must start active so that this runs and the instance is set; it hides itself at once
	/// when the tutorial was done before.
	/// </summary>
	private void Awake()
	{
		instance = this;
		ShowStep();
		if (PlayerPrefs.GetInt(PREFS_DONE, 0) == 1)
		{
			gameObject.SetActive(false);
		}
	}

	public void PressNext()
	{
		step++;
		ShowStep();
		if (step >= Steps.Length)
		{
			PlayerPrefs.SetInt(PREFS_DONE, 1);
			PlayerPrefs.Save();
			gameObject.SetActive(false);
		}
	}

	private void ShowStep()
	{
		for (int i = 0; i < Steps.Length; i++)
		{
			Steps[i].SetActive(i == step);
		}
	}
}

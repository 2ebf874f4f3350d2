using UnityEngine;
using System.Collections;

/// <summary>
/// Throws the battle dice. The dice tumble for RollTime seconds, then each comes to rest on one of
/// its faces; the values read from the dice go to the callback given to Setup, one per die. When a
/// die reads 0 (left on an edge) the dice are thrown again.
/// </summary>
public class DiceThrower : MonoBehaviour
{
	public DiceController[] Dice;
	public float RollTime = 1.5f;

	// Resting orientations, one per face of a six-sided die: local forward, down, right, left, up
	// or back points to the sky.
	static readonly Vector3[] restAngles = new Vector3[] {
		new Vector3(270f, 0f, 0f),
		new Vector3(180f, 0f, 0f),
		new Vector3(0f, 0f, 90f),
		new Vector3(0f, 0f, 270f),
		new Vector3(0f, 0f, 0f),
		new Vector3(90f, 0f, 0f)
	};

	private System.Action<int[]> onResult;

	/// <summary>
	/// Replaces the callback that receives the values of the next throws.
	/// </summary>
	public void Setup(System.Action<int[]> _onResult)
	{
		onResult = _onResult;
	}

	public void ThrowDice()
	{
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(IEnumThrow());
	}

	public void Close()
	{
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	IEnumerator IEnumThrow()
	{
		AudioSource[] sounds = BattleGroundScript.GetInstance().DiceAudio;
		if (sounds.Length > 0)
		{
			sounds[Random.Range(0, sounds.Length)].Play();
		}

		int[] values = new int[Dice.Length];
		bool onEdge = true;
		while (onEdge)
		{
			float time = 0f;
			while (time < RollTime)
			{
				for (int i = 0; i < Dice.Length; i++)
				{
					Dice[i].transform.eulerAngles = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
				}
				time += Time.deltaTime;
				yield return null;
			}

			onEdge = false;
			for (int i = 0; i < Dice.Length; i++)
			{
				Dice[i].transform.eulerAngles = restAngles[Random.Range(0, restAngles.Length)];
				values[i] = Dice[i].getDiceValue();
				if (values[i] == 0)
				{
					onEdge = true;
				}
			}
		}

		onResult(values);
	}
}

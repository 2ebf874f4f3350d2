using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fight cloud in the middle of the battle ground. Every unit lost is flung out of the cloud
/// toward its own side: a copy of Flyer_pf showing that side's man flies off and is removed.
/// </summary>
public class SmokeStarFlyer : MonoBehaviour
{
	public GameObject Smoke;
	public SpriteRenderer Flyer_pf;
	public Sprite Soldier;
	public Sprite Unknown;
	public float FlyTime = 0.6f;

	private Sprite armySprite;
	private Sprite enemySprite;
	private List<GameObject> flyers = new List<GameObject>();

	/// <summary>
	/// Takes the looks of both sides: the army's character id and the enemy's actor id, -1 for the
	/// default soldier and the unknown enemy.
	/// </summary>
	public void Setup(int _armyCharId, int _enemyActorId)
	{
		Stop();
		armySprite = (_armyCharId >= 0) ? ArmyBG.GetInstance().EnemySprite[_armyCharId] : Soldier;
		enemySprite = (_enemyActorId >= 0) ? ArmyBG.GetInstance().EnemySprite[_enemyActorId] : Unknown;
	}

	public void Play()
	{
		Smoke.SetActive(true);
	}

	public void Stop()
	{
		Smoke.SetActive(false);
		for (int i = 0; i < flyers.Count; i++)
		{
			Destroy(flyers[i]);
		}
		flyers.Clear();
	}

	public void ThrowArmy()
	{
		Fling(armySprite, -1f);
	}

	public void ThrowEnemy()
	{
		Fling(enemySprite, 1f);
	}

	private void Fling(Sprite _sprite, float _side)
	{
		GameObject flyer = Instantiate(Flyer_pf.gameObject);
		flyer.transform.SetParent(transform, false);
		flyer.transform.localPosition = Vector3.zero;
		flyer.GetComponent<SpriteRenderer>().sprite = _sprite;
		flyer.SetActive(true);
		flyers.Add(flyer);

		Vector3 to = new Vector3(_side * Random.Range(2f, 4f), Random.Range(1.5f, 3f), 0f);
		LeanTween.moveLocal(flyer, to, FlyTime).setOnComplete(() => {
			flyers.Remove(flyer);
			Destroy(flyer);
		});
	}
}

using UnityEngine;

/// <summary>
/// One man on the battle ground (BattleMan_pf). The player's men stand on the left half and the
/// enemies on the right; at the start of a fight both sides march to the middle.
/// </summary>
public class BattleManScript : MonoBehaviour
{
	public SpriteRenderer Body;
	public Sprite Soldier;
	public Sprite Unknown;

	public bool isEnemy;

	/// <summary>
	/// Picks the look of one of the player's men. -1 is the default soldier; any other id is an actor
	/// picture from ArmyBG.
	/// </summary>
	public void PickChar(int _id)
	{
		isEnemy = false;
		Body.sprite = (_id >= 0) ? ArmyBG.GetInstance().EnemySprite[_id] : Soldier;
	}

	/// <summary>
	/// Picks the look of an enemy by its actor id; -1 is an enemy of unknown kind.
	/// </summary>
	public void PickEnemy(int _actorId)
	{
		isEnemy = true;
		Body.sprite = (_actorId >= 0) ? ArmyBG.GetInstance().EnemySprite[_actorId] : Unknown;
	}

	public void Setup_Army()
	{
		transform.localPosition = new Vector3(Random.Range(-4.5f, -2f), Random.Range(-1.5f, 1.5f), 0f);
		transform.localScale = Vector3.one;
		Body.flipX = false;
		gameObject.SetActive(true);
	}

	public void Setup_Enemy()
	{
		transform.localPosition = new Vector3(Random.Range(2f, 4.5f), Random.Range(-1.5f, 1.5f), 0f);
		transform.localScale = Vector3.one;
		Body.flipX = true;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Marches toward the middle of the ground in the 4.5 s before the fight starts.
	/// </summary>
	public void MatchToFight()
	{
		float side = isEnemy ? 1f : -1f;
		Vector3 to = new Vector3(side * Random.Range(0.3f, 1.2f), transform.localPosition.y, 0f);
		LeanTween.moveLocal(gameObject, to, 4.5f);
	}
}

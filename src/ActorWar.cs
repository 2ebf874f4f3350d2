/*
 * Runs an actor's fight against a monster, from being picked to its death and rewards. Kill asks
 * ActorController to assign the actor. If that succeeds, it flags the war, halts movement, swaps
 * the CLICK icon for the timer, and StartBattle later starts a coroutine. The coroutine drains hp
 * one point per cycle and mirrors it on the timer bar. It then fades the sprites and calls
 * Monster_DIE, which grants rewards, logs a mission action, saves, and deletes the actor.
 * AttackTarget is a separate exchange against a Monster target that costs one hp per successful
 * hit.
 */
using System.Collections;
using UnityEngine;

public class ActorWar : MonoBehaviour
{
	[Header("State")]
	public ActorWar.WarType warType;

	public bool isWaring = false;

	private ActorObject actorObject = null;

	public SpriteRenderer[] sprs;

	public Monster monster = null;

	[Header("Setting")]
	public int coin = 10;

	public int warPathIndex = 1;

	public int floorBoxID = -1;

	/// <summary>
	/// Holds the hp captured when the battle starts; it is the divisor for the timer bar fraction.
	/// </summary>
	int defultHP = 5;

	[Header("Battle")]
	public int hp = 5;

	public int attack = 1;

	public void SetTaregt(Monster _monster)
	{
		this.monster = _monster;
	}

	/// <summary>
	/// Acts only when a target is set, this actor still has hp, and the monster's Hit accepts the
	/// attack. Each successful hit costs this actor one hp.
	/// </summary>
	public bool AttackTarget()
	{
		if (this.monster != null && !this.IsDie() && this.monster.Hit(this.GetATKPower()))
		{
			this.PlayAnim(ActorWar.BattleAnim.ATTACK);
			this.SubHP();
			if (this.monster.IsDie())
			{
				this.PlayAnim(ActorWar.BattleAnim.WIN);
			}
			if (this.IsDie())
			{
				this.PlayAnim(ActorWar.BattleAnim.DIE);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false once hp is zero, and hp never goes below zero. The battle coroutine stops on
	/// this result.
	/// </summary>
	public bool SubHP()
	{
		if (this.hp > 0)
		{
			this.hp--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// A second call while already fighting does nothing beyond skipping the request.
	/// </summary>
	public void Kill()
	{
		if (!this.IsWaring())
		{
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.SelectMonster, true);
			if (ActorController.Instance().CallActorToFightMonster(this.GetActor()))
			{
				this.SetWar(true);
				this.GetActor().StopMove();
				this.GetActor().GetActorSpriter().PlayAction(ActorSpriteAnimation.ActionType.IDLE, -1);
				this.GetActor().GetStateIcon().RemoveState(ActorStateIcon.StateIconType.CLICK);
				this.GetActor().GetStateIcon().ShowTimer();
			}
			else
			{
				MainGame2DUI.Instance().AddTilpBox(this.GetActor().GetActorTransform(), GameText.getInstance().GetMessage(16));
			}
		}
	}

	/// <summary>
	/// Flips the sprite to face the other actor on both axes before draining begins.
	/// </summary>
	public void StartBattle(ActorObject _actor)
	{
		Vector3 b = this.GetActor().GetActorTransform().position;
		Vector3 pos = _actor.GetActorTransform().position;
		this.GetActor().GetMover().FlipY((pos.y > b.y));
		this.GetActor().GetMover().Flip((pos.x > b.x));
		this.defultHP = this.hp;
		base.StartCoroutine(this.IEnumSubHp());
	}

	/// <summary>
	/// With hp 5, the bar reads 0.8, 0.6, 0.4, 0.2 and 0. The sixth SubHP returns false and ends
	/// the loop. Each cycle waits two animation intervals: white, then red with the hit effect,
	/// then the sword action.
	/// </summary>
	IEnumerator IEnumSubHp()
	{
		while (this.SubHP())
		{
			GetActor().GetStateIcon().SetTimer((float)hp * 1f / defultHP);
			SetColor(Color.white);
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
			SetColor(Color.red);
			GetActor().GetMover().PlayHited();
			yield return new WaitForSeconds(ActorSpriteAnimation.ANIMATION_DEFAULT_SPEED);
			SetColor(Color.white);
			GetActor().GetActorSpriter().PlayAction(ActorSpriteAnimation.ActionType.FIGHT_SWORD, -1);
		}

		GetActor().GetStateIcon().CloseTimer();
		GetActor().GetActorSpriter().PlayAction(ActorSpriteAnimation.ActionType.IDLE, -1);
		SetColor(new Color(0.8f, 0.8f, 0.8f, 0.5f));
		yield return new WaitForSeconds(0.4f);
		this.Monster_DIE();
		yield return null;
	}

	public void Monster_HIT()
	{
	}

	/// <summary>
	/// The drop goes into the building on the actor's current floor box, or is only emitted on
	/// screen when there is none. The coin reward is always given. The 61 drop has a
	/// one-in-GET_DEFENCE_POWER_RANGE chance, and the gift drop is offset by 6000 unless the roll
	/// returns -1.
	/// </summary>
	public void Monster_DIE()
	{
		FloorBox floorBox = GetActor().GetMover().GetCurrFloorBox();
		bool tempBool = UnityEngine.Random.Range(0, GameData_Default.GET_DEFENCE_POWER_RANGE) == 0;
		int tempInt = GameData_Default.GetRandomFightMonsterGift();
		if (floorBox != null)
		{
			StaticHelper.Building_AddItem(floorBox.GetID(), 1, (long)this.coin);
			MainGame2DUI.Instance().AddItemObjInScreen(GetActor().GetActorTransform(), floorBox, 1, (long)coin, true);
			if (tempBool)
			{
				StaticHelper.Building_AddItem(floorBox.GetID(), 61, (long)1);
				MainGame2DUI.Instance().AddItemObjInScreen(GetActor().GetActorTransform(), floorBox, 61, 1, true);
			}
			if (tempInt != -1)
			{
				int tempGiftID = tempInt + 6000;
				StaticHelper.Building_AddItem(floorBox.GetID(), tempGiftID, 1);
				MainGame2DUI.Instance().AddItemObjInScreen(GetActor().GetActorTransform(), floorBox, tempGiftID, 1, true);
			}
		}
		else
		{
			MainGame2DUI.Instance().PlayResourceTypeEmitter(1, (long)this.coin, GetActor().GetActorTransform(), null, false);
			if (tempBool)
			{
				MainGame2DUI.Instance().PlayResourceTypeEmitter(61, 1, GetActor().GetActorTransform(), null, false);
			}
			if (tempInt != -1)
			{
				int tempGiftID = tempInt + 6000;
				MainGame2DUI.Instance().PlayResourceTypeEmitter(tempGiftID, 1, GetActor().GetActorTransform(), null, false);
			}
		}
		// Uses the stored floorBoxID rather than the current box, so that ID must match an
		// existing floor box with a building.
		FloorBox FloorBox = FloorController.Instance().GetFloorBox(this.floorBoxID);
		MissionListController.Instance().LogAction_WithAction(14000 + FloorBox.GetBuilding().GetBuildingTypeIndex(), 1, -1, -1);
		StaticHelper.SaveUserProfile_Locally(true);
		GetActor().Delete();
		SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetRes, true);
	}

	public void RandomKillStorageItem()
	{
		MainGame2DUI.Instance().GetActorInforBox().GetStorageInforBox().RandomKillStorageItem();
	}

	public void PlayAnim(ActorWar.BattleAnim _anim)
	{
		switch (_anim)
		{
		case ActorWar.BattleAnim.HIT:
			this.HIT();
			break;
		case ActorWar.BattleAnim.DIE:
			this.DIE();
			break;
		case ActorWar.BattleAnim.WIN:
			this.WIN();
			break;
		default:
			break;
		}
	}

	public void HIT()
	{
	}

	public void DIE()
	{
	}

	public void WIN()
	{
	}

	public void SetColor(Color _color)
	{
		if (sprs != null)
		{
			for (int i = 0; i < sprs.Length; i++)
			{
				sprs[i].color = _color;
			}
		}
	}

	/// <summary>
	/// Stops the battle coroutine along with any others on this component.
	/// </summary>
	public void StopALLCoroutines()
	{
		base.StopAllCoroutines();
	}

	public void SetWar(bool _war)
	{
		this.isWaring = _war;
	}

	public void SetWarPathIndex(int _index)
	{
		this.warPathIndex = _index;
	}

	public void SetFloorBoxID(int _floorBoxID)
	{
		this.floorBoxID = _floorBoxID;
	}

	public void SetFloorBoxID(FloorBox _floorBox)
	{
		this.floorBoxID = _floorBox.GetID();
	}

	public bool IsWaring()
	{
		return this.isWaring;
	}

	public ActorWar.WarType GetWaringType()
	{
		return this.warType;
	}

	public int GetWarPathIndex()
	{
		return this.warPathIndex;
	}

	/// <summary>
	/// Pre-increments, so from index 1 it stores and returns 2.
	/// </summary>
	public int GetNextWarPathIndex()
	{
		return ++this.warPathIndex;
	}

	public int GetATKPower()
	{
		return this.attack;
	}

	public int GetCoin()
	{
		return this.coin;
	}

	public bool IsDie()
	{
		return this.hp <= 0;
	}

	/// <summary>
	/// No target counts as a dead target.
	/// </summary>
	public bool TargetIsDie()
	{
		if (this.monster != null)
		{
			return this.monster.IsDie();
		}
		return true;
	}

	public int GetActorID()
	{
		return this.GetActor().GetID();
	}

	/// <summary>
	/// Looks up the ActorObject on the same transform the first time and caches it.
	/// </summary>
	public ActorObject GetActor()
	{
		if (this.actorObject == null)
		{
			this.actorObject = base.transform.GetComponent<ActorObject>();
		}
		return this.actorObject;
	}

	public Monster GetMonster()
	{
		if (this.monster != null)
		{
			return this.monster;
		}
		return null;
	}

	public enum WarType
	{
		NULL,
		ATTACK,
		DIE
	}

	public enum BattleAnim
	{
		NULL,
		ATTACK,
		HIT,
		DIE,
		WIN
	}
}

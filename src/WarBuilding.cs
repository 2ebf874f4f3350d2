/*
 * Spawns a batch of monsters at the building's floor box and sends each one walking toward floor
 * box 0, and can remove them again. The bool BuildMonster gets a count from StaticHelper, or uses
 * 1 when free. It then starts a coroutine that creates one monster per second, replacing any batch
 * still in progress. ClearMonster stops the coroutine and destroys every tracked monster. The
 * coroutine handle is kept, so OnEnable can resume an interrupted batch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarBuilding : MonoBehaviour
{
	public enum ResReturn
	{
		SUCCESS,
		WAIT_TIME,
		NO_POWER
	}

	public Building building;
	[Header("Setting")]
	public List<GameData_Actor.ActorType> actorsType;
	[Header("Monster")]
	public List<ActorObject> monsters;
	/// <summary>
	/// Handle of the spawn coroutine. It is null when no batch is running and after ClearMonster.
	/// </summary>
	private IEnumerator ienumBuildMonster;

	/// <summary>
	/// Hiding the island stops the batch still spawning; shown again, it goes on where it stopped.
	/// </summary>
	private void OnEnable()
	{
		if (this.ienumBuildMonster != null)
		{
			base.StartCoroutine(this.ienumBuildMonster);
		}
	}

	[ContextMenu("TestBuildMonster")]
	public void TestBuildMonster()
	{
		Debug.Log(this.BuildMonster(true));
	}

	public WarBuilding.ResReturn BuildMonster(bool _free = false)
	{
		// A paid call goes through StaticHelper with this floor box's id. A result of 0 or less is
		// reported as WAIT_TIME, and nothing is spawned.
		int num = (!_free) ? StaticHelper.BuildOneMonster(this.building.GetFloorBox().GetID()) : 1;
		if (num > 0)
		{
			MainGame2DUI.Instance().UpdateSubInforBox(false);
			this.BuildMonster(num);
			return WarBuilding.ResReturn.SUCCESS;
		}
		return WarBuilding.ResReturn.WAIT_TIME;
	}

	public void BuildMonster(int _count)
	{
		if (this.ienumBuildMonster != null)
		{
			// A new batch cancels the previous one. Monsters that were already spawned stay in the
			// list.
			base.StopCoroutine(this.ienumBuildMonster);
			this.ienumBuildMonster = null;
		}
		if (this.monsters == null)
		{
			this.monsters = new List<ActorObject>();
		}
		this.ienumBuildMonster = this.IEnumBuildMonster(_count);
		base.StartCoroutine(this.ienumBuildMonster);
	}

	private IEnumerator IEnumBuildMonster(int _count)
	{
		// One actor type is drawn at random per batch, so every monster in a batch shares that
		// type.
		GameData_Actor.ActorType actorType = this.GetActorType();
		GameObject iMonsterObj = ActorController.Instance().GetActorModel(actorType);
		FloorBox iFloorBox = this.building.GetFloorBox();
		FloorBox iEndFloorBox = FloorController.Instance().GetFloorBox(0);
		bool iInCenter = true;
		for (int i = 0; i < _count; i++)
		{
			// Waits half a second before and after each spawn, so monsters appear one per second,
			// the first after 0.5 s. For example, _count 3 finishes after 3 s.
			yield return new WaitForSeconds(0.5f);
			GameObject iMonster = UnityEngine.Object.Instantiate(iMonsterObj, Vector3.zero, Quaternion.identity) as GameObject;
			iMonster.name = string.Format("Monster_{0}_{1}", actorType, i);
			iMonster.transform.SetParent(ActorController.Instance().GetMonsterLayer());
			iMonster.transform.localPosition = Vector3.zero;
			iMonster.transform.localEulerAngles = Vector3.zero;
			iMonster.transform.localScale = Vector3.one;
			iMonster.SetActive(true);
			ActorObject iActor = iMonster.GetComponent<ActorObject>();
			iActor.Init(i);
			iActor.GetWar().SetFloorBoxID(iFloorBox.GetID());
			iActor.GetStateIcon().AddState(ActorStateIcon.StateIconType.CLICK);
			if (iFloorBox != null)
			{
				iActor.GetMover().SetStartFloorBox(iFloorBox, true, iInCenter, false);
			}
			else
			{
				iActor.GetMover().SetRandomFloorBox(iInCenter);
			}
			if (iEndFloorBox != null)
			{
				iActor.GetMover().SetMoveToFloorBox(iEndFloorBox, iInCenter, false, -1);
			}
			else
			{
				iActor.GetMover().SetEndRandomFloorBox(iInCenter);
			}
			// The monster is recorded before it starts moving, so ClearMonster can find it.
			this.monsters.Add(iActor);
			iActor.GetMover().StartMove(false);
			ActorController.Instance().AddMonster(iActor);
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void ClearMonster()
	{
		if (this.ienumBuildMonster != null)
		{
			base.StopCoroutine(this.ienumBuildMonster);
			this.ienumBuildMonster = null;
		}
		if (this.monsters != null)
		{
			for (int i = 0; i < this.monsters.Count; i++)
			{
				// Entries already destroyed elsewhere compare equal to null under Unity's object
				// equality and are skipped.
				if (this.monsters[i] != null && this.monsters[i].transform != null)
				{
					this.monsters[i].StopMove();
					UnityEngine.Object.Destroy(this.monsters[i].transform.gameObject);
				}
			}
		}
		// A fresh list replaces the old one and drops references to skipped entries as well.
		this.monsters = new List<ActorObject>();
	}

	public GameData_Actor.ActorType GetActorType()
	{
		// Random.Range with int bounds excludes the upper bound, so every index in the list can be
		// picked. An empty list throws.
		return this.actorsType[UnityEngine.Random.Range(0, this.actorsType.Count)];
	}
}

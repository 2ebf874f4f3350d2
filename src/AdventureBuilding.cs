/*
 * Spawns a monster from the model ActorController gives for a type, parents it under tranChild
 * with a reset local transform, puts it on a floor box, and keeps it in monster for GetMonster.
 */
using UnityEngine;

public class AdventureBuilding : MonoBehaviour {
	public Transform tranChild;

	[Header("Monster")]
	public ActorObject 	monster			=	null;

	// Use this for initialization
	void Start () {
	
	}

	public ActorObject BuildMonster(FloorBox _floorBox, GameData_Actor.ActorType _actorType)
	{
		var model = ActorController.Instance().GetActorModel(_actorType);
		
		var actor			=	Instantiate (model, Vector3.zero, Quaternion.identity) as GameObject;
		actor.name			=	string.Format("Monster_{0}", _actorType.ToString());
		actor.transform.SetParent(tranChild);
		// Local values are reset after SetParent so the monster sits exactly at tranChild's
		// origin.
		actor.transform.localPosition 		=	Vector3.zero;
		actor.transform.localEulerAngles 	=	Vector3.zero;
		actor.transform.localScale 		=	Vector3.one;
		actor.SetActive(true);

		monster								=	actor.GetComponent<ActorObject>();
		monster.GetMover().SetStartFloorBox(_floorBox, true, true, false);

		return					monster;
	}

	public ActorObject GetMonster()
	{
		return monster;
	}
}

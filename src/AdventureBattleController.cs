using UnityEngine;

/// <summary>
/// The battle room of the adventure map: one duel against a stage's monster. Both sides pick a
/// weapon each round; a won round scores for the player, a lost one for the enemy, a draw for
/// nobody. The first side to reach the stage's Round score ends the duel. Rounds are counted from 1
/// and include draws; the number of rounds played decides the stars.
/// </summary>
public class AdventureBattleController : MonoBehaviour
{
	/// <summary>
	/// Outcome of a round and of the duel. The values index the result panels of
	/// AdventureGamePlay2DUI: 0 lose, 1 draw, 2 win.
	/// </summary>
	public enum RevertType : int
	{
		LOSE	= 0,
		DRAW	= 1,
		WIN		= 2,
	}

	private static AdventureBattleController instance;

	[Header( "BattleRoom" )]
	public Transform tranSelf;
	public FloorBox floorBoxObj;
	public Transform tranSelfPoint;
	public Transform tranEnemyPoint;

	[Header( "State" )]
	public int floorBoxID = -1;
	public int adventureID = -1;
	public int bestRound = 1;
	public int round = 1;
	public int selfScore = 0;
	public int enemyScore = 0;
	public RevertType revertType = RevertType.DRAW;

	private FloorBox selfFloorBox;
	private FloorBox enemyFloorBox;
	private ActorObject monster;

	public static AdventureBattleController Instance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Opens the room for the stage on map box _fbID: both tiles get the stage's floor, the enemy tile
	/// the stage's building with its monster, and the battle UI starts the first round.
	/// </summary>
	public void StartGame( int _fbID, int _adventureID, Floor.FloorType _floorType, GameData_Actor.ActorType _actorType, int _itemTotalCondition )
	{
		floorBoxID = _fbID;
		adventureID = _adventureID;
		bestRound = GameData_AdventureBattleData.GetAdventureBattleValue( _adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Round );
		round = 1;
		selfScore = 0;
		enemyScore = 0;
		revertType = RevertType.DRAW;

		Show( true );
		selfFloorBox = BuildFloorBox( tranSelfPoint, _floorType );
		enemyFloorBox = BuildFloorBox( tranEnemyPoint, _floorType );

		Building.BuildingType iBuilding = (Building.BuildingType)GameData_AdventureFloorBox.GetAdventureFloorBoxValue( _fbID, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.BuildingID );
		if( enemyFloorBox.InitBuilding( iBuilding ) && enemyFloorBox.GetBuilding().GetAdventureBuilding() != null )
		{
			monster = enemyFloorBox.GetBuilding().GetAdventureBuilding().BuildMonster( enemyFloorBox, _actorType );
		}

		Adventure2DUI.Instance().ShowBattleRoomUI( true );
	}

	/// <summary>
	/// Shows or hides the room. Hiding clears the tiles and the monster and forgets the stage.
	/// </summary>
	public void Show( bool _show )
	{
		if( !_show )
		{
			if( monster != null )
			{
				Destroy( monster.gameObject );
			}
			if( selfFloorBox != null )
			{
				Destroy( selfFloorBox.gameObject );
			}
			if( enemyFloorBox != null )
			{
				Destroy( enemyFloorBox.gameObject );
			}
			monster = null;
			selfFloorBox = null;
			enemyFloorBox = null;
			floorBoxID = -1;
			adventureID = -1;
		}
		tranSelf.gameObject.SetActive( _show );
	}

	private FloorBox BuildFloorBox( Transform _point, Floor.FloorType _floorType )
	{
		GameObject iObj = Instantiate( floorBoxObj.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		iObj.name = _point.name;
		iObj.transform.SetParent( _point );
		iObj.transform.localPosition = Vector3.zero;
		iObj.transform.localScale = Vector3.one;
		iObj.SetActive( true );

		FloorBox iFloorBox = iObj.GetComponent<FloorBox>();
		FloorPoint iPoint = new FloorPoint();
		iPoint.Init( -1, 0, 0, iObj.transform );
		iFloorBox.Init( iPoint );
		iFloorBox.InitFloor( _floorType );
		return iFloorBox;
	}

	/// <summary>
	/// Adds _score to one side. Returns true when that side has reached the stage's Round score; the
	/// duel is then won (self) or lost (enemy).
	/// </summary>
	public bool AddScore( bool _self, int _score )
	{
		if( _self )
		{
			selfScore += _score;
			if( selfScore >= bestRound )
			{
				revertType = RevertType.WIN;
				return true;
			}
		}
		else
		{
			enemyScore += _score;
			if( enemyScore >= bestRound )
			{
				revertType = RevertType.LOSE;
				return true;
			}
		}
		return false;
	}

	public void NextRound()
	{
		round++;
	}

	public void SetGameLose()
	{
		revertType = RevertType.LOSE;
	}

	public int GetFloorBoxID()
	{
		return floorBoxID;
	}

	public int GetAdventureID()
	{
		return adventureID;
	}

	public int GetBestRound()
	{
		return bestRound;
	}

	public int GetRound()
	{
		return round;
	}

	public int GetSelfScore()
	{
		return selfScore;
	}

	public int GetEnemyScore()
	{
		return enemyScore;
	}

	public RevertType GetRevertType()
	{
		return revertType;
	}

	public Transform GetSelfFloorBox()
	{
		return selfFloorBox.GetTransform();
	}

	public Transform GetEnemyFloorBox()
	{
		return enemyFloorBox.GetTransform();
	}
}

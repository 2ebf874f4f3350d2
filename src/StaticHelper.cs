using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/// <summary>
/// Reads and changes the single in-memory UserProfile. Callers change it through here and then
/// call SaveUserProfile_Locally. fb is a floor box ID (a key of getUserFloorBox). Resource codes:
/// -1 empty, below 2000 a ResourceType, 2000+building, 6000+item, 30000+mission action. Times are
/// yyyyMMddHHmmss longs on the MonkeyTimer clock.
/// </summary>
public static class StaticHelper
{
	public const string SAVE_FILE_NAME = "UserProfile.dat";

	// Starting values of a new profile.
	public const int START_COINS = 200;
	public const int START_GEMS = 10;
	public static readonly int[,] START_ITEMS = new int[,] { { 6, 5 }, { 16, 5 } };		// item ID, count
	public static readonly int[] START_DISPLAY_ITEMS = new int[] { 6, 11, 16, 14 };		// store bar slots 0-3
	public const int START_ACTOR_COUNT = 2;
	public const int START_ARMY = 10;

	// Items held without any store house; each built STORE adds its StoreVal and level bonus.
	public const long BASE_STORAGE_SIZE = 50;
	public const int MAX_BUILDING_LEVEL = 10;
	// Seconds a house waits before its next request.
	public const int NEXT_MISSION_WAIT_TIME = 300;
	// Seconds a monster den needs to fill up again.
	public const int MONSTER_CREATE_TIME = 300;
	// Every this many finished jobs pay an advertising gift box.
	public const int FINISH_JOB_GIFT_COUNT = 10;
	// Characters refused in an island name.
	public const string LIMIT_CHAR = "<>{}[]|\\\"";

	private static UserProfile userProfile = null;

	#region Profile
	/// <summary>
	/// The current profile: loaded from the save file the first time, or new when there is no
	/// file or the file cannot be read. Never null.
	/// </summary>
	public static UserProfile GetUserProfile()
	{
		if (userProfile == null)
		{
			string path = GetSavePath();
			if (File.Exists(path))
			{
				userProfile = ByteArrayToUserProfile(File.ReadAllBytes(path));
				if (userProfile == null)
					Debug.LogWarning("Save file is damaged, a new profile is started : " + path);
			}
			if (userProfile == null)
				CreateNewProfile();
		}
		return userProfile;
	}

	/// <summary>
	/// Makes a new profile from the default tables and makes it the current one.
	/// </summary>
	public static UserProfile CreateNewProfile()
	{
		UserProfile up = new UserProfile();
		long now = Now();
		up.setUID(Guid.NewGuid().ToString("N"));
		up.setUserDisplayName("Island");
		up.setUserCreateAccountTime(now);
		up.setUserCoins(START_COINS);
		up.setUserDiamond(START_GEMS);
		up.setUserFloorLevel(1);

		for (int i = 0; i < GameData_Default.DefaultFloorBoxData.GetLength(0); i++)
		{
			UserFloorBox ufb = new UserFloorBox();
			ufb.setFBID(i);
			ufb.setFloorID(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.Floor));
			ufb.setBuildingID(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.Building));
			ufb.setDisplay(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.DisplayIndex) == 1);
			// UnLockIndex 1 = open at start.
			ufb.setLock(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.UnLockIndex) != 1);
			ufb.setFlip(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.Flip) == 1);
			up.getUserFloorBox().Add(i, ufb);
		}

		for (int i = 0; i < START_ACTOR_COUNT; i++)
		{
			UserActor actor = new UserActor();
			actor.setActorID(i);
			actor.setBirthDay(now);
			up.getUserActor().Add(i, actor);
		}

		for (int i = 0; i < START_ITEMS.GetLength(0); i++)
			up.getUserItem().Add(START_ITEMS[i, 0], NewUserItem(START_ITEMS[i, 0], START_ITEMS[i, 1]));

		for (int i = 0; i < START_DISPLAY_ITEMS.Length; i++)
			up.getUserDisplayItem().Add(i, NewUserItem(START_DISPLAY_ITEMS[i], 0));

		// A mission whose UnLock names itself is shown from the start; the others wait for theirs.
		for (int i = 0; i < GameData_MissionListData.GetMissionCount(); i++)
		{
			UserMission mission = new UserMission();
			mission.setMissionID(i);
			mission.setDisplay(GameData_MissionListData.GetMissionListValue(i, GameData_MissionListData.MissionListDataEnum.UnLock) == i);
			mission.setDisplayDay(now);
			up.getUserMission().Add(i, mission);
		}

		// The first adventure is open; each win opens the next.
		for (int i = 0; i < GameData_AdventureBattleData.AdventureBattleData.GetLength(0); i++)
		{
			UserAdventure adventure = new UserAdventure();
			adventure.setAdventureID(i);
			adventure.setLock(i != GameData_AdventureFloorBox.GetAdventureFloorBoxValue(0, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex));
			up.getUserAdventure().Add(i, adventure);
		}

		// 1000 army, 1010 army refill time (Java ms), 1101-1110 explore land pages opened.
		up.getUserSettingMap().Add(1000, NewUserItem(1000, START_ARMY));
		up.getUserSettingMap().Add(1010, NewUserItem(1010, getTimeInJavaLong(MonkeyTimer.GetUnbiasedNow())));
		for (int i = 1101; i <= 1110; i++)
			up.getUserSettingMap().Add(i, NewUserItem(i, 0));

		userProfile = up;
		return up;
	}

	/// <summary>
	/// Replaces the current profile, e.g. with a copy loaded from the cloud.
	/// </summary>
	public static void UpdateUserProfile(UserProfile _userProfile)
	{
		userProfile = _userProfile;
	}

	/// <summary>
	/// Writes the current profile to the save file. The file is written on every call, so _now
	/// (true from most callers) changes nothing.
	/// </summary>
	public static void SaveUserProfile_Locally(bool _now = false)
	{
		File.WriteAllBytes(GetSavePath(), UserProfileToByteArray());
	}

	public static byte[] UserProfileToByteArray()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(ms))
			{
				GetUserProfile().serialize(writer);
			}
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Reads a profile written by UserProfileToByteArray. Null when the bytes are missing, short,
	/// too long or otherwise not a profile.
	/// </summary>
	public static UserProfile ByteArrayToUserProfile(byte[] _data)
	{
		if (_data == null || _data.Length == 0)
			return null;
		try
		{
			using (MemoryStream ms = new MemoryStream(_data))
			using (BinaryReader reader = new BinaryReader(ms))
			{
				UserProfile up = new UserProfile();
				up.deserialize(reader);
				if (ms.Position != ms.Length)
					throw new InvalidDataException("extra bytes after the profile");
				return up;
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("ByteArrayToUserProfile : bad data (" + e.Message + ")");
			return null;
		}
	}

	private static string GetSavePath()
	{
		return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
	}
	#endregion

	#region Resources
	/// <summary>
	/// Amount held of a resource code; 0 for codes that are not held.
	/// </summary>
	public static long GetResourceTypeCount(int _resType)
	{
		UserProfile up = GetUserProfile();
		switch ((ResourceType)GetResourceType(_resType))
		{
			case ResourceType.Coins:
				return (long)(double)up.getUserCoins();
			case ResourceType.Gems:
				return (long)(double)up.getUserDiamond();
			case ResourceType.Star:
			case ResourceType.IslandExp:
				return up.getUserFloorExp();
			case ResourceType.Civil:
				return GetCivilCount();
			case ResourceType.Defence:
				return GetDefenceCount();
			case ResourceType.Item:
				return GetItemCount(GetResourceType_ItemID(_resType));
			case ResourceType.Building:
				return GetBuildingCount(GetResourceType_BuildingID(_resType));
			default:
				return 0;
		}
	}

	/// <summary>
	/// Takes _count of a resource when that much is held; nothing is taken otherwise. An empty
	/// slot (-1) or a count of 0 takes nothing and succeeds.
	/// </summary>
	public static bool UseResourceType(int _resType, long _count)
	{
		if (_resType == -1 || _count <= 0)
			return true;
		UserProfile up = GetUserProfile();
		switch ((ResourceType)GetResourceType(_resType))
		{
			case ResourceType.Coins:
				return UserProfileValue_UseCoin(_count);
			case ResourceType.Gems:
				return UserProfileValue_UseGem(_count);
			case ResourceType.Defence:
				if (up.getDefencePower() < _count)
					return false;
				up.setDefencePower(up.getDefencePower() - _count);
				return true;
			case ResourceType.Item:
				UserItem item;
				if (!up.getUserItem().TryGetValue(GetResourceType_ItemID(_resType), out item) || item.getCount() < _count)
					return false;
				item.setCount(item.getCount() - _count);
				return true;
			default:
				return false;
		}
	}

	public static bool IsRescoureTypeCountMoreThat(int _resType, long _count)
	{
		return _resType == -1 || GetResourceTypeCount(_resType) >= _count;
	}

	/// <summary>
	/// Category of a code: Action, Item, Building or FloorBoxType for the ranges, else the code
	/// itself.
	/// </summary>
	public static int GetResourceType(int _resType)
	{
		if (_resType >= (int)ResourceType.Action) return (int)ResourceType.Action;
		if (_resType >= (int)ResourceType.Item) return (int)ResourceType.Item;
		if (_resType >= (int)ResourceType.Building) return (int)ResourceType.Building;
		if (_resType >= (int)ResourceType.FloorBoxType) return (int)ResourceType.FloorBoxType;
		return _resType;
	}

	public static int GetResourceType_ItemID(int _resType)
	{
		return _resType - (int)ResourceType.Item;
	}

	public static int GetResourceType_BuildingID(int _resType)
	{
		return _resType - (int)ResourceType.Building;
	}

	public static int GetResourceType_ActionID(int _resType)
	{
		return _resType - (int)ResourceType.Action;
	}

	/// <summary>
	/// Building ID carried by an action code, e.g. 36004 with UpgradeBuilding gives 4.
	/// </summary>
	public static int GetBuildingIDWithMissionActionID(int _resType, MissionListController.MissionActionType _actionType, bool _unused)
	{
		return _resType - (int)ResourceType.Action - (int)_actionType;
	}

	public static string GetResTypeName(int _resType)
	{
		switch ((ResourceType)GetResourceType(_resType))
		{
			case ResourceType.Item:
				return GameText.getInstance().GetItem(GetResourceType_ItemID(_resType));
			case ResourceType.Building:
				return GameText.getInstance().GetBuilding(GetResourceType_BuildingID(_resType));
			default:
				return GameText.getInstance().GetResType(_resType);
		}
	}

	/// <summary>
	/// Adds coins (a negative value spends them). Refused when the result would be below zero.
	/// _notify updates the coin labels.
	/// </summary>
	public static bool addUserProfileValue_Coin(double _val, bool _notify = true)
	{
		UserProfile up = GetUserProfile();
		if (up.getUserCoins() + _val < 0)
			return false;
		up.setUserCoins(up.getUserCoins() + _val);
		if (_notify)
			NotifyResource(ResourceType.Coins, up.getUserCoins());
		return true;
	}

	public static bool addUserProfileValue_Gem(double _val, bool _notify = true)
	{
		UserProfile up = GetUserProfile();
		if (up.getUserDiamond() + _val < 0)
			return false;
		up.setUserDiamond(up.getUserDiamond() + _val);
		if (_notify)
			NotifyResource(ResourceType.Gems, up.getUserDiamond());
		return true;
	}

	/// <summary>
	/// Pays coins when enough are held; false means short and nothing is paid.
	/// </summary>
	public static bool UserProfileValue_UseCoin(long _count)
	{
		return _count >= 0 && addUserProfileValue_Coin(-_count);
	}

	public static bool UserProfileValue_UseGem(long _count)
	{
		return _count >= 0 && addUserProfileValue_Gem(-_count);
	}

	private static void NotifyResource(ResourceType _type, double _val)
	{
		GameStartUpManager manager = GameStartUpManager.GetInstance();
		if (manager != null)
			manager.UpdateResourceListeners(_type, _val);
	}

	/// <summary>
	/// Adds items; _itemID is an item ID or its 6000+ code. Only what fits in the free storage
	/// (GetStorageSize - GetALLItemCount) is kept.
	/// </summary>
	public static void addUserProfileValue_Item(int _itemID, double _count)
	{
		if (_itemID >= (int)ResourceType.Item)
			_itemID = GetResourceType_ItemID(_itemID);
		long add = (long)Math.Min(_count, GetStorageSize() - GetALLItemCount());
		if (add <= 0)
			return;
		UserItem item;
		if (!GetUserProfile().getUserItem().TryGetValue(_itemID, out item))
		{
			item = NewUserItem(_itemID, 0);
			GetUserProfile().getUserItem().Add(_itemID, item);
		}
		item.setCount(item.getCount() + add);
	}

	public static long GetUserItem(Item.ItemType _itemType)
	{
		return GetItemCount((int)_itemType);
	}

	private static long GetItemCount(int _itemID)
	{
		UserItem item;
		return GetUserProfile().getUserItem().TryGetValue(_itemID, out item) ? item.getCount() : 0;
	}

	/// <summary>
	/// Adds island exp; each IslandLevel Exp reached is taken off and raises the level, up to
	/// MAX_ISLAND_LEVEL. True when the level went up; the new level is then sent to analytics.
	/// </summary>
	public static bool addUserProfileValue_IslandExp(double _val)
	{
		UserProfile up = GetUserProfile();
		int level = up.getUserFloorLevel();
		long exp = up.getUserFloorExp() + (long)_val;
		bool levelUp = false;
		while (level < GameData_Default.MAX_ISLAND_LEVEL && exp >= GameData_Default.GetIslandLevelValue(level, GameData_Default.IslandLevelEnum.Exp))
		{
			exp -= GameData_Default.GetIslandLevelValue(level, GameData_Default.IslandLevelEnum.Exp);
			level++;
			levelUp = true;
		}
		up.setUserFloorLevel(level);
		up.setUserFloorExp(exp);
		if (levelUp)
			UnityAnalyticsManager.UserLevelUpIslandDataEvent(level.ToString());
		return levelUp;
	}

	public static int GetIslandLevel()
	{
		return GetUserProfile().getUserFloorLevel();
	}

	public static void addUserProfileValue_DefencePower(double _val)
	{
		GetUserProfile().setDefencePower(GetUserProfile().getDefencePower() + _val);
	}

	/// <summary>
	/// Sum of CivilVal over finished buildings.
	/// </summary>
	public static long GetCivilCount()
	{
		long count = 0;
		foreach (UserFloorBox ufb in GetUserProfile().getUserFloorBox().Values)
			if (IsBuilt(ufb))
				count += GameData_Building.GetBuildingValue(ufb.getBuildingID(), GameData_Building.BuildingDataEnum.CivilVal);
		return count;
	}

	public static long GetDefenceCount()
	{
		return (long)(double)GetUserProfile().getDefencePower();
	}

	/// <summary>
	/// Sum of DefenceVal over finished buildings.
	/// </summary>
	public static long GetMaxDefenceCount()
	{
		long count = 0;
		foreach (UserFloorBox ufb in GetUserProfile().getUserFloorBox().Values)
			if (IsBuilt(ufb))
				count += GameData_Building.GetBuildingValue(ufb.getBuildingID(), GameData_Building.BuildingDataEnum.DefenceVal);
		return count;
	}

	/// <summary>
	/// BASE_STORAGE_SIZE plus StoreVal and the level bonus of every finished store house.
	/// </summary>
	public static long GetStorageSize()
	{
		long size = BASE_STORAGE_SIZE;
		foreach (UserFloorBox ufb in GetUserProfile().getUserFloorBox().Values)
			if (IsBuilt(ufb) && GetFloorBoxType(ufb) == FloorBox.FloorBoxType.STORE)
				size += GameData_Building.GetBuildingValue(ufb.getBuildingID(), GameData_Building.BuildingDataEnum.StoreVal) + GameData_Building.GetStoreValueByLevel(ufb.getLevel());
		return size;
	}

	public static long GetALLItemCount()
	{
		long count = 0;
		foreach (UserItem item in GetUserProfile().getUserItem().Values)
			count += item.getCount();
		return count;
	}
	#endregion

	#region FloorBox / Building
	/// <summary>
	/// The live record of a floor box, or null for an unknown ID.
	/// </summary>
	public static UserFloorBox GetFloorBox(int _fb)
	{
		UserFloorBox ufb;
		return GetUserProfile().getUserFloorBox().TryGetValue(_fb, out ufb) ? ufb : null;
	}

	/// <summary>
	/// First floor box holding that building, or -1.
	/// </summary>
	public static int GetFloorBoxID(Building.BuildingType _buildingType)
	{
		foreach (KeyValuePair<ObscuredInt, UserFloorBox> data in GetUserProfile().getUserFloorBox())
			if (data.Value.getBuildingID() == (int)_buildingType)
				return data.Key;
		return -1;
	}

	/// <summary>
	/// Floor boxes holding that building, finished or still being built.
	/// </summary>
	public static int GetBuildingCount(int _buildingID)
	{
		int count = 0;
		foreach (UserFloorBox ufb in GetUserProfile().getUserFloorBox().Values)
			if (ufb.getBuildingID() == _buildingID)
				count++;
		return count;
	}

	/// <summary>
	/// Floor boxes holding any building other than rubble.
	/// </summary>
	public static int GetBuildingCount()
	{
		int count = 0;
		foreach (UserFloorBox ufb in GetUserProfile().getUserFloorBox().Values)
			if (ufb.getBuildingID() > 0 && GetFloorBoxType(ufb) != FloorBox.FloorBoxType.RUBBLISH)
				count++;
		return count;
	}

	public static int GetCountOfBuilding(Building.BuildingType _buildingType)
	{
		return GetBuildingCount((int)_buildingType);
	}

	/// <summary>
	/// Actors that came with a building of that type.
	/// </summary>
	public static int GetCountOfActorBuildIn(Building.BuildingType _buildingType)
	{
		int count = 0;
		foreach (UserActor actor in GetUserProfile().getUserActor().Values)
			if (actor.getBuildingID() == (int)_buildingType)
				count++;
		return count;
	}

	/// <summary>
	/// Puts a new building (level 1, no request) on the floor box; while _isBuilding its build
	/// runs from now for the building's BuildTime.
	/// </summary>
	public static UserFloorBox NewBuilding(int _fb, Building.BuildingType _buildingType, bool _isBuilding)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return null;
		ufb.setBuildingID((int)_buildingType);
		ufb.setLevel(1);
		ufb.setExp(0);
		ufb.setMaxExp(GetLevelUpExp(ufb));
		ufb.setMissionID(-1);
		ufb.setMissionLevel(0);
		ufb.setNextMissionTime(0);
		ufb.setIsWorking(false);
		ufb.setIsBuilding(_isBuilding);
		ufb.setStartBuildTime(Now());
		ufb.setEndBuildTime(MonkeyTimer.NextTimeYMDHMSLong((long)GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.BuildTime)));
		return ufb;
	}

	/// <summary>
	/// The builders have arrived: the build time is counted again from now.
	/// </summary>
	public static UserFloorBox UpdateBuildDetail(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb != null && ufb.getIsBuilding())
		{
			ufb.setStartBuildTime(Now());
			ufb.setEndBuildTime(MonkeyTimer.NextTimeYMDHMSLong((long)GameData_Building.GetBuildingValue(ufb.getBuildingID(), GameData_Building.BuildingDataEnum.BuildTime)));
		}
		return ufb;
	}

	/// <summary>
	/// Ends the build; calling it again for a finished building also returns true.
	/// </summary>
	public static bool BuildedBuilding(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return false;
		if (ufb.getIsBuilding())
		{
			ufb.setIsBuilding(false);
			ufb.setEndBuildTime(Now());
		}
		return true;
	}

	public static void SaveFloorBox_Building(int _fb, Building.BuildingType _buildingType)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb != null)
			ufb.setBuildingID((int)_buildingType);
	}

	public static void SaveFloorBox_Floor(int _fb, Floor.FloorType _floorType)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb != null)
			ufb.setFloorID((int)_floorType);
	}

	public static void FlipBuilding(int _fb, bool _flip)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb != null)
			ufb.setFlip(_flip);
	}

	/// <summary>
	/// Keeps a building's drop in that floor box's items (key = resource code) until it is
	/// picked up. An empty slot (-1) or a count of 0 keeps nothing.
	/// </summary>
	public static void Building_AddItem(int _fb, int _resType, long _count)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || _resType == -1 || _count <= 0)
			return;
		UserItem item;
		if (!ufb.getUserItem().TryGetValue(_resType, out item))
		{
			item = NewUserItem(_resType, 0);
			ufb.getUserItem().Add(_resType, item);
		}
		item.setCount(item.getCount() + _count);
	}

	/// <summary>
	/// Adds building exp; each UpGradeType Exp reached is taken off and raises the level, up to
	/// MAX_BUILDING_LEVEL. True when the level went up.
	/// </summary>
	public static bool addUserProfileValue_BuildingExp(int _fb, long _exp)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || ufb.getBuildingID() <= 0)
			return false;
		bool levelUp = false;
		ufb.setExp(ufb.getExp() + _exp);
		while (ufb.getLevel() < MAX_BUILDING_LEVEL && GetLevelUpExp(ufb) > 0 && ufb.getExp() >= GetLevelUpExp(ufb))
		{
			ufb.setExp(ufb.getExp() - GetLevelUpExp(ufb));
			ufb.setLevel(ufb.getLevel() + 1);
			levelUp = true;
		}
		ufb.setMaxExp(GetLevelUpExp(ufb));
		return levelUp;
	}

	private static long GetLevelUpExp(UserFloorBox _ufb)
	{
		int upGradeType = GameData_Building.GetBuildingValue(_ufb.getBuildingID(), GameData_Building.BuildingDataEnum.UpGradeType);
		return GameData_Building.GetUpgradeTypeValue(upGradeType, _ufb.getLevel(), GameData_Building.UpGradeTypeDataEnum.Exp);
	}

	private static bool IsBuilt(UserFloorBox _ufb)
	{
		return _ufb.getBuildingID() > 0 && !_ufb.getIsBuilding();
	}

	private static FloorBox.FloorBoxType GetFloorBoxType(UserFloorBox _ufb)
	{
		return (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_ufb.getBuildingID(), GameData_Building.BuildingDataEnum.FloorBoxType);
	}
	#endregion

	#region Job / Actor
	/// <summary>
	/// The live record of an actor, or null for an unknown ID.
	/// </summary>
	public static UserActor GetActor(int _actorID)
	{
		UserActor actor;
		return GetUserProfile().getUserActor().TryGetValue(_actorID, out actor) ? actor : null;
	}

	/// <summary>
	/// Records the actor as working in the floor box; false when it is already recorded there.
	/// </summary>
	public static bool AddJobByFloorBoxAndActor(int _fb, int _actorID)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		UserActor actor = GetActor(_actorID);
		if (ufb == null || actor == null || ufb.getUserWorker().ContainsKey(_actorID))
			return false;
		ufb.getUserWorker().Add(_actorID, actor);
		actor.setWorkIn(_fb);
		return true;
	}

	/// <summary>
	/// Frees the floor box's workers. When a job was running, each worker is credited with the
	/// job's time and an equal share of its income.
	/// </summary>
	public static void RemoveJobByFloorBox(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return;
		int workers = ufb.getUserWorker().Count;
		foreach (ObscuredInt key in ufb.getUserWorker().Keys)
		{
			UserActor actor = GetActor(key);
			if (actor == null)
				continue;
			if (actor.getWorkIn() == _fb)
				actor.setWorkIn(-1);
			if (ufb.getIsWorking())
			{
				actor.setTotalWorkedTime(actor.getTotalWorkedTime() + Math.Max(0, MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(ufb.getEndWorkTime(), ufb.getStartWorkTime())));
				actor.setTotalInCome(actor.getTotalInCome() + (double)ufb.getInCome() / workers);
			}
		}
		ufb.getUserWorker().Clear();
	}

	public static void ClearActorJob(int _actorID)
	{
		UserActor actor = GetActor(_actorID);
		if (actor == null)
			return;
		UserFloorBox ufb = GetFloorBox(actor.getWorkIn());
		if (ufb != null)
			ufb.getUserWorker().Remove(_actorID);
		actor.setWorkIn(-1);
	}

	public static void SetFightMonsterCoin(int _actorID, int _coin)
	{
		UserActor actor = GetActor(_actorID);
		if (actor != null)
			actor.setFightCoin(_coin);
	}

	/// <summary>
	/// The workers are ready: the job runs from now until _endTime.
	/// </summary>
	public static void SetJobDetail(int _fb, long _endTime)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return;
		ufb.setStartWorkTime(Now());
		ufb.setEndWorkTime(_endTime);
	}

	/// <summary>
	/// Starts (or stops) a job in the floor box; _inCome is the coins the job pays.
	/// </summary>
	public static void SaveFloorBox_Working(int _fb, bool _working, long _endTime, long _inCome)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return;
		ufb.setIsWorking(_working);
		ufb.setStartWorkTime(Now());
		ufb.setEndWorkTime(_endTime);
		ufb.setInCome(_inCome);
	}

	public static bool IsFinishWorking(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		return ufb != null && ufb.getIsWorking() && Now() >= ufb.getEndWorkTime();
	}

	/// <summary>
	/// Closes a finished job and adds its time and income to the totals. False when no job is
	/// finished, so a job pays only once.
	/// </summary>
	public static bool SaveFloorBox_WorkingFinish(int _fb)
	{
		if (!IsFinishWorking(_fb))
			return false;
		UserFloorBox ufb = GetFloorBox(_fb);
		long workedTime = Math.Max(0, MonkeyTimer.GetSubTotoralSec_YYMMDDHHMMSS(ufb.getEndWorkTime(), ufb.getStartWorkTime()));
		ufb.setIsWorking(false);
		ufb.setWorkedTime(workedTime);
		ufb.setTotalWorkedTime(ufb.getTotalWorkedTime() + workedTime);
		ufb.setTotalInCome(ufb.getTotalInCome() + ufb.getInCome());
		GetUserProfile().setInCome(GetUserProfile().getInCome() + ufb.getInCome());
		return true;
	}

	/// <summary>
	/// A running job ends now.
	/// </summary>
	public static bool SaveFloorBox_WorkingSpeedUp(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || !ufb.getIsWorking())
			return false;
		ufb.setEndWorkTime(Now());
		return true;
	}

	/// <summary>
	/// Counts a finished job; true on every FINISH_JOB_GIFT_COUNT-th.
	/// </summary>
	public static bool FinishOneJob()
	{
		UserProfile up = GetUserProfile();
		up.setFinishJobCount(up.getFinishJobCount() + 1);
		if (up.getFinishJobCount() < FINISH_JOB_GIFT_COUNT)
			return false;
		up.setFinishJobCount(0);
		return true;
	}
	#endregion

	#region House Mission
	/// <summary>
	/// Draws the house's next request: row GetMissionData(MissionType, MissionLevel) + 0..4 of
	/// MissionSetData9. With _onlyNew a house that already has a request keeps it. _waitTime
	/// makes the request open after NEXT_MISSION_WAIT_TIME, else at once. False when there is no
	/// data for the house.
	/// </summary>
	public static bool NewFloorBox_Mission(int _fb, bool _onlyNew, bool _waitTime)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || ufb.getBuildingID() <= 0 || (_onlyNew && ufb.getMissionID() != -1))
			return false;
		int missionType = GameData_Building.GetBuildingValue(ufb.getBuildingID(), GameData_Building.BuildingDataEnum.MissionType);
		if (missionType < 0 || missionType >= GameData_MissionData.MissionData.GetLength(0))
			return false;
		int missionID = GameData_MissionData.GetMissionData(missionType, ufb.getMissionLevel()) + UnityEngine.Random.Range(0, 5);
		if (missionID >= GameData_MissionData.MissionSetData9.GetLength(0))
			return false;
		ufb.setMissionID(missionID);
		ufb.setNextMissionTime(_waitTime ? MonkeyTimer.NextTimeYMDHMSLong((long)NEXT_MISSION_WAIT_TIME) : Now());
		return true;
	}

	/// <summary>
	/// Sets the house's request (-1 = none) and adds _addLevel to its request level; _finish
	/// marks the current request done, which raises the level by one more. A finish with no
	/// request open returns false, so a request is paid only once.
	/// </summary>
	public static bool SaveFloorBox_Mission(int _fb, int _addLevel, int _missionID, bool _finish)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || (_finish && ufb.getMissionID() == -1))
			return false;
		ufb.setMissionID(_missionID);
		ufb.setMissionLevel(ufb.getMissionLevel() + _addLevel + (_finish ? 1 : 0));
		return true;
	}

	public static bool SkipFloorBox_MissionTime(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null)
			return false;
		ufb.setNextMissionTime(Now());
		return true;
	}

	public static void PrintHouseMssion(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb != null)
			DebugLog(string.Format("House({0}) MissionID : {1}, MissionLevel : {2}, NextMissionTime : {3}", _fb, ufb.getMissionID(), ufb.getMissionLevel(), ufb.getNextMissionTime()));
	}
	#endregion

	#region Mission List
	public static UserMission GetMission(int _missionID)
	{
		UserMission mission;
		return GetUserProfile().getUserMission().TryGetValue(_missionID, out mission) ? mission : null;
	}

	/// <summary>
	/// Adds _count to requirement slot 0-2.
	/// </summary>
	public static void UpdateMission(int _missionID, int _index, long _count)
	{
		UserMission mission = GetMission(_missionID);
		if (mission == null)
			return;
		switch (_index)
		{
			case 0: mission.setCount1(mission.getCount1() + _count); break;
			case 1: mission.setCount2(mission.getCount2() + _count); break;
			case 2: mission.setCount3(mission.getCount3() + _count); break;
		}
	}

	/// <summary>
	/// True when every used requirement slot has reached its ReqCount.
	/// </summary>
	public static bool CheckMissionFinish(int _missionID)
	{
		UserMission mission = GetMission(_missionID);
		if (mission == null)
			return false;
		long[] counts = new long[] { mission.getCount1(), mission.getCount2(), mission.getCount3() };
		bool used = false;
		for (int i = 0; i < 3; i++)
		{
			int req = GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.Requirement1 + i);
			if (req < 0)
				continue;
			used = true;
			if (counts[i] < GameData_MissionListData.GetMissionListValue(_missionID, GameData_MissionListData.MissionListDataEnum.ReqCount1 + i))
				return false;
		}
		return used;
	}

	public static void FinishMission(int _missionID)
	{
		UserMission mission = GetMission(_missionID);
		if (mission != null)
			mission.setFinish(true);
	}

	public static void DisplayMission(int _missionID)
	{
		UserMission mission = GetMission(_missionID);
		if (mission == null)
			return;
		mission.setDisplay(true);
		mission.setDisplayDay(Now());
	}

	public static void ShowedMission(int _missionID)
	{
		UserMission mission = GetMission(_missionID);
		if (mission != null)
			mission.setShowed(true);
	}

	/// <summary>
	/// Marks a finished mission's reward as taken; false when not finished or already taken. The
	/// reward itself is paid by the caller.
	/// </summary>
	public static bool GetMissionGift(int _missionID)
	{
		UserMission mission = GetMission(_missionID);
		if (mission == null || !mission.getFinish() || mission.getGeted())
			return false;
		mission.setGeted(true);
		return true;
	}
	#endregion

	#region Adventure
	public static UserAdventure GetAdventure(int _adventureID)
	{
		UserAdventure adventure;
		return GetUserProfile().getUserAdventure().TryGetValue(_adventureID, out adventure) ? adventure : null;
	}

	/// <summary>
	/// Records a played stage (tallies, best star, play day). After a win the stage that the
	/// adventure map's next box holds is unlocked and returned; otherwise -1.
	/// </summary>
	public static int UpdateAdventure(int _adventureID, bool _win, int _star)
	{
		UserAdventure adventure = GetAdventure(_adventureID);
		if (adventure == null)
			return -1;
		adventure.setPlayDay(Now());
		if (!_win)
		{
			adventure.setTotalLosedTime(adventure.getTotalLosedTime() + 1);
			return -1;
		}
		adventure.setTotalWinedTime(adventure.getTotalWinedTime() + 1);
		if (_star > adventure.getStar())
			adventure.setStar(_star);

		for (int i = 0; i < GameData_AdventureFloorBox.AdventureFloorBoxData.GetLength(0); i++)
		{
			if (GameData_AdventureFloorBox.GetAdventureFloorBoxValue(i, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex) != _adventureID)
				continue;
			int nextFB = GameData_AdventureFloorBox.GetAdventureFloorBoxValue(i, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.NextFBID);
			UserAdventure next = GetAdventure(GameData_AdventureFloorBox.GetAdventureFloorBoxValue(nextFB, GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex));
			if (next == null || next == adventure)
				return -1;
			next.setLock(false);
			return next.getAdventureID();
		}
		return -1;
	}

	public static bool IsLockedAdventure(int _adventureID)
	{
		UserAdventure adventure = GetAdventure(_adventureID);
		return adventure == null || adventure.getLock();
	}

	/// <summary>
	/// Time of the last free weapon claim (0 = never).
	/// </summary>
	public static long GetFreeAdventureItemTime()
	{
		return GetUserProfile().getFreeAdventureItemTime();
	}

	public static void SetFreeAdventureTime()
	{
		GetUserProfile().setFreeAdventureItemTime(Now());
	}
	#endregion

	#region Monster / LuckDrop / FreeCoin
	/// <summary>
	/// Releases the den's monsters when it is full and starts refilling it; 0 while it refills.
	/// </summary>
	public static int BuildOneMonster(int _fb)
	{
		int count = GetCountOfMonster(_fb);
		if (count > 0)
			GetFloorBox(_fb).setBuildMonsterTime(MonkeyTimer.NextTimeYMDHMSLong((long)MONSTER_CREATE_TIME));
		return count;
	}

	/// <summary>
	/// Monsters ready in the den: its MonsterCount once the refill time has passed, else 0.
	/// </summary>
	public static int GetCountOfMonster(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || Now() < ufb.getBuildMonsterTime())
			return 0;
		return ufb.getMonsterCount();
	}

	/// <summary>
	/// Time left until the den is full again, or "" when it is full.
	/// </summary>
	public static string GetNextMonsterCreateTime(int _fb)
	{
		UserFloorBox ufb = GetFloorBox(_fb);
		if (ufb == null || Now() >= ufb.getBuildMonsterTime())
			return string.Empty;
		return MonkeyTimer.TimeFormatYYMMDDHHMMSS_TryParseExact(ufb.getBuildMonsterTime());
	}

	/// <summary>
	/// True once the profile's luck drop time has passed (0 = at once).
	/// </summary>
	public static bool CanLuckDrop()
	{
		return Now() >= GetUserProfile().getLuckDropTime();
	}

	/// <summary>
	/// Seconds until the free-coin reward (the profile's free coin time), 0 when ready.
	/// </summary>
	public static double GetFreeCoinTime_Sec()
	{
		return Math.Max(0, MonkeyTimer.SubTimeYMDHmsInvert(GetUserProfile().getFreeCoinTime()));
	}
	#endregion

	#region StoreBar / Tutorial / Identity
	/// <summary>
	/// The store bar slots 0-3; each item's ItemID is the item shown.
	/// </summary>
	public static Dictionary<ObscuredInt, UserItem> GetDisplayItemList()
	{
		return GetUserProfile().getUserDisplayItem();
	}

	public static void SetStoreBoxItem(int _index, int _itemID)
	{
		UserItem item;
		if (GetDisplayItemList().TryGetValue(_index, out item))
			item.setItemID(_itemID);
		else
			GetDisplayItemList().Add(_index, NewUserItem(_itemID, 0));
	}

	/// <summary>
	/// True while the tutorial is not finished.
	/// </summary>
	public static bool HadTutorial()
	{
		return GetUserProfile().getTutorialFlag() < TutorialController.LAST_TUTORIAL_FLAG;
	}

	public static void SetTutorialFlag(int _flag)
	{
		GetUserProfile().setTutorialFlag(_flag);
	}

	public static string GetIslandName()
	{
		return GetUserProfile().getUserDisplayName();
	}

	/// <summary>
	/// Stores the island name; an empty name or one with LIMIT_CHAR characters is refused.
	/// </summary>
	public static bool SaveIslandName(string _name)
	{
		if (string.IsNullOrEmpty(_name) || FindInputWithLimitChar(_name) != string.Empty)
			return false;
		GetUserProfile().setUserDisplayName(_name);
		return true;
	}

	/// <summary>
	/// The LIMIT_CHAR characters found in the input, or "".
	/// </summary>
	public static string FindInputWithLimitChar(string _input)
	{
		StringBuilder found = new StringBuilder();
		foreach (char c in _input ?? string.Empty)
			if (LIMIT_CHAR.IndexOf(c) >= 0 && found.ToString().IndexOf(c) < 0)
				found.Append(c);
		return found.ToString();
	}

	public static string GetUID()
	{
		return GetUserProfile().getUID();
	}

	/// <summary>
	/// Shows a native message box (a log line off the phones).
	/// </summary>
	public static void CallPhoneMessage(string _title, string _msg)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			IOSNativePopUpManager.showMessage(_title, _msg);
		else if (Application.platform == RuntimePlatform.Android)
			AndroidMessage.Create(_title, _msg);
		else
			Debug.Log(_title + " : " + _msg);
	}
	#endregion

	#region Utils
	public static void DebugLog(string _msg)
	{
		Debug.Log(_msg);
	}

	/// <summary>
	/// Runs _action on _host after _sec seconds.
	/// </summary>
	public static void DispatchAfter(MonoBehaviour _host, Action _action, float _sec)
	{
		_host.StartCoroutine(IEnumDispatchAfter(_action, _sec));
	}

	private static IEnumerator IEnumDispatchAfter(Action _action, float _sec)
	{
		yield return new WaitForSeconds(_sec);
		_action();
	}

	/// <summary>
	/// Milliseconds since 1970-01-01 UTC.
	/// </summary>
	public static long getTimeInJavaLong(DateTime _time)
	{
		return new DateTimeOffset(_time).ToUnixTimeMilliseconds();
	}

	public static DateTime getTimeFromJavaLong(long _time)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(_time).LocalDateTime;
	}

	private static long Now()
	{
		return MonkeyTimer.GetTimeYMDHMSLong();
	}

	private static UserItem NewUserItem(int _itemID, long _count)
	{
		UserItem item = new UserItem();
		item.setItemID(_itemID);
		item.setCount(_count);
		return item;
	}
	#endregion
}

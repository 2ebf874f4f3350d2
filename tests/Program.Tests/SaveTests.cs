/*
 * Tests the player's profile and its save file. Some tests start the game in a new temporary save
 * folder and check the profile built from the start tables, its return after a restart, the
 * fallback on a damaged file and the resource labels. Others only call
 * StaticHelper.CreateNewProfile and test resource codes, items, island experience and jobs. The
 * profile is held statically by StaticHelper and replaced by Game.Start or CreateNewProfile. The
 * last part finds every record type by reflection, fills each field with a value unlike its
 * default, and checks that serializing, deserializing and copying keep every field and byte.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using Xunit;

/// <summary>The save model, its file and the resource labels.</summary>
public class SaveTests
{
	[Fact]
	public void TheFirstStartMakesAProfileFromTheDefaultTables()
	{
		// A new folder holds no save file, so the profile must come from the start constants and
		// default tables.
		Game.Start(Game.NewSaveFolder());
		var profile = StaticHelper.GetUserProfile();
		Assert.Equal(StaticHelper.START_COINS, (double)profile.getUserCoins());
		Assert.Equal(StaticHelper.START_GEMS, (double)profile.getUserDiamond());
		for (int i = 0; i < StaticHelper.START_ITEMS.GetLength(0); i++)
			Assert.Equal(StaticHelper.START_ITEMS[i, 1], StaticHelper.GetUserItem((Item.ItemType)StaticHelper.START_ITEMS[i, 0]));
		Assert.Equal(GameData_Default.DefaultFloorBoxData.GetLength(0), profile.getUserFloorBox().Count);
		for (int i = 0; i < GameData_Default.DefaultFloorBoxData.GetLength(0); i++)
		{
			Assert.Equal(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.Building), (int)StaticHelper.GetFloorBox(i).getBuildingID());
			// A floor box is expected to be locked unless its UnLockIndex is 1.
			Assert.Equal(GameData_Default.GetDefaultFloorBoxValue(i, GameData_Default.DefaultFBDataEnum.UnLockIndex) != 1, StaticHelper.GetFloorBox(i).getLock());
		}
	}

	[Fact]
	public void TheProfileIsSavedOnQuitAndLoadedOnTheNextStart()
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		StaticHelper.addUserProfileValue_Coin(123);
		// Item code 6001 is item type 1, which is why the check after the restart reads type 1.
		StaticHelper.addUserProfileValue_Item(6001, 4);
		StaticHelper.NewBuilding(1, Building.BuildingType._3_FOOD_1_RICE_1_9, true);
		StaticHelper.GetActor(0).setWorkIn(1);
		var before = StaticHelper.GetUserProfile();
		// Restart quits, which is where the save is written, then starts over the same folder.
		Game.Restart(save);

		var after = StaticHelper.GetUserProfile();
		// A different object shows that the profile was read back from the file rather than kept
		// in memory.
		Assert.NotSame(before, after);
		Assert.Equal(StaticHelper.START_COINS + 123, (double)after.getUserCoins());
		Assert.Equal(4, StaticHelper.GetUserItem((Item.ItemType)1));
		Assert.Equal((int)Building.BuildingType._3_FOOD_1_RICE_1_9, (int)StaticHelper.GetFloorBox(1).getBuildingID());
		Assert.Equal(before.getUserFloorBox().Count, after.getUserFloorBox().Count);
		Assert.Equal(1, (int)StaticHelper.GetActor(0).getWorkIn());
		Assert.Equal(before.getUserActor().Count, after.getUserActor().Count);
	}

	[Fact]
	public void ADamagedSaveStartsANewProfile()
	{
		var save = Game.NewSaveFolder();
		Game.Start(save);
		StaticHelper.addUserProfileValue_Coin(500);
		StaticHelper.SaveUserProfile_Locally();
		var file = Path.Combine(save, StaticHelper.SAVE_FILE_NAME);
		var bytes = File.ReadAllBytes(file);
		// Only the first half of the file is kept, so reading it must fail.
		File.WriteAllBytes(file, bytes.Take(bytes.Length / 2).ToArray());

		var log = Game.Log(() => Game.Start(save));
		Assert.Contains("Save file is damaged", log);
		// The 500 added before the save are lost: the damaged file gives way to a new profile with
		// the start coins.
		Assert.Equal(StaticHelper.START_COINS, (double)StaticHelper.GetUserProfile().getUserCoins());
	}

	[Fact]
	public void TheCoinAndDiamondLabelsFollowEachChange()
	{
		Game.Start(Game.NewSaveFolder());
		var labels = UnityEngine.Object.FindObjectsOfType<ResourcLabel>();
		var coins = labels.Single(l => l.thisLabelType == ResourceType.Coins && l.mode == ResourcLabel.special.MainCoinManger);
		var gems = labels.Single(l => l.thisLabelType == ResourceType.Gems && l.mode == ResourcLabel.special.MainDiamondManager);
		Assert.Equal(StaticHelper.START_COINS.ToString(), coins.mainText.GetText());
		Assert.Equal(StaticHelper.START_GEMS.ToString(), gems.mainText.GetText());

		// No frame runs between the change and the check, so the labels must be updated by the
		// change itself.
		StaticHelper.addUserProfileValue_Coin(50);
		StaticHelper.UserProfileValue_UseGem(4);
		Assert.Equal((StaticHelper.START_COINS + 50).ToString(), coins.mainText.GetText());
		Assert.Equal((StaticHelper.START_GEMS - 4).ToString(), gems.mainText.GetText());
	}

	[Fact]
	public void SpendingMoreThanHeldIsRefusedAndItemsKeepToTheStorage()
	{
		Game.Start(Game.NewSaveFolder());
		// Each spend asks for one more than is held; all are refused, and the counts below show
		// that nothing was taken.
		Assert.False(StaticHelper.UserProfileValue_UseCoin(StaticHelper.START_COINS + 1));
		Assert.False(StaticHelper.UseResourceType((int)ResourceType.Gems, StaticHelper.START_GEMS + 1));
		// An item's resource code is 6000 plus its id.
		Assert.False(StaticHelper.UseResourceType(6000 + StaticHelper.START_ITEMS[0, 0], StaticHelper.START_ITEMS[0, 1] + 1));
		Assert.Equal(StaticHelper.START_COINS, StaticHelper.GetResourceTypeCount((int)ResourceType.Coins));
		Assert.Equal(StaticHelper.START_GEMS, StaticHelper.GetResourceTypeCount((int)ResourceType.Gems));
		Assert.Equal(StaticHelper.START_ITEMS[0, 1], StaticHelper.GetResourceTypeCount(6000 + StaticHelper.START_ITEMS[0, 0]));

		StaticHelper.addUserProfileValue_Item(6001, 100000);
		// The huge addition is cut down so that all items together fill the storage exactly.
		Assert.Equal(StaticHelper.GetStorageSize(), StaticHelper.GetALLItemCount());
		StaticHelper.addUserProfileValue_Item(2, 1);
		// With the storage full, one more of item 2 is not kept at all.
		Assert.Equal(0, StaticHelper.GetUserItem((Item.ItemType)2));
	}

	// ---------------------------------------------------------------- rules

	[Fact]
	public void ResourceCodesFallIntoTheirRanges()
	{
		// Codes map to types by range: 1 is coins, 2000 to 5999 are buildings, 6000 starts the
		// items, and 36004 is an action.
		Assert.Equal((int)ResourceType.Coins, StaticHelper.GetResourceType(1));
		Assert.Equal((int)ResourceType.Building, StaticHelper.GetResourceType(2000));
		Assert.Equal((int)ResourceType.Building, StaticHelper.GetResourceType(5999));
		Assert.Equal((int)ResourceType.Item, StaticHelper.GetResourceType(6000));
		Assert.Equal((int)ResourceType.Action, StaticHelper.GetResourceType(36004));
		Assert.Equal(4, StaticHelper.GetBuildingIDWithMissionActionID(36004, MissionListController.MissionActionType.UpgradeBuilding, false));
		StaticHelper.CreateNewProfile();
		Assert.True(StaticHelper.UseResourceType(-1, 10));
	}

	[Fact]
	public void ItemsAreAddedByIDOrByCode()
	{
		StaticHelper.CreateNewProfile();
		// The id 3 and the code 6003 name the same item, so 2 and 5 add up to 7, and spending 7
		// empties it.
		StaticHelper.addUserProfileValue_Item(3, 2);
		StaticHelper.addUserProfileValue_Item(6003, 5);
		Assert.Equal(7, StaticHelper.GetUserItem((Item.ItemType)3));
		Assert.True(StaticHelper.UseResourceType(6003, 7));
		Assert.Equal(0, StaticHelper.GetUserItem((Item.ItemType)3));
	}

	[Fact]
	public void IslandExpCarriesOverLevelsAndStopsAtTheTop()
	{
		var profile = StaticHelper.CreateNewProfile();
		// need is the experience of levels 1 and 2 together.
		long need = GameData_Default.GetIslandLevelValue(1, GameData_Default.IslandLevelEnum.Exp) + GameData_Default.GetIslandLevelValue(2, GameData_Default.IslandLevelEnum.Exp);
		// One short of level 1's experience gives no level up, so the call returns false.
		Assert.False(StaticHelper.addUserProfileValue_IslandExp(GameData_Default.GetIslandLevelValue(1, GameData_Default.IslandLevelEnum.Exp) - 1));
		// The total is now need + 2: it passes both levels, reaching level 3 with 2 experience
		// left over.
		Assert.True(StaticHelper.addUserProfileValue_IslandExp(need - GameData_Default.GetIslandLevelValue(1, GameData_Default.IslandLevelEnum.Exp) + 3));
		Assert.Equal(3, StaticHelper.GetIslandLevel());
		Assert.Equal(2, profile.getUserFloorExp());

		// A billion experience stops at the top level rather than going past it.
		StaticHelper.addUserProfileValue_IslandExp(1e9);
		Assert.Equal(GameData_Default.MAX_ISLAND_LEVEL, StaticHelper.GetIslandLevel());
	}

	[Fact]
	public void AFinishedJobPaysOnceAndAFinishedBuildStaysFinished()
	{
		StaticHelper.CreateNewProfile();
		StaticHelper.NewBuilding(1, Building.BuildingType._3_FOOD_1_RICE_1_9, true);
		Assert.True(StaticHelper.BuildedBuilding(1));
		// Finishing a build a second time still returns true and leaves the box no longer
		// building.
		Assert.True(StaticHelper.BuildedBuilding(1));
		Assert.False(StaticHelper.GetFloorBox(1).getIsBuilding());

		// A job ending 60 from now that pays 30; finishing before its time is refused.
		StaticHelper.SaveFloorBox_Working(1, true, MonkeyTimer.NextTimeYMDHMSLong(60), 30);
		Assert.False(StaticHelper.SaveFloorBox_WorkingFinish(1));
		Assert.True(StaticHelper.SaveFloorBox_WorkingSpeedUp(1));
		Assert.True(StaticHelper.SaveFloorBox_WorkingFinish(1));
		// After the sped-up finish, a second finish is refused, so the income stays at 30.
		Assert.False(StaticHelper.SaveFloorBox_WorkingFinish(1));
		Assert.Equal(30, (double)StaticHelper.GetUserProfile().getInCome());
	}

	[Fact]
	public void EveryRecordTypeSurvivesARoundTripAndACopy()
	{
		var types = typeof(AbstractContent).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(AbstractContent)) && !t.IsAbstract).ToList();
		// A record type added or removed changes this count and fails the test until the count is
		// updated.
		Assert.Equal(11, types.Count);
		foreach (var type in types)
		{
			var record = (AbstractContent)Activator.CreateInstance(type);
			Fill(record, 1);
			var bytes = Bytes(record);

			var read = (AbstractContent)record.NewInstance();
			// Deserializing must read exactly the bytes serialize wrote, no fewer and no more.
			using (var reader = new BinaryReader(new MemoryStream(bytes))) { read.deserialize(reader); Assert.Equal(bytes.Length, reader.BaseStream.Position); }
			Assert.Equal(Dump(record), Dump(read));

			var copy = (AbstractContent)record.NewInstance();
			copy.copyFrom(record);
			Assert.Equal(Dump(record), Dump(copy));
			// A copy must also serialize to the same bytes as the original.
			Assert.Equal(bytes, Bytes(copy));
		}
	}

	[Fact]
	public void BadBytesAreNoProfile()
	{
		StaticHelper.CreateNewProfile();
		var bytes = StaticHelper.UserProfileToByteArray();
		Assert.NotNull(StaticHelper.ByteArrayToUserProfile(bytes));
		// One byte short, one extra zero byte, and no bytes at all each give null instead of a
		// profile.
		Assert.Null(StaticHelper.ByteArrayToUserProfile(bytes.Take(bytes.Length - 1).ToArray()));
		Assert.Null(StaticHelper.ByteArrayToUserProfile(bytes.Concat(new byte[] { 0 }).ToArray()));
		Assert.Null(StaticHelper.ByteArrayToUserProfile(new byte[0]));
	}

	static byte[] Bytes(AbstractContent record)
	{
		var stream = new MemoryStream();
		// Disposing the writer flushes it into the stream; MemoryStream.ToArray still works once
		// the stream is closed.
		using (var writer = new BinaryWriter(stream)) record.serialize(writer);
		return stream.ToArray();
	}

	/// <summary>Sets every field of the record to a value unlike its default; maps get one filled record.</summary>
	static void Fill(object record, int seed)
	{
		foreach (var f in Fields(record.GetType()))
		{
			// Adding the name's length to the seed gives fields of different name lengths
			// different values; a dictionary entry is filled with the outer n as its seed.
			int n = seed + f.Name.Length;
			var t = f.FieldType;
			// Each field type has its own value: n for ints, a large base plus n for longs, n +
			// 0.5 for doubles, the flipped value for bools, and for strings a text with a
			// non-ASCII letter, which BinaryWriter's default UTF-8 writes as more than one byte.
			if (t == typeof(int) || t == typeof(ObscuredInt)) f.SetValue(record, t == typeof(int) ? (object)n : (ObscuredInt)n);
			else if (t == typeof(long)) f.SetValue(record, 20170000000000L + n);
			else if (t == typeof(double) || t == typeof(ObscuredDouble)) f.SetValue(record, t == typeof(double) ? (object)(n + 0.5) : (ObscuredDouble)(n + 0.5));
			else if (t == typeof(bool)) f.SetValue(record, !(bool)f.GetValue(record));
			else if (t == typeof(string)) f.SetValue(record, "név " + n);
			else if (typeof(IDictionary).IsAssignableFrom(t))
			{
				// The value type of the map is its second generic argument; one record of it is
				// filled and added under the key n.
				var entry = (AbstractContent)Activator.CreateInstance(t.GetGenericArguments()[1]);
				Fill(entry, n);
				((IDictionary)f.GetValue(record)).Add((ObscuredInt)n, entry);
			}
			else throw new Exception("no filler for " + t);
		}
	}

	static string Dump(object record)
	{
		return string.Join("|", Fields(record.GetType()).Select(f =>
		{
			var v = f.GetValue(record);
			// Maps are dumped as key:dump pairs, recursing into the records they hold, so nested
			// fields are compared too.
			if (v is IDictionary) return f.Name + "{" + string.Join(",", ((IDictionary)v).Keys.Cast<object>().Select(k => k + ":" + Dump(((IDictionary)v)[k]))) + "}";
			return f.Name + "=" + v;
		}));
	}

	static FieldInfo[] Fields(Type type)
	{
		// Read-only fields are skipped unless they are maps, which Fill fills in place through
		// Add.
		return type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => !f.IsInitOnly || typeof(IDictionary).IsAssignableFrom(f.FieldType)).ToArray();
	}
}

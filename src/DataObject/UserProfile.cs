/*
 * Holds the player's save as plain and ObscuredTypes-wrapped fields plus eight record maps keyed
 * by ObscuredInt, and converts it to and from a binary stream. serialize writes two
 * length-prefixed UTF-8 strings, twelve fixed-size values and then the maps, and deserialize reads
 * the same sequence back, so any change to one must be mirrored in the other. Records inside the
 * maps lay out their own bytes: they are created with new T() when read and with NewInstance plus
 * copyFrom when copied. copyFrom gives an independent copy, and reading a stream replaces every
 * map's contents.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
	/// <summary>
	/// The whole save: the island's values and every record map. serialize and deserialize define
	/// the file layout together; each map is written as its count, then (4-byte key, record block)
	/// pairs in the records' own layout.
	/// </summary>
	[Serializable]
	public class UserProfile : AbstractContent
	{
		/// <summary>
		/// A null passed to setUserDisplayName or setUID is written as an empty string by
		/// putString, so after a save and a load the field reads back as empty, not null.
		/// </summary>
		private string UserDisplayName = string.Empty;
		private string UID = string.Empty;
		private ObscuredDouble UserCoins = 0;
		private ObscuredDouble UserDiamond = 0;
		/// <summary>
		/// A new profile starts at floor level 1; the level is stored as a 4-byte int.
		/// </summary>
		private ObscuredInt UserFloorLevel = 1;
		/// <summary>
		/// UserFloorExp and the four time fields are longs and take 8 bytes each in the file.
		/// </summary>
		private long UserFloorExp;
		// "yyyyMMddHHmmss"
		private long UserCreateAccountTime;
		// 일이 끝나고 얻은 인컴 총 합계
		private ObscuredDouble InCome = 0;
		private ObscuredDouble DefencePower = 0;
		private ObscuredInt TutorialFlag = 0;
		private ObscuredInt FinishJobCount = 0;
		// "yyyyMMddHHmmss"
		private long FreeAdventureItemTime;
		/// <summary>
		/// FreeCoinTime has no setter, so it only changes through deserialize or copyFrom.
		/// </summary>
		private long FreeCoinTime;
		private long LuckDropTime;

		// key = actor ID
		private Dictionary<ObscuredInt, UserActor> userActor = new Dictionary<ObscuredInt, UserActor>();
		// key = floor box ID
		private Dictionary<ObscuredInt, UserFloorBox> userFloorBox = new Dictionary<ObscuredInt, UserFloorBox>();
		// key = item ID (Item.ItemType)
		private Dictionary<ObscuredInt, UserItem> userItem = new Dictionary<ObscuredInt, UserItem>();
		// key = store bar slot 0-3, ItemID = the item shown there
		private Dictionary<ObscuredInt, UserItem> userDisplayItem = new Dictionary<ObscuredInt, UserItem>();
		// key = mission ID
		private Dictionary<ObscuredInt, UserMission> userMission = new Dictionary<ObscuredInt, UserMission>();
		// key = adventure ID
		private Dictionary<ObscuredInt, UserAdventure> userAdventure = new Dictionary<ObscuredInt, UserAdventure>();
		// key -100 = header, 0..n = tiles of the land being explored
		private Dictionary<ObscuredInt, UserFloorBox> userExploreMap = new Dictionary<ObscuredInt, UserFloorBox>();
		// key = setting ID, the value is the item's Count
		private Dictionary<ObscuredInt, UserItem> userSettingMap = new Dictionary<ObscuredInt, UserItem>();

		/// <summary>
		/// The field initializers give a blank profile: empty strings, level 1, zero amounts and
		/// empty maps.
		/// </summary>
		public UserProfile()
		{
		}

		/// getter setter 
		//---------------------------------------
		public string getUserDisplayName()	{	return UserDisplayName;	}
		public void setUserDisplayName(string value) {	UserDisplayName = value;}
		//---------------------------------------
		public string getUID()	{	return UID;	}
		public void setUID(string value) {	UID = value;}
		//---------------------------------------
		public ObscuredDouble getUserCoins()	{	return UserCoins;	}
		public void setUserCoins(ObscuredDouble value) {	UserCoins = value;}
		//---------------------------------------
		public ObscuredDouble getUserDiamond()	{	return UserDiamond;	}
		public void setUserDiamond(ObscuredDouble value) {	UserDiamond = value;}
		//---------------------------------------
		public ObscuredInt getUserFloorLevel()	{	return UserFloorLevel;	}
		public void setUserFloorLevel(ObscuredInt value) {	UserFloorLevel = value;}
		//---------------------------------------
		public long getUserFloorExp()	{	return UserFloorExp;	}
		public void setUserFloorExp(long value) {	UserFloorExp = value;}
		//---------------------------------------
		public long getUserCreateAccountTime()	{	return UserCreateAccountTime;	}
		public void setUserCreateAccountTime(long value) {	UserCreateAccountTime = value;}
		//---------------------------------------
		public ObscuredDouble getInCome()	{	return InCome;	}
		public void setInCome(ObscuredDouble value) {	InCome = value;}
		//---------------------------------------
		public ObscuredDouble getDefencePower()	{	return DefencePower;	}
		public void setDefencePower(ObscuredDouble value) {	DefencePower = value;}
		//---------------------------------------
		public ObscuredInt getTutorialFlag()	{	return TutorialFlag;	}
		public void setTutorialFlag(ObscuredInt value) {	TutorialFlag = value;}
		//---------------------------------------
		public ObscuredInt getFinishJobCount()	{	return FinishJobCount;	}
		public void setFinishJobCount(ObscuredInt value) {	FinishJobCount = value;}
		//---------------------------------------
		public long getFreeAdventureItemTime()	{	return FreeAdventureItemTime;	}
		public void setFreeAdventureItemTime(long value) {	FreeAdventureItemTime = value;}
		//---------------------------------------
		public long getFreeCoinTime()	{	return FreeCoinTime;	}
		//---------------------------------------
		public long getLuckDropTime()	{	return LuckDropTime;	}
		public void setLuckDropTime(long value) {	LuckDropTime = value;}
		//---------------------------------------
		// The maps are returned live, so callers that change them change the save.
		public Dictionary<ObscuredInt, UserActor> getUserActor()	{	return userActor;	}
		public Dictionary<ObscuredInt, UserFloorBox> getUserFloorBox()	{	return userFloorBox;	}
		public Dictionary<ObscuredInt, UserItem> getUserItem()	{	return userItem;	}
		public Dictionary<ObscuredInt, UserItem> getUserDisplayItem()	{	return userDisplayItem;	}
		public Dictionary<ObscuredInt, UserMission> getUserMission()	{	return userMission;	}
		public Dictionary<ObscuredInt, UserAdventure> getUserAdventure()	{	return userAdventure;	}
		public Dictionary<ObscuredInt, UserFloorBox> getUserExploreMap()	{	return userExploreMap;	}
		/// <summary>
		/// This swaps in a new dictionary object, so a reference taken earlier from
		/// getUserExploreMap no longer reaches the save; a null here makes serialize throw when
		/// putMap reads map.Count.
		/// </summary>
		public void setUserExploreMap(Dictionary<ObscuredInt, UserFloorBox> value) {	userExploreMap = value;}
		public Dictionary<ObscuredInt, UserItem> getUserSettingMap()	{	return userSettingMap;	}
		//---------------------------------------

		//--------------------------------------
		//serialize deserialize
		public override void serialize(BinaryWriter writer)
		{
			// The order of writes here is the file format; deserialize reads the same order.
			base.serialize(writer);
			putString(UserDisplayName, writer);
			putString(UID, writer);
			// The explicit casts pick BinaryWriter's double and int overloads, so the file holds
			// the plain values and not the obscured form.
			writer.Write((double)UserCoins);
			writer.Write((double)UserDiamond);
			writer.Write((int)UserFloorLevel);
			writer.Write(UserFloorExp);
			writer.Write(UserCreateAccountTime);
			writer.Write((double)InCome);
			writer.Write((double)DefencePower);
			writer.Write((int)TutorialFlag);
			writer.Write((int)FinishJobCount);
			writer.Write(FreeAdventureItemTime);
			writer.Write(FreeCoinTime);
			writer.Write(LuckDropTime);
			// The maps follow the scalars in this fixed order; a new map must be added at the same
			// position in deserialize, or every later map is read from the wrong offset.
			putMap(userActor, writer);
			putMap(userFloorBox, writer);
			putMap(userItem, writer);
			putMap(userDisplayItem, writer);
			putMap(userMission, writer);
			putMap(userAdventure, writer);
			putMap(userExploreMap, writer);
			putMap(userSettingMap, writer);
		}

		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			UserDisplayName = getString(reader);
			UID = getString(reader);
			// Each plain value read back is turned into its obscured field type by assignment.
			UserCoins = reader.ReadDouble();
			UserDiamond = reader.ReadDouble();
			UserFloorLevel = reader.ReadInt32();
			UserFloorExp = reader.ReadInt64();
			UserCreateAccountTime = reader.ReadInt64();
			InCome = reader.ReadDouble();
			DefencePower = reader.ReadDouble();
			TutorialFlag = reader.ReadInt32();
			FinishJobCount = reader.ReadInt32();
			FreeAdventureItemTime = reader.ReadInt64();
			FreeCoinTime = reader.ReadInt64();
			LuckDropTime = reader.ReadInt64();
			// The maps are filled in place, so references handed out earlier by the getters still
			// point at the loaded data.
			getMap(userActor, reader);
			getMap(userFloorBox, reader);
			getMap(userItem, reader);
			getMap(userDisplayItem, reader);
			getMap(userMission, reader);
			getMap(userAdventure, reader);
			getMap(userExploreMap, reader);
			getMap(userSettingMap, reader);
		}

		private static string getString(BinaryReader reader)
		{
			// A negative length makes ReadBytes throw; if the stream ends early, ReadBytes returns
			// fewer bytes and the string comes out shorter rather than failing here.
			int length = reader.ReadInt32();
			return Encoding.UTF8.GetString(reader.ReadBytes(length));
		}

		private static void putMap<T>(Dictionary<ObscuredInt, T> map, BinaryWriter writer) where T : AbstractContent
		{
			// Example: a map holding keys 3 and 7 is written as the int 2, then 3 and that
			// record's block, then 7 and its block.
			writer.Write(map.Count);
			foreach (KeyValuePair<ObscuredInt, T> data in map)
			{
				// The key is written as a plain 4-byte int, and getMap reads it back with
				// ReadInt32.
				writer.Write((int)data.Key);
				data.Value.serialize(writer);
			}
		}

		/// <summary>
		/// The map is cleared first, so the file's entries are the only ones left.
		/// </summary>
		private static void getMap<T>(Dictionary<ObscuredInt, T> map, BinaryReader reader) where T : AbstractContent, new()
		{
			map.Clear();
			// A count of zero leaves the map empty, which is how an empty map is restored.
			int size = reader.ReadInt32();
			for (int i = 0; i < size; i++)
			{
				int key = reader.ReadInt32();
				// The new() constraint means each record type needs a parameterless constructor;
				// its deserialize must read exactly the bytes its serialize wrote.
				T data = new T();
				data.deserialize(reader);
				// A key that appears twice in the stream makes Add throw, and the map is left
				// holding only the entries read before it.
				map.Add(key, data);
			}
		}
		//--------------------------------------


		///instance method
		//-------------------------------------- 
		public override IContent NewInstance()
		{
			// The blank profile is the starting point that copyFrom fills in.
			return new UserProfile();
		}

		/// <summary>
		/// Deep copy: every record of the other profile is copied into a new record, so the two
		/// profiles share nothing.
		/// </summary>
		public override void copyFrom(IContent copyTarget)
		{
			// Any target that is not a UserProfile, null included, is ignored and leaves this
			// profile unchanged.
			if (copyTarget is UserProfile)
			{
				UserProfile up = (UserProfile)copyTarget;
				UserDisplayName = up.getUserDisplayName();
				UID = up.getUID();
				UserCoins = up.getUserCoins();
				UserDiamond = up.getUserDiamond();
				UserFloorLevel = up.getUserFloorLevel();
				UserFloorExp = up.getUserFloorExp();
				UserCreateAccountTime = up.getUserCreateAccountTime();
				InCome = up.getInCome();
				DefencePower = up.getDefencePower();
				TutorialFlag = up.getTutorialFlag();
				FinishJobCount = up.getFinishJobCount();
				FreeAdventureItemTime = up.getFreeAdventureItemTime();
				FreeCoinTime = up.getFreeCoinTime();
				LuckDropTime = up.getLuckDropTime();
				// The scalars above are copied by value; the maps go through copyMap, which builds
				// new records instead of sharing the other profile's objects.
				copyMap(up.getUserActor(), userActor);
				copyMap(up.getUserFloorBox(), userFloorBox);
				copyMap(up.getUserItem(), userItem);
				copyMap(up.getUserDisplayItem(), userDisplayItem);
				copyMap(up.getUserMission(), userMission);
				copyMap(up.getUserAdventure(), userAdventure);
				copyMap(up.getUserExploreMap(), userExploreMap);
				copyMap(up.getUserSettingMap(), userSettingMap);
			}
		}

		private static void copyMap<T>(Dictionary<ObscuredInt, T> from, Dictionary<ObscuredInt, T> to) where T : AbstractContent
		{
			// Clearing first means the target ends up with exactly the source's keys, with no
			// stale entries left over.
			to.Clear();
			foreach (KeyValuePair<ObscuredInt, T> data in from)
			{
				// NewInstance returns a blank record of the value's own type, copyFrom fills it,
				// and the cast back to T keeps the map's type.
				T temp = (T)data.Value.NewInstance();
				temp.copyFrom(data.Value);
				to.Add(data.Key, temp);
			}
		}
	}
}

/*
 * Stores an item ID and a count for binary saving. serialize writes the base fields, then the ID
 * as a 32-bit int and the count as a 64-bit long. deserialize reads them back in that same order,
 * so the two methods must change together.
 */
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace DataObject{
	[System.Serializable]
	public class UserItem : AbstractContent {

		/// <summary>
		/// Kept as an anti-cheat ObscuredInt in memory and written as a plain int by serialize.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemID = 0;
		private long Count;

		public UserItem() {
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getItemID() {
			return ItemID;
		}

		public void setItemID(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value) {
			ItemID = value;
		}

		public long getCount() {
			return Count;
		}

		public void setCount(long value) {
			Count = value;
		}

		//binaryObjectHandle
		public override void serialize(BinaryWriter writer) {
			base.serialize(writer);
			writer.Write((int)ItemID);
			writer.Write(Count);
		}

		public override void deserialize(BinaryReader reader) {
			base.deserialize(reader);
			ItemID = reader.ReadInt32();
			Count = reader.ReadInt64();
		}
		//binaryObjectHandle end

		public override IContent NewInstance() {
			return new UserItem ();
		}

		public string toString() {
			string text = "";
			text += ItemID;
			text += Count;
			return text;
		}

		/// <summary>
		/// Copies nothing when copyTarget is not a UserItem.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if (copyTarget is UserItem) {
				UserItem userItem = (DataObject.UserItem) copyTarget;
				setItemID (userItem.getItemID ());
				setCount (userItem.getCount ());
			}
		}
	}
}

/*
 * Holds one adventure stage's progress record: ID, star rating, a play timestamp, total win and
 * loss times, and lock and display flags. It supports binary save and load, fresh instances
 * through NewInstance, and field copying. Each serialized record is the base class's data followed
 * by int, int, long, double, double, bool, bool, and deserialize must read them back in that same
 * order. The numbers live in the anti-cheat library's obscured types and are written and read
 * through conversion to plain values.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;

namespace DataObject{
	[System.Serializable]
	public class UserAdventure : AbstractContent  
	{

		private ObscuredInt adventureID = 0;

		// 0 means dont play
		private ObscuredInt star = 0;

		// "yyyyMMddhhmmss"
		private Int64 playDay = 20170123000000;

		private ObscuredDouble TotalWinedTime = 0;
		private ObscuredDouble TotalLosedTime = 0;
	
		//是否上鎖(尚未解鎖冒險關卡)
		private bool Lock = true;

		//是否顯示給使用者看
		private bool Display = true;

		public UserAdventure()
		{
		}

		public ObscuredInt getAdventureID(){
			return adventureID;
		}

		public void setAdventureID(ObscuredInt value){
			this.adventureID = value;
		}

		public ObscuredInt getStar(){
			return star;
		}

		public void setStar(ObscuredInt value){
			this.star = value;
		}

		public Int64 getPlayDay(){
			return playDay;
		}

		public void setPlayDay(Int64 value){
			this.playDay = value;
		}

		public ObscuredDouble getTotalWinedTime(){
			return TotalWinedTime;
		}

		public void setTotalWinedTime(ObscuredDouble value){
			this.TotalWinedTime = value;
		}

		public ObscuredDouble getTotalLosedTime(){
			return TotalLosedTime;
		}

		public void setTotalLosedTime(ObscuredDouble value){
			this.TotalLosedTime = value;
		}

		public bool getLock(){
			return Lock;
		}

		public void setLock(bool value){
			this.Lock = value;
		}


		public bool getDisplay(){
			return Display;
		}

		public void setDisplay(bool value){
			Display = value;
		}

		public override void serialize(BinaryWriter writer) {
			base.serialize(writer);
			// The obscured values convert to int and double here, so this write order is the file
			// format that deserialize depends on.
			writer.Write(adventureID);
			writer.Write(star);
			writer.Write(playDay);
			writer.Write(TotalWinedTime);
			writer.Write(TotalLosedTime);
			writer.Write(Lock);
			writer.Write(Display);
		}

		public override void deserialize(BinaryReader reader) {
			base.deserialize(reader);
			// Reads mirror the serialize order exactly; any change to one method must be made in
			// the other too.
			adventureID = reader.ReadInt32();
			star = reader.ReadInt32();
			playDay = reader.ReadInt64();
			TotalWinedTime = reader.ReadDouble();
			TotalLosedTime = reader.ReadDouble();
			Lock = reader.ReadBoolean();
			Display = reader.ReadBoolean();
		}

		public override IContent NewInstance() {
			return new UserAdventure();
		}


		/// <summary>
		/// Values are joined with no separator, so ID 3 with star 12 and ID 31 with star 2 both
		/// begin "312".
		/// </summary>
		public string toString(){
			string result = string.Empty;
			result += adventureID;
			result += star;
			result += playDay;
			result += TotalWinedTime;
			result += TotalLosedTime;
			result += Lock;
			result += Display;
			return result;
		}

        /// <summary>
        /// Any other IContent type leaves this object unchanged, and base-class state is not copied
        /// here.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
			if (copyTarget is UserAdventure) {
				UserAdventure copyData = (UserAdventure)copyTarget;
				adventureID = copyData.getAdventureID();
				star = copyData.getStar();
				playDay = copyData.getPlayDay();
				TotalWinedTime = copyData.getTotalWinedTime();
				TotalLosedTime = copyData.getTotalLosedTime();
				Lock = copyData.getLock();
				Display = copyData.getDisplay();
			}
		}
	}
}

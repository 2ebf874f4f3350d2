/***************

描述：用來記錄使用者個人的禮物購買記錄

******/

using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;

namespace DataObject{
	/// <summary>
	/// Records one gift purchase: a gift ID and a purchase time in the commented 14-digit layout,
	/// where Buyed stays 0 until set.
	/// </summary>
	[System.Serializable]
	public class UserGiftPackage : AbstractContent  
	{
		private ObscuredInt giftID = 0;

		// "yyyyMMddhhmmss"
		private Int64 Buyed ;

		public UserGiftPackage()
		{
		}

		public ObscuredInt getGiftID(){
			return giftID;
		}

		public void setGiftID(ObscuredInt value){
			this.giftID = value;
		}

		public Int64 getBuyed(){
			return Buyed;
		}

		public void setBuyed(Int64 value){
			this.Buyed = value;
		}

		/// <summary>
		/// Base data comes first, then int giftID and long Buyed; deserialize reads them back in
		/// this same order.
		/// </summary>
		public override void serialize(BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(giftID);
			writer.Write(Buyed);
		}

		public override void deserialize(BinaryReader reader) {
			base.deserialize(reader);
			giftID = reader.ReadInt32();
			Buyed = reader.ReadInt64();
		}

		public override IContent NewInstance() {
			return new UserGiftPackage();
		}

		/// <summary>
		/// toString所有欄位
		/// </summary>
		public string toString(){
			string result = string.Empty;
			result += giftID;
			result += Buyed;
			return result;
		}

        /// <summary>
        /// An argument of another content type is ignored, leaving both fields as they were.
        /// </summary>
        public override void copyFrom(IContent copyTarget) {
			if(copyTarget is UserGiftPackage) {
				UserGiftPackage copyData = (UserGiftPackage)copyTarget;
				giftID = copyData.getGiftID();
				Buyed = copyData.getBuyed();
			}
		}

	}
}

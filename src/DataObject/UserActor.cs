/*
 * Holds one actor's record as serializable content and moves it three ways: through the paired
 * accessors, through a binary round trip in serialize and deserialize, and through copyFrom
 * between instances. Every field except BirthDay uses an anti-cheat obscured type, which keeps the
 * value encrypted in memory and converts implicitly to and from int or double. serialize and
 * deserialize share one fixed field order after the AbstractContent part, so a new field must go
 * into both at the same position.
 */
namespace DataObject
{
	using System;
	using System.IO;
	using CodeStage.AntiCheat.ObscuredTypes;
	
	[Serializable]
	public class UserActor : AbstractContent
	{
		private ObscuredInt ActorID = 0;
		private ObscuredInt ModeID = 0;
		/// <summary>
		/// BuildingID, WorkIn and FightCoin start at -1 and the other fields at 0, so a fresh
		/// instance from NewInstance carries these defaults until deserialize or copyFrom
		/// overwrites them.
		/// </summary>
		private ObscuredInt BuildingID = -1;
		/// <summary>
		/// BirthDay is a plain long, not an obscured type, and is written and read as a raw Int64.
		/// </summary>
		private long BirthDay;
		private ObscuredInt WorkIn = -1;
		private ObscuredInt WorkInPosit = 0;
		private ObscuredInt FightCoin = -1;
		private ObscuredDouble TotalWorkedTime = (ObscuredDouble)0.0f;
		private ObscuredDouble TotalInCome = (ObscuredDouble)0.0f;

		/// getter setter 
		//---------------------------------------
		public ObscuredInt getActorID()	{	return ActorID;	}
		public void setActorID(ObscuredInt value) {	ActorID = value;}
		//---------------------------------------
		public ObscuredInt getModeID()	{	return ModeID;	}
		public void setModeID(ObscuredInt value) {	ModeID = value;}
		//---------------------------------------
		public ObscuredInt getBuildingID()	{	return BuildingID;	}
		public void setBuildingID(ObscuredInt value) {	BuildingID = value;}
		//---------------------------------------
		public long getBirthDay()	{	return BirthDay;	}
		public void setBirthDay(long value) {	BirthDay = value;}
		//---------------------------------------
		public ObscuredInt getWorkIn()	{	return WorkIn;	}
		public void setWorkIn(ObscuredInt value) {	WorkIn = value;}
		//---------------------------------------
		public ObscuredInt getWorkInPosit()	{	return WorkInPosit;	}
		public void setWorkInPosit(ObscuredInt value) {	WorkInPosit = value;}
		//---------------------------------------
		public ObscuredInt getFightCoin()	{	return FightCoin;	}
		public void setFightCoin(ObscuredInt value) {	FightCoin = value;}
		//---------------------------------------
		public ObscuredDouble getTotalWorkedTime()	{	return TotalWorkedTime;	}
		public void setTotalWorkedTime(ObscuredDouble value) {	TotalWorkedTime = value;}
		//---------------------------------------
		public ObscuredDouble getTotalInCome()	{	return TotalInCome;	}
		public void setTotalInCome(ObscuredDouble value) {	TotalInCome = value;}
		//---------------------------------------

        //--------------------------------------
        //serialize deserialize
        public override void serialize(BinaryWriter writer)
        {
            // The base class data goes first, then 48 bytes: three 4-byte ints, the 8-byte
            // BirthDay, three more ints and two 8-byte doubles, in this exact order.
            base.serialize(writer);
			writer.Write((int)ActorID);
			writer.Write((int)ModeID);
			writer.Write((int)BuildingID);
			writer.Write(BirthDay);
			writer.Write((int)WorkIn);
			writer.Write((int)WorkInPosit);
			writer.Write((int)FightCoin);
			writer.Write((double)TotalWorkedTime);
			writer.Write((double)TotalInCome);
        }

        public override void deserialize(BinaryReader reader)
        {
            // Reads the same order serialize wrote; a stream that ends early makes BinaryReader
            // throw partway, with the fields read so far already replaced.
            base.deserialize(reader);
			ActorID = (ObscuredInt)reader.ReadInt32();
			ModeID = (ObscuredInt)reader.ReadInt32();
			BuildingID = (ObscuredInt)reader.ReadInt32();
			BirthDay = reader.ReadInt64();
			WorkIn = (ObscuredInt)reader.ReadInt32();
			WorkInPosit = (ObscuredInt)reader.ReadInt32();
			FightCoin = (ObscuredInt)reader.ReadInt32();
			TotalWorkedTime = (ObscuredDouble)reader.ReadDouble();
			TotalInCome = (ObscuredDouble)reader.ReadDouble();
        }
        //--------------------------------------


        ///instance method
        //-------------------------------------- 
        public override IContent NewInstance()
        {
            // Returns a blank instance holding the field defaults, ready for deserialize or
            // copyFrom to fill.
            return new UserActor();
        }

        public string toString()
        {
            // Values are appended with no separators, so ActorID 1, ModeID 2 and BuildingID -1
            // start the text as "12-1", and the text cannot be split back into fields reliably.
            string result = string.Empty;
            result += ActorID;
            result += ModeID;
            result += BuildingID;
            result += BirthDay;
            result += WorkIn;
            result += WorkInPosit;
            result += FightCoin;
            result += TotalWorkedTime;
            result += TotalInCome;
            return result;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // Any argument that is not a UserActor, null included, falls through and leaves this
            // object unchanged; base class fields are not copied here.
            if (copyTarget is UserActor)
            {
                UserActor copyTargetTmp = (UserActor)copyTarget;
				ActorID = copyTargetTmp.getActorID();
				ModeID = copyTargetTmp.getModeID();
				BuildingID = copyTargetTmp.getBuildingID();
				BirthDay = copyTargetTmp.getBirthDay();
				WorkIn = copyTargetTmp.getWorkIn();
				WorkInPosit = copyTargetTmp.getWorkInPosit();
				FightCoin = copyTargetTmp.getFightCoin();
				TotalWorkedTime = copyTargetTmp.getTotalWorkedTime();
				TotalInCome = copyTargetTmp.getTotalInCome();
            }
        }
    }
}

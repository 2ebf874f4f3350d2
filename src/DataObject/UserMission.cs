/*
 * Two data classes carry a user's mission state to and from the server through the binary
 * serialize and deserialize hooks of AbstractContent. Each serialize writes the base fields first
 * and then its own fields in a fixed order and width, and deserialize reads them back in exactly
 * that order, so the two methods must change together. NewInstance gives a fresh blank object of
 * the same class, copyFrom copies field values from another object of the same class, and toString
 * joins the values into one string.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Date object which is server send User Mission Date
/// </summary>
namespace DataObject
{
    [System.Serializable]
    public class UserMissionRequire : AbstractContent{

        /// <summary>
        /// Held as ObscuredInt in memory but written and read as a plain 4-byte int.
        /// </summary>
        private ObscuredInt FBID = 0;
        private bool hadBuilding = true;
        /// <summary>
        /// Default value stays until setBuildingTime or deserialize replaces it; it travels as an
        /// 8-byte long.
        /// </summary>
        private long buildingTime = 20161128000000;
        
        public UserMissionRequire(){}
        
        #region GET Set
        public ObscuredInt getFBID(){
            return this.FBID;
        }

        public void setFBID(ObscuredInt value){
            this.FBID = value;
        }

        public bool getHadBuilding(){
            return this.hadBuilding;
        }

        public void setHadBuilding(bool value){
            this.hadBuilding = value;
        }

        public long getBuildingTime(){
            return this.buildingTime;
        }

        public void setBuildingTime(long value){
            this.buildingTime = value;
        }

        #endregion GET Set
        
        // Send data to ServerMain
        public override void serialize(BinaryWriter writer){
            // Base fields go first because deserialize also reads the base part first; changing
            // this order would shift every later read.
            base.serialize(writer);
            
            // After the base part the layout is FBID (4 bytes), hadBuilding (1 byte), buildingTime
            // (8 bytes), 13 bytes in all.
            writer.Write((int)FBID);
            writer.Write(hadBuilding);
            writer.Write(buildingTime);
        }
        
        //Recv data from ServerMain 
        public override void deserialize(BinaryReader reader){
            base.deserialize(reader);
            
            // Reads mirror the writes in serialize; a short stream makes BinaryReader throw
            // partway, leaving earlier fields already overwritten.
            FBID = reader.ReadInt32();
            hadBuilding = reader.ReadBoolean();
            buildingTime = reader.ReadInt64();
		}

        /// <summary>
        /// Returns an empty object of this concrete type with the field defaults above.
        /// </summary>
        public override IContent NewInstance(){
            return new UserMissionRequire();            
        }
        
        /// <summary>
        /// Values are joined with no separator, so hadBuilding true and buildingTime 5 end as
        /// "True5"; the result cannot be split back into fields.
        /// </summary>
        public string toString(){
            string info = string.Empty;
			info += FBID;
            info += hadBuilding;
            info += buildingTime;
			return info;
		}

        public override void copyFrom (IContent copyTarget){
            // Any other IContent type is ignored with no error; only the three fields declared
            // here are copied.
            if (copyTarget is UserMissionRequire) {
                UserMissionRequire cptrgt = (UserMissionRequire) copyTarget;
                setFBID(cptrgt.getFBID());
                setHadBuilding(cptrgt.getHadBuilding());
                setBuildingTime(cptrgt.getBuildingTime());
            }
        }

    } // UserMissionRequire
}; // DataObject

namespace DataObject
{
    /// <summary>
    /// Date object which is server send User Mission Date
    /// </summary>
    [System.Serializable]
    public class UserMission : AbstractContent{
        
        /// <summary>
        /// -1 stays the mission ID until it is set or read from the stream.
        /// </summary>
        private ObscuredInt MissionID = -1;
        
        /// <summary>
        /// Three independent counters, each sent as an 8-byte long.
        /// </summary>
        private long Count1;
        private long Count2;
        private long Count3;

        /// <summary>
        /// The four flags are each sent as one byte, in the order Finish, Geted, Display, Showed.
        /// </summary>
        private bool Finish = false;
        private bool Geted = false;
        private bool Display = true;
        private bool Showed = false;

        private long DisplayDay;

        public UserMission(){}         
        
        #region GET Set
        public ObscuredInt getMissionID(){
            return this.MissionID;
        }
        
        public void setMissionID(ObscuredInt value){
            this.MissionID = value;
        }
        
        public long getCount1(){
            return this.Count1;
        }
        
        public void setCount1(long value){
            this.Count1 = value;
        }
        
		public long getCount2(){
            return this.Count2;
        }
        
        public void setCount2(long value){
            this.Count2 = value;
        }
        
        public long getCount3(){
            return this.Count3;
        }
        
        public void setCount3(long value){
            this.Count3 = value;
        }

        public bool getFinish(){
            return this.Finish;
        }
        
        public void setFinish(bool value){
            this.Finish = value;
        }
        
        public bool getGeted(){
            return this.Geted;
        }
        
        public void setGeted(bool value){
            this.Geted = value;
        }
        
        public bool getDisplay(){
            return this.Display;
        }
        
        public void setDisplay(bool value){
            this.Display = value;
        }
        
        public bool getShowed(){
            return this.Showed;
        }
        
        public void setShowed(bool value){
            this.Showed = value;
        }

        public long getDisplayDay(){
            return DisplayDay;
        }
        
        public void setDisplayDay(long value){
            this.DisplayDay = value;
        }
        #endregion GET Set

        // Send data to ServerMain
        public override void serialize(BinaryWriter writer){
            // After the base part the layout is MissionID (4 bytes), three counters (24 bytes),
            // four flags (4 bytes), DisplayDay (8 bytes), 40 bytes in all.
            base.serialize(writer);
            
            writer.Write((int)MissionID);
            writer.Write(Count1);
            writer.Write(Count2);
            writer.Write(Count3);
            writer.Write(Finish);
            writer.Write(Geted);
            writer.Write(Display);
            writer.Write(Showed);
            writer.Write(DisplayDay);
        }

        //Recv data from ServerMain 
        public override void deserialize(BinaryReader reader){
            base.deserialize(reader);

            // Must read in the same order and widths that serialize writes; a missing or reordered
            // read shifts every later field.
            MissionID = reader.ReadInt32();

            Count1 = reader.ReadInt64();
            Count2 = reader.ReadInt64();
            Count3 = reader.ReadInt64();

            Finish = reader.ReadBoolean();
            Geted = reader.ReadBoolean();
            Display = reader.ReadBoolean();
            Showed = reader.ReadBoolean();
            DisplayDay = reader.ReadInt64();
		}

        /// <summary>
        /// Returns an empty object of this concrete type with the field defaults above.
        /// </summary>
        public override IContent NewInstance(){
            return new UserMission();            
        }
        
        /// <summary>
        /// Values are joined with no separator, so counters 1, 2 and 3 appear as "123" and cannot
        /// be told apart.
        /// </summary>
        public string toString(){
            string info = string.Empty;
			info += MissionID;
            info += Count1;
            info += Count2;
            info += Count3;
            info += Finish;
            info += Geted;
            info += Display;
            info += Showed;
            info += DisplayDay;
			return info;
		}

        public override void copyFrom (IContent copyTarget){
            // Any other IContent type is ignored with no error; a matching type has all nine
            // fields declared here copied.
            if (copyTarget is UserMission) {
                UserMission cptrgt = (UserMission) copyTarget;
                setMissionID(cptrgt.getMissionID());
                setCount1(cptrgt.getCount1());
                setCount2(cptrgt.getCount2());
                setCount3(cptrgt.getCount3());
                setFinish(cptrgt.getFinish());
                setGeted(cptrgt.getGeted());
                setDisplay(cptrgt.getDisplay());
                setShowed(cptrgt.getShowed());
                setDisplayDay(cptrgt.getDisplayDay());
            }
        }

    } // UserMission
}; // DataObject

/*
 * UserFloorBox holds the saved state of one floor slot: its ids, work and build timing, income,
 * mission, level and experience, flags, monster timing and count, plus maps of workers and items
 * keyed by int. serialize writes all of this to a binary stream after the base class's data, and
 * deserialize reads it back in exactly the same order, so both methods must change together.
 * copyFrom copies every field here from another UserFloorBox and rebuilds both maps with fresh
 * UserActor and UserItem objects. The getters and setters for the maps hand over the live
 * dictionaries, so callers share them with this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject
{
		/// <summary>
		/// Saved floor-slot record; the defaults come from the field initializers, because the
		/// constructor is empty.
		/// </summary>
		[Serializable]
		public class UserFloorBox : AbstractContent
		{


				private ObscuredInt FBID = 0;

				private ObscuredInt FloorID = 0;
				/// <summary>
				/// BuildingID starts at -1 rather than 0, as MissionID does, so a new box differs
				/// from one whose id has been set to 0.
				/// </summary>
				private ObscuredInt BuildingID = -1;

				private bool IsWorking;

				private long StartWorkTime;

				private long EndWorkTime;

				// 현재까지 일이 진행된 시간(milisecond)
				private ObscuredDouble WorkedTime = 0;

				// 일이 끝나고 얻은 인컴 총 합계
				private long InCome;

				private ObscuredInt MissionLevel = 0;
				private ObscuredInt MissionID = -1;

				private long NextMissionTime;

				/// <summary>
				/// Level starts at 1, while Exp and MaxExp start at 0.
				/// </summary>
				private ObscuredInt Level = 1;
				private long Exp;
				private long MaxExp;

				private bool IsBuilding;
				private long StartBuildTime;

				private long EndBuildTime;


				/// <summary>
				/// Worker map; serialize writes each key as a plain int, and deserialize and
				/// copyFrom clear it before refilling it.
				/// </summary>
				private Dictionary <ObscuredInt, UserActor> userWorker = new Dictionary <ObscuredInt, UserActor> ();

				private bool Flip;

				// 아이템 정보를 담자.
				Dictionary <ObscuredInt, UserItem> userItem = new Dictionary<ObscuredInt, UserItem> ();

				private ObscuredDouble TotalWorkedTime = 0;
				private ObscuredDouble TotalInCome = 0;

				private bool Lock;

				/// <summary>
				/// Display is the only bool field that starts as true.
				/// </summary>
				private bool Display = true;

				private long BuildMonsterTime;
				/// <summary>
				/// MonsterCount starts at 5, and that default holds until a set, load or copy
				/// replaces it.
				/// </summary>
				private ObscuredInt MonsterCount = 5;

				public UserFloorBox ()
				{

				}

				public ObscuredInt getFBID ()
				{
						return this.FBID;
				}

				public void setFBID (ObscuredInt value)
				{
						this.FBID = value;
				}

				public ObscuredInt getFloorID ()
				{
						return this.FloorID;
				}

				public void setFloorID (ObscuredInt value)
				{
						this.FloorID = value;
				}

				public ObscuredInt getBuildingID ()
				{
						return this.BuildingID;
				}

				public void setBuildingID (ObscuredInt value)
				{
						this.BuildingID = value;
				}
				public bool getIsWorking ()
				{
						return this.IsWorking;
				}

				public void setIsWorking (bool value)
				{
						this.IsWorking = value;
				}

				public long getStartWorkTime ()
				{
						return this.StartWorkTime;
				}

				public void setStartWorkTime (long value)
				{
						this.StartWorkTime = value;
				}

				public long getEndWorkTime ()
				{
						return this.EndWorkTime;
				}

				public void setEndWorkTime (long value)
				{
						this.EndWorkTime = value;
				}

				public ObscuredDouble getWorkedTime ()
				{
						return this.WorkedTime;
				}

				public void setWorkedTime (ObscuredDouble value)
				{
						this.WorkedTime = value;
				}

				public long getInCome ()
				{
						return this.InCome;
				}

				public void setInCome (long value)
				{
						this.InCome = value;
				}

				public ObscuredInt getMissionLevel ()
				{
						return this.MissionLevel;
				}

				public void setMissionLevel (ObscuredInt value)
				{
						this.MissionLevel = value;
				}

				public ObscuredInt getMissionID ()
				{
						return this.MissionID;
				}

				public void setMissionID (ObscuredInt value)
				{
						this.MissionID = value;
				}

				public long getNextMissionTime ()
				{
						return this.NextMissionTime;
				}

				public void setNextMissionTime (long value)
				{
						this.NextMissionTime = value;
				}

				public ObscuredInt getLevel ()
				{
						return this.Level;
				}

				public void setLevel (ObscuredInt value)
				{
						this.Level = value;
				}

				public long getExp ()
				{
						return this.Exp;
				}

				public void setExp (long value)
				{
						this.Exp = value;
				}

				public long getMaxExp ()
				{
						return this.MaxExp;
				}

				public void setMaxExp (long value)
				{
						this.MaxExp = value;
				}
		
				public bool getIsBuilding ()
				{
						return this.IsBuilding;
				}

				public void setIsBuilding (bool value)
				{
						this.IsBuilding = value;
				}

				public long getStartBuildTime ()
				{
						return this.StartBuildTime;
				}

				public void setStartBuildTime (long value)
				{
						this.StartBuildTime = value;
				}

				public long getEndBuildTime ()
				{
						return this.EndBuildTime;
				}

				public void setEndBuildTime (long value)
				{
						this.EndBuildTime = value;
				}

				/// <summary>
				/// Returns the dictionary itself, not a copy, so changes made by the caller show up
				/// in this object and in what serialize writes next.
				/// </summary>
				public Dictionary <ObscuredInt, UserActor> getUserWorker ()
				{
						return this.userWorker;
				}

				/// <summary>
				/// Stores the caller's reference, so a later deserialize or copyFrom clears and
				/// refills that same dictionary for every holder.
				/// </summary>
				public void setUserWorker (Dictionary <ObscuredInt, UserActor> value)
				{
						this.userWorker = value;
				}

				public bool getFlip ()
				{
						return this.Flip;
				}

				public void setFlip (bool value)
				{
						this.Flip = value;
				}

				/// <summary>
				/// Same sharing as getUserWorker: the live item dictionary is returned.
				/// </summary>
				public Dictionary <ObscuredInt, UserItem> getUserItem ()
				{
						return this.userItem;
				}


				public void setUserItem (Dictionary <ObscuredInt, UserItem> value)
				{
						this.userItem = value;
				}

				public ObscuredDouble getTotalWorkedTime ()
				{
						return this.TotalWorkedTime;
				}

				public void setTotalWorkedTime (ObscuredDouble value)
				{
						this.TotalWorkedTime = value;
				}

				public ObscuredDouble getTotalInCome ()
				{
						return this.TotalInCome;
				}

				public void setTotalInCome (ObscuredDouble value)
				{
						this.TotalInCome = value;
				}

				public bool getLock ()
				{
						return this.Lock;
				}

				public void setLock (bool value)
				{
						this.Lock = value;
				}

				public bool getDisplay ()
				{
						return this.Display;
				}

				public void setDisplay (bool value)
				{
						this.Display = value;
				}

				public long getBuildMonsterTime ()
				{
						return this.BuildMonsterTime;
				}

				public void setBuildMonsterTime (long value)
				{
						this.BuildMonsterTime = value;
				}

				public ObscuredInt getMonsterCount ()
				{
						return this.MonsterCount;
				}

				public void setMonsterCount (ObscuredInt value)
				{
						this.MonsterCount = value;
				}

				/********************

		* Abstract Method

		*****************************/


				/*
				 *  파일에 데이터 저장
				 */
				public override void serialize (BinaryWriter writer)
				{
						// 앞에꺼 더 읽는다.
						base.serialize (writer);

						// UserFloor 데이터를 저장하는 코드
						writer.Write ((int)FBID);
						// Obscured values are cast to int or double so the stream holds plain
						// numbers; each write must sit at the same position as its read in
						// deserialize, or every later field is misread.
						writer.Write ((int)FloorID);
						writer.Write ((int)BuildingID);

						writer.Write (IsWorking);

						writer.Write (StartWorkTime);

						writer.Write (EndWorkTime);

						// 현재까지 일이 진행된 시간
						writer.Write ((double)WorkedTime);

						// 인컴 총 합계
						writer.Write (InCome);

						writer.Write ((int)MissionLevel);
						writer.Write ((int)MissionID);

						writer.Write (NextMissionTime);

						writer.Write ((int)Level);
						writer.Write (Exp);
						writer.Write (MaxExp);

						writer.Write (IsBuilding);
						writer.Write (StartBuildTime);
						writer.Write (EndBuildTime);

						// The count goes first, then each key followed by the value's own bytes;
						// two workers give count 2, key, actor, key, actor, and an empty map
						// writes only 0.
						writer.Write (userWorker.Count);
						// 유저 노동자 데이터를 저장하는 코드
						foreach (KeyValuePair<ObscuredInt, UserActor> data in userWorker) {
								writer.Write ((int)data.Key);
								data.Value.serialize (writer);
						}

						// Flip sits between the two maps, and deserialize reads it at that same
						// point.
						writer.Write (Flip);

						// Items use the same count, key and value layout as workers.
						writer.Write (userItem.Count);
						foreach (KeyValuePair<ObscuredInt, UserItem> data in userItem) {
								writer.Write ((int)data.Key);
								data.Value.serialize (writer);
						}

						// The two totals are written as doubles, unlike InCome, which is a long.
						writer.Write ((double)TotalWorkedTime);

						writer.Write ((double)TotalInCome);

						writer.Write (Lock);

						writer.Write (Display);

						writer.Write (BuildMonsterTime);

						// MonsterCount is the last value written and the last one deserialize
						// reads.
						writer.Write ((int)MonsterCount);

				}

				/*
				 *  파일에서 데이터 불러옴.. 
				 */
				public override void deserialize (BinaryReader reader)
				{
						// 앞에꺼 더 읽는다.
						base.deserialize (reader);

						// UserFloor 데이터를 불러오는 코드
						FBID = reader.ReadInt32 ();
						// Each plain read is converted implicitly to ObscuredInt on assignment,
						// mirroring the casts in serialize.
						FloorID = reader.ReadInt32 ();
						BuildingID = reader.ReadInt32 ();

						IsWorking = reader.ReadBoolean ();

						StartWorkTime = reader.ReadInt64 ();

						EndWorkTime = reader.ReadInt64 ();

						// 현재까지 일이 진행된 시간
						WorkedTime = (ObscuredDouble)reader.ReadDouble ();

						// 인컴 총 합계
						InCome = reader.ReadInt64 ();

						MissionLevel = reader.ReadInt32 ();
						MissionID = reader.ReadInt32 ();

						NextMissionTime = reader.ReadInt64 ();



						Level = reader.ReadInt32 ();
						Exp = reader.ReadInt64 ();
						MaxExp = reader.ReadInt64 ();

						IsBuilding = reader.ReadBoolean ();
						StartBuildTime = reader.ReadInt64 ();
						EndBuildTime = reader.ReadInt64 ();

						// The count is read before the map is cleared; a zero or negative count
						// skips the loop and leaves the map empty.
						ObscuredInt size = reader.ReadInt32 ();
						// Clearing first makes the loaded entries replace the current ones instead
						// of merging with them.
						userWorker.Clear ();

						// 유저 노동자 데이터를 불러오는 코드
						for (ObscuredInt i = 0; i < size; i ++) {
								int key = reader.ReadInt32 ();

								UserActor actor = new UserActor ();
								// Each actor reads its own bytes, leaving the reader at the next
								// key or at Flip.
								actor.deserialize (reader);

								// Dictionary.Add throws if the stream repeats a key, and the
								// remaining fields are then left unread.
								userWorker.Add (key, actor);
								
						}

						Flip = reader.ReadBoolean ();

						// The same size variable is reused for the item count.
						size = reader.ReadInt32 ();
						userItem.Clear ();
						// 아이템 정보를 담자.
						for(ObscuredInt i=0; i<size; i++)
						{
								int key = reader.ReadInt32 ();
							
								UserItem item = new UserItem();
								item.deserialize (reader);

								userItem.Add (key, item);
						}
					
						// The double read from the stream is converted implicitly to
						// ObscuredDouble.
						TotalWorkedTime = reader.ReadDouble ();

						TotalInCome = reader.ReadDouble ();

						Lock = reader.ReadBoolean ();

						Display = reader.ReadBoolean ();

						BuildMonsterTime = reader.ReadInt64 ();

						MonsterCount = reader.ReadInt32 ();
				}

				/// <summary>
				/// Returns a new box holding only the default values; copyFrom fills it with data.
				/// </summary>
				public override IContent NewInstance ()
				{
						return new UserFloorBox ();
				}

				// 디버깅용임...
				public string toString ()
				{
						// Values are joined with no separators, so FBID 1, FloorID 2 and
						// BuildingID -1 begin the string as "12-1"; the worker and item maps are
						// left out.
						string tempStr = string.Empty;

						tempStr += FBID;
						tempStr += FloorID;
						tempStr += BuildingID;
						
						// Bools are added as "True" or "False".
						tempStr += IsWorking;
						
						tempStr += StartWorkTime;
						
						tempStr += EndWorkTime;
						
						// 현재까지 일이 진행된 시간
						tempStr += WorkedTime;
						
						// 인컴 총 합계
						tempStr += InCome;
						
						tempStr += MissionLevel;
						tempStr += MissionID;
						
						tempStr += NextMissionTime;
						
						tempStr += Level;
						tempStr += Exp;
						tempStr += MaxExp;
						
						tempStr += IsBuilding;
						tempStr += StartBuildTime;
						tempStr += EndBuildTime;

						tempStr += Flip;
						
						tempStr += TotalWorkedTime;

						tempStr += TotalInCome;

						tempStr += Lock;

						tempStr += Display;

						tempStr += BuildMonsterTime;

						tempStr += MonsterCount;

						return tempStr;
				}

				public override void copyFrom (IContent copyTarget)
				{
						// If the argument is not a UserFloorBox, nothing is changed.
						if (copyTarget is UserFloorBox) {
								UserFloorBox floorBox = (UserFloorBox)copyTarget;

								// The scalar fields are read through the source's getters, so each
								// value comes from the source's current state.
								FBID = floorBox.getFBID ();
								FloorID = floorBox.getFloorID ();
								BuildingID = floorBox.getBuildingID ();
								
								IsWorking = floorBox.getIsWorking ();
								
								StartWorkTime = floorBox.getStartWorkTime ();
								
								EndWorkTime = floorBox.getEndWorkTime ();
								
								WorkedTime = floorBox.getWorkedTime ();
								
								InCome = floorBox.getInCome ();

								MissionLevel = floorBox.getMissionLevel ();
								
								MissionID = floorBox.getMissionID ();

								NextMissionTime = floorBox.getNextMissionTime ();

								Level = floorBox.getLevel ();
								Exp = floorBox.getExp ();
								MaxExp = floorBox.getMaxExp ();

								IsBuilding = floorBox.getIsBuilding ();
								StartBuildTime = floorBox.getStartBuildTime ();
								EndBuildTime = floorBox.getEndBuildTime ();


								// 유저 노동자 데이터를 복사하는 코드
								userWorker.Clear ();
								foreach (KeyValuePair<ObscuredInt, UserActor> data in floorBox.getUserWorker()) {
					
										// A new UserActor is filled by copyFrom, so the two boxes
										// never share actor objects; only the keys are reused.
										UserActor temp = new UserActor ();

										temp.copyFrom (data.Value);

										// The maps are cleared first, so the source's entries
										// replace any already here.
										userWorker.Add (data.Key, temp);
								}

								Flip = floorBox.getFlip ();

								userItem.Clear ();
								foreach (KeyValuePair<ObscuredInt, UserItem> data in floorBox.getUserItem()) {
										
					
										// Items are copied the same way as workers, into new
										// UserItem objects.
										UserItem temp = new UserItem ();

										temp.copyFrom (data.Value);
					
										userItem.Add (data.Key, temp);
								}

								// The totals, flags and monster fields are copied last, matching
								// their order in serialize.
								TotalWorkedTime = floorBox.getTotalWorkedTime ();

								TotalInCome = floorBox.getTotalInCome ();

								Lock = floorBox.getLock ();

								Display = floorBox.getDisplay ();

								BuildMonsterTime = floorBox.getBuildMonsterTime ();

								MonsterCount = floorBox.getMonsterCount ();
						}			
				}
		}

}

/*
 * Wraps a single obscured actor ID that is written to and read from a binary stream after the base
 * content's data, and that can be copied from another UserWorker or turned into a string.
 */
using System;
using System.IO;

namespace DataObject
{
    /// <summary>
    /// 使用者所擁有basic unit的資料<br />
    /// 每一個stage都包含了 很多遊戲中team member的basic unit (DataObject/UserWorker)<br />
    /// 也就是說 遊戲中的team member 有幾個basic unit
    /// </summary>
    [Serializable]
    public class UserWorker : AbstractContent
    {
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ActorID = 0;

        public UserWorker()
        {
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getActorID()
        {
            return ActorID;
        }

        public void setActorID(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            ActorID = value;
        }

        public override void serialize(BinaryWriter writer)
        {
            // After the base data the worker adds exactly 4 bytes, the ID as a plain int, which
            // deserialize reads back from the same position.
            base.serialize(writer);
            writer.Write((int)ActorID);
        }

        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            ActorID = reader.ReadInt32();
        }

        public override IContent NewInstance()
        {
            return new UserWorker();
        }

        public string toString()
        {
            string temp = string.Empty;
            temp += ActorID;
            return temp;
        }

        public override void copyFrom(IContent copyTarget)
        {
            // Null or any other type is ignored, leaving ActorID unchanged.
            if (copyTarget is UserWorker)
            {
                UserWorker item = (UserWorker)copyTarget;
                ActorID = item.getActorID();
            }
        }
    }
}

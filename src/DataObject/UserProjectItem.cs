/*
 * Holds one stage's saved values as anti-cheat obscured numbers plus a name, and writes them to
 * and reads them from a binary stream after the base content's own data. serialize and deserialize
 * must keep the same field order and types, because the stream carries no field names or tags.
 * NewInstance and copyFrom let generic code holding an IContent create an empty item and then fill
 * it from another item of the same class. toString joins every field into one string for logs.
 */
using System;
using System.Text;
using System.IO;

namespace DataObject
{
    /// <summary>
    /// 使用者的關卡資料
    /// 每一個stage(UserProjectItem) 都包含了 其它basic unit (DataObject/UserWorker)
    /// </summary>
    // MOD : 存取檔改成Binary
    [Serializable]
    public class UserProjectItem : AbstractContent
    {
        /// <summary>
        /// The numeric fields use the obscured wrapper types, which convert implicitly to and from
        /// int and double. Every one starts at 0 and the name starts empty, so a fresh instance
        /// serializes as all zeros and an empty name.
        /// </summary>
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectItemID = 0;
        private string projectItemName = string.Empty;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectItemDone = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectItemHighestScore = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble projectItemExp = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble projectItemRate = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble projectItemCostTime = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble projectItemProfit = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectItemTeamCap = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectOpenConditionID = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt projectOpenConditionScore = 0;

        public UserProjectItem()
        {

        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectItemID()
        {
            return projectItemID;
        }

        public void setProjectItemID(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectItemID = value;
        }

        public string getProjectItemName()
        {
            return projectItemName;
        }

        public void setProjectItemName(string value)
        {
            projectItemName = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectItemDone()
        {
            return projectItemDone;
        }

        public void setProjectItemDone(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectItemDone = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectItemHighestScore()
        {
            return projectItemHighestScore;
        }

        public void setProjectItemHighestScore(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectItemHighestScore = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getProjectItemExp()
        {
            return projectItemExp;
        }

        public void setProjectItemExp(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
        {
            projectItemExp = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getProjectItemRate()
        {
            return projectItemRate;
        }

        public void setProjectItemRate(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
        {
            projectItemRate = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getProjectItemCostTime()
        {
            return projectItemCostTime;
        }

        public void setProjectItemCostTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
        {
            projectItemCostTime = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getProjectItemProfit()
        {
            return projectItemProfit;
        }

        public void setProjectItemProfit(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
        {
            projectItemProfit = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectItemTeamCap()
        {
            return projectItemTeamCap;
        }

        public void setProjectItemTeamCap(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectItemTeamCap = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectOpenConditionID()
        {
            return projectOpenConditionID;
        }

        public void setProjectOpenConditionID(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectOpenConditionID = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getProjectOpenConditionScore()
        {
            return projectOpenConditionScore;
        }

        public void setProjectOpenConditionScore(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            projectOpenConditionScore = value;
        }

        /// <summary>
        /// Writes the base data first, then the eleven fields in declaration order. Each obscured
        /// value is cast to its plain type, so BinaryWriter stores a 4-byte int or an 8-byte
        /// double. As deserialize reads it back, the layout after the base data is the ID, a 4-byte
        /// name length with that many UTF-8 bytes, two ints, four doubles and three ints. A 5-byte
        /// name therefore gives 4 + 4 + 5 + 8 + 32 + 12 = 65 bytes.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write((int)projectItemID);
            // Whatever putString writes must be a 32-bit length followed by the UTF-8 bytes,
            // because deserialize reads the name back in exactly that form.
            putString(projectItemName, writer);
            writer.Write((int)projectItemDone);
            writer.Write((int)projectItemHighestScore);
            writer.Write((double)projectItemExp);
            writer.Write((double)projectItemRate);
            writer.Write((double)projectItemCostTime);
            writer.Write((double)projectItemProfit);
            writer.Write((int)projectItemTeamCap);
            writer.Write((int)projectOpenConditionID);
            writer.Write((int)projectOpenConditionScore);
        }

        public override void deserialize(BinaryReader reader)
        {
            // Reads in the same order serialize writes. A field added to one side must be added to
            // the other at the same position, or every later value is read from the wrong bytes.
            base.deserialize(reader);
            projectItemID = reader.ReadInt32();
            // A negative length makes ReadBytes throw. A stream that ends early yields fewer bytes
            // than requested, giving a shortened name, and the following ReadInt32 or ReadDouble
            // calls then throw EndOfStreamException.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt length = reader.ReadInt32();
            projectItemName = Encoding.UTF8.GetString(reader.ReadBytes(length));
            projectItemDone = reader.ReadInt32();
            projectItemHighestScore = reader.ReadInt32();
            projectItemExp = reader.ReadDouble();
            projectItemRate = reader.ReadDouble();
            projectItemCostTime = reader.ReadDouble();
            projectItemProfit = reader.ReadDouble();
            projectItemTeamCap = reader.ReadInt32();
            projectOpenConditionID = reader.ReadInt32();
            projectOpenConditionScore = reader.ReadInt32();
        }

        // MOD : 提供另外一種建構子, 使用者可以透過這個方式呼叫無參數的建構子來實作新instance
        public override IContent NewInstance()
        {
            // The new item shares nothing with this one; every field is at its default.
            return new UserProjectItem();
        }

        // MOD : 提供另一種方式回傳string，給Log使用
        public string toString()
        {
            // Fields are appended with no separator, so ID 12, name "Dock" and Done 1 begin the
            // result as "12Dock1". The doubles use their default string form.
            string temp = string.Empty;
            temp += projectItemID;
            temp += projectItemName;
            temp += projectItemDone;
            temp += projectItemHighestScore;
            temp += projectItemExp;
            temp += projectItemRate;
            temp += projectItemCostTime;
            temp += projectItemProfit;
            temp += projectItemTeamCap;
            temp += projectOpenConditionID;
            temp += projectOpenConditionScore;
            return temp;
        }

        /// <summary>
        /// 實作copy的模式，讓使用者由此取得copy的方式，將新的資料塞進這個instance來實作
        /// </summary>
        /// <param name="copyTarget"></param>
        public override void copyFrom(IContent copyTarget)
        {
            // The is-check turns a null argument, or an item of another type, into a no-op: the
            // call does not throw and leaves this instance unchanged.
            if (copyTarget is UserProjectItem)
            {
                UserProjectItem item = (UserProjectItem)copyTarget;
                // All eleven fields are replaced by the source's values through its getters. The
                // name is a string, so both items then refer to the same immutable text.
                projectItemID = item.getProjectItemID();
                projectItemName = item.getProjectItemName();
                projectItemDone = item.getProjectItemDone();
                projectItemHighestScore = item.getProjectItemHighestScore();
                projectItemExp = item.getProjectItemExp();
                projectItemRate = item.getProjectItemRate();
                projectItemCostTime = item.getProjectItemCostTime();
                projectItemProfit = item.getProjectItemProfit();
                projectItemTeamCap = item.getProjectItemTeamCap();
                projectOpenConditionID = item.getProjectOpenConditionID();
                projectOpenConditionScore = item.getProjectOpenConditionScore();
            }
        }
    }
}

/*
 * Holds one upgrade item's saved values, mostly as anti-cheat obscured numbers, plus a name and an
 * unlocked flag. It writes them to and reads them from a binary stream after the base content's
 * data. serialize and deserialize share one fixed field order with no tags, so they must change
 * together. NewInstance supplies an empty item for generic IContent code, copyFrom fills this one
 * from another UserUpgradeItem, and toString joins every field for logs.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;

//MOD : 由於Idle中的每個浮水印Item含有比較多的屬性, 因此修改成檔案儲存方式來處理 --- 不用xml是因為 object 的container無法正常被讀出來, 會有自動切成XML
namespace DataObject
{
	// MOD : 存取檔改為Binary操作
	[Serializable]
	public class UserUpgradeItem : AbstractContent
	{
        public UserUpgradeItem()
		{
		}

        /// <summary>
        /// Every obscured field starts at 0 and the name starts empty. upgradeItemUnlocked is a
        /// plain bool rather than an obscured type and starts false.
        /// </summary>
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt upgradeItemID = 0;
        private string upgradeItemName = string.Empty;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble upgradeItemXP = 0;
		// MOD : Buff的能力類型
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt upgradeItemAbilityType = 0;
		// MOD : Buff效能的提升值
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble upgradeItemAbilityPlus = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble upgradeItemCost = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble upgradeItemUnlockLevel = 0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble upgradeItemUnlockOfficeLevel = 0;
        private bool upgradeItemUnlocked;

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUpgradeItemID()
		{
			return upgradeItemID;
		}

        public void setUpgradeItemID(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			upgradeItemID = value;
		}

        public string getUpgradeItemName()
		{
			return upgradeItemName;
		}

		public void setUpgradeItemName(string value)
		{
			upgradeItemName = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUpgradeItemXP()
		{
			return upgradeItemXP;
		}

        public void setUpgradeItemXP(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			upgradeItemXP = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUpgradeItemAbilityType()
		{
			return upgradeItemAbilityType;
		}

        public void setUpgradeItemAbilityType(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			upgradeItemAbilityType = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUpgradeItemAbilityPlus()
		{
			return upgradeItemAbilityPlus;
		}

        public void setUpgradeItemAbilityPlus(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			upgradeItemAbilityPlus = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUpgradeItemCost()
		{
			return upgradeItemCost;
		}

        public void setUpgradeItemCost(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			upgradeItemCost = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUpgradeItemUnlockLevel()
		{
			return upgradeItemUnlockLevel;
		}

        public void setUpgradeItemUnlockLevel(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			upgradeItemUnlockLevel = value;
		}

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUpgradeItemUnlockOfficeLevel()
		{
			return upgradeItemUnlockOfficeLevel;
		}

        public void setUpgradeItemUnlockOfficeLevel(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			upgradeItemUnlockOfficeLevel = value;
		}

        public bool getUpgradeItemUnlocked()
		{
			return upgradeItemUnlocked;
		}

        public void setUpgradeItemUnlocked(bool value)
		{
			upgradeItemUnlocked = value;
		}

        // MOD : 存取檔改成Binary
        public override void serialize(BinaryWriter writer)
        {
            // Writes the base data first, then nine fields: ints take 4 bytes, doubles 8 and the
            // bool 1. With the name read back as a 4-byte length plus n UTF-8 bytes, the item adds
            // 53 + n bytes after the base data, for example 61 for an 8-byte name.
            base.serialize(writer);
            writer.Write((int)upgradeItemID);
            // putString's output must match what deserialize expects here: a 32-bit byte count,
            // then the UTF-8 bytes.
            putString(upgradeItemName, writer);
            writer.Write((double)upgradeItemXP);
            writer.Write((int)upgradeItemAbilityType);
            writer.Write((double)upgradeItemAbilityPlus);
            writer.Write((double)upgradeItemCost);
            writer.Write((double)upgradeItemUnlockLevel);
            writer.Write((double)upgradeItemUnlockOfficeLevel);
            writer.Write(upgradeItemUnlocked);
        }

        // MOD : 存取檔改成Binary
        public override void deserialize(BinaryReader reader)
        {
            // Reads fields in the exact order and types serialize writes them. Reordering either
            // side shifts every later value onto the wrong bytes.
            base.deserialize(reader);
            upgradeItemID = reader.ReadInt32();
            CodeStage.AntiCheat.ObscuredTypes.ObscuredInt length = reader.ReadInt32();
            // A negative length makes ReadBytes throw. A stream that ends early returns fewer
            // bytes and yields a shortened name, and later reads then hit the end and throw
            // EndOfStreamException.
            upgradeItemName = Encoding.UTF8.GetString(reader.ReadBytes(length));
            upgradeItemXP = reader.ReadDouble();
            upgradeItemAbilityType = reader.ReadInt32();
            upgradeItemAbilityPlus = reader.ReadDouble();
            upgradeItemCost = reader.ReadDouble();
            upgradeItemUnlockLevel = reader.ReadDouble();
            upgradeItemUnlockOfficeLevel = reader.ReadDouble();
            // ReadBoolean reads the single byte written by Write(bool) and treats any nonzero byte
            // as true.
            upgradeItemUnlocked = reader.ReadBoolean();
        }

        // MOD : 提供另外一種建構子, 使用者可以透過這個方式呼叫無參數的建構子來實作新instance
        public override IContent NewInstance()
        {
            // The new item shares nothing with this one; every field is at its default.
            return new UserUpgradeItem();
        }

        // MOD : 提供另一種方式回傳string，給Log使用
        public string toString()
        {
            // Concatenates all nine fields without separators, and the bool adds "True" or
            // "False". ID 3, name "Fan" and XP 10 start the string as "3Fan10".
            string temp = string.Empty;
            temp += upgradeItemID;
            temp += upgradeItemName;
            temp += upgradeItemXP;
            temp += upgradeItemAbilityType;
            temp += upgradeItemAbilityPlus;
            temp += upgradeItemCost;
            temp += upgradeItemUnlockLevel;
            temp += upgradeItemUnlockOfficeLevel;
            temp += upgradeItemUnlocked;
            return temp;
        }

        /// <summary>
        /// 實作copy的模式，讓使用者由此取得copy的方式，將新的資料塞進這個instance來實作
        /// </summary>
        /// <param name="copyTarget"></param>
        public override void copyFrom(IContent copyTarget)
        {
            // A null argument, or one of any other type, fails the is-check, so the call does
            // nothing rather than throwing.
            if (copyTarget is UserUpgradeItem)
            {
                UserUpgradeItem item = (UserUpgradeItem)copyTarget;
                // Copies all nine fields, including the unlocked flag, through the source's
                // getters.
                upgradeItemID = item.getUpgradeItemID();
                upgradeItemName = item.getUpgradeItemName();
                upgradeItemXP = item.getUpgradeItemXP();
                upgradeItemAbilityType = item.getUpgradeItemAbilityType();
                upgradeItemAbilityPlus = item.getUpgradeItemAbilityPlus();
                upgradeItemCost = item.getUpgradeItemCost();
                upgradeItemUnlockLevel = item.getUpgradeItemUnlockLevel();
                upgradeItemUnlockOfficeLevel = item.getUpgradeItemUnlockOfficeLevel();
                upgradeItemUnlocked = item.getUpgradeItemUnlocked();
            }
        }
    }
}

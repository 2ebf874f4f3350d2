/*
 * String keys for menu pages, each equal to its field name. None matches the literal that
 * BigUIScript's BuildPage handles as closing pages, and Store and StoreOnly are distinct keys.
 */
using UnityEngine;

namespace StringDef{
	public class MenuUI {
		public const string Dummy = "Dummy";
		public const string Upgrade = "Upgrade";
		public const string SocialPage = "SocialPage"; //fadebook
		public const string BuildProject = "BuildProject";
		public const string StaffPage = "StaffPage"; //列表
		public const string Trophy = "Trophy";
        public const string Store = "Store";
        public const string StoreOnly = "StoreOnly";
        public const string RichRank = "RichRank";
		public const string IBank = "IBank";
		public const string Setting = "Setting";
		public const string OfficePos = "OfficePos";
		public const string Casino = "Casino";
		public const string None = "None";
		public const string GuideMission = "GuideMission";
	}
}

/*
 * String keys for UI conditions, each equal to its field name; None and Dummy sit alongside the
 * real condition names.
 */
using UnityEngine;

namespace StringDef{
	public class UiCondition {
		public const string Dummy = "Dummy";
		public const string TheMenu = "TheMenu";
		public const string SellQueue = "SellQueue";
		public const string StorageBox = "StorageBox";
		public const string BuildBox = "BuildBox";
		public const string Urgent = "Urgent";
		public const string TownView = "TownView";
		public const string DecorateList = "DecorateList"; //裝飾清單
		public const string None = "None";
	}
}

/*
 * String keys for the items on the social panel, each equal to its field name. The "_Open"
 * variants are separate keys from their base requests, and None marks no item.
 */
using UnityEngine;

namespace StringDef{
	public class fBook_item {

		public const string None = "None";
		///區段單項名字
		public const string Invite_Gem = "Invite_Gem";
		public const string FB_post = "FB_post";
		public const string TW_post = "TW_post";
		public const string Vote_Request = "Vote_Request";
		public const string Reply_FdPoint = "Reply_FdPoint";

		public const string Vote_Request_Open = "Vote_Request_Open";
		public const string Reply_FdPoint_Open = "Reply_FdPoint_Open";

		public const string Check_Pesent = "Check_Pesent";
		public const string Check_RequestG = "Check_RequestG";

	}
}

/***************

描述：fadebook 顯示的狀況

******/

using UnityEngine;

namespace StringDef{
	/// <summary>
	/// Names for the three screens that the panel described above can show.
	/// </summary>
	public class fBook {
		public const string Main = "Main";
		public const string SendGift = "SendGift";
		public const string GiftBox = "GiftBox";
	}
}

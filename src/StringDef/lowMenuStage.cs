/***************

描述：lowMenu顯示的狀況

******/

using UnityEngine;

namespace StringDef{
	/// <summary>
	/// String names for the three states that the low menu can be in.
	/// </summary>
	public class lowMenuStage {
		public const string Projecting = "Projecting";
		public const string Selling = "Selling";
		public const string NoProject = "NoProject";
	}
}

/*
 * Four diagonal facing names for AI characters, stored as strings.
 */
using UnityEngine;

namespace StringDef{
	public class AI_direction {
		//AI面對的方向
		public const string NW = "NW";
		public const string NE = "NE";
		public const string SE = "SE";
		public const string SW = "SW";
	}
}

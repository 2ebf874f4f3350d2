/*
 * String names for AI action states, shared so callers use one spelling.
 */
using UnityEngine;

namespace StringDef{
	public class AI_action {
		//AI動作狀態
		public const string Stand = "Stand";
		public const string Walk = "Walk";
		public const string Typing = "Typing";
		public const string Sitting = "Sitting";
		public const string Eating = "Eating";
	}
}

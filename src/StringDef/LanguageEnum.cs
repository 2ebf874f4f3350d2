using UnityEngine;

namespace StringDef
{
	/// <summary>
	/// Languages offered by the setting dropdown, in option order; each name equals its
	/// StringDef.Language key.
	/// </summary>
	public enum LanguageEnum {
		Chinese = 0,
		English = 1,
	}
}

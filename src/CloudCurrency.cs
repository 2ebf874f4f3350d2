/// <summary>
/// Currency IDs. NONE stands where a level is passed (AddLevelUpObjInScreen), as the -1 that other
/// callers pass for "no level".
/// </summary>
public static class CloudCurrency {

	public static class CurrencyID {
		public const int NONE = -1;
	}
}

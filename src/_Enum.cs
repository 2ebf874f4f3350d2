/// <summary>
/// Shared text ids.
/// </summary>
public static class _Enum {

	/// <summary>GameText.GetButton ids.</summary>
	public static class BUTTON {
		public const int YES = 11;
		public const int NO = 12;
		public const int GET = 16;
	}
}

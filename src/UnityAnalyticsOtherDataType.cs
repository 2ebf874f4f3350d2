/// <summary>
/// Other events sent by UnityAnalyticsManager.UserOtherDataEvent, under their names. No event is
/// sent yet.
/// </summary>
public enum UnityAnalyticsOtherDataType {
}

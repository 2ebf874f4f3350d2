/// <summary>
/// Game events sent by UnityAnalyticsManager.UserGameDataEvent, under their names. No event is
/// sent yet.
/// </summary>
public enum UserGameDataEventType {
}

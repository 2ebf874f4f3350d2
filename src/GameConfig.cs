using UnityEngine;

/// <summary>
/// Build-wide settings: scene names, debug switch and store pages.
/// </summary>
public static class GameConfig
{
    /// <summary>
    /// True skips analytics and shows the debug buttons.
    /// </summary>
    public static bool debug = false;

    // Scene names (the loading scene with FirstSceneView, then the game).
    public static string FIRST_SCREEN = "FirstScene";
    public static string MAIN_SCREEN = "MainScene";

    // Data viewer scenes.
    public static string EDITOR_DISPLAYER_MAIN = "EditorDisplayer_Main";
    public static string EDITOR_DISPLAYER_BUILDING = "EditorDisplayer_Building";
    public static string EDITOR_DISPLAYER_MISSIONDATA = "EditorDisplayer_MissionData";
    public static string EDITOR_DISPLAYER_MISSIONLIST = "EditorDisplayer_MissionList";
    public static string EDITOR_DISPLAYER_UNLOCKFLOOR = "EditorDisplayer_UnLockFloor";

    // Store pages opened by the review box.
    public static string GOOGLEPLAY_LINK = "market://details?id=com.example.game";
    public static string APPSTORE_LINK = "itms-apps://itunes.apple.com/app/id000000000";
}

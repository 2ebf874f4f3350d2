using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the main scene. It builds the island from the saved profile (tiles, then actors, then the
/// UI), rebuilds it when the profile is replaced, and switches between the island, the adventure
/// map and the battle room.
/// </summary>
public class GameController : MonoBehaviour
{
    public enum WorldArea
    {
        MainWorld,
        AdventureWorld,
        BattleRoom,
    }

    public static GameController gameController = null;

    [Header("State")]
    public WorldArea worldArea = WorldArea.MainWorld;

    /// <summary>
    /// Objects shown only on the island (the main UI's root). The island's tiles and actors stay
    /// active in every area, because their build and work timers run as coroutines on them.
    /// </summary>
    [Header("Area")]
    public List<GameObject> mainWorldObjs;

    [Header("Cloud")]
    public CloudObjController cloudObjController;

    void Awake()
    {
        gameController = this;
    }

    public static GameController Instance()
    {
        if (gameController != null)
        {
            return gameController;
        }
        return null;
    }

    void Start()
    {
        TimeManager.instance.Init();
        InitWorld();
        SetWorldArea(WorldArea.MainWorld);
        cloudObjController.StartPlay();
    }

    /// <summary>
    /// Tiles come first, because actors are placed on them and resume the jobs the tiles hold.
    /// </summary>
    public void InitWorld()
    {
        FloorController.Instance().CreateALLFloorBox();
        ActorController.Instance().CreateALLActor();
        MainGame2DUI.Instance().Init();
    }

    /// <summary>
    /// Called after the profile was replaced (cloud load). The callers have already stopped tweens
    /// and actors and removed the pick-ups.
    /// </summary>
    public void ReInit()
    {
        GameManager.Instance().SetStateWithNULL();
        GameManager.Instance().SetSelectionActiveFloorBoxNULL();
        GameManager.Instance().SetPrevSelectionActiveFloorBox(null);
        ActorController.Instance().DeleteALLActor();
        FloorController.Instance().DeleteALLFloorBox();
        InitWorld();
    }

    /// <summary>
    /// Shows the screens of the area: the island's UI, or the adventure UI with the adventure map or
    /// the battle room. The camera view of the island is kept while away and given back on return.
    /// </summary>
    public void SetWorldArea(WorldArea _worldArea)
    {
        if (worldArea != _worldArea)
        {
            if (worldArea == WorldArea.MainWorld)
            {
                CameraMove.Instance().SaveCameraALLState();
            }
            else if (_worldArea == WorldArea.MainWorld)
            {
                CameraMove.Instance().SetBackCameraALLState();
            }
        }
        worldArea = _worldArea;

        for (int i = 0; i < mainWorldObjs.Count; i++)
        {
            mainWorldObjs[i].SetActive(worldArea == WorldArea.MainWorld);
        }
        Adventure2DUI.Instance().Show(worldArea != WorldArea.MainWorld);
        AdventureFloorController.Instance().Show(worldArea == WorldArea.AdventureWorld);
        AdventureBattleController.Instance().Show(worldArea == WorldArea.BattleRoom);
    }

    /// <summary>
    /// Rows opened below the first area of the island; the camera range grows with it. Other areas
    /// keep the base range.
    /// </summary>
    public int GetLayerValue()
    {
        if (worldArea == WorldArea.MainWorld)
        {
            return FloorController.Instance().GetOpenLayerCount();
        }
        return 0;
    }
}

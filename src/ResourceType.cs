using UnityEngine;

/// <summary>
/// Resource codes shared by every table and caller. A code below 2000 is one of the direct
/// values here; larger codes carry a category plus an ID: 2000+buildingID, 6000+itemID,
/// 30000+MissionActionType(+buildingID). Item, Building, Action and FloorBoxType are the
/// category values that StaticHelper.GetResourceType returns for such codes.
/// </summary>
public enum ResourceType
{
    NULL = -1,

    Coins = 1,
    Gems = 2,
    Star = 3,
    IslandExp = 4,
    Time = 5,

    Food = 16,
    Wood = 17,
    Iron = 18,

    MaxPeople = 30,
    MaxFood = 31,
    MaxWood = 32,
    MaxIron = 33,

    Civil = 60,
    Defence = 61,

    BuildingExp = 102,

    FloorBoxType = 1000,
    Building = 2000,
    Item = 6000,
    Action = 30000,
}

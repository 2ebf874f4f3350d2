using UnityEngine;

/// <summary>
/// Icons and actor pictures, loaded from Resources by a path made of the thing's enum name, e.g.
/// "Icon/ResourceType/Coins", "Icon/Item/_FOOD_MEAT_0", "Icon/Building/_2_TREE_1_APPLE_1_5".
/// </summary>
public class IconLoader
{
    const string PATH_ICON = "Icon/";

    public static Sprite GetResourceTypeIcon(ResourceType _resType)
    {
        return Load("ResourceType/" + _resType);
    }

    /// <summary>
    /// A resource code: 30000+ an action (mission icon), 6000+ an item, 2000+ a building, else a
    /// ResourceType.
    /// </summary>
    public static Sprite GetResourceTypeIcon(int _code)
    {
        if (_code >= (int)ResourceType.Action)
            return GetMissionIcon(_code);
        if (_code >= (int)ResourceType.Item)
            return GetItemIcon((Item.ItemType)(_code - (int)ResourceType.Item));
        if (_code >= (int)ResourceType.Building)
            return GetBuildingIcon((Building.BuildingType)(_code - (int)ResourceType.Building));
        return GetResourceTypeIcon((ResourceType)_code);
    }

    /// <summary>The large icon of the error box.</summary>
    public static Sprite GetResourceTypeIcon_Big(ResourceType _resType)
    {
        return Load("ResourceType_Big/" + _resType);
    }

    /// <summary>The icon of a requirement not met yet.</summary>
    public static Sprite GetResourceTypeIcon_Lock(ResourceType _resType)
    {
        return Load("ResourceType_Lock/" + _resType);
    }

    public static Sprite GetItemIcon(Item.ItemType _itemType)
    {
        return Load("Item/" + _itemType);
    }

    public static Sprite GetBuildingIcon(Building.BuildingType _buildingType)
    {
        return Load("Building/" + _buildingType);
    }

    /// <summary>The card background of a building kind in the shop.</summary>
    public static Sprite GetBuildingBG(FloorBox.FloorBoxType _type)
    {
        return Load("BuildingBG/" + _type);
    }

    public static Sprite GetFloorIcon(Floor.FloorType _floorType)
    {
        return Load("Floor/" + _floorType);
    }

    /// <summary>
    /// The icon of a mission's MissionIcon code: action codes (30000+) have their own, other codes
    /// show their resource icon.
    /// </summary>
    public static Sprite GetMissionIcon(int _code)
    {
        if (_code < (int)ResourceType.Action)
            return GetResourceTypeIcon(_code);
        return Load("Mission/" + _code);
    }

    public static Sprite GetActorImage(ActorSpriteAnimation.ActionType _action, int _modeID)
    {
        return Load(string.Format("Actor/{0}/{1}", _modeID, _action));
    }

    public static Texture GetActorMaterialTexture(int _actorID, string _name)
    {
        return Resources.Load<Texture>(string.Format("Texture/Actor/{0}/{1}", _actorID, _name));
    }

    public static Texture GetActorMaterialAlphaTexture(int _actorID, string _name)
    {
        return Resources.Load<Texture>(string.Format("Texture/ActorAlpha/{0}/{1}", _actorID, _name));
    }

    static Sprite Load(string _path)
    {
        return Resources.Load<Sprite>(PATH_ICON + _path);
    }
}

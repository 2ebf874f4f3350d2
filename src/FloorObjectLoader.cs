/*
 * Static helpers that load a prefab from Resources and return a fresh instance of it. Each one
 * builds the path from a folder constant plus a name format: floors use the enum's integer value,
 * while buildings and monsters use the enum member name or a given string. When no prefab exists
 * at the path, the helper returns null instead of an object. The path and name fields are public
 * static and writable, so changing them at runtime redirects every later load.
 */
using UnityEngine;

public class FloorObjectLoader : MonoBehaviour {
	public static string PATH_FLOOR = "Prefabs/Floor/";
	public static string PATH_BUILDING = "Prefabs/Building/";
    public static string PATH_BUILDING_OBJ = "Prefabs/BuildingObj/";
    public static string PATH_MONSTER = "Prefabs/Monster/";
    public static string PATH_BUILDING_INHOUSE = "Prefabs/BuildingInHouse/";

    public static string NAME_FLOOR = "Floor{0}";
    public static string NAME_BUILDING = "{0}";
    public static string NAME_BUILDING_OBJ = "{0}";
    public static string NAME_MONSTER = "{0}";
    public static string NAME_BUILDING_INHOUSE = "{0}";


    public static GameObject ResLoadFloor(Floor.FloorType _floorType) {
        // Example: Floor.FloorType.Floor3 gives "Prefabs/Floor/" + "Floor3" =
        // "Prefabs/Floor/Floor3".
        GameObject goObj = Resources.Load((PATH_FLOOR + string.Format(NAME_FLOOR, (int)_floorType)), typeof(GameObject)) as GameObject;

        // Resources.Load returns null for a missing path, and the implicit bool of a Unity object
        // is false then, so the method falls through to return null.
        if (goObj) {
            // The copy is created at the scene root with the prefab's own transform, so the caller
            // must parent and place it.
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }

    public static GameObject ResLoadBuilding(Building.BuildingType _buildingType) {
        // The enum's ToString gives the member name, so each BuildingType needs a prefab of
        // exactly that name.
        GameObject goObj = Resources.Load((PATH_BUILDING + string.Format(NAME_BUILDING, _buildingType.ToString())), typeof(GameObject)) as GameObject;

        if (goObj) {
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }

    public static GameObject ResLoadBuildingObj(string _buildingObjName) {
        GameObject goObj = Resources.Load((PATH_BUILDING_OBJ + string.Format(NAME_BUILDING_OBJ, _buildingObjName)), typeof(GameObject)) as GameObject;

        if (goObj) {
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }

    public static GameObject ResLoadMonster(Monster.MonsterType _monsterName) {
        // The enum is passed straight to string.Format, which also uses its member name.
        GameObject goObj = Resources.Load((PATH_MONSTER + string.Format(NAME_MONSTER, _monsterName)), typeof(GameObject)) as GameObject;

        if (goObj) {
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }

    public static GameObject ResLoadBuildAnim(Building.BuildType _buildType) {
        // BuildType names are looked up in the same Building folder as BuildingType, so the two
        // enums share that folder's names.
        GameObject goObj = Resources.Load((PATH_BUILDING + string.Format(NAME_BUILDING, _buildType.ToString())), typeof(GameObject)) as GameObject;

        if (goObj) {
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }

    public static GameObject ResLoadBuildingInHouse(Building.BuildingType _buildingType)
    {
        // Same naming as ResLoadBuilding, but looked up in the BuildingInHouse folder.
        GameObject goObj = Resources.Load((PATH_BUILDING_INHOUSE + string.Format(NAME_BUILDING_INHOUSE, _buildingType.ToString())), typeof(GameObject)) as GameObject;

        if (goObj)
        {
            GameObject go = Instantiate(goObj) as GameObject;
            return go;
        }
        return null;
    }
}

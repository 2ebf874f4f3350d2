/*
 * Builds one floor tile on the map: it loads a floor prefab and, unless the stored building ID is
 * -999, a building prefab placed on the floor's sit point, then switches fence sprites by a
 * direction code and raises the fence, floor and building sorting orders by a per-tile offset. A
 * setup call has to run InitFloor before InitBuilding, because the building is placed from
 * floor.GetSitPoint(), and both before SetSortingOrder, which reads floor and building. Clicks
 * reach Clicked through RayCastCall and open field info for the tile's mission ID. Clear destroys
 * the loaded objects and takes the offset back off the fences.
 */
using UnityEngine;
using System.Collections.Generic;

using DataObject;

public class FloorBoxP : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; with several tiles in a scene, GetInstance returns whichever one woke last.
    /// </summary>
    private static FloorBoxP instance;
    /*요소 지정정보*/
    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    /// <summary>
    /// Floor prefabs are parented here with a zeroed local transform; building prefabs go under
    /// tranBuilding but take a world position from the floor.
    /// </summary>
    public Transform tranFloor;
    public Transform tranBuilding;
    public Transform tranActor;
    public Transform tranItem;

    /// <summary>
    /// floor and building are replaced by InitFloor and InitBuilding; SetSortingOrder and
    /// SetSODeault expect floor to be set before they run.
    /// </summary>
    [Header("Floor")]
    public Floor floor;
    public Building building;

    /// <summary>
    /// SetFence indexes entries 0 to 3 and SetSortingOrder and Clear loop over exactly four, so the
    /// list needs at least four renderers.
    /// </summary>
    [Header("Fence")]
    public List<SpriteRenderer> fences;

    /// <summary>
    /// Passed to each loaded floor's RayCastCall as its rayCastTarget, linking hits on the floor to
    /// this box.
    /// </summary>
    [Header("Other")]
    public RayCastCall rayCastCall;

    /// <summary>
    /// Status markers switched by SetSpecialIcon; at most one is shown at a time.
    /// </summary>
    [Header("Special Icon")]
    public GameObject Passed;
    public GameObject NextFight;

    /// <summary>
    /// Offset added to sprite sorting orders by SetSortingOrder and taken back from the fences by
    /// Clear.
    /// </summary>
    private int sortingOrder;
    /// <summary>
    /// Source record for the tile, assigned only by the UserFloorBox overload of Setup and read by
    /// Clicked for the mission ID.
    /// </summary>
    private UserFloorBox userFloorBox;
    private int floorType = 0;
    private int buildType = 0;
    /// <summary>
    /// Fence code passed to SetFence.
    /// </summary>
    private int direct = 0;
/////////////////////////////////////////////////////////

    public static FloorBoxP GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        // Starts with both special icons hidden.
        SetSpecialIcon(0);
    }

    public void Setup(UserFloorBox _ufb, int _direct, int _so)
    {
        // Floor and building IDs come from the record; a building ID of -999 skips loading, and
        // the building field then keeps whatever it held before.
        userFloorBox = _ufb;

        direct = _direct;
        sortingOrder = _so;
        InitFloor(IdToFloor((int)userFloorBox.getFloorID()));
        if ((int)_ufb.getBuildingID() != -999)
            InitBuilding(IdToBuilding((int)userFloorBox.getBuildingID()));
        SetFence(_direct);
        // Runs last so the offsets reach the sprites of the objects just loaded.
        SetSortingOrder();
    }

    public void Setup(int _floorType, int _buildType, int _direct, int _so)
    {
        floorType = _floorType;
        buildType = _buildType;

        direct = _direct;
        sortingOrder = _so;

        // The floorType and buildType arguments are overwritten by random picks; Random.Range with
        // int bounds excludes the maximum, so floors come from 1 to 23 and buildings from 1 to
        // 120.
        floorType = Random.Range(1, 24);

        InitFloor(IdToFloor(floorType));
        buildType = Random.Range(1, 121);
        InitBuilding(IdToBuilding(buildType));
        SetFence(_direct);
        SetSortingOrder();
    }

    public void Opening()
    {

    }

    public void Closing()
    {

    }

    public void Exit()
    {
    }

    void dataInput()
    {
    }


    public void InitFloor(Floor.FloorType _floorType)
    {
        // A null result from the loader skips the rest, leaving floor as it was.
        GameObject newFloorObject = FloorObjectLoader.ResLoadFloor(_floorType);
        if (newFloorObject != null)
        {
            newFloorObject.transform.name = string.Format("{0}",_floorType.ToString());
            newFloorObject.transform.SetParent(tranFloor);
            newFloorObject.transform.localPosition = Vector3.zero;
            newFloorObject.transform.localEulerAngles = Vector3.zero;
            newFloorObject.transform.localScale = Vector3.one;

            floor = newFloorObject.GetComponent<Floor>();
            // The floor prefab must carry a RayCastCall component; pointing its target at
            // rayCastCall routes hits on this floor to the box.
            newFloorObject.GetComponent<RayCastCall>().rayCastTarget = rayCastCall;
        }
    }

    public void InitBuilding(Building.BuildingType _buildingType)
    {
        GameObject newFloorObject = FloorObjectLoader.ResLoadBuilding(_buildingType);
        if (newFloorObject != null)
        {
            newFloorObject.transform.name = _buildingType.ToString();
            newFloorObject.transform.SetParent(tranBuilding);
            // Uses world position, so the building sits on the floor's sit point whatever offset
            // tranBuilding has, shifted 0.01 lower on z than that point.
            newFloorObject.transform.position = floor.GetSitPoint().position + new Vector3(0, 0, -0.01f);
            newFloorObject.transform.localEulerAngles = Vector3.zero;
            newFloorObject.transform.localScale = Vector3.one;

            building = newFloorObject.GetComponent<Building>();
        }
    }

    public void SetFence(int id)
    {
        // Codes 0 and 1 switch all fences off or on; codes 2 to 9 set fences 0 to 3 one by one,
        // for example code 4 shows fences 0 and 2 and hides 1 and 3. Any other code leaves the
        // fences as they are.
        if (id == 0)
        {
            for (int i = 0; i < fences.Count; i++)
                fences[i].gameObject.SetActive(false);
        }
        else if (id == 1)
        {
            for (int i = 0; i < fences.Count; i++)
                fences[i].gameObject.SetActive(true);
        }

        else if (id == 2)
        {
            fences[0].gameObject.SetActive(true);
            fences[1].gameObject.SetActive(true);
            fences[2].gameObject.SetActive(false);
            fences[3].gameObject.SetActive(false);
        }
        else if (id == 3)
        {
            fences[0].gameObject.SetActive(false);
            fences[1].gameObject.SetActive(false);
            fences[2].gameObject.SetActive(true);
            fences[3].gameObject.SetActive(true);
        }
        else if (id == 4)
        {
            fences[0].gameObject.SetActive(true);
            fences[1].gameObject.SetActive(false);
            fences[2].gameObject.SetActive(true);
            fences[3].gameObject.SetActive(false);
        }
        else if (id == 5)
        {
            fences[0].gameObject.SetActive(false);
            fences[1].gameObject.SetActive(true);
            fences[2].gameObject.SetActive(false);
            fences[3].gameObject.SetActive(true);
        }
        else if (id == 6)
        {
            fences[0].gameObject.SetActive(true);
            fences[1].gameObject.SetActive(false);
            fences[2].gameObject.SetActive(false);
            fences[3].gameObject.SetActive(true);
        }
        else if (id == 7)
        {
            fences[0].gameObject.SetActive(true);
            fences[1].gameObject.SetActive(false);
            fences[2].gameObject.SetActive(false);
            fences[3].gameObject.SetActive(true);
        }
        else if (id == 8)
        {
            fences[0].gameObject.SetActive(false);
            fences[1].gameObject.SetActive(true);
            fences[2].gameObject.SetActive(true);
            fences[3].gameObject.SetActive(false);
        }
        else if (id == 9)
        {
            fences[0].gameObject.SetActive(true);
            fences[1].gameObject.SetActive(true);
            fences[2].gameObject.SetActive(false);
            fences[3].gameObject.SetActive(true);
        }
    }

    public void SetSortingOrder()
    {
        // Offsets are added to the current orders, not assigned, so a second call without Clear in
        // between stacks them; with an offset of 10 a fence at order 5 becomes 15.
        for (int i = 0; i < 4; i++)
        {
            SpriteRenderer spr = fences[i].GetComponent<SpriteRenderer>();
            spr.sortingOrder += sortingOrder;
        }

        SpriteRenderer spr1 = floor.sprFloors[0];
        // Only the floor's first sprite moves, by 1001 plus the offset, while building sprites
        // move by 1003 plus the offset plus their index: with offset 10 the floor gains 1011 and
        // building sprites 1013, 1014 and so on, so each building sprite rises at least 2 more
        // than the floor and one more than the sprite before it.
        spr1.sortingOrder += (1001 + sortingOrder);

        if (building != null)
            for (int i = 0; i < building.sprBuildings.Length; i++)
            {
                SpriteRenderer spr2 = building.sprBuildings[i];
                spr2.sortingOrder += (1003 + sortingOrder + i);
            }

        // Building colliders are turned off after sorting is applied.
        SetNoCollider();
    }

    public void SpecialSO()
    {



        // Adds a further 1000 to every building sprite's order and moves each sprite to a local z
        // of -2; the floor is left untouched.
        if (building != null)
            for (int i = 0; i < building.sprBuildings.Length; i++)
            {
                SpriteRenderer spr2 = building.sprBuildings[i];
                spr2.sortingOrder += (1000);
                building.sprBuildings[i].transform.localPosition = new Vector3(building.sprBuildings[i].transform.localPosition.x, building.sprBuildings[i].transform.localPosition.y, -2);
            }
    }

    /// <summary>
    /// Hands off to the floor's and the building's own SetSODefault, skipping the building when
    /// none is loaded.
    /// </summary>
    public void SetSODeault()
    {
        floor.SetSODefault();

        if (building != null)
        {
            building.SetSODefault();
        }
    }

    public void PressExit()
    {
    }

    public void Clicked(RayCastCall.Caller _caller)
    {
        // Needs userFloorBox, which only the UserFloorBox overload of Setup assigns.
        ExlporeUI.GetInstance().OpenFieldInfo((int)userFloorBox.getMissionID());
    }

    public void Clear()
    {
        // Unity's Destroy takes effect at the end of the current frame; the fields are replaced by
        // the next InitFloor and InitBuilding.
        if (floor != null)
            Destroy(floor.gameObject);
        if (building != null)
            Destroy(building.gameObject);
        // Subtracts the same offset SetSortingOrder added to the four fences; the floor and
        // building offsets need no undoing because those objects are destroyed.
        for (int i = 0; i < 4; i++)
        {
            SpriteRenderer spr = fences[i].GetComponent<SpriteRenderer>();
            spr.sortingOrder -= sortingOrder;
        }
    }

    public void SetSpecialIcon(int id)
    {
        // Both icons are hidden first, so any id other than 1 or 2 leaves none showing.
        NextFight.gameObject.SetActive(false);
        Passed.gameObject.SetActive(false);

        if (id == 1)
        {
            NextFight.gameObject.SetActive(true);
        }
        else if (id == 2)
        {
            Passed.gameObject.SetActive(true);
        }
    }

    public void SetNoCollider()
    {
        // Disables PolygonCollider2D on each building sprite and on the building root where
        // present, so the building shapes stop taking 2D collider hits.
        if (building != null)
        {
            for (int i = 0; i < building.sprBuildings.Length; i++)
            {
                if (building.sprBuildings[i].GetComponent<PolygonCollider2D>() != null)
                    building.sprBuildings[i].GetComponent<PolygonCollider2D>().enabled = false;
            }
            if (building.GetComponent<PolygonCollider2D>() != null)
                building.GetComponent<PolygonCollider2D>().enabled = false;
        }
    }

    Floor.FloorType IdToFloor(int _id)
    {
        // Maps a stored floor ID to a floor enum value: -1 gives FloorNULL, and any ID without its
        // own case, such as 24 or -5, falls back to Floor0.
        switch (_id)
        {
            default:
                return Floor.FloorType.Floor0;
            case -1:
                return Floor.FloorType.FloorNULL;
            case 0:
                return Floor.FloorType.Floor0;
            case 1:
                return Floor.FloorType.Floor1;
            case 2:
                return Floor.FloorType.Floor2;
            case 3:
                return Floor.FloorType.Floor3;
            case 4:
                return Floor.FloorType.Floor4;
            case 5:
                return Floor.FloorType.Floor5;
            case 6:
                return Floor.FloorType.Floor6;
            case 7:
                return Floor.FloorType.Floor7;
            case 8:
                return Floor.FloorType.Floor8;
            case 9:
                return Floor.FloorType.Floor9;
            case 10:
                return Floor.FloorType.Floor10;
            case 11:
                return Floor.FloorType.Floor11;
            case 12:
                return Floor.FloorType.Floor12;
            case 13:
                return Floor.FloorType.Floor13;
            case 14:
                return Floor.FloorType.Floor14;
            case 15:
                return Floor.FloorType.Floor15;
            case 16:
                return Floor.FloorType.Floor17;
            case 17:
                return Floor.FloorType.Floor17;
            case 18:
                return Floor.FloorType.Floor18;
            case 19:
                return Floor.FloorType.Floor19;
            case 20:
                return Floor.FloorType.Floor20;
            case 21:
                return Floor.FloorType.Floor21;
            case 22:
                return Floor.FloorType.Floor22;
            case 23:
                return Floor.FloorType.Floor23;
        }
    }

    public static Building.BuildingType IdToBuilding(int _id)
    {
        // Maps a stored building ID to a building enum value and is static, so it needs no tile
        // instance; IDs 13 and -1 both give the empty building type, with 13 checked before the
        // switch.
        if (_id == 13)
            return Building.BuildingType._0_NULL_0_NULL_0_0;

        switch (_id)
        {
            // IDs with no case, such as 59 to 62, 69, 76, anything below -1 or above 120, fall
            // back to the same type as ID 4.
            default:
                return Building.BuildingType._2_TREE_1_APPLE_1_5;
            case -1:
                return Building.BuildingType._0_NULL_0_NULL_0_0;
            case 0:
                return Building.BuildingType._1_MAIN_1_BETA_0_1;
            case 1:
                return Building.BuildingType._1_MAIN_2_UPGRADE_1_2;
            case 2:
                return Building.BuildingType._1_MAIN_3_FINAL_2_3;
            case 3:
                return Building.BuildingType._2_TREE_0_NULL_0_4;
            case 4:
                return Building.BuildingType._2_TREE_1_APPLE_1_5;
            case 5:
                return Building.BuildingType._2_TREE_2_BANANA_2_6;
            case 6:
                return Building.BuildingType._2_TREE_3_GRAPE_3_7;
            case 7:
                return Building.BuildingType._3_FOOD_0_NULL_0_8;
            case 8:
                return Building.BuildingType._3_FOOD_1_RICE_1_9;
            case 9:
                return Building.BuildingType._3_FOOD_2_NULL_2_10;
            case 10:
                return Building.BuildingType._3_FOOD_3_CARROT_3_11;
            case 11:
                return Building.BuildingType._4_STORE_0_FOOD_1_12;
            case 12:
                return Building.BuildingType._4_STORE_1_WOOD_2_13;
            case 14:
                return Building.BuildingType._5_FARM_0_NULL_0_15;
            case 15:
                return Building.BuildingType._5_FARM_1_CHICKEN_1_16;
            case 16:
                return Building.BuildingType._5_FARM_2_PIG_2_17;
            case 17:
                return Building.BuildingType._5_FARM_3_SHEEP_3_18;
            case 18:
                return Building.BuildingType._5_FARM_4_COW_4_19;
            case 19:
                return Building.BuildingType._2_TREE_4_SNOW_4_20;
            case 20:
                return Building.BuildingType._1_MAIN_4_BETA_3_21;
            case 21:
                return Building.BuildingType._1_MAIN_5_UPGRADE_4_22;
            case 22:
                return Building.BuildingType._1_MAIN_6_FINAL_5_23;
            case 23:
                return Building.BuildingType._2_TREE_5_XMASTREE_5_24;
            case 24:
                return Building.BuildingType._4_STORE_3_FOOD_1_25;
            case 25:
                return Building.BuildingType._4_STORE_4_WOOD_2_26;
            case 26:
                return Building.BuildingType._4_STORE_5_IRON_3_27;
            case 27:
                return Building.BuildingType._5_FARM_5_SNOWMAN_5_28;
            case 28:
                return Building.BuildingType._7_RUBBLISH_1_STONE_1_29;
            case 29:
                return Building.BuildingType._7_RUBBLISH_2_STONE_1_30;
            case 30:
                return Building.BuildingType._7_RUBBLISH_3_STONE_1_31;
            case 31:
                return Building.BuildingType._7_RUBBLISH_4_TREE_2_32;
            case 32:
                return Building.BuildingType._1_MAIN_7_UPGRADE_6_33;
            case 33:
                return Building.BuildingType._1_MAIN_8_UPGRADE_7_34;
            case 34:
                return Building.BuildingType._1_MAIN_9_UPGRADE_8_35;
            case 35:
                return Building.BuildingType._1_MAIN_10_UPGRADE_9_36;
            case 36:
                return Building.BuildingType._1_MAIN_11_UPGRADE_10_37;
            case 37:
                return Building.BuildingType._8_SHOP_1_BIGMAC_0_38;
            case 38:
                return Building.BuildingType._8_SHOP_2_HOTDOG_1_39;
            case 39:
                return Building.BuildingType._8_SHOP_3_CUPNOODLE_2_40;
            case 40:
                return Building.BuildingType._8_SHOP_4_WELL_3_41;
            case 41:
                return Building.BuildingType._8_SHOP_5_RICECOOKER_4_42;
            case 42:
                return Building.BuildingType._5_FARM_6_GOLDFISH_6_43;
            case 43:
                return Building.BuildingType._5_FARM_7_RABBIT_7_44;
            case 44:
                return Building.BuildingType._4_STORE_6_STONEORE_4_45;
            case 45:
                return Building.BuildingType._4_STORE_7_IRONORE_5_46;
            case 46:
                return Building.BuildingType._4_STORE_8_GOLDORE_6_47;
            case 47:
                return Building.BuildingType._1_MAIN_12_WINDMAIL_11_48;
            case 48:
                return Building.BuildingType._2_TREE_6_TREEC1_6_49;
            case 49:
                return Building.BuildingType._2_TREE_7_TREEC2_7_50;
            case 50:
                return Building.BuildingType._2_TREE_8_TREEC3_8_51;
            case 51:
                return Building.BuildingType._2_TREE_9_TREEC4_9_52;
            case 52:
                return Building.BuildingType._3_FOOD_4_EGGPLANT_4_53;
            case 53:
                return Building.BuildingType._4_STORE_9_IRON_7_54;
            case 54:
                return Building.BuildingType._8_SHOP_6_TOWEL_5_55;
            case 55:
                return Building.BuildingType._8_SHOP_7_CAKE_6_56;
            case 56:
                return Building.BuildingType._8_SHOP_8_ICECREAM_7_57;
            case 57:
                return Building.BuildingType._5_FARM_8_SHELL_8_58;
            case 58:
                return Building.BuildingType._9_CASTLE_1_FIRST_0_59;
            case 63:
                return Building.BuildingType._7_RUBBLISH_5_STONE_1_64;
            case 64:
                return Building.BuildingType._1_MAIN_13_BAMBOOHOUSE_12_65;
            case 65:
                return Building.BuildingType._1_MAIN_14_CORSAIR_13_66;
            case 66:
                return Building.BuildingType._10_WAR_1_PYRAMID_0_67;
            case 67:
                return Building.BuildingType._10_WAR_2_VOLCANIC_1_68;
            case 68:
                return Building.BuildingType._10_WAR_3_WEBCAVE_2_69;
            case 70:
                return Building.BuildingType._4_STORE_10_WOOD_2_71;
            case 71:
                return Building.BuildingType._4_STORE_11_IRON_3_72;
            case 72:
                return Building.BuildingType._4_STORE_12_WOOD_2_73;
            case 73:
                return Building.BuildingType._4_STORE_13_IRON_3_74;
            case 74:
                return Building.BuildingType._1_MAIN_15_GUNROOM_14_75;
            case 75:
                return Building.BuildingType._10_WAR_4_BLACKCASTLE_3_76;
            case 77:
                return Building.BuildingType._11_DEFENCE_0_SWORD_1_78;
            case 78:
                return Building.BuildingType._11_DEFENCE_1_SHIELD_2_79;
            case 79:
                return Building.BuildingType._11_DEFENCE_2_ARMOR_3_80;
            case 80:
                return Building.BuildingType._1_MAIN_16_TROJANS_15_81;
            case 81:
                return Building.BuildingType._12_LUCK_0_LUCKDROP_1_82;
            case 82:
                return Building.BuildingType._8_SHOP_9_HOTSPRING_8_83;
            case 83:
                return Building.BuildingType._8_SHOP_10_JEWELRY_9_84;
            case 84:
                return Building.BuildingType._8_SHOP_11_BANK_10_85;
            case 85:
                return Building.BuildingType._11_DEFENCE_3_BOW_4_86;
            case 86:
                return Building.BuildingType._4_STORE_14_CRANE_8_87;
            case 87:
                return Building.BuildingType._11_DEFENCE_4_HORSE_5_88;
            case 88:
                return Building.BuildingType._11_DEFENCE_5_SWORD_6_89;
            case 89:
                return Building.BuildingType._11_DEFENCE_6_SHEILD_7_90;
            case 90:
                return Building.BuildingType._11_DEFENCE_7_ARMOR_8_91;
            case 91:
                return Building.BuildingType._11_DEFENCE_8_ARROW_9_92;
            case 92:
                return Building.BuildingType._1_MAIN_17_MUSHROOM_16_93;
            case 93:
                return Building.BuildingType._8_SHOP_12_FISHING_11_94;
            case 94:
                return Building.BuildingType._8_SHOP_13_FRUIT_12_95;
            case 95:
                return Building.BuildingType._3_FOOD_5_MUSHROOM_5_96;
            case 96:
                return Building.BuildingType._1_MAIN_18_CHURCH_17_97;
            case 97:
                return Building.BuildingType._1_MAIN_19_MUSHROOMPURPLE_18_98;
            case 98:
                return Building.BuildingType._1_MAIN_20_MUSHROOMBLUE_19_99;
            case 99:
                return Building.BuildingType._8_SHOP_14_LUNCH_13_100;
            case 100:
                return Building.BuildingType._8_SHOP_15_BOOK_14_101;
            case 101:
                return Building.BuildingType._8_SHOP_16_BAR_15_102;
            case 102:
                return Building.BuildingType._1_MAIN_21_JPTHATCHED_20_103;
            case 103:
                return Building.BuildingType._1_MAIN_22_WATERHOUSE_21_104;
            case 104:
                return Building.BuildingType._1_MAIN_23_DOMES_22_105;
            case 105:
                return Building.BuildingType._5_FARM_1_CHICKEN_1_16;
            case 106:
                return Building.BuildingType._1_MAIN_24_JAPAN_23_106;
            case 107:
                return Building.BuildingType._13_ADVENTURE_1_BETA_0_107;
            case 108:
                return Building.BuildingType._1_MAIN_25_FLOWERHOUSE_24_108;
            case 109:
                return Building.BuildingType._8_SHOP_17_CINEMA_16_109;
            case 110:
                return Building.BuildingType._8_SHOP_18_TELESCOPE_17_110;
            case 111:
                return Building.BuildingType._8_SHOP_19_CIRCUS_18_111;
            case 112:
                return Building.BuildingType._8_SHOP_20_HAPPYPRINCE_19_112;
            case 113:
                return Building.BuildingType._1_MAIN_26_REDHOUSE_25_113;
            case 114:
                return Building.BuildingType._1_MAIN_27_DO_26_114;
            case 115:
                return Building.BuildingType._1_MAIN_28_RE_27_115;
            case 116:
                return Building.BuildingType._1_MAIN_29_MI_28_116;
            case 117:
                return Building.BuildingType._1_MAIN_30_FA_29_117;
            case 118:
                return Building.BuildingType._1_MAIN_31_SOL_30_118;
            case 119:
                return Building.BuildingType._1_MAIN_32_LA_31_119;
            case 120:
                return Building.BuildingType._1_MAIN_33_TI_32_120;
        }
    }
}

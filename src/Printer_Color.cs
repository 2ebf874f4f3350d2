/*
 * Builds a swatch panel of the UI palette. Start calls Init, which clones one labelled swatch
 * under tranList for each UIBuildingBoxColor.ColorBGBox entry, then adds the seven UIColor
 * constants as unlabelled swatches under tranList2. UIBuildingBoxColor maps floor box types to
 * background colours from that table. UIColor holds shared UI colours and a resource-type colour
 * lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



public class Printer_Color : MonoBehaviour {


    [Header("UI")]
    public Transform            tranList;
    public Transform            tranList2;
    public List<Image>          imgObjs;
    public List<Image>          img2Objs;

    [Header("RowObj")]
    public GameObject           rowColorObj;
    public GameObject           rowTxtObj;

    void Start()
    {
        Init();
    }


    public void Init()
    {
        imgObjs = new List<Image>();
        img2Objs = new List<Image>();
        // One swatch per palette entry. Its index label is cloned as a child of the swatch so it
        // moves with it.
        for (int i = 0; i < UIBuildingBoxColor.ColorBGBox.Length; i++)
        {
            GameObject iRowObj = Instantiate(rowColorObj, Vector3.zero, Quaternion.identity) as GameObject;
            iRowObj.transform.SetParent(tranList);
            iRowObj.transform.name = "Color" + i;
            iRowObj.transform.localPosition = Vector3.zero;
            iRowObj.transform.localEulerAngles = Vector3.zero;
            iRowObj.transform.localScale = Vector3.one;
            iRowObj.gameObject.SetActive(true);

            Image imgObj = iRowObj.GetComponent<Image>();
            imgObj.color = UIBuildingBoxColor.ColorBGBox[i];
            imgObjs.Add(imgObj);

            GameObject txtObj = Instantiate(rowTxtObj, Vector3.zero, Quaternion.identity) as GameObject;
            txtObj.transform.SetParent(iRowObj.transform);
            txtObj.transform.name = "Txt" + i;
            txtObj.transform.localPosition = Vector3.zero;
            txtObj.transform.localEulerAngles = Vector3.zero;
            txtObj.transform.localScale = Vector3.one;
            txtObj.gameObject.SetActive(true);

            Text txtColor = txtObj.GetComponent<Text>();
            txtColor.text = string.Format("{0}", i);

            // An exact colour comparison; in the current table only entry 0 (opaque white)
            // matches, and its label turns black so it stays readable.
            if(imgObj.color == Color.white)
            {
                txtColor.color = Color.black;
            }
        }

        AddColorRowObj2(UIColor.ColorBlue);
        AddColorRowObj2(UIColor.ColorBlue2);
        AddColorRowObj2(UIColor.ColorGreen);
        AddColorRowObj2(UIColor.ColorOrange);
        AddColorRowObj2(UIColor.ColorRed);
        AddColorRowObj2(UIColor.ColorHold);
        AddColorRowObj2(UIColor.ColorShow);
    }


    /// <summary>
    /// The name uses the list count before the add, so the seven calls in Init produce Color0 to
    /// Color6 in call order. These swatches get no label.
    /// </summary>
    public void AddColorRowObj2(Color _color)
    {
        GameObject iRowObj = Instantiate(rowColorObj, Vector3.zero, Quaternion.identity) as GameObject;
        iRowObj.transform.SetParent(tranList2);
        iRowObj.transform.name = "Color" + img2Objs.Count;
        iRowObj.transform.localPosition = Vector3.zero;
        iRowObj.transform.localEulerAngles = Vector3.zero;
        iRowObj.transform.localScale = Vector3.one;
        iRowObj.gameObject.SetActive(true);

        Image imgObj = iRowObj.GetComponent<Image>();
        imgObj.color = _color;
        img2Objs.Add(imgObj);
    }
}


/// <summary>
/// Components are given in 0–255 and divided by 255 to fit Unity's 0–1 range. Entries 4, 5 and 7
/// are not returned by the lookup below and appear only in the swatch panel.
/// </summary>
public class UIBuildingBoxColor
{
    public static Color[] ColorBGBox = {
           new Color( 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f ),
           new Color( 155.0f/255.0f, 35.0f/255.0f, 32.0f/255.0f, 255.0f/255.0f ),
            new Color( 64.0f/255.0f, 109.0f/255.0f, 52.0f/255.0f, 255.0f/255.0f ),
            new Color( 50.0f/255.0f, 105.0f/255.0f, 108.0f/255.0f, 255.0f/255.0f ),
           new Color( 255.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f, 255.0f/255.0f ),
           new Color( 0.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f ),
           new Color( 92.0f/255.0f, 50.0f/255.0f, 108.0f/255.0f, 255.0f/255.0f ),
           new Color( 0.0f/255.0f, 0.0f/255.0f, 0.0f/255.0f, 255.0f/255.0f ),
           new Color( 100.0f/255.0f, 100.0f/255.0f, 100.0f/255.0f, 255.0f/255.0f ),
            new Color( 108.0f/255.0f, 83.0f/255.0f, 50.0f/255.0f, 255.0f/255.0f )
    };

    /// <summary>
    /// Reads the building's floor box type from the building table and defers to the type-based
    /// overload.
    /// </summary>
    public static Color GetBuildingBoxBGColor(Building.BuildingType _buildingType)
    {
        FloorBox.FloorBoxType floorBoxType = (FloorBox.FloorBoxType)GameData_Building.GetBuildingValue(_buildingType, GameData_Building.BuildingDataEnum.FloorBoxType);
        return GetBuildingBoxBGColor(floorBoxType);
    }

    /// <summary>
    /// STORE and SHOP share entry 6, and FOOD and FARM share entry 3. NULL and every unlisted type
    /// fall back to entry 0, white.
    /// </summary>
    public static Color GetBuildingBoxBGColor(FloorBox.FloorBoxType _floorBoxType)
    {
        switch (_floorBoxType)
        {
            case FloorBox.FloorBoxType.NULL:
                return ColorBGBox[0];

            case FloorBox.FloorBoxType.MAIN:
                return ColorBGBox[1];

            case FloorBox.FloorBoxType.TREE:
                return ColorBGBox[2];

            case FloorBox.FloorBoxType.STORE:
            case FloorBox.FloorBoxType.SHOP:
                return ColorBGBox[6];

            case FloorBox.FloorBoxType.DEFENCE:
                return ColorBGBox[9];

            case FloorBox.FloorBoxType.FOOD:
            case FloorBox.FloorBoxType.FARM:
                return ColorBGBox[3];

            case FloorBox.FloorBoxType.MONSTER:
                return ColorBGBox[8];

            default:
                return ColorBGBox[0];
        }
    }

}

public class UIColor
{
    public static Color ColorBlue = new Color(100 / 255.0f, 178 / 255.0f, 255 / 255.0f, 255 / 255.0f);
    public static Color ColorBlue2 = new Color(118 / 255.0f, 190 / 255.0f, 201 / 255.0f, 255 / 255.0f);
    public static Color ColorGreen = new Color(82 / 255.0f, 227 / 255.0f, 87 / 255.0f, 255 / 255.0f);
    public static Color ColorOrange = new Color(255 / 255.0f, 149 / 255.0f, 36 / 255.0f, 255 / 255.0f);
    public static Color ColorRed = new Color(255 / 255.0f, 0 / 255.0f, 0 / 255.0f, 255 / 255.0f);
	/// <summary>
	/// White at half alpha, next to ColorShow at full alpha.
	/// </summary>
	public static Color ColorHold = new Color(1, 1, 1, 0.5f);
	public static Color ColorShow = new Color(1, 1, 1, 1);

    /// <summary>
    /// Ids of 2000 and above, including 6000 and above, map to ResourceType.NULL, which has no case
    /// and so gives white. Smaller ids are cast directly, so an id of 2500 gives white while the
    /// Coins id gives green.
    /// </summary>
    public static Color GetResTypeColor(int _resType)
    {
        if (_resType >= 6000) {
            return GetResTypeColor(ResourceType.NULL);
        } else if (_resType >= 2000) {
            return GetResTypeColor(ResourceType.NULL);
        } else {
            return GetResTypeColor((ResourceType)_resType);
        }
    }

    /// <summary>
    /// Only Coins and Gems have their own colours; the three-argument constructor leaves alpha at
    /// 1. Any other type returns white.
    /// </summary>
    public static Color GetResTypeColor(ResourceType _resType)
    {
        switch (_resType)
        {
            case ResourceType.Coins:
                return new Color(53 / 255.0f, 180 / 255.0f, 106 / 255.0f);
            case ResourceType.Gems:
                return new Color(1 / 255.0f, 141 / 255.0f, 255 / 255.0f);
        }

        return Color.white;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class TechnologyBuildingRowObj : MonoBehaviour
{
    /// <summary>
    /// Sets up one building row: icon, name, optional special background, and either the missing
    /// build resource or the owned count.
    /// </summary>
    [Header("UI")]
    /// <summary>
    /// Building ImageObject.
    /// </summary>
    public Image imgBuilding;

    /// <summary>
    /// Background Object to display at of the building.
    /// </summary>
    [Space(10)]
    public Transform tranBG;

    /// <summary>
    /// Transform of object to present the state that incresed the resource that required to build.
    /// </summary>
    public Transform tranLock;

    /// <summary>
    /// Image object to indicate res_type that is increased when making a building.
    /// </summary>
    public Image imgLockResType;

    /// <summary>
    /// Text for Building Name
    /// </summary>
    public MainFont txtName;

    /// <summary>
    /// Text that present the number of the resource of the building that increased when making the building.
    /// </summary>
    public MainFont txtLockResCount;

    /// <summary>
    /// X count of the building when presenting user's current building state.
    /// </summary>
    public MainFont txtXCount;

	// Use this for initialization
	void Start () 
    {
	
	}

    /// <summary>
    /// Initialization of the state for building.
    /// </summary>
    /// <param name="_buildingID">The ID of building.</param>
    /// <param name="_overLevel">Use for InHous card.</param>
    public void Init(int _buildingID, bool _overLevel, int _count = 0, bool _checkState = true)
    {
        Building.BuildingType iType = (Building.BuildingType)_buildingID;
        imgBuilding.sprite = IconLoader.GetBuildingIcon((Building.BuildingType)_buildingID);
        imgBuilding.SetNativeSize();

        bool isLock = false;
        int iResType = GameData_Building.GetBuildingValue(iType, GameData_Building.BuildingDataEnum.BuildResType);
        int iResCount = GameData_Building.GetBuildingValue(iType, GameData_Building.BuildingDataEnum.BuildResCount);

        int iSpecial = GameData_Building.GetBuildingValue(iType, GameData_Building.BuildingDataEnum.Special);

        string iName = GameText.getInstance().GetBuilding(_buildingID);
        iName = GameText.getInstance().GetStringNewLineFormat(iName);
        txtName.SetText(iName);

        if (tranBG != null)
        {
            // The background shows only for buildings whose Special value is non-zero.
            tranBG.gameObject.SetActive(iSpecial == 0 ? false : true);
        }

        if(_checkState)
        {
            // The resource state applies unless the row is over level and the building has no
            // build resource type (-1).
            if (!_overLevel || iResType != -1)
            {
                imgLockResType.gameObject.SetActive(true);
                // Locked means the player does not hold more than the required build resource
                // count, per the helper's result.
                isLock = !StaticHelper.IsRescoureTypeCountMoreThat(iResType, iResCount);
                


                if (isLock)
                {
                    tranLock.gameObject.SetActive(true);
                    imgLockResType.sprite = IconLoader.GetResourceTypeIcon(iResType);
                    imgLockResType.SetNativeSize();


                    txtLockResCount.SetText(string.Format("x{0}", iResCount));
                }
                else
                {
                    // The lock transform stays visible even when enough is held; only its icon and
                    // count are cleared.
                    tranLock.gameObject.SetActive(true);
                    imgLockResType.gameObject.SetActive(false);
                    txtLockResCount.SetText(string.Empty);
                }

                // Either branch of the resource check greys the icon to half brightness, so only
                // rows skipping the check are drawn white.
                imgBuilding.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            }
            else
            {
                tranLock.gameObject.SetActive(false);
                imgLockResType.gameObject.SetActive(false);
                txtLockResCount.SetText(string.Empty);
                // The x-count label shows only for a positive count; its text is still set when
                // hidden.
                txtXCount.gameObject.SetActive(_count > 0);
                txtXCount.SetText(string.Format("x{0}", _count));
                imgBuilding.color = Color.white;
            }            
        }
        else
        {
            tranLock.gameObject.SetActive(false);
            imgLockResType.gameObject.SetActive(false);
            txtLockResCount.SetText(string.Empty);
            txtXCount.gameObject.SetActive(_count > 0);
            txtXCount.SetText(string.Format("x{0}", _count));
            imgBuilding.color = Color.white;
        }
    }
}

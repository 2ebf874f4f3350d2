/*
 * Plays the "reward collected" effect: a burst of pooled icons flies from a source to a HUD target
 * while the reward itself is credited to the user profile. Every public Edmit_ method first finds
 * a start point and then hands off to the private Edmit_CurveFly overloads. World-space sources
 * are converted into canvas coordinates on the shared Marker, and UI sources pass their
 * RectTransform straight through. Edmit_CurveFly credits the full value at once and then animates
 * numberOfObj icons. Those icons are taken round-robin from ItemList through pointer, and when
 * each one arrives it refreshes the matching UI and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class IconEmitter2DUI : MonoBehaviour {

    /// <summary>
    /// Its referenceResolution is the coordinate space used when converting world positions onto
    /// the Marker.
    /// </summary>
    public UnityEngine.UI.CanvasScaler canvasScaler;

    [Space(10)]
    public GameObject[]     Target;
    public GameObject[]     TargetIcon;
    public GameObject       Icon_pf;
    public Transform          PfParent;
    /// <summary>
    /// Shared anchor that world-space sources are copied onto. Successive calls overwrite it, and
    /// icons take its position only once, when they are launched.
    /// </summary>
    public RectTransform    Marker;
    public ParticleSystem   PICK_PE;

    /// <summary>
    /// Cached in Start, so Edmit_FdPoint and Edmit_Status depend on Start having run. The other
    /// converters read Camera.main directly.
    /// </summary>
    private Camera MainCamera;

    /// <summary>
    /// Running count of icons launched since the last DeleteALL. pointer % DEFAULT_LIMIT picks the
    /// pool slot.
    /// </summary>
    private int pointer = 0;
    public List<GameObject> ItemList = new List<GameObject>();

    private bool isRand = true;
    /// <summary>
    /// Pool size: at most this many icons are instantiated, and later launches reuse them in order.
    /// </summary>
    private int DEFAULT_LIMIT = 40;
    private Vector3 targetObj_To_Scale = new Vector3(1.1f, 1.1f, 1.1f);

    void Start () {
        MainCamera = Camera.main;
    }

    public void Init()
    {

    }

    public void Stop()
    {

    }

    public void Edmit_Star(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)   //非UI物件
    {
        // The world point is mapped to screen pixels and then rescaled into a reference-resolution
        // space centred on zero. For example, x = 540 on a 1080-wide screen with a 750 reference
        // gives 0.5 × 750 − 375 = 0.
        Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(theObject.transform.position);
        float _x = (screenPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
        float _y = (screenPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);
        screenPos = new Vector3(_x, _y, 0);
        Marker.anchoredPosition3D = screenPos;
        // Only moves the particle system to the source's world position; nothing here plays it.
        PICK_PE.transform.position = theObject.transform.position;
        // The resource code 0 selects Target[0] as the destination and also sets how the value is
        // credited.
        Edmit_CurveFly(Marker, val, numberOfStar, 0, duration, delayFactor, countPunch);
    }

    public void Edmit_Star_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        RectTransform rectangle = theObject.GetComponent<RectTransform>();
        // The object must carry a RectTransform, because GetComponent returns null otherwise and
        // Edmit_CurveFly dereferences it.
        Edmit_CurveFly(rectangle, val, numberOfStar, 0, duration, delayFactor, countPunch);
    }

    public void Edmit_Star_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(theObject, val, numberOfStar, 0, duration, delayFactor, countPunch);
    }

    public void Edmit_Star_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfStar, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        // Code 0 sets only how the value is credited and which icon is shown; the flight ends at
        // ToBPos, not at Target[0].
        Edmit_CurveFly(FromAPos.gameObject, val, numberOfStar, ToBPos.gameObject, 0, duration, delayFactor, countPunch);
    }

    public void Edmit_Coin(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(theObject.transform.position);
        float _x = (screenPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
        float _y = (screenPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);
        screenPos = new Vector3(_x, _y, 0);
        Marker.anchoredPosition3D = screenPos;
        PICK_PE.transform.position = theObject.transform.position;
        // Same conversion as Edmit_Star, with code 1 as both the destination index and the
        // resource type.
        Edmit_CurveFly(Marker, val, numberOfCoin, 1, duration, delayFactor, countPunch);
    }

    public void Edmit_Coin_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        RectTransform rectangle = theObject.GetComponent<RectTransform>();
        Edmit_CurveFly(rectangle, val, numberOfCoin, 1, duration, delayFactor, countPunch);
    }

    public void Edmit_Coin_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(theObject, val, numberOfCoin, 1, duration, delayFactor, countPunch);
    }

    public void Edmit_Coin_ToObj(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfCoin, float duration = 0.4f, float delayFactor = 0f, bool countPunch = false)   //特定物位置件
    {
        // The burst starts at Target[1] and flies to theObject, which is the reverse of
        // Edmit_Coin. The delay passed is the constant 0, so every icon leaves at once.
        Edmit_CurveFly(Target[1], val, numberOfCoin, theObject, 1, duration, 0, countPunch);
    }


    public void Edmit_Diamond(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {

        Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(fromeTheObject.transform.position);
        float _x = (screenPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
        float _y = (screenPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);
        screenPos = new Vector3(_x, _y, 0);
        Marker.anchoredPosition3D = screenPos;
        PICK_PE.transform.position = fromeTheObject.transform.position;
        // Code 2 gives Target[2] as the destination.
        Edmit_CurveFly(Marker, val, numberOfDiamond, 2, duration, delayFactor, countPunch);
    }

    public void Edmit_Diamond_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        RectTransform rectangle = theObject.GetComponent<RectTransform>();
        Edmit_CurveFly(rectangle, val, numberOfDiamond, 2, duration, delayFactor, countPunch);
    }

    public void Edmit_Diamond_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfDiamond, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(theObject, val, numberOfDiamond, 2, duration, delayFactor, countPunch);
    }

    /// <summary>
    /// itemID serves as the resource code. It decides how val is credited and which icon sprite is
    /// shown, while targetObj gives the destination.
    /// </summary>
    public void Edmit_Item(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfItem, GameObject targetObj, int itemID, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(fromeTheObject.transform.position);
        float _x = (screenPos.x / Screen.width) * canvasScaler.referenceResolution.x - (canvasScaler.referenceResolution.x / 2);
        float _y = (screenPos.y / Screen.height) * canvasScaler.referenceResolution.y - (canvasScaler.referenceResolution.y / 2);
        screenPos = new Vector3(_x, _y, 0);
        Marker.anchoredPosition3D = screenPos;
        PICK_PE.transform.position = fromeTheObject.transform.position;
        // The Marker's GameObject is passed, so the flight starts from the converted canvas
        // position.
        Edmit_CurveFly(Marker.gameObject, val, numberOfItem, targetObj, itemID, duration, delayFactor, countPunch);
    }

    public void Edmit_Item_2D(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfItem, GameObject targetObj, int itemID, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        RectTransform rectangle = fromeTheObject.GetComponent<RectTransform>();
        Edmit_CurveFly(rectangle, val, numberOfItem, targetObj, itemID, duration, delayFactor, countPunch);
    }

    public void Edmit_FdPoint(GameObject fromeTheObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Vector3 screenPos = MainCamera.WorldToScreenPoint(fromeTheObject.transform.position);
        // Fixed 750 × 1334 space centred on zero instead of canvasScaler.referenceResolution. For
        // example, the screen centre maps to (0, 0) and the top-right corner maps to (375, 667).
        // Unlike the other world-space converters, PICK_PE is not moved.
        screenPos = new Vector3(screenPos.x / Screen.width * 750f - (375f), screenPos.y / Screen.height * 1334f - (667f), 0);

        Marker.anchoredPosition3D = screenPos;
        Edmit_CurveFly(Marker, val, numberOfFriendPt, 3, duration, delayFactor, countPunch);
    }

    public void Edmit_FdPoint_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(theObject, val, numberOfFriendPt, 3, duration, delayFactor, countPunch);
    }

    public void Edmit_FdPoint_A_TO_B(RectTransform FromAPos, RectTransform ToBPos, ObscuredDouble val, ObscuredInt numberOfFriendPt, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(FromAPos.gameObject, val, numberOfFriendPt, ToBPos.gameObject, 3, duration, delayFactor, countPunch);
    }

    public void Edmit_Status(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus, int statusNum, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Vector3 screenPos = MainCamera.WorldToScreenPoint(theObject.transform.position);
        screenPos = new Vector3(screenPos.x / Screen.width * 750f - (375f), screenPos.y / Screen.height * 1334f - (667f), 0);

        Marker.anchoredPosition3D = screenPos;
        // statusNum is both the Target index and the resource code, so it must be a valid index
        // into Target.
        Edmit_CurveFly(Marker, val, numberOfStatus, statusNum, duration, delayFactor, countPunch);
    }

    public void Edmit_Status_2D(GameObject theObject, ObscuredDouble val, ObscuredInt numberOfStatus, int statusNum, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        RectTransform rectangle = theObject.GetComponent<RectTransform>();
        Edmit_CurveFly(rectangle, val, numberOfStatus, statusNum, duration, delayFactor, countPunch);
    }

    public void Edmit_Status_2D(RectTransform theObject, ObscuredDouble val, ObscuredInt numberOfStatus, int statusNum, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(theObject, val, numberOfStatus, statusNum, duration, delayFactor, countPunch);
    }

    /// <summary>
    /// Resolves the destination as Target[targetNumber] and reuses targetNumber as the resource
    /// code.
    /// </summary>
    private void Edmit_CurveFly(RectTransform pos, ObscuredDouble val, ObscuredInt numberOfObj, int targetNumber, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(pos.gameObject, val, numberOfObj, Target[targetNumber], targetNumber, duration, delayFactor, countPunch);
    }

    private void Edmit_CurveFly(RectTransform pos, ObscuredDouble val, ObscuredInt numberOfObj, GameObject targetObj, int _resType, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        Edmit_CurveFly(pos.gameObject, val, numberOfObj, targetObj, _resType, duration, delayFactor, countPunch);
    }

    /// <summary>
    /// Core routine: credits val once, then launches numberOfObj icons from fromObj to targetObj.
    /// Each icon is staggered by i × delayFactor seconds and refreshes the UI when it arrives.
    /// </summary>
    private void Edmit_CurveFly(GameObject fromObj, ObscuredDouble val, ObscuredInt numberOfObj, GameObject targetObj, int _resType, float duration = 0.4f, float delayFactor = 1.0f, bool countPunch = false)
    {
        // The profile is updated here, before any icon moves, so the full value is credited even
        // if numberOfObj is 0 and no animation runs.
        switch ((ResourceType)StaticHelper.GetResourceType(_resType))
        {
            case ResourceType.Item:
                StaticHelper.addUserProfileValue_Item(StaticHelper.GetResourceType_ItemID(_resType), val);
                break;
            case ResourceType.Coins:
                StaticHelper.addUserProfileValue_Coin(val, false);
                break;
            case ResourceType.Gems:
                StaticHelper.addUserProfileValue_Gem(val, false);
                break;
            case ResourceType.Star:
            case ResourceType.IslandExp:
                // A true return triggers the level-up box and refreshes the info box, the mission
                // bar and building level 0.
                if (StaticHelper.addUserProfileValue_IslandExp((double)val))
                {
                    MainGame2DUI.Instance().ShowLevelUpBox(true);
                    MainGame2DUI.Instance().UpdateActorInforBox(false);
                    MainGame2DUI.Instance().UpdateMissionBar();
                    FloorController.Instance().UpdateBuildingLevel(0);
                }

                break;
            case ResourceType.Civil:
                break;
            case ResourceType.Defence:
                StaticHelper.addUserProfileValue_DefencePower(val);
                break;
            case ResourceType.BuildingExp:
                break;
            default:
                break;
        }

        for (int i = 0; i < (int)numberOfObj; i++)
        {
            #region 數量+1，如果在範圍內就是數量的index
            GameObject _go;
            // Slots fill in order. While fewer than DEFAULT_LIMIT icons exist, index equals
            // ItemList.Count and a new icon is created. Once 40 exist, pointer 40 maps back to
            // slot 0 and reuses that icon.
            int index = pointer % DEFAULT_LIMIT;
            if (ItemList.Count < index + 1)
            {
                _go = Instantiate(Icon_pf) as GameObject;
                // Parenting to PfParent keeps the pooled icons together. The scale is reset
                // afterwards so they appear at unit size.
                _go.transform.SetParent(PfParent);
                _go.name = "PickItem";
                _go.transform.localScale = Vector3.one;
                ItemList.Add(_go);
            }
            else
            {
                _go = ItemList[index];
            }
            #endregion

            if (!countPunch)
            {
                // Each icon shows an equal share of the total. For example, val 100 over 4 icons
                // labels each "x" plus FormatPickCoin(25). The division only runs inside the loop,
                // so numberOfObj 0 never reaches it.
                _go.GetComponentInChildren<Text>(true).text = string.Format("x{0}", FormatUtils.FormatPickCoin((double)val / (int)numberOfObj));
            }
            else
            {
                // With countPunch the label counts up from zero to the per-icon share instead of
                // showing static text.
                _go.GetComponentInChildren<SelfCountingLabel_Text>(true).AssignValueFromZero((ObscuredDouble)((double)val / (int)numberOfObj), true, true);
            }

            _go.GetComponent<SpriteChooser>().ChangeSprite(IconLoader.GetResourceTypeIcon(_resType));

            _go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 3000, 0);
            _go.SetActive(true);

            // The rise point sits 15 to 25 world units above the source at random, so icons in one
            // burst spread vertically. The two points after it climb a further 0.5 and 1 unit
            // before the path bends to the target.
            Vector3 wayPoint3 = (fromObj.transform.position + new Vector3(0f, Random.Range(15f, 25f), 0f));
            Vector3 wayPoint2 = wayPoint3 + new Vector3(0, 0.5f, 0);
            Vector3 wayPoint1 = wayPoint3 + new Vector3(0, 1f, 0);
            Vector3 wayPoint4 = targetObj.transform.position;
            Vector3[] path = new Vector3[] { wayPoint3, wayPoint2, wayPoint1, wayPoint4 };

            // Icons start exactly on the source's world position. Only the move tweens below
            // change it afterwards.
            _go.transform.position = fromObj.transform.position + Vector3.zero;

            float moveToVal = 0.3f;
            float moveToSpeed = 0.8f;
            // First leg: 0.3 s easing out to the rise point, delayed by i × delayFactor. With
            // delayFactor 1, the third icon (i = 2) waits 2 s. Completion chains the second leg.
            LeanTween.move(_go, wayPoint3, moveToVal).setDelay(i * delayFactor).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
            {

                // Second leg: 0.8 s easing in along the four-point path to the target's position
                // at the time of launch.
                LeanTween.move(_go, path, moveToSpeed).setDelay((0) * delayFactor).setEase(LeanTweenType.easeInQuad).setOnComplete(() =>
                {
                    // Hiding waits 0.1 s after arrival. The icon stays in ItemList for reuse
                    // rather than being destroyed.
                    LeanTween.delayedCall(0.1f, () => { _go.SetActive(false); });
                    //禮物得到時，更改相對應icon或是WORD
                    switch ((ResourceType)StaticHelper.GetResourceType(_resType))
                    {
                        case ResourceType.Item:
                            MainGame2DUI.Instance().UpdateALLStoreUICountValue(true);
                            MainGame2DUI.Instance().UpdateActorInforBox(false);
                            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetItem, true);
                            break;
                        case ResourceType.Coins:
                            MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
                            MainGame2DUI.Instance().UpdateActorInforBox(false);
                            // Listeners get the profile's current coin total, which already
                            // includes the amount credited at launch.
                            GameStartUpManager.GetInstance().UpdateResourceListeners((ResourceType)_resType, StaticHelper.GetUserProfile().getUserCoins());
                            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetCoin, true);
                            break;
                        case ResourceType.Gems:
                            MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
                            MainGame2DUI.Instance().UpdateActorInforBox(false);
                            GameStartUpManager.GetInstance().UpdateResourceListeners((ResourceType)_resType, StaticHelper.GetUserProfile().getUserDiamond());
                            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetItem, true);
                            break;
                        case ResourceType.Star:
                        case ResourceType.IslandExp:
                            MainGame2DUI.Instance().UpdateActorInforBox(true);
                            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetItem, true);
                            break;
                        case ResourceType.Civil:
                            break;
                        case ResourceType.Defence:
                            MainGame2DUI.Instance().UpdateSubInforBox(true);
                            SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.GetItem, true);
                            break;
                        case ResourceType.BuildingExp:
                            break;
                        default:
                            break;
                    }
                }).setOrientToPath(false);
            });

            pointer++;
        }
    }




    /// <summary>
    /// Every tween is cancelled before its icon is destroyed, so no pending callback touches a
    /// destroyed object. pointer is reset, so the next burst starts from the first slot.
    /// </summary>
    public void DeleteALL()
    {
        if (ItemList != null)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                //刪除物件前，先終止所有動畫
                if (ItemList[i] != null)
                {
                    LeanTween.pause(ItemList[i]);
                    LeanTween.cancel(ItemList[i]);
                    Destroy(ItemList[i]);
                }
            }
            // The old list only held the objects destroyed above, so a fresh empty list together
            // with pointer = 0 restarts slot allocation.
            ItemList = new List<GameObject>();
            pointer = 0;
        }
    }
}

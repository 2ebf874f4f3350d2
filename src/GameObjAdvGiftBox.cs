using UnityEngine;

/// <summary>
/// The advert gift box lying on the island, dropped after enough finished jobs and kept by the
/// tile like any drop. A tap asks first: yes plays a rewarded advert, and only an advert watched to
/// the end takes the drop off the tile and opens the box as a gift box (a random gift chest for the
/// island level). No, or an advert not finished, leaves it lying.
/// </summary>
public class GameObjAdvGiftBox : MonoBehaviour
{
    [Header("Item")]
    public int resType = GameData_Default.ADVERTISING_GIFTBOX_ITEM_ID;
    public long count = 1;

    private FloorBox floorBox;      //掉落的格子

    public void Init(FloorBox _floorBox, int _resType, long _count)
    {
        floorBox = _floorBox;
        resType = _resType;
        count = _count;
    }

    public void CallClick()
    {
        MainGame2DUI.Instance().openAdvGiftBox.OpenGiftBox(() =>
        {
            AdsManager.GetInstance().ShowAds_Reward_Video(() =>
            {
                GameObjItem.TakeOff(floorBox, resType, count);
                gameObject.AddComponent<GameObjGiftBox>().CallClick();
                StaticHelper.SaveUserProfile_Locally(true);
            });
        }, null);
    }
}

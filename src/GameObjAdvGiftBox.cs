using UnityEngine;

/// <summary>
/// The advert gift box lying on the island, dropped after enough finished jobs and kept by the
/// tile like any drop. A tap asks first: yes collects it like an item, no leaves it lying.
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
            GameObjItem.Collect(floorBox, resType, count, transform);
            Destroy(gameObject);
        }, null);
    }
}

using UnityEngine;

/// <summary>
/// A dropped item lying on the island. The tile keeps the drop in its saved items
/// (StaticHelper.Building_AddItem) until a tap collects it: the drop leaves the tile, the icon
/// flies to its counter (the emitter credits the profile) and the pick-up disappears.
/// </summary>
public class GameObjItem : MonoBehaviour
{
    [Header("Item")]
    public int resType = -1;        //資源代碼
    public long count;

    private FloorBox floorBox;      //掉落的格子

    public void Init(FloorBox _floorBox, int _resType, long _count)
    {
        floorBox = _floorBox;
        resType = _resType;
        count = _count;
    }

    public void CallClick()
    {
        Collect(floorBox, resType, count, transform);
        Destroy(gameObject);
    }

    /// <summary>
    /// Takes _count of _resType off the tile's kept drops and credits it through the emitter.
    /// </summary>
    public static void Collect(FloorBox _floorBox, int _resType, long _count, Transform _from)
    {
        TakeOff(_floorBox, _resType, _count);
        MainGame2DUI.Instance().PlayResourceTypeEmitter(_resType, _count, _from, null, false);
        StaticHelper.SaveUserProfile_Locally(true);
    }

    /// <summary>
    /// Takes _count of _resType off the tile's kept drops.
    /// </summary>
    public static void TakeOff(FloorBox _floorBox, int _resType, long _count)
    {
        DataObject.UserFloorBox ufb = (_floorBox != null) ? StaticHelper.GetFloorBox(_floorBox.GetID()) : null;
        DataObject.UserItem item;
        if (ufb != null && ufb.getUserItem().TryGetValue(_resType, out item))
        {
            item.setCount(System.Math.Max(0, item.getCount() - _count));
        }
    }
}

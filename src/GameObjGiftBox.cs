using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A gift box lying on the island. A tap opens a random box allowed at the island's level: its
/// gifts fly to their counters (which credits them) and are listed in the open-gift-box pop-up.
/// </summary>
public class GameObjGiftBox : MonoBehaviour
{
    public void CallClick()
    {
        int giftBoxID = GameData_Default.GetRandomGiftBoxID(StaticHelper.GetIslandLevel());
        List<OpenGiftBoxData> gifts = new List<OpenGiftBoxData>();
        // Three (resource code, count) pairs follow the index column; -1 marks an empty pair.
        for (int i = (int)GameData_Default.GiftBoxEnum.ResType1; i <= (int)GameData_Default.GiftBoxEnum.ResType3; i += 2)
        {
            int resType = GameData_Default.GetGiftBoxValue(giftBoxID, (GameData_Default.GiftBoxEnum)i);
            int count = GameData_Default.GetGiftBoxValue(giftBoxID, (GameData_Default.GiftBoxEnum)(i + 1));
            if (resType == -1)
            {
                continue;
            }
            OpenGiftBoxData gift = new OpenGiftBoxData();
            gift.itemID = resType;
            gift.count = count;
            gifts.Add(gift);
            MainGame2DUI.Instance().PlayResourceTypeEmitter(resType, count, transform, null, false);
        }

        MainGame2DUI.Instance().openGiftBox.OpenGiftBox(gifts, () => { MainGame2DUI.Instance().UpdateALLStoreUICountValue(true); });
        Destroy(gameObject);
    }
}

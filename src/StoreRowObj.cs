/*
 * One store row. Init fills a resource display and shows or hides its sell button. The button
 * sells a single unit of that resource for one coin, then saves the profile and refreshes the
 * counts of every store row.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoreRowObj : MonoBehaviour
{
    public Transform tranSelf;
    public Transform tranMainBox;
    public Transform tranDownBox;

    [Header("UI")]
    public Button btnSell;
    public MainFont txtSell;

    public ResTypeAndValueRowObj mainBox;

    // Use this for initialization
    void Start()
    {

    }

    public void ButtonClick(Button _btn)
    {
        if (_btn == btnSell)
        {
            SellItem();
        }
    }

    public void Init(int _resType, long _count, bool _canSell)
    {
        mainBox.Init(_resType, _count, -1L);
        mainBox.SetCanSearch(true);
        mainBox.SetBGColor(UIColor.GetResTypeColor(_resType));

        btnSell.gameObject.SetActive(_canSell);

        txtSell.SetText(GameText.getInstance().GetOther(36));

    }

    public void SellItem()
    {

        long IUseNeed = 1;
        // Nothing happens when UseResourceType returns false. Only on success is the coin added,
        // the profile saved and the tip shown.
        if (StaticHelper.UseResourceType(mainBox.GetResType(), IUseNeed))
        {
            StaticHelper.addUserProfileValue_Coin((ObscuredDouble)1.0);

            StaticHelper.SaveUserProfile_Locally(true);
            MainGame2DUI.Instance().AddTilpItemBox(null, "x1", 1);


            MainGame2DUI.Instance().UpdateALLStoreUICountValue(false);
        }
    }
}

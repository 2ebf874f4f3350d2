/*
 * Shows a floating info panel for an adventure floor box. InitInfor reads the floor type and
 * adventure index from the box's data, then fills in the icon, the reward text, the star icons and
 * three reward rows. Showing the panel places it near the selected floor box's sit point and runs
 * LeanTween pop-in animations. The play button checks the total of four arms items against the
 * Win3 value, switches to the battle room and starts the battle. InitInfor must run before
 * StartGame, because adventureID stays -1 until then and StartGame returns false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdventureInforBox2DUI : MonoBehaviour
{
    //Component
    public CanvasScaler canvasScaler;
    public RectTransform rectTranSelf;
    public RectTransform rectTranChlid;
    public RectTransform rectTranTop;
    public RectTransform rectTranTopInfor;
    public CanvasGroup canvasSelf;
    public CanvasGroup canvasTop;

    //UI
    [Header("UI")]
    public Image imgFloorBox;
    public MainFont txtInfor;
    public Button btnPlay;
    public MainFont txtBtnPlay;

    //Star
    [Header("Star")]
    public List<Image> imgStars;

    //List
    [Header("RevertList")]
    public ScrollRect scrollRect;
    public List<AdventureInforRowObj> inforList;

    //State
    [Header("State")]
    public int adventureID = -1;
    public FloorBox floorBox = null;
    public Floor.FloorType floorType;

    // Use this for initialization
    void Start()
    {

    }

    //====================================================
    public void Init()
    {
        txtBtnPlay.SetText(GameText.getInstance().GetButton((int)GameText.buttonText.play));
    }

    public void ButtonClick(Button _btn)
    {
        GameManager.Instance().SetSelectedButton(_btn);
        SoundController.Instance().PlayButtonSound();

        // Only the play button has its own action; every button passed in still becomes the
        // selected button and plays the click sound.
        if (_btn == btnPlay)
        {
            // The panel closes only after the battle has actually started; Hold hides it because
            // the panel is visible at this point.
            if (StartGame() == true)
            {
                Hold();
            }
        }
    }

    public void InitInfor(FloorBox _floorBox)
    {
        floorBox = _floorBox;
        floorType = (Floor.FloorType)GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_floorBox.GetID(), GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.Floor);
        // Both lookups use the floor box ID; the resulting adventureID is the key for every
        // battle-data read below.
        adventureID = GameData_AdventureFloorBox.GetAdventureFloorBoxValue(_floorBox.GetID(), GameData_AdventureFloorBox.AdventureFloorBoxDataEnum.AdventureIndex);
        // A value of 1 scrolls the reward list back to the top for each newly shown box.
        scrollRect.verticalNormalizedPosition = 1;

        imgFloorBox.sprite = IconLoader.GetFloorIcon(floorType);
        // The reward message template gets Win3 as its first argument and Round as its second.
        string _txt = string.Format(GameText.getInstance().GetMessage((int)GameText.messageText.adventureReward),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Round)
            );
        _txt = GameText.getInstance().GetStringNewLineFormat(_txt);
        txtInfor.SetText(_txt);

        //Star
        DataObject.UserAdventure _adventure = StaticHelper.GetAdventure(adventureID);
        int _starCount = (int)_adventure.getStar();
        SetStar(_starCount);


        //====================================
        inforList[0].Init(
            3,
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3),
             GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType3),
             GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount3),
             (_starCount >= 3)
            );

        inforList[1].Init(
            2,
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win2),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType2),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount2),
            (_starCount >= 2)
           );

        inforList[2].Init(
            1,
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win1),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetType1),
            GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.GetCount1),
            (_starCount >= 1)
           );

    }

    public void Show(bool _show)
    {
        // Positioning and animation happen only when showing; hiding just deactivates the object.
        rectTranSelf.gameObject.SetActive(_show);

        if (_show)
        {
            UpdatePosition();
            PlayShowAnimation();
        }
    }

    public void Hold()
    {
        // Because this only acts while the panel is visible, Show(!activeSelf) always resolves to
        // Show(false).
        if (IsShowBox())
        {
            Show(!rectTranSelf.gameObject.activeSelf);
        }
    }

    public void UpdatePosition()
    {
        // The anchor is GameManager's currently selected floor box, not the floorBox field set in
        // InitInfor.
        Vector3 _convert = Camera.main.WorldToScreenPoint(GameManager.Instance().GetSelectionActiveFloorBox().GetFloor().GetSitPoint().position);

        //Screen to Canvas ref
        float _x = (_convert.x / Screen.width) * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
        // Maps screen pixels to reference-resolution units with the origin at the canvas centre,
        // e.g. a point at 75% of a 1600-wide reference gives 0.75*1600 - 800 = 400.
        float _y = (_convert.y / Screen.height) * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;
        Vector3 _from = new Vector3(_x, _y, 0);

        // Shifts the panel 400 units toward the centre and clamps it to [-400, 400], so it opens
        // beside the box: x=400 becomes 0, x=-700 becomes -300, and x=900 becomes 500, which is
        // clamped to 400.
        if (_x >= 0)
        {
            _x -= 400;
        }
        else
        {
            _x += 400;
        }

        if (_x > 400)
            _x = 400;
        else if (_x < -400)
            _x = -400;

        // Shifts y 100 units toward the centre, then clamps it to [-50, -10], which keeps the
        // panel just below centre: y=200 becomes 100, then -10; y=-300 becomes -200, then -50.
        if (_y > 0)
        {
            _y -= 100;
        }
        else
        {
            _y += 100;
        }

        if (_y > -10)
            _y = -10;
        else if (_y < -50)
            _y = -50;

        Vector3 _to = new Vector3(_x, _y, 0);

        // The panel starts at the floor box's own canvas point and slides to the adjusted spot.
        PlayBGBoxAnimation(_from, _to);
    }

    public bool StartGame()
    {
        if (adventureID != -1)
        {
            // Win3 is the minimum combined arms item count; the same value is passed to the battle
            // as its item total condition.
            int _itemCount = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3);

            if (ItemMoreThat(_itemCount) == true)
            {
                GoToBattle();
                return true;
            }
            else
            {
                // On failure the tip shows the required count and the panel stays open.
                MainGame2DUI.Instance().AddTilpBox(null, string.Format(GameText.getInstance().GetMessage((int)GameText.messageText.errorItemNotMatchTotalCondition), _itemCount));
                return false;
            }
        }
        return false;
    }

    public void GoToBattle()
    {
        GameController.Instance().SetWorldArea(GameController.WorldArea.BattleRoom);
        int _actorID = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.ActorID);
        int _itemTotalCondition = GameData_AdventureBattleData.GetAdventureBattleValue(adventureID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3);
        // The actor ID from the battle data is cast to an ActorType; floorBox comes from
        // InitInfor.
        AdventureBattleController.Instance().StartGame(floorBox.GetID(), adventureID, floorType, (GameData_Actor.ActorType)_actorID, _itemTotalCondition);
    }

    //===============================================
    public void SetStar(int _star)
    {
        for (int i = 0; i < imgStars.Count; i++)
        {
            // The first _star images are shown; 0 hides all of them, and values above the list
            // size show all of them.
            imgStars[i].gameObject.SetActive(_star > i);
        }
    }

    public void Test_SetRandomStar()
    {
        // The integer overload of Range excludes its maximum, so this picks 0 to 3 stars.
        int _star = UnityEngine.Random.Range(0, 4);
        SetStar(_star);
    }

    [ContextMenu("SetStar0")]
    public void SetStar0()
    {
        SetStar(0);
    }

    [ContextMenu("SetStar1")]
    public void SetStar1()
    {
        SetStar(1);
    }

    [ContextMenu("SetStar2")]
    public void SetStar2()
    {
        SetStar(2);
    }

    [ContextMenu("SetStar3")]
    public void SetStar3()
    {
        SetStar(3);
    }

    //=================================================
    public void PlayBGBoxAnimation(Vector3 _from, Vector3 _to)
    {
        LeanTween.pause(rectTranSelf.gameObject);
        // Clearing running tweens first stops repeated calls from stacking moves on the same
        // object.
        LeanTween.cancel(rectTranSelf.gameObject);
        rectTranSelf.anchoredPosition3D = _from;

        LeanTween.moveX(rectTranSelf, _to.x, 0.2f);
        LeanTween.moveY(rectTranSelf, _to.y, 0.2f);
    }

    public void BGBoxMoveTopPoint(float _val)
    {
        rectTranTop.anchoredPosition3D = new Vector3(0, _val, 0);
    }

    public void PlayShowAnimation()
    {
        LeanTween.pause(rectTranChlid.gameObject);
        LeanTween.cancel(rectTranChlid.gameObject);
        LeanTween.pause(rectTranTop.gameObject);
        LeanTween.cancel(rectTranTop.gameObject);
        LeanTween.pause(rectTranTopInfor.gameObject);
        LeanTween.cancel(rectTranTopInfor.gameObject);

        ScaleBGValue(0);
        // Scale overshoots 0.2 → 1.1 → 0.9 → 1 over 0.4 s in total; the final assignment snaps it
        // to exactly one.
        LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 0.2f, 1.1f, 0.2f).setOnComplete(() =>
        {
            LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 1.1f, 0.9f, 0.1f).setOnComplete(() =>
            {
                LeanTween.value(rectTranChlid.gameObject, ScaleBGValue, 0.9f, 1, 0.1f).setOnComplete(() =>
                {
                    rectTranChlid.localScale = Vector3.one;
                });
            });
        });

        // Alpha is reset to 0 first so that the tween, which starts from the current alpha, always
        // fades from 0.
        DisplayValue(0);
        LeanTween.value(canvasSelf.gameObject, DisplayValue, canvasSelf.alpha, 1, 0.2f).setOnComplete(() =>
        {
            canvasSelf.alpha = 1;
        });

        // The top bar starts at y 300 and the info is scaled to 0; the info only pops in (0 → 1.1
        // → 1) after the bar has eased down to y 125.
        MoveTopBar(300);
        ScaleInforValue(0);
        LeanTween.value(rectTranTop.gameObject, MoveTopBar, 300, 125, 0.4f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            rectTranTop.anchoredPosition3D = new Vector3(0, 125, 0);

            LeanTween.value(rectTranTopInfor.gameObject, ScaleInforValue, 0, 1.1f, 0.2f).setOnComplete(() =>
            {
                LeanTween.value(rectTranTopInfor.gameObject, ScaleInforValue, 1.1f, 1, 0.1f).setOnComplete(() =>
                {
                    rectTranTopInfor.localScale = Vector3.one;
                });
            });
        });
    }

    public void MoveTopBar(float _val)
    {
        rectTranTop.anchoredPosition3D = new Vector3(0, _val, 0);
    }


    public void DisplayValue(float _val)
    {
        canvasSelf.alpha = _val;
    }

    public void ScaleBGValue(float _val)
    {
        rectTranChlid.localScale = new Vector3(_val, _val, _val);
    }

    public void ScaleInforValue(float _val)
    {
        rectTranTopInfor.localScale = new Vector3(_val, _val, _val);
    }

    public bool ItemMoreThat(int _count)
    {
        // Adds the user's counts of four arms item types into a long and compares the sum with the
        // required count.
        long _total = StaticHelper.GetUserItem(Item.ItemType._ARMS_ARROW_28) +
            StaticHelper.GetUserItem(Item.ItemType._ARMS_SWORD_25) +
            StaticHelper.GetUserItem(Item.ItemType._ARMS_SHIELD_26) +
            StaticHelper.GetUserItem(Item.ItemType._ARMS_ARMOR_27);

        return (_total >= _count);
    }

    public int GetAdventureID()
    {
        return adventureID;
    }

    public bool IsShowBox()
    {
        return rectTranSelf.gameObject.activeSelf;
    }
}

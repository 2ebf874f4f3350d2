/*
 * Drives the settings pop-up: music and sound sliders tied to SoundController, language switching
 * by buttons or dropdown, cloud save and load with a yes/no confirm box, and a leaderboard button.
 * Every button routes through ButtonClick, which picks an action by comparing the clicked button
 * against the fields. Init fills the labels and dropdown options from GameText. Opening the box
 * re-reads the volumes and the current language; the box slides in on show and dims before it is
 * deactivated on hide.
 */
using UnityEngine;
using UnityEngine.UI;

// SoundBox
public class SettingBar2DUI : MonoBehaviour
{
    [Header("Layer")]
    public Transform tranMain;
    public RectTransform tranChild;
    public CanvasGroup canvasSettingBox;

    [Header("UI")]
    public Button btnSetting;
    public Button btnRanking;

    [Header("SoundBox")]
    public Transform tranSoundBox;
    public RectTransform tranSoundBoxChild;
    public MainFont txtTitle;
    public Button btnSoundBG;
    public Button btnSoundExit;
    public Button btnDevWorld;
    public Button btnHoldDev;

    [Space(5)]
    public MainFont txtMusic;
    public Slider musicBar;
    public Transform tranMusicIcon;
    public Image imgMusic;
    public Sprite[] musicIcons; //2

    [Space(5)]
    public MainFont txtSound;
    public Slider soundBar;
    public Transform tranSoundIcon;
    public Image imgSound;
    public Sprite[] soundIcons; //2

    /// <summary>
    /// Cached on the first InitSoundBox; until then the slider change handlers do nothing.
    /// </summary>
    [Space(5)]
    private SoundController soundController;

    [Header("Language")]
    public MainFont txtLanguage;
    public Button btnEnglish;
    public Button btnChinese;
    public MainFont txtBtnEnglish;
    public MainFont txtBtnChinese;

    [Space(5)]
    public Dropdown dDLanguage;

    [Header("NativeFuncation")]
    public Transform tranNativeBar;
    public Button btnSave;
    public Button btnLoad;
    public Button btnRank;

    public MainFont txtBtnSave;
    public MainFont txtBtnLoad;
    public MainFont txtbtnRank;

    [Header("ICloudConfirmBox")]
    public Transform tranCloudConfirmBox;
    public Button btnConfirmBox;
    public Button btnCloudYes;
    public Button btnCloudNo;
    public MainFont txtBtnCloudYes;
    public MainFont txtBtnCloudNo;
    public MainFont txtCloudTitle;
    public MainFont txtCloudMessage;

    // ================================
    public MainFont txtVersion;

    /// <summary>
    /// Copied from SoundController's play flags each time the sound box is opened.
    /// </summary>
    [Space(5)]
    public bool openMusic = true;
    public bool openSound = true;

    void Start ()
    {
    }

    public void Init()
    {
        txtTitle.SetText(GameText.getInstance().GetOther(9));
        // The {1:0} format rounds the percentage to a whole number, e.g. a slider at 0.456 shows
        // 46%.
        txtMusic.SetText(string.Format("{0} : ({1:0}%)", GameText.getInstance().GetOther(10), musicBar.value * 100.0f ));
        txtSound.SetText(string.Format("{0} : ({1:0}%)", GameText.getInstance().GetOther(11), soundBar.value * 100.0f ));

        txtLanguage.SetText(GameText.getInstance().GetOther(31));
        txtBtnEnglish.SetText(GameText.getInstance().GetButton(30));
        txtBtnChinese.SetText(GameText.getInstance().GetButton(31));

        txtbtnRank.SetText(GameText.getInstance().GetButton(39));
        txtBtnSave.SetText(GameText.getInstance().GetButton(40));
        txtBtnLoad.SetText(GameText.getInstance().GetButton(41));

        txtCloudTitle.SetText(GameText.getInstance().GetMessage(26));
        txtCloudMessage.SetText(GameText.getInstance().GetMessage(27));
        txtBtnCloudYes.SetText(GameText.getInstance().GetButton(11));
        txtBtnCloudNo.SetText(GameText.getInstance().GetButton(12));

        txtVersion.SetText("Ver. " + Application.version);

        // Option order sets the index mapping: index 0 gets the text of button 31 (the Chinese
        // label) and index 1 that of button 30 (the English label), as InitLanguageBox expects.
        dDLanguage.options.Clear();
        dDLanguage.options.Add(new Dropdown.OptionData() { text = GameText.getInstance().GetButton(31), });
        dDLanguage.options.Add(new Dropdown.OptionData() { text = GameText.getInstance().GetButton(30), });
    }

    public void ButtonClick(Button _btn)
    {
        // Clicks are ignored while GameManager reports a state.
        if (GameManager.Instance().HadState()) return;
        GameManager.Instance().SetSelectedButton(_btn);

        // Both close buttons play their own sound and return early, skipping the general button
        // sound below.
        if (_btn == btnSoundBG || _btn == btnSoundExit)
        {
            SoundController.Instance().PlayButtonSound3();
            ShowSoundBox(false);
            return;
        }
        else if (_btn == btnConfirmBox)
        {
            // Clicks on the confirm box itself are swallowed with no sound or action.
            return; // Do nothing...
        }

        SoundController.Instance().PlayButtonSound();
        if (_btn == btnSetting)
        {
            MainGame2DUI.Instance().HoldALL(true);
            ShowSoundBox(true); // 顯示小視窗
        }
        else if (_btn == btnRanking)
        {
            MainGame2DUI.Instance().HoldALL(true);
            MainGame2DUI.Instance().ShowRankingBox();
        }
        else if (_btn == btnEnglish)
        {
            // The dropdown is refreshed only when the language actually changed.
            bool checkOk = SetLanguage("English");
            if(checkOk)
            {
                InitLanguageBox();
            }
        }
        else if (_btn == btnChinese)
        {
            bool checkOk = SetLanguage("Chinese");
            if (checkOk)
            {
                InitLanguageBox();
            }
        }
        else if (_btn == btnDevWorld)
        {
        }
        else if (_btn == btnHoldDev)
        {
            btnHoldDev.gameObject.SetActive(false);
            CameraMove.Instance().HoldDeveloperWorld();
        }
        else if (_btn == btnSave)
        {
            // 寫到本地 + 上傳雲端
            CloudSaveManager.GetInstance().CallSave();
            CloudSaveManager.GetInstance().UploadSaveToCloud();
        }
        else if (_btn == btnLoad)
        {
            // Loading does not start here; only btnCloudYes in the confirm box calls
            // LoadSaveFromCloud.
            ShowCloudConfirmBox(true);
        }
        else if (_btn == btnRank)
        {
            NativePluginManager.GetInstance().ShowLeaderboard();
        }
        else if (_btn == btnCloudYes)
        {
            CloudSaveManager.GetInstance().LoadSaveFromCloud();
            ShowCloudConfirmBox(false);
        }
        else if (_btn == btnCloudNo)
        {
            ShowCloudConfirmBox(false);
        }
    }

    // ================================
    public void ShowSoundBox(bool _show)
    {
        if (_show)
        {
            tranSoundBox.gameObject.SetActive(_show);
            // Sliders and dropdown are re-read on each open, and any confirm box left open is
            // hidden.
            InitSoundBox();
            InitLanguageBox(); // For RefreshShownValue

            ShowCloudConfirmBox(false);
            PlayShowSettingBoxAnim();
        }
        else
        {
            // Hiding only starts the dim tween; the box is deactivated when that tween completes.
            PlayHoldSettingBoxAnim();
        }
    }

    public void HoldSoundBox()
    {
        tranSoundBox.gameObject.SetActive(false);
    }

    public void InitSoundBox()
    {
        if (!soundController)
        {
            soundController = SoundController.Instance();
        }

        // Sliders take the controller's stored volumes, so the box shows the current settings each
        // time it opens.
        musicBar.value = SoundController.Instance().musicVal;
        soundBar.value = SoundController.Instance().soundVal;

        openMusic = SoundController.Instance().playBGMusic;
        openSound = SoundController.Instance().playSound;

        UpdateMusicIcon();
        UpdateSoundIcon();
    }

    public void UpdateMusicIcon()
    {
        // Icon scale runs from 0.7 at zero volume to 1.0 at full; a value of 0.5 gives 0.85.
        float scaleVal = 0.7f + musicBar.value * 0.3f;
        tranMusicIcon.transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);

        txtMusic.SetText(string.Format("{0} : ({1:0}%)", GameText.getInstance().GetOther(10), musicBar.value * 100.0f));

        // Sprite 1 is used for any volume above zero and sprite 0 only at exactly zero, so the
        // array needs two entries.
        if (musicBar.value > 0)
        {
            imgMusic.sprite = musicIcons[1];
        }
        else
        {
            imgMusic.sprite = musicIcons[0];
        }
    }

    public void UpdateSoundIcon()
    {
        float scaleVal = 0.7f + soundBar.value * 0.3f;
        tranSoundIcon.transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);

        txtSound.SetText(string.Format("{0} : ({1:0}%)", GameText.getInstance().GetOther(11), soundBar.value * 100.0f));

        if (soundBar.value > 0)
        {
            imgSound.sprite = soundIcons[1];
        }
        else
        {
            imgSound.sprite = soundIcons[0];
        }
    }

    public void OnChangeMusicVal()
    {
        if(soundController)
        {
            soundController.SetMusicVal(musicBar.value);
            UpdateMusicIcon();
        }
    }

    public void OnChangeSoundVal()
    {
        if (soundController)
        {
            soundController.SetSoundVal(soundBar.value);
            UpdateSoundIcon();
        }
    }

    // ================================
    public void InitLanguageBox()
    {
        // Any language other than Chinese maps to index 1, matching the option order built in
        // Init.
        if (GameText.GetLanguage() == "Chinese")
        {
            dDLanguage.value = 0;
        }
        else
        {
            dDLanguage.value = 1;
        }
        // RefreshShownValue updates the dropdown's caption to the option at the new index.
        dDLanguage.RefreshShownValue();
    }

    public bool SetLanguage(StringDef.LanguageEnum _language)
    {
        // The enum's name is what gets stored and compared, so its member names must match the
        // language strings.
        return SetLanguage(_language.ToString());
    }

    public bool SetLanguage(string _language)
    {
        // Choosing the current language returns false and reloads nothing.
        if (GameText.GetLanguage() != _language)
        {
            // The preference is written before the text database is re-initialized; then the font,
            // the main UI and the floor box texts are refreshed, in that order.
            PlayerPrefs.SetString("DISPLAY_LANGUAGE", _language);

            GameText.getInstance().initDatabase(this, null);
            MainGame2DUI.Instance().GetGameFont().SetFont(_language);
            MainGame2DUI.Instance().Init();
            FloorController.Instance().UpdateALLFloorBoxText();

            return true;
        }
        return false;
    }

    public void DropDownOnValueChange()
    {
        // The dropdown index is cast straight to LanguageEnum, so the enum order must match the
        // option order set in Init.
        if (SetLanguage((StringDef.LanguageEnum)dDLanguage.value))
        {
            InitLanguageBox();
        }
    }
    // ================================

    public void ShowCloudConfirmBox(bool _show)
    {
        tranCloudConfirmBox.gameObject.SetActive(_show);
    }

    public void PlayShowSettingBoxAnim()
    {
        // Any running tween on the box is paused and cancelled first, so a show and a hide never
        // drive the same object at once.
        LeanTween.pause(tranSoundBoxChild.gameObject);
        LeanTween.cancel(tranSoundBoxChild.gameObject);

        // The box starts 100 units below and eases up to 0 over 0.25 seconds; the completion
        // callback snaps it exactly to 0.
        tranSoundBoxChild.anchoredPosition3D = new Vector3(0, -100, 0);
        LeanTween.value(tranSoundBoxChild.gameObject, MoveY, -100.0f, 0.0f, 0.25f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            tranSoundBoxChild.anchoredPosition3D = new Vector3(0, 0, 0);
        });

        // Alpha goes back to 1 because the hide tween leaves it at 0.8.
        canvasSettingBox.alpha = 1.0f;
    }

    public void PlayHoldSettingBoxAnim()
    {
        LeanTween.pause(tranSoundBoxChild.gameObject);
        LeanTween.cancel(tranSoundBoxChild.gameObject);

        canvasSettingBox.alpha = 1.0f;
        // The box only dims from 1 to 0.8 over 0.1 seconds and is then deactivated, so it never
        // fully fades.
        LeanTween.value(tranSoundBoxChild.gameObject, SetAlpha, canvasSettingBox.alpha, 0.8f, 0.1f).setOnComplete(() =>
        {
            HoldSoundBox();
        });

    }

    public void MoveY(float _val)
    {
        // Tween callback: only y moves, while x and z stay 0.
        tranSoundBoxChild.anchoredPosition3D = new Vector3(0, _val, 0);
    }

    public bool IsShowSoundBox()
    {
        // Still true during the hide tween, because the box is deactivated only when that tween
        // completes.
        return tranSoundBox.gameObject.activeSelf;
    }

    public void SetAlpha(float alpha)
    {
        canvasSettingBox.alpha = alpha;
    }
}

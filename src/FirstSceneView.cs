/*
 * Runs the start-up splash. It first loads the static game data; on success a coroutine frees
 * unused assets, shows the logo, fills a timed loading bar, loads the main scene, and then fades
 * and removes itself. The object survives scene loads, so the fade plays over the new scene. A
 * static reference lets only the first instance live. If the data load fails, the splash stays up
 * with a red message and nothing else loads.
 */
using UnityEngine;
using System.Collections;

using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

using System;

public class FirstSceneView : MonoBehaviour 
{
    public static FirstSceneView firstScene = null;

    [Header("UI")]
    public CanvasGroup canvsGroup;
    public Image imgBG;
    public Transform tranLogo;
    public Transform tranMainPage;
    public Image imgLoadingBar;
    public Color[] bgColor;

    [Header("Other")]
    public GameData_Checker gameDataChecker;

    public TextMeshProUGUI txtMsg;

    [Header("Setting")]
    public float loadScreenTime = 2.0f;
    public float nextScreenTime = 5.0f;
    public float fadeOutTime = 0.5f;
    public float autoDelTime = 2.0f;

    // Use this for initialization
    private void Awake() 
    {
        // Any later copy destroys its own GameObject, so the first instance stays the only one.
        if (firstScene != null)
        {
            Destroy(transform.gameObject);
            return;
        }
        firstScene = this;
        DontDestroyOnLoad(this);
    }

    void Start ()
    {
        bool checkGameData = gameDataChecker.LoadAllStaticClassData(false);
        if(!checkGameData)
        {
            txtMsg.text = "<color=red>Fail : Can't Load GameData...</color>";
            txtMsg.gameObject.SetActive(true);
            Debug.Log("<color=red>Fail : Can't Load GameData...</color>");
        }
        else
        {
            StartCoroutine(IEnumLoadGame());
        }
	}

    IEnumerator IEnumLoadGame()
    {
        // ================================
        AsyncOperation unloadOperation = Resources.UnloadUnusedAssets();
        while (!unloadOperation.isDone)
            yield return unloadOperation;

        System.GC.Collect();

        PrintMemory();

        // ================================
        yield return new WaitForSeconds(loadScreenTime);

        // ================================
        imgBG.color = bgColor[1];
        tranLogo.gameObject.SetActive(false);
        tranMainPage.gameObject.SetActive(true);

        float iStartTime = Time.time;
        while(true)
        {
            // Fill is elapsed time over nextScreenTime; with the default 5 seconds, 2.5 seconds in
            // gives 0.5.
            float deltaTime = (Time.time - iStartTime) / nextScreenTime;
            imgLoadingBar.fillAmount = deltaTime;

            yield return new WaitForSeconds(0.03f);
            if ((Time.time - iStartTime) >= nextScreenTime)
                break;
        }
        // The last update inside the loop happens before the final wait, so it can land just short
        // of 1; this sets the bar full.
        imgLoadingBar.fillAmount = 1.0f;

        // ================================
        SceneManager.LoadScene(GameConfig.MAIN_SCREEN);

        iStartTime = Time.time;
        while (true)
        {
            float deltaTime = (Time.time - iStartTime) / fadeOutTime;
            // Alpha falls linearly from 1 to 0; with fadeOutTime 0.5, at 0.25 seconds it is 0.5.
            canvsGroup.alpha = 1.0f - Mathf.Clamp(deltaTime, 0.0f, 1.0f);

            yield return new WaitForSeconds(0.03f);
            if ((Time.time - iStartTime) >= fadeOutTime)
                break;
        }
        canvsGroup.alpha = 0.0f;

        // ================================ Last to kill me!
        yield return new WaitForSeconds(1.0f);
        // Together with the one-second wait above, the object lives about 1 + autoDelTime seconds
        // past the fade before it destroys itself.
        iStartTime = Time.time;
        while (true)
        {
            yield return new WaitForSeconds(0.03f);
            if ((Time.time - iStartTime) > autoDelTime)
                break;
        }
        Destroy(transform.gameObject);
    }

    public void StartMainPage()
    {
        SceneManager.LoadScene(GameConfig.MAIN_SCREEN);
    }

    // ====================================

    public void PrintMemory()
    {
        // GetTotalMemory(false) reports managed heap bytes without forcing a collection;
        // graphicsMemorySize is in megabytes.
        string sysMem = System.GC.GetTotalMemory(false).ToString();
        string printMsg = "VRAM " + SystemInfo.graphicsMemorySize.ToString() + "MB" + "\n SYS_MEM " + sysMem + "Byte";
        Debug.Log(printMsg);
    }

    // ====================================
}

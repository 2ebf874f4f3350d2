/*
 * Keeps a scene-wide reference to itself, set in Awake, so other code can reach its UI cameras,
 * main canvas and money display through GetInstance. MakeMoney adds to a running total and shows
 * it on the bound Text. UiCenter routes page names first to KillPage and then to BuildPage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BigUIScript : MonoBehaviour {

    public Camera UICamera;
    public Camera UICamera_OnParticle;
    public RectTransform MiddleCanvas_Transform;
    public Transform Canvas_Main;
    public Transform Canvas_OnParticle;
    string CurrrentUI;

    static BigUIScript Instance;

    double money = 0;

    // 結構學的不嚴謹  這只是用來做展示的效果

    public Text _tt;

    /// <summary>
    /// Returns null until an Awake has run; if several instances wake, the last one wins.
    /// </summary>
    public static BigUIScript GetInstance() { return Instance; }

    void Awake(){

        Instance = this;

        Init();
    }

    /// <summary>
    /// Negative amounts lower the total; for example money 10 and MakeMoney(2.5) shows "12.5z".
    /// </summary>
    public void MakeMoney( double _m){
        money +=_m;
        _tt.text = money.ToString() + "z";
    }

    // 開始跑 UI 操作
    void Init(){ 
        
    }


    // UI的設置
    void Setup(){

    }

    // UI登場效果
    void Opening(){
       
    }

    // UI離場效果
    void Closing(){
       
    }




    public Camera GetCamera() { return UICamera; }
    public Transform GetCanvas_Main() { return Canvas_Main; }



    static Dictionary<string, int> ln;
    static Dictionary<string, int> lo;


    /// <summary>
    /// KillPage as shown always returns false, so BuildPage runs on every call.
    /// </summary>
    public void UiCenter(string targetUI)
    {
        if (KillPage(targetUI) == true) { }
        else { BuildPage(targetUI); }
    }


    bool KillPage(string targetUI){

        bool b = false;

        // CurrrentUI starts as null, and null is not equal to "None", so the click sound plays
        // until BuildPage has set "None".
        if (CurrrentUI != "None") SoundFXManager.GetInstance().PlayMenuClick();


        switch (CurrrentUI)
        {
            case "None": break;
        }



        return b;
    }


    void BuildPage(string targetUI){
        switch (targetUI)
        {
            // Only "None" is handled: it resets the current page and plays the exit sound, and any
            // other name does nothing.
            case "None":
                CurrrentUI = "None";
                SoundFXManager.GetInstance().PlayMenuExitLoad();
                break;
        }
    }


}

/*
 * Runs one dice battle screen. Setup fills the start box from a floor record and the user profile,
 * and StartGame rolls the player's dice. StartGameII rolls the enemy's dice and, 4.5 seconds
 * later, starts the timer, the repeating fighting step and the sword sounds. Each fighting step
 * removes one unit from a side until one force reaches zero. endGame then cancels every scheduled
 * call, saves the remaining army and hands off to endGameII, which grants rewards on a win and
 * shows FinishBox. BattleGroundScript, SoundForBattle and MelsatixTutorScript are driven through
 * their static instances along the way.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;

public class BattleUiScript : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so GetInstance returns the most recently awakened component and returns null
	/// before any Awake has run.
	/// </summary>
	private static BattleUiScript instance;

	public RectTransform Movable;

	[Header("Text")]
    public Text ManPower;
    public Text EnemyPower;
    public Text PlayerName;
    public Text EnemyName;
	public Text Timer;
	public Text BattleCon;
    public Text QuesMark;
    public Image MonsterIcon;
    public Text TurnText;
	
    [Header("Image")]
    public Image Army_bar;
    public Image Enemy_bar;

    public SpriteChooser[] ArmyDice;
    public SpriteChooser[] EnemyDice;

    
    [Header("Box")]
    public RectTransform Black;
    public RectTransform StartBox;
    public Text AreaName;
    public Text LvName;
    public Text Number;
    public Text atk_txt;
    public RectTransform ThrowBox;
    public RectTransform Film_Btn;

    public RectTransform FinishText;
    public FinishBox WinBox;

    private int StageId = 0;

    private int leanId_black;

    private int[] playerDice = new int[0];
    private int[] enemyDice = new int[0];

    /// <summary>
    /// ObscuredInt comes from the anti-cheat library and keeps the value masked in memory. It
    /// converts implicitly to and from int, which is why plain arithmetic and casts on it work
    /// below.
    /// </summary>
    ObscuredInt armyForce = 20;
    ObscuredInt enemyForce = 20;
    private float timeGone = 0;

    private int fightStage = 0;

    private bool isWin = false;
    /// <summary>
    /// Starting force of each side, kept so that endGame can compute the fraction lost at the end
    /// of the battle.
    /// </summary>
    private int total_A = 0;
    private int total_E = 0;


	public static BattleUiScript GetInstance() { return instance; }
	private void Awake() { instance = this; init(); }
	private void Start()
	{

	}
	/// <summary>
	/// Resets the panel to its pre-battle look: a 30% black overlay, the start box centred, and the
	/// throw box, finish text, win box and the whole Movable root hidden. Setup calls this again,
	/// so a second battle starts from the same state.
	/// </summary>
	private void init()
	{
		Black.gameObject.SetActive(true);
		Black.GetComponent<Image>().color = new Vector4(0f,0f,0f,0.3f);
        StartBox.anchoredPosition3D = new Vector3(0f,0f,0f);

        ThrowBox.gameObject.SetActive(false);
		FinishText.gameObject.SetActive(false);
		WinBox.gameObject.SetActive(false);
        Movable.gameObject.SetActive(false);

		
	}
	
	/// <summary>
	/// Must be called before StartGame. It fills all texts and forces from _ufb, then sets up the
	/// battle ground and shows the panel.
	/// </summary>
	public void Setup(int _stageId, DataObject.UserFloorBox _ufb)
	{
		init();

		StageId = _stageId;
		dataInput(_ufb);

        BattleGroundScript.GetInstance().Setup(_ufb);

        Movable.gameObject.SetActive(true);
		
        SoundForBattle.GetInstance().PlayBattle();
	}
	public void Opening()
	{
	}
	public void Closing()
	{
	}
	
	public void Exit()
	{

        Movable.gameObject.SetActive(false);
	}

	void OpenBlack()
	{
		Black.gameObject.SetActive(true);
		leanId_black = LeanTween.alpha(Black, 0.4f, 0.6f).setFrom(0.0f).id;
	}
	void CloseBlack()
	{
		// The 0.6 s fade matches the 0.6 s delay in PressFinishBattle. The overlay is only
		// deactivated once the tween completes.
		leanId_black = LeanTween.alpha(Black, 0.0f, 0.6f).setFrom(0.4f).setOnComplete(()=>{
			Black.gameObject.SetActive(false);
		}).id;
	}

    private void dataInput(DataObject.UserFloorBox _ufb)
    {
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
        PlayerName.text = up.getUserDisplayName();
        EnemyName.text = string.Empty;
        Timer.text = "0";
        BattleCon.text = string.Empty;
        TurnText.text = string.Empty;

        StartBox.gameObject.SetActive(true);
		// The area title is the building name passed through GetMelsatixBuilding.
		AreaName.text = GameText.getInstance().GetMelsatixBuilding(GameText.getInstance().GetBuilding(_ufb.getBuildingID()));
		// Worker slot 1 holds the enemy. A missing slot or a negative actor ID both fall back to
		// the generic text 201016 and show the question mark in place of an icon.
		if (_ufb.getUserWorker().ContainsKey(1))
		{
			if (_ufb.getUserWorker()[1].getActorID () >= 0) {
				LvName.text = GameText.getInstance ().GetEnemyName (_ufb.getUserWorker () [1].getActorID ());
			} else {
				LvName.text = GameText.getInstance().langMap[201016];
			}
		}
		else
		{
			LvName.text = GameText.getInstance().langMap[201016];
		}
        Number.text = "X" + _ufb.getMonsterCount().ToString();
		atk_txt.text = _ufb.getLevel().ToString();

		if (_ufb.getUserWorker().ContainsKey(1) && _ufb.getUserWorker()[1].getActorID() >= 0) {
			QuesMark.gameObject.SetActive (false);
			MonsterIcon.gameObject.SetActive (true);
			// The actor ID indexes EnemySprite directly, so it must lie within that array.
			MonsterIcon.sprite = ArmyBG.GetInstance().EnemySprite[_ufb.getUserWorker()[1].getActorID()];
		} else {
			QuesMark.gameObject.SetActive (true);
			MonsterIcon.gameObject.SetActive (false);
		}

        // The player's army comes from user setting 1000. endGame writes the surviving count back
        // to the same key.
        armyForce = (int)up.getUserSettingMap()[1000].getCount();
        enemyForce = _ufb.getMonsterCount();

		total_A = armyForce;
		total_E = enemyForce;

        timeGone = 0;
        fightStage = 0;

		if(MelsatixTutorScript.GetInstance().gameObject.activeSelf){ Film_Btn.gameObject.SetActive(false); }
		else{ Film_Btn.gameObject.SetActive(true); }

        // Placeholder dice showing all ones until the first real roll arrives.
        PutDiceNum_Player(new int[]{1,1,1});
        PutDiceNum_Enemy(new int[]{1,1,1});

        SetRunData();
    }

    /// <summary>
    /// Expects at least three values from 1 upward, because each face value minus one is used as
    /// the sprite index. A roll of 6 selects sprite 5, for example.
    /// </summary>
    private void PutDiceNum_Player(int[] num)
    {
		playerDice = num;
        Debug.Log(num[0] + " && " + num[1] + " && " + num[2]);
        ArmyDice[0].ChangeSprite(num[0]-1);
        ArmyDice[1].ChangeSprite(num[1]-1);
        ArmyDice[2].ChangeSprite(num[2]-1);
    }

    private void PutDiceNum_Enemy(int[] num)
    {
		enemyDice = num;
        Debug.Log(num[0] + " && " + num[1] + " && " + num[2]);
        EnemyDice[0].ChangeSprite(num[0]-1);
        EnemyDice[1].ChangeSprite(num[1]-1);
        EnemyDice[2].ChangeSprite(num[2]-1);
    }

    /// <summary>
    /// Picks the status text from the dice sums. The player needs a lead of three or more for
    /// 201001 and the enemy a lead of three or more for 201003; anything closer gives 201002. For
    /// example, 12 against 9 gives 201001, while 11 against 9 gives 201002.
    /// </summary>
    private void SetTextII()
    {
        int playerTotal = 0;
        for (int i = 0 ; i < playerDice.Length ; i++)
        {
            playerTotal += playerDice[i];
        }
        int enemyTotal = 0;
        for (int i = 0 ; i < enemyDice.Length ; i++)
        {
            enemyTotal += enemyDice[i];
        }
		if(playerTotal >= enemyTotal + 3)
		{
			BattleCon.text = GameText.getInstance().langMap[201001];
		}
		else if(enemyTotal >= playerTotal + 3)
		{
			BattleCon.text = GameText.getInstance().langMap[201003];
		}
		else
		{
			BattleCon.text = GameText.getInstance().langMap[201002];
		}

        BattleGroundScript.GetInstance().GoFight();
    }

    public void SetRunData()
    {
        ManPower.text = "x" + armyForce;
        EnemyPower.text = enemyForce + "x";

        // The two bars share the same total, so they always add up to 1. With army 30 and enemy
        // 10, the bars are 0.75 and 0.25.
        Army_bar.fillAmount = ((float)armyForce / ((float)armyForce+(float)enemyForce));
        Enemy_bar.fillAmount = ((float)enemyForce / ((float)armyForce + (float)enemyForce));
    }

    public void PlayerThrowDice()
    {
        TurnText.text = GameText.getInstance().langMap[201019];
    }

    /// <summary>
    /// Step one of a battle: fades the overlay, slides the start box up off screen, and rolls the
    /// player's dice. The callback shows the throw box, whose buttons lead to StartGameII or
    /// PressFilmBtn. In tutorial mode it also advances the tutorial.
    /// </summary>
    public void StartGame()
    {
        isWin = false;
        CloseBlack();
        LeanTween.moveY(StartBox, 1000f , 0.5f).setFrom(0f).setEase(LeanTweenType.easeInCubic);
        BattleGroundScript.GetInstance().diceThrower.Setup((int[] num)=>{
			ThrowBox.gameObject.SetActive(true);
            PutDiceNum_Player(num);
			if(MelsatixTutorScript.GetInstance().gameObject.activeSelf){ MelsatixTutorScript.GetInstance().PressNext(); }
        });
        BattleGroundScript.GetInstance().diceThrower.ThrowDice();
        TurnText.text = GameText.getInstance().langMap[201020];
    }

    /// <summary>
    /// Step two: rolls the enemy's dice. The callback reuses the same dice thrower, and everything
    /// after the roll is scheduled at the same 4.5 s delay.
    /// </summary>
    public void StartGameII()
    {
		ThrowBox.gameObject.SetActive(false);
		PlayerThrowDice();
        BattleGroundScript.GetInstance().diceThrower.Setup((int[] num)=>{
            PutDiceNum_Enemy(num);
            SetTextII();

            timeGone = 0;
			// Existing invocations are cancelled first, so a repeated call never runs two timers
			// or two fight loops at once.
			if(IsInvoking("timer1s")){ CancelInvoke("timer1s"); }
            InvokeRepeating("timer1s",4.5f, 1.0f);

            fightStage = 0;
			if(IsInvoking("fighting")){ CancelInvoke("fighting"); }
            Invoke("fighting", 4.5f);

            BattleGroundScript.GetInstance().diceThrower.Close();

			SoundForBattle.GetInstance().OpenMarch();
			// After 4.5 s the march stops. The sword sound loop starts only if the fight step is
			// still pending at that moment.
			LeanTween.delayedCall(4.5f, ()=>{
				if(IsInvoking("fighting")){ playSword(); }
				SoundForBattle.GetInstance().CloseMarch();
			});
			
        });
        BattleGroundScript.GetInstance().diceThrower.ThrowDice();
    }
	
    public void PressExit()
    {

    }

	/// <summary>
	/// Hides the throw box. If a rewarded ad is ready, the player's dice are rerolled after the ad
	/// finishes and the box reappears with the new values. Otherwise the box is shown again
	/// unchanged.
	/// </summary>
	public void PressFilmBtn()
	{
		ThrowBox.gameObject.SetActive(false);


        if (AdsManager.GetInstance().isAdsReady())
        {
			AdsManager.GetInstance().ShowAds_Reward_Video(()=>{
				BattleGroundScript.GetInstance().diceThrower.Setup((int[] num)=>{
					ThrowBox.gameObject.SetActive(true);
					PutDiceNum_Player(num);
				});
				BattleGroundScript.GetInstance().diceThrower.ThrowDice();
			});
        }
        else
        {
			ThrowBox.gameObject.SetActive(true);
        }

	}

    /// <summary>
    /// Slides the win box out and fades the overlay. After the 0.6 s that both tweens take, it
    /// hides the panel, refreshes the land, clears the battle ground, unlocks the camera and
    /// restores the previous music.
    /// </summary>
    public void PressFinishBattle()
    {
		WinBox.ShowOut();
		CloseBlack();

        SoundController.Instance().PlayButtonSound3();
		ExlporeUI.GetInstance().Resume();
		LeanTween.delayedCall(0.6f, ()=>{
			Movable.gameObject.SetActive(false);
			ExploreScript.GetInstance().RefreshLand();
            BattleGroundScript.GetInstance().Clear();
            BattleGroundScript.GetInstance().Exit();
            CameraMove.Instance().lockScale = false;
            CameraMove.Instance().lockMove = false;

			SoundForBattle.GetInstance().CloseBattle();
		});
    }
	
	
    /// <summary>
    /// Runs once per second through InvokeRepeating from StartGameII until endGame cancels it.
    /// </summary>
    private void timer1s()
    {
        timeGone = timeGone + 1;
        Timer.text = timeGone + "s";
    }
	
	private void playSword()
	{
		// Unity's integer Random.Range excludes its upper bound, so x is 0 to 3 and picks one of
		// four sword clips.
		int x = Random.Range(0,4);
		if(x == 0)
		{
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Sword1,false);
		}
		else if(x == 1)
		{
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Sword2,false);
		}
		else if(x == 2)
		{
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Sword3,false);
		}
		else if(x == 3)
		{
			SoundController.Instance().PlaySoundWithClip(SoundController.ClipIndex.Sword4,false);
		}
		// Reschedules itself every 0.15–0.3 s, so the clips keep overlapping until endGame cancels
		// the chain.
		Invoke("playSword",Random.Range(0.15f, 0.3f));
	}
	
    /// <summary>
    /// One exchange of the fight, repeated every 0.3–0.8 s. It draws a number from 1 to the
    /// combined strength of both sides; the enemy loses a unit when the number falls within the
    /// player's share, and the army loses a unit otherwise. With player dice 15, base force 10 and
    /// enemy dice 6, the draw runs from 1 to 31, and the enemy is hit on 25 of those 31 values.
    /// </summary>
    private void fighting()
    {
        fightStage++;

		int playerTotal = 0;
        for (int i = 0 ; i < playerDice.Length ; i++)
        {
            playerTotal += playerDice[i];
        }
        int enemyTotal = 0;
        for (int i = 0 ; i < enemyDice.Length ; i++)
        {
            enemyTotal += enemyDice[i];
        }

		int baseArmy = playerTotal + MelsatixFormula.GetInstance().GetArmyBaseForce();

		int baseEne = enemyTotal + (int)BattleGroundScript.GetInstance().GetCurrentFloor().getLevel();
		int randomNum = Random.Range(0 , enemyTotal + playerTotal + MelsatixFormula.GetInstance().GetArmyBaseForce()) + 1;
		if(randomNum <= playerTotal + MelsatixFormula.GetInstance().GetArmyBaseForce())
		{
			EnemyHit();
		}
		else
		{
			ArmyHit();
		}

        // The army is checked first, but only one unit is lost per step, so both sides never reach
        // zero in the same step.
        if(armyForce <= 0)
        {
            isWin = false;
            endGame();
        }
		else if(enemyForce <= 0)
		{
            isWin = true;
            endGame();
		}
		else
		{
			Invoke("fighting", Random.Range(0.3f, 0.8f));
		}
    }

    public void ArmyHit()
    {
        armyForce--;
        SetRunData();
        
        BattleGroundScript.GetInstance().smokeStarFlyer.ThrowArmy();
    }

    public void EnemyHit()
    {
        enemyForce--;
        SetRunData();
        
        BattleGroundScript.GetInstance().smokeStarFlyer.ThrowEnemy();
    }

    /// <summary>
    /// Stops the timer, the fight loop and the sword loop, shows the finish text over a fading
    /// overlay, and schedules endGameII two seconds later.
    /// </summary>
    private void endGame()
    {
        FinishText.gameObject.SetActive(true);
        if(IsInvoking("timer1s")){ CancelInvoke("timer1s"); }
        if(IsInvoking("fighting")){ CancelInvoke("fighting"); }
        if(IsInvoking("playSword")){ CancelInvoke("playSword"); }

		OpenBlack();


		System.DateTime time = UnbiasedTime.Instance.Now();
		DataObject.UserProfile up = StaticHelper.GetUserProfile();
		// If the stored army was at or above the limit before the battle, the current unbiased
		// time is written to setting 1010 in Java-style milliseconds. This happens before setting
		// 1000 is overwritten with the survivors, which are clamped at zero.
		if(up.getUserSettingMap()[1000].getCount() >= MelsatixFormula.GetInstance().GetArmyLimit())
		{
			up.getUserSettingMap()[(ObscuredInt)1010].setCount ((long)StaticHelper.getTimeInJavaLong (time));
		}
		up.getUserSettingMap()[(ObscuredInt)1000].setCount (Mathf.Max(0, armyForce));

        Invoke("endGameII", 2f);

        if (isWin)
        {
			// On a win, passes the fraction of its own army lost. From 20 units with 15 left, that
			// is 0.25. On a loss, it passes the fraction of the enemy destroyed.
			BattleGroundScript.GetInstance().Closing(isWin , 1 - ((float)armyForce / total_A));
        }
        else
        {
			BattleGroundScript.GetInstance().Closing(isWin , 1- ((float)enemyForce / total_E));
        }
    }

    private void endGameII()
    {
        FinishText.gameObject.SetActive(false);
		if(MelsatixTutorScript.GetInstance().gameObject.activeSelf){ MelsatixTutorScript.GetInstance().PressNext(); }
        if (isWin)
        {
            //獲得道具
			DataObject.UserProfile up = StaticHelper.GetUserProfile();
			// On a win, floor entry -100 drops one level and gets a new empty item under this
			// StageId.
			DataObject.UserFloorBox ufb = up.getUserExploreMap ()[-100];
            ufb.setLevel((int)ufb.getLevel()-1);
			DataObject.UserItem gift = new DataObject.UserItem();
            ufb.getUserItem().Add(StageId, gift);

            List<int> rewardTypeList = new List<int>();
            List<int> rewardCntList = new List<int>();
			// Each possible reward for the stage's mission level is credited to the profile
			// immediately. The same id and amount pairs are collected for display through
			// FinishBox's int overload.
			foreach(KeyValuePair<int,int> kv in MelsatixFormula.GetInstance().GetPossibleReward(up.getUserExploreMap()[StageId].getMissionLevel()))
            {
				Debug.Log(kv.Key);
                rewardTypeList.Add(kv.Key);
                rewardCntList.Add(kv.Value);
				
				StaticHelper.addUserProfileValue_Item(kv.Key, kv.Value);
            }

            WinBox.Setup(isWin, rewardTypeList.ToArray(), rewardCntList.ToArray());
            WinBox.ShowIn();
        }
        else
        {
			Item.ItemType[] emptyTypes = new Item.ItemType[0];
			int[] emptyAmounts = new int[0];
			WinBox.Setup(isWin, emptyTypes, emptyAmounts);
			WinBox.ShowIn();
        }
    }

    private void ForwardOneGame()
    {

    }
}

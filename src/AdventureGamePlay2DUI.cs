/*
 * Drives the HUD for the adventure screen and its battle room, where the player and a randomly
 * picking opponent each choose one of four weapon items per round. ShowBattleRoomUI(true) builds
 * the score icons, round caption and requirement list and slides in the skill bar, whose tween
 * completion calls StartBattle to enter PLAY. A skill click in PLAY spends one item and hides the
 * bar (WAIT). Chained coroutines then pick the enemy item and resolve the round, then either open
 * the end-game box or advance the round and slide the bar back in. skillObjs holds the player and
 * enemy markers in that order for ShowRevert.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class AdventureGamePlay2DUI : MonoBehaviour
{

	/// <summary>
	/// battleFollow gates the skill buttons: ButtonClick handles them only in PLAY, StartBattle
	/// sets PLAY, HoldSkillBar sets WAIT and EndBattle sets ENDGAME.
	/// </summary>
	[Header( "State" )]	
	public BattleFollow battleFollow;
	public enum BattleFollow : int
	{
		WAIT	= 0,
		PLAY	= 1,		
		ENDGAME	= 2,		
	}

	/// <summary>
	/// Sum of the four item counts read by the last UpdateItemBar; HadItem reads this cached value,
	/// so it is only current after UpdateItemBar has run.
	/// </summary>
	public long totalItem = 0;
	/// <summary>
	/// Markers spawned by AddAdventureTilpBox; index 0 is the player's pick and index 1 the
	/// enemy's, because SelfSelectSkill adds its marker before starting the enemy coroutine and
	/// CleanSkillObj empties the list between rounds.
	/// </summary>
	public List< AdventureTilpObj > skillObjs;


	[Header( "ItemBar" )]	
	public RectTransform rectTranItemBar;
	public List< MainFont > txtCountOfItem;


	[Header( "TopLeftButtonList" )]	
	public RectTransform rectTranBtnList;



	[Header( "ExitBar" )]
	public RectTransform rectTranLeftDownBar;
	public Button btnExitAdv;
	public MainFont txtBtnExit;


	[Header( "HelpBox" )]	
	public RectTransform rectTranHelpBox;


	[Header( "RoundBar" )]
	public RectTransform rectTranRoundBar;
	public Transform tranScoreLayer;
	public Image scoreObj;
	/// <summary>
	/// Rebuilt by InitRound; player points color icons from the front, enemy points from the back.
	/// </summary>
	public List< AdventureScoreIcon > scores;
	public Color selfColor;
	public Color enemyColor;


	public MainFont txtRound;
	[Space(5f)]
	public Transform tranRoundLayer;
	public AdventureRoundFont fontObj;
	public List< AdventureRoundFont > fonts;


	[Header( "RequireList" )]	
	public RectTransform rectTranRequireList;
	public List< MainFont > txtRequires;
	/// <summary>
	/// Round limits for the three requirement lines in Win3, Win2, Win1 order, filled by
	/// InitRequireList and compared against the current round in UpdateRequireList.
	/// </summary>
	public List< int > requireRound;
	public Color waitRequireColor;
	public Color failRequireColor;


	[Header( "SkillBar" )]	
	public RectTransform rectTranSkillBar;
	public List< Button > btnSkill;
	public List< Transform > skillBoxs;
	/// <summary>
	/// Item type per skill slot; SelfSelectSkill and the enemy pick index it with the same slot
	/// number used for btnSkill.
	/// </summary>
	public List< Item.ItemType > items;


	public Button btnTest;



	[Header( "TilpBox" )]
	public Transform tranTilpLayer;
	public GameObject tilpObj;


	[Header( "Boom" )]
	public GameObject boomObj;


	[Header( "Revert" )]
	public RectTransform rectTranRevert;
	public RectTransform rectTranRevertUp;
	public RectTransform rectTranRevertDown;
	/// <summary>
	/// ShowRevert activates only the child whose index equals the RevertType's int value, so these
	/// lists must follow that enum's order.
	/// </summary>
	public List< Transform > revertUps;
	public List< Transform > revertDowns;
	public List< MainFont > txtRevertUps;
	public List< MainFont > txtRevertDowns;


	[Header( "EndGame" )]
	public AdventureEndGame2DUI adventureEndGameBox;


	public Item.ItemType selfSkill = Item.ItemType._ARMS_ARROW_28;
	public Item.ItemType enemySkill = Item.ItemType._ARMS_ARROW_28;
	/// <summary>
	/// Handles to the running enemy-pick and fight coroutines, kept so a new call can stop the
	/// previous one before starting again.
	/// </summary>
	IEnumerator ienumEnemySelectSkill;
	IEnumerator ienumSkillFight;


	void Start()
	{
	}

	/// <summary>
	/// Exit leaves the battle room for the adventure world, or the adventure world for the main
	/// world. Skill buttons are matched by index only while battleFollow is PLAY, so clicks during
	/// tweens, WAIT or ENDGAME do nothing.
	/// </summary>
	public void ButtonClick( Button _btn )
	{		
		GameManager.Instance().SetSelectedButton( _btn );
		if( _btn == btnExitAdv )
		{
			SoundController.Instance().PlayButtonSound();
			if( GameController.Instance().worldArea == GameController.WorldArea.AdventureWorld )
			{
				GameController.Instance().SetWorldArea( GameController.WorldArea.MainWorld );
			}
			else if( GameController.Instance().worldArea == GameController.WorldArea.BattleRoom )
			{
				// Battle UI is torn down before the area changes so its coroutines and tweens stop
				// and the exit label resets.
				HoldBattleRoom();
				GameController.Instance().SetWorldArea( GameController.WorldArea.AdventureWorld );
			}
		}
		else if( _btn == btnTest )
		{
			SoundController.Instance().PlayButtonSound();
			Test_AddItem();
		}
		else if( battleFollow == BattleFollow.PLAY )
		{
			for( int a=0; a<btnSkill.Count; a++ )
			{
				if( _btn == btnSkill[a] )
				{
					SoundController.Instance().PlayButtonSound();
					if( SelfSelectSkill( a ) ){}
					break;
				}
			}
		}
	}

	/// <summary>
	/// The revert banner labels are set once here; ShowRevert only toggles which banner child is
	/// active.
	/// </summary>
	public void Init()
	{		
		InitExitButton( true );
		
		txtRevertUps[0].SetText( GameText.getInstance().GetMessage(38) );
		txtRevertUps[1].SetText( GameText.getInstance().GetMessage(37) );
		txtRevertUps[2].SetText( GameText.getInstance().GetMessage(36) );

		txtRevertDowns[0].SetText( GameText.getInstance().GetMessage(38) );
		txtRevertDowns[1].SetText( GameText.getInstance().GetMessage(37) );
		txtRevertDowns[2].SetText( GameText.getInstance().GetMessage(36) );

	}

	/// <summary>
	/// true picks the adventure-page exit label, false the battle-room label.
	/// </summary>
	public void InitExitButton( bool _advMainPage )
	{
		if( _advMainPage )
			txtBtnExit.SetText( GameText.getInstance().GetButton(49) );
		else
			txtBtnExit.SetText( GameText.getInstance().GetButton(50) );
	}



	/// <summary>
	/// Item counts are refreshed before showing so the bar appears with current numbers.
	/// </summary>
	public void Show( bool _show )
	{		
		if( _show )
		{
			UpdateItemBar();
		}
		rectTranItemBar.gameObject.SetActive( _show );
		rectTranLeftDownBar.gameObject.SetActive( _show );
		rectTranHelpBox.gameObject.SetActive( _show );
		rectTranBtnList.gameObject.SetActive( _show );
	}

	public void ShowBattleRoomUI( bool _show )
	{
		rectTranRoundBar.gameObject.SetActive( _show );
		rectTranSkillBar.gameObject.SetActive( _show );
		rectTranRequireList.gameObject.SetActive( _show );
		
		if( _show )
		{
			InitRound();
			ShowSkillBar();
			ShowRequireList();
			InitExitButton( false );
		}
		else
		{			
			// Stops any pending enemy pick or fight resolution so leaving mid-round cannot run
			// SkillFight or ShowEndGameBox afterwards.
			StopAllCoroutines();
			HoldRevert( false );
			HoldRequireList();
			CleanSkillObj();
			InitExitButton( true );
		}
	}


	public void HoldBattleRoom()
	{
		ShowBattleRoomUI( false );
	}








	/// <summary>
	/// Runs from the skill bar's slide-in completion at the start of each round. With at least one
	/// item left, the previous round's markers are cleared and input is enabled. With none, the
	/// controller records a loss and the end-game box opens, since the player cannot pick.
	/// </summary>
	public void StartBattle()
	{		
		if( HadItem() )
		{
			CleanSkillObj();
			SetBattleFollow( BattleFollow.PLAY );
		}
		else
		{
			AdventureBattleController.Instance().SetGameLose();
			ShowEndGameBox();
		}		
	}

	public void HoldBattle()
	{
		SetBattleFollow( BattleFollow.WAIT );
	}

	public void EndBattle()
	{
		SetBattleFollow( BattleFollow.ENDGAME );
	}

	public void SetBattleFollow( BattleFollow _follow )
	{
		battleFollow = _follow;
	}

	/// <summary>
	/// When the resource for items[_index] (id 6000 plus the enum value) cannot be spent, only the
	/// counts are refreshed and false is returned. On success it records the pick, places its
	/// marker and hides the skill bar, which sets WAIT so no second pick is taken. It then
	/// refreshes counts and totalItem and starts the enemy pick.
	/// </summary>
	public bool SelfSelectSkill( int _index )
	{
		if( StaticHelper.UseResourceType( 6000 + (int)(items[_index]), 1L ) )
		{
			selfSkill = items[_index];
			AddAdventureTilpBox( AdventureBattleController.Instance().GetSelfFloorBox(), IconLoader.GetItemIcon(selfSkill), null );
			HoldSkillBar();
			UpdateItemBar();
			EnemySelectSkill();
			return true;
		}
		UpdateItemBar();
		return false;
	}

	/// <summary>
	/// Restarts rather than stacks: an earlier enemy-pick coroutine is stopped first so only one
	/// can resolve the round.
	/// </summary>
	public void EnemySelectSkill()
	{
		if( ienumEnemySelectSkill != null )
		{
			StopCoroutine( ienumEnemySelectSkill );
			ienumEnemySelectSkill = null;
		}
		ienumEnemySelectSkill = IEnumEnemySelectSkill();
		StartCoroutine( ienumEnemySelectSkill );		
	}

	/// <summary>
	/// After 0.5 s the enemy picks slot 0, 1 or 2 uniformly, then slot 2 may be swapped for slot 3.
	/// That chance rises with the best-of round count: always at 8+, 1/2 at 7, 1/3 at 5-6, 1/4 at
	/// 4, 1/5 at 3, 1/10 below. Example with bestRound 5: slot 3 comes up 1/3 × 1/3 = 1/9 of the
	/// time, slot 2 2/9, slots 0 and 1 1/3 each.
	/// </summary>
	IEnumerator IEnumEnemySelectSkill()
	{
		yield return new WaitForSeconds( 0.5f );

		int iBestRound = AdventureBattleController.Instance().GetBestRound();
		Item.ItemType iSelectItem = Item.ItemType._ARMS_ARROW_28;
		if( iBestRound >= 8 )
		{
			// At 8 or more, slot 2 is never kept; it always becomes slot 3.
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		else if( iBestRound >= 7 )
		{
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 && Random.Range( 0, 2 ) == 0 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		else if( iBestRound >= 5 )
		{
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 && Random.Range( 0, 3 ) == 0 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		else if( iBestRound >= 4 )
		{
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 && Random.Range( 0, 4 ) == 0 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		else if( iBestRound >= 3 )
		{
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 && Random.Range( 0, 5 ) == 0 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		else
		{
			int iRandomID = Random.Range( 0, 3 );			
			if( iRandomID == 2 && Random.Range( 0, 10 ) == 0 )
			{
				iRandomID = 3;
			}
			iSelectItem = items[iRandomID];	
		}
		enemySkill = iSelectItem;
		AddAdventureTilpBox( AdventureBattleController.Instance().GetEnemyFloorBox(), IconLoader.GetItemIcon(enemySkill), null );
		// The extra 0.5 s lets the enemy marker show before the result.
		yield return new WaitForSeconds( 0.5f );
		SkillFight();
	}

	public void SkillFight()
	{
		if( ienumSkillFight != null )
		{
			StopCoroutine( ienumSkillFight );
			ienumSkillFight = null;
		}
		ienumSkillFight = IEnumSkillFight();
		StartCoroutine( ienumSkillFight );
	}

	/// <summary>
	/// Arrow beats sword, sword beats shield, shield beats arrow, and armor beats arrow and shield.
	/// Equal items draw, and every other pair, including armor against sword, is a loss. Only wins
	/// and losses score, and AddScore's return says whether the match is over.
	/// </summary>
	IEnumerator IEnumSkillFight()
	{
		bool iEndGame = false;
		AdventureBattleController.RevertType iRevert;
		if(	
			( selfSkill == Item.ItemType._ARMS_ARROW_28 && enemySkill == Item.ItemType._ARMS_SWORD_25 ) ||
			( selfSkill == Item.ItemType._ARMS_SWORD_25 && enemySkill == Item.ItemType._ARMS_SHIELD_26 ) ||
			( selfSkill == Item.ItemType._ARMS_SHIELD_26 && enemySkill == Item.ItemType._ARMS_ARROW_28 ) ||
			( selfSkill == Item.ItemType._ARMS_ARMOR_27 && enemySkill == Item.ItemType._ARMS_ARROW_28 ) || 
			( selfSkill == Item.ItemType._ARMS_ARMOR_27 && enemySkill == Item.ItemType._ARMS_SHIELD_26 ) )
		{
			iRevert = AdventureBattleController.RevertType.WIN;
			ShowRevert( iRevert );
			iEndGame = AdventureBattleController.Instance().AddScore( true, 1 );
		}
		else if( 
			( selfSkill == Item.ItemType._ARMS_ARROW_28 && enemySkill == Item.ItemType._ARMS_ARROW_28 ) ||
			( selfSkill == Item.ItemType._ARMS_SWORD_25 && enemySkill == Item.ItemType._ARMS_SWORD_25 ) ||
			( selfSkill == Item.ItemType._ARMS_SHIELD_26 && enemySkill == Item.ItemType._ARMS_SHIELD_26 ) ||
			( selfSkill == Item.ItemType._ARMS_ARMOR_27 && enemySkill == Item.ItemType._ARMS_ARMOR_27 ) )
		{
			iRevert = AdventureBattleController.RevertType.DRAW;
			ShowRevert( iRevert );
		}
		else
		{
			iRevert = AdventureBattleController.RevertType.LOSE;
			ShowRevert( iRevert );
			iEndGame = AdventureBattleController.Instance().AddScore( false, 1 );
		}		
		UpdateScore();
		// The result holds for 1 s, then both markers are removed. A finished match hides the
		// banner at once and opens the end box. Otherwise the round advances, the banner slides
		// out and the skill bar slides in, which calls StartBattle again.
		yield return new WaitForSeconds( 1.0f );
		CleanSkillObj();
		if( iEndGame )
		{
			HoldRevert( false );
			ShowEndGameBox();
		}
		else
		{
			AdventureBattleController.Instance().NextRound();
			UpdateRound();
			HoldRevert( true );
			ShowSkillBar();
		}
	}







	/// <summary>
	/// Slot order is arrow, sword, shield, armor for both the count labels and the skill buttons.
	/// </summary>
	public void UpdateItemBar()
	{		
		long iArrow = StaticHelper.GetUserItem( Item.ItemType._ARMS_ARROW_28 );
		txtCountOfItem[0].SetText( string.Format( "x{0}", iArrow ) );
		long iSword = StaticHelper.GetUserItem( Item.ItemType._ARMS_SWORD_25 );
		txtCountOfItem[1].SetText( string.Format( "x{0}", iSword ) );
		long iShield = StaticHelper.GetUserItem( Item.ItemType._ARMS_SHIELD_26 );
		txtCountOfItem[2].SetText( string.Format( "x{0}", iShield ) );
		long iArmor = StaticHelper.GetUserItem( Item.ItemType._ARMS_ARMOR_27 );
		txtCountOfItem[3].SetText( string.Format( "x{0}", iArmor ) );

		totalItem = iArrow + iSword + iShield + iArmor;

		UpdateSkillBar( 0, iArrow, totalItem );
		UpdateSkillBar( 1, iSword, totalItem );
		UpdateSkillBar( 2, iShield, totalItem );
		UpdateSkillBar( 3, iArmor, totalItem );
	}

	/// <summary>
	/// Message 34 is the format for every requirement line, filled with that tier's round limit for
	/// the current adventure; all lines start in the waiting color.
	/// </summary>
	public void InitRequireList()
	{
		int iAdvID = AdventureBattleController.Instance().GetAdventureID();
		string iFormat = GameText.getInstance().GetMessage(34);
		iFormat = GameText.getInstance().GetStringNewLineFormat(iFormat);

		int iWin3 = GameData_AdventureBattleData.GetAdventureBattleValue( iAdvID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win3 );		
		txtRequires[0].SetText( string.Format( iFormat, iWin3 ) );
		txtRequires[0].SetColor( waitRequireColor );

		int iWin2 = GameData_AdventureBattleData.GetAdventureBattleValue( iAdvID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win2 );		
		txtRequires[1].SetText( string.Format( iFormat, iWin2 ) );
		txtRequires[1].SetColor( waitRequireColor );

		int iWin1 = GameData_AdventureBattleData.GetAdventureBattleValue( iAdvID, GameData_AdventureBattleData.AdventureBattleDataEnum.Win1 );		
		txtRequires[2].SetText( string.Format( iFormat, iWin1 ) );
		txtRequires[2].SetColor( waitRequireColor );

		// The list is created with three slots when null because the lines below assign by index.
		if( requireRound == null )
		{
			requireRound = new List<int>();
			requireRound.Add(0);
			requireRound.Add(0);
			requireRound.Add(0);
		}
		requireRound[0] = iWin3;
		requireRound[1] = iWin2;
		requireRound[2] = iWin1;
	}

	/// <summary>
	/// A line keeps the waiting color while its limit is at least the current round; e.g. a limit
	/// of 3 turns to the fail color once round 4 starts.
	/// </summary>
	public void UpdateRequireList()
	{
		int iRound = AdventureBattleController.Instance().GetRound();

		txtRequires[0].SetColor( ( requireRound[0] >= iRound ? waitRequireColor : failRequireColor ) );
		txtRequires[1].SetColor( ( requireRound[1] >= iRound ? waitRequireColor : failRequireColor ) );
		txtRequires[2].SetColor( ( requireRound[2] >= iRound ? waitRequireColor : failRequireColor ) );
	}

	public void ShowRequireList()
	{
		InitRequireList();
		// Pausing and cancelling earlier tweens first keeps an old slide from fighting this one;
		// the completion snaps to the exact end position.
		LeanTween.pause( rectTranRequireList.gameObject );
		LeanTween.cancel( rectTranRequireList.gameObject );
		rectTranRequireList.anchoredPosition3D = new Vector3( -200, 0, 0 );
		LeanTween.moveX( rectTranRequireList, 0, 0.6f ).setOnComplete( ()=>{
			rectTranRequireList.anchoredPosition3D = new Vector3( 0, 0, 0 );
		});
	}

	public void HoldRequireList()
	{
		LeanTween.pause( rectTranRequireList.gameObject );
		LeanTween.cancel( rectTranRequireList.gameObject );
		rectTranRequireList.anchoredPosition3D = new Vector3( 0, 0, 0 );
		LeanTween.moveX( rectTranRequireList, -200, 0.6f ).setOnComplete( ()=>{
			rectTranRequireList.anchoredPosition3D = new Vector3( 0, -200, 0 );
		});
	}

	/// <summary>
	/// A slot with items is shown and its button raised by its share of all items, clamped to
	/// 0..40: 5 of 20 items gives 0.25 × 40 = 10. A positive count means the total is never zero
	/// here. A slot with none is hidden and its button moved to -500.
	/// </summary>
	public void UpdateSkillBar( int _index, long _count, long _total )
	{		
		if( _count > 0 )
		{
			skillBoxs[_index].gameObject.SetActive( true );
			btnSkill[_index].transform.localPosition = new Vector3(0, 0  + Mathf.Max( 0f, Mathf.Min( 40f, ( _count / (_total * 1.0f) ) * 40f ) ), 0 );	
		}
		else
		{
			skillBoxs[_index].gameObject.SetActive( false );
			btnSkill[_index].transform.localPosition = new Vector3(0, -500, 0 );	
		}		
	}

	/// <summary>
	/// Slides the bar up from -200 over 0.6 s; StartBattle runs only when this tween completes, so
	/// input opens after the bar is in place.
	/// </summary>
	public void ShowSkillBar()
	{
		LeanTween.pause( rectTranSkillBar.gameObject );
		LeanTween.cancel( rectTranSkillBar.gameObject );
		rectTranSkillBar.anchoredPosition3D = new Vector3( 0, -200, 0 );
		LeanTween.moveY( rectTranSkillBar, 0, 0.6f ).setOnComplete( ()=>{
			rectTranSkillBar.anchoredPosition3D = new Vector3( 0, 0, 0 );
			StartBattle();
		});
	}

	/// <summary>
	/// WAIT is set before the 0.2 s slide-out so a further click during the animation is ignored.
	/// </summary>
	public void HoldSkillBar()
	{
		HoldBattle();
		LeanTween.pause( rectTranSkillBar.gameObject );
		LeanTween.cancel( rectTranSkillBar.gameObject );
		rectTranSkillBar.anchoredPosition3D = new Vector3( 0, 0, 0 );
		LeanTween.moveY( rectTranSkillBar, -200, 0.2f ).setOnComplete( ()=>{
			rectTranSkillBar.anchoredPosition3D = new Vector3( 0, -200, 0 );
		});
	}



	/// <summary>
	/// Destroys old icons and spawns bestRound × 2 − 1 new ones, drawing the middle one (index
	/// bestRound − 1) large; e.g. bestRound 3 gives 5 icons with index 2 enlarged.
	/// </summary>
	public void InitRound()
	{		
		if( scores != null )
		{
			for( int i=0; i<scores.Count; i++ )
			{
				Destroy( scores[i].gameObject );
			}							
		}		
		scores = new List<AdventureScoreIcon>();

		int iBestRound = AdventureBattleController.Instance().GetBestRound();
		int iMax = iBestRound * 2 - 1;
		for( int i=0; i<iMax; i++ )
		{
			GameObject iObj = Instantiate( scoreObj.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			iObj.name = string.Format( "{0}", i );
			iObj.transform.SetParent( tranScoreLayer );
			iObj.transform.localPosition = Vector3.zero;
			iObj.transform.localEulerAngles = Vector3.zero;
			iObj.transform.localScale = Vector3.one;
			iObj.SetActive( true );
			AdventureScoreIcon iScoreIcon = iObj.GetComponent<AdventureScoreIcon>();
			iScoreIcon.SetColor( Color.white );
			iScoreIcon.SetSize( (i==(iBestRound-1)) );
			scores.Add( iScoreIcon );
		}
		UpdateRound();
		UpdateScore();
	}

	/// <summary>
	/// Rebuilds the round caption as one object per character of message 39 formatted with the
	/// round number. Each character starts its animation 0.05 s after the previous. The requirement
	/// list is then recolored for the new round.
	/// </summary>
	public void UpdateRound()
	{		
		int iRound = AdventureBattleController.Instance().GetRound();
		if( fonts != null )
		{
			for( int i=0; i<fonts.Count; i++ )
			{
				Destroy( fonts[i].gameObject );
			}							
		}		
		fonts = new List<AdventureRoundFont>();

		string iMsg = string.Format( GameText.getInstance().GetMessage(39), iRound );
		for( int i=0; i<iMsg.Length; i++ )
		{
			GameObject iObj = Instantiate( fontObj.gameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			iObj.name = string.Format( "Font_{0}", i );
			iObj.transform.SetParent( tranRoundLayer );
			iObj.transform.localPosition = Vector3.zero;
			iObj.transform.localEulerAngles = Vector3.zero;
			iObj.transform.localScale = Vector3.one;
			iObj.SetActive( true );
			AdventureRoundFont iFont = iObj.GetComponent<AdventureRoundFont>();
			iFont.SetText( iMsg[i].ToString(), false );
			iFont.PlayAnim( 0.05f * i );
			fonts.Add( iFont );
		}
		UpdateRequireList();
	}

	/// <summary>
	/// Player points color icons from index 0 upward and enemy points from the last index downward;
	/// e.g. with 5 icons, a 2–1 score colors indices 0, 1 and 4. Colors are only added here;
	/// InitRound resets them to white.
	/// </summary>
	public void UpdateScore()
	{
		int iSelfScore = AdventureBattleController.Instance().GetSelfScore();
		int iEnemyScore = AdventureBattleController.Instance().GetEnemyScore();

		for( int i=0; i<iSelfScore; i++ )
		{
			scores[i].SetColor( selfColor );
		}
		for( int i=0; i<iEnemyScore; i++ )
		{
			scores[ scores.Count - 1 - i ].SetColor( enemyColor );
		}
	}


	/// <summary>
	/// Each marker is tracked in skillObjs so CleanSkillObj can remove it.
	/// </summary>
	public void AddAdventureTilpBox( Transform _point, Sprite _sprite, string _msg )
	{
		GameObject iObj = Instantiate( tilpObj, Vector3.zero, Quaternion.identity ) as GameObject;
		iObj.transform.name = string.Format( "{0}", "_Tilp" );
		iObj.transform.SetParent( tranTilpLayer );
		iObj.transform.localPosition = Vector3.zero;
		iObj.transform.localEulerAngles = Vector3.zero;
		iObj.transform.localScale = Vector3.one;
		iObj.SetActive( true );

		AdventureTilpObj iTilpObj = iObj.GetComponent<AdventureTilpObj>();
		iTilpObj.Init( _point, _sprite, _msg, true );
		skillObjs.Add( iTilpObj );				
	}

	public void CleanSkillObj()
	{
		if( skillObjs != null )
		{
			for( int i=0; i<skillObjs.Count; i++ )
			{
				Destroy( skillObjs[i].gameObject );
			}					
			skillObjs = new List<AdventureTilpObj>();
		}				
	}

	/// <summary>
	/// Unlike AddAdventureTilpBox, the spawned object is not added to skillObjs, so CleanSkillObj
	/// does not remove it.
	/// </summary>
	public void AddBoomObj( Transform _point )
	{
		GameObject iObj = Instantiate( boomObj, Vector3.zero, Quaternion.identity ) as GameObject;
		iObj.transform.name = string.Format( "{0}", "_Boom" );
		iObj.transform.SetParent( tranTilpLayer );
		iObj.transform.localPosition = Vector3.zero;
		iObj.transform.localEulerAngles = Vector3.zero;
		iObj.transform.localScale = Vector3.one;
		iObj.SetActive( true );

		AdventureTilpObj iTilpObj = iObj.GetComponent<AdventureTilpObj>();
		iTilpObj.Init( _point, null, null, false );
	}

	/// <summary>
	/// Shows the banner child for the result and plays the sound of the winning item, or the
	/// player's item on a draw. It fades the markers with skillObjs[0] as the player and [1] as the
	/// enemy, so both must exist before this runs.
	/// </summary>
	public void ShowRevert( AdventureBattleController.RevertType _revertType )
	{
		rectTranRevert.gameObject.SetActive( true );
		int iShow = (int)(_revertType);
		for( int a=0; a<revertUps.Count; a++ )
			revertUps[a].gameObject.SetActive( iShow == a );
		for( int a=0; a<revertDowns.Count; a++ )
			revertDowns[a].gameObject.SetActive( iShow == a );

		switch( _revertType )
		{
		case AdventureBattleController.RevertType.WIN:
			PlayRevertSound( selfSkill );
			skillObjs[0].FadeOut( true, 0 );
			skillObjs[1].FadeOut( false, 1 );
			break;
		case AdventureBattleController.RevertType.LOSE:
			PlayRevertSound( enemySkill );
			skillObjs[0].FadeOut( false, -1 );
			skillObjs[1].FadeOut( true, 0 );
			break;
		default:
			PlayRevertSound( selfSkill );
			skillObjs[0].FadeOut( false, -1 );
			skillObjs[1].FadeOut( false, 1 );
			break;
		}
		PlayRevertShowAnim();
	}

	public void PlayRevertSound( Item.ItemType _itemType )
	{
		switch( _itemType )
		{
		case Item.ItemType._ARMS_ARROW_28:
			SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.Attack1, true );
			break;
		case Item.ItemType._ARMS_SWORD_25:
			SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.Attack2, true );
			break;
		case Item.ItemType._ARMS_SHIELD_26:
			SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.Attack3, true );
			break;
		case Item.ItemType._ARMS_ARMOR_27:
			SoundController.Instance().PlaySoundWithClip( SoundController.ClipIndex.Attack4, true );
			break;
		}
	}

	public void HoldRevert( bool _anim )
	{
		if( _anim )
		{
			PlayRevertHoldAnim();
		}
		else
		{	
			rectTranRevert.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// The up banner enters from -250 and the down banner from 250, both reaching 0 in 0.2 s.
	/// </summary>
	public void PlayRevertShowAnim()
	{				
		LeanTween.pause( rectTranRevertUp.gameObject );
		LeanTween.cancel( rectTranRevertUp.gameObject );
		LeanTween.pause( rectTranRevertDown.gameObject );
		LeanTween.cancel( rectTranRevertDown.gameObject );

		rectTranRevertUp.anchoredPosition = new Vector2( -250f, 00f );
		rectTranRevertDown.anchoredPosition = new Vector2( 250f, 00f );

		LeanTween.moveLocalX( rectTranRevertUp.gameObject, 0f, 0.2f );
		LeanTween.moveLocalX( rectTranRevertDown.gameObject, 0f, 0.2f );
	}

	/// <summary>
	/// Slides the banners out to 500 and -500 in opposite directions; the root is hidden only when
	/// the down banner's tween completes.
	/// </summary>
	public void PlayRevertHoldAnim()
	{
		LeanTween.pause( rectTranRevertUp.gameObject );
		LeanTween.cancel( rectTranRevertUp.gameObject );
		LeanTween.pause( rectTranRevertDown.gameObject );
		LeanTween.cancel( rectTranRevertDown.gameObject );

		rectTranRevertUp.anchoredPosition = new Vector2( 0f, 0f );
		rectTranRevertDown.anchoredPosition = new Vector2( 0f, 0f );

		LeanTween.moveLocalX( rectTranRevertUp.gameObject, 500f, 0.2f );
		LeanTween.moveLocalX( rectTranRevertDown.gameObject, -500f, 0.2f ).setOnComplete( ()=>{
			HoldRevert( false );	
		});		
	}


	/// <summary>
	/// Passes the controller's floor box, adventure, result and round to the end-game box.
	/// </summary>
	public void ShowEndGameBox()
	{		
		AdventureBattleController iController = AdventureBattleController.Instance();
		adventureEndGameBox.ShowEndGameBox( iController.GetFloorBoxID(), iController.GetAdventureID(), iController.GetRevertType(), iController.GetRound() );
	}


	/// <summary>
	/// Adds 10 of each of four item ids and refreshes the counts; runs from the Inspector context
	/// menu and from btnTest.
	/// </summary>
	[ContextMenu("Test_AddItem")]
	public void Test_AddItem()
	{
		StaticHelper.addUserProfileValue_Item( 6025, 10 );
		StaticHelper.addUserProfileValue_Item( 6028, 10 );
		StaticHelper.addUserProfileValue_Item( 6026, 10 );
		StaticHelper.addUserProfileValue_Item( 6027, 10 );
		
		UpdateItemBar();
	}

	public bool HadItem()
	{
		return totalItem > 0;
	}
}

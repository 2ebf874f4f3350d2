using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the adventure screens: the play bar (item bar, exit, help, and the battle room's round,
/// skill and require bars), the stage information box, the box of items received, the free-item
/// button and the bars' slide-in animation. Its own object stays active so that Instance() is
/// always set; tranSelf is what shows or hides.
/// </summary>
public class Adventure2DUI : MonoBehaviour
{
	private static Adventure2DUI instance;

	public RectTransform tranSelf;
	public AdventureGamePlay2DUI gamePlay;
	public AdventureInforBox2DUI inforBox;
	public AdventureGetedItemBox2DUI getedItemBox;
	public AdventureTopLeftButtonList topLeftButtonList;
	public AdventureUIAnimation uiAnimation;

	public static Adventure2DUI Instance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// Sets the texts of every adventure screen; run again after the language changes.
	/// </summary>
	public void Init()
	{
		gamePlay.Init();
		gamePlay.adventureEndGameBox.Init();
		inforBox.Init();
		getedItemBox.Init();
		topLeftButtonList.Init();
		uiAnimation.Init();
	}

	/// <summary>
	/// Shows the adventure screens on entering the adventure map or the battle room, and hides them
	/// on leaving. The battle room's bars always start hidden here; AdventureBattleController opens
	/// them when a duel starts.
	/// </summary>
	public void Show( bool _show )
	{
		tranSelf.gameObject.SetActive( _show );
		HoldALL();
		gamePlay.ShowBattleRoomUI( false );
		gamePlay.Show( _show );
		topLeftButtonList.Show( _show );
		if( _show )
		{
			topLeftButtonList.PlayShowAnim();
			uiAnimation.Hold();
			uiAnimation.Show();
		}
	}

	public void ShowBattleRoomUI( bool _show )
	{
		gamePlay.ShowBattleRoomUI( _show );
	}

	public void ShowAdventureInforBox( FloorBox _floorBox )
	{
		inforBox.InitInfor( _floorBox );
		inforBox.Show( true );
	}

	public void UpdateItemBar()
	{
		gamePlay.UpdateItemBar();
	}

	public void ShowGetedItemBox( List<GetedItemData> _items )
	{
		getedItemBox.AddItem( _items );
		getedItemBox.Show( true );
	}

	/// <summary>
	/// Closes the pop-ups (stage information, items received), as when the camera is dragged or
	/// zoomed.
	/// </summary>
	public void HoldALL()
	{
		inforBox.Hold();
		getedItemBox.Hold();
	}
}

/*
 * Builds the island information window, whose five tabs each fill one page from the island's
 * current floors, actors, resources and shop data. Show(true) activates the root, opens a page and
 * plays a short scale-in, while Hold hides the root and destroys the rows. OpenPage is the only
 * path that switches pages: it records pageState, destroys every row made so far, turns on exactly
 * one page object and then fills that page. Every row is created through AddRowObj, which records
 * it in rowObjs so the next ClearRowObj can destroy it. Init resets the tab labels and rebuilds
 * the open page only while the window is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The island information window: a page for the island profile, and lists of its buildings,
/// workers, stored goods and the buildings each island level unlocks.
/// </summary>
public class MainInforBox2DUI : MonoBehaviour
{
	/// <summary>
	/// OpenPage turns on only the page object matching this value and fills only that page.
	/// </summary>
	public enum PageState
	{
		ISLAND		= 0,
		BUILDING	= 1,
		ACTOR		= 2,
		STORAGE		= 3,
		TECHNOLOGY	= 4,
	}

	[Header("Layer")]
	public Transform tranSelf;
	/// <summary>
	/// Scaled from 0.9 up to 1 each time the window opens.
	/// </summary>
	public Transform tranChild;

	[Header("UI")]
	public Button btnBG;
	public Button btnClose;
	public Button btnIsland;
	public Button btnBuilding;
	public Button btnActor;
	public Button btnStorage;
	public Button btnTechnology;
	public MainFont txtIsland;
	public MainFont txtBuilding;
	public MainFont txtActor;
	public MainFont txtStorage;
	public MainFont txtTechnology;

	[Header("Page")]
	public ShowActorInfor2DUI showActorInfor;	// ISLAND
	public Transform tranBuildingList;
	public Transform tranActorList;
	public Transform tranStorageList;
	public Transform tranTechnologyList;

	[Header("RowObj")]
	public GameObject buildingBoxObj;			// BuildingBoxObj
	public GameObject actorBoxObj;				// ActorBoxObj
	public GameObject storeRowObj;				// StoreRowObj
	public GameObject technologyLevelRowObj;	// TechnologyLevelRowObj
	public GameObject technologyBuildingRowObj;	// TechnologyBuildingRowObj
	/// <summary>
	/// Holds every row made since the last ClearRowObj. The list is replaced on each clear, so a
	/// null list from the inspector is acceptable.
	/// </summary>
	public List<GameObject> rowObjs;

	[Header("State")]
	public PageState pageState = PageState.ISLAND;

	/// <summary>
	/// One handler for all of the window's buttons. Background and close play one sound and hide
	/// the window, and the tabs play another sound and open their page. Any other button is still
	/// marked selected and plays the tab sound, but nothing else changes.
	/// </summary>
	public void ClickButton(Button _btn)
	{
		GameManager.Instance().SetSelectedButton(_btn);
		if(_btn == btnBG || _btn == btnClose)
		{
			SoundController.Instance().PlayButtonSound3();
			Show(false);
			return;
		}

		SoundController.Instance().PlayButtonSound2();
		if(_btn == btnIsland)
		{
			OpenPage(PageState.ISLAND);
		}
		else if(_btn == btnBuilding)
		{
			OpenPage(PageState.BUILDING);
		}
		else if(_btn == btnActor)
		{
			OpenPage(PageState.ACTOR);
		}
		else if(_btn == btnStorage)
		{
			OpenPage(PageState.STORAGE);
		}
		else if(_btn == btnTechnology)
		{
			OpenPage(PageState.TECHNOLOGY);
		}
	}

	public void Init()
	{
		GameText gameText = GameText.getInstance();
		txtIsland.SetText(gameText.GetOther(12));
		txtBuilding.SetText(gameText.GetOther(15));
		txtActor.SetText(gameText.GetOther(1));
		txtStorage.SetText(gameText.GetOther(16));
		txtTechnology.SetText(gameText.GetOther(3));
		showActorInfor.InitInfor();
		// Only a visible window is rebuilt; a hidden one gets its rows when Show next opens a
		// page.
		if(IsShow())
		{
			OpenPage(pageState);
		}
	}

	/// <summary>
	/// _page defaults to ISLAND, so Show(true) without a page opens on the profile, not on the last
	/// tab used.
	/// </summary>
	public void Show(bool _show, PageState _page = PageState.ISLAND)
	{
		if(_show)
		{
			tranSelf.gameObject.SetActive(true);
			OpenPage(_page);

			// Any running tween on the child is cancelled first so that a quick reopen does not
			// mix two scale tweens. The child then grows from 0.9 to full size in 0.1 seconds.
			LeanTween.cancel(tranChild.gameObject);
			tranChild.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			LeanTween.scale(tranChild.gameObject, Vector3.one, 0.1f);
		}
		else
		{
			// Hiding plays no animation and drops all rows, so nothing stale is left for the next
			// Show.
			Hold();
		}
	}

	public void Hold()
	{
		tranSelf.gameObject.SetActive(false);
		ClearRowObj();
	}

	/// <summary>
	/// Shows one page and rebuilds its rows from the current island.
	/// </summary>
	public void OpenPage(PageState _page)
	{
		pageState = _page;
		// Old rows are destroyed first, whatever page was open, so a switch never leaves rows from
		// another list.
		ClearRowObj();

		showActorInfor.tranSelf.gameObject.SetActive(_page == PageState.ISLAND);
		tranBuildingList.gameObject.SetActive(_page == PageState.BUILDING);
		tranActorList.gameObject.SetActive(_page == PageState.ACTOR);
		tranStorageList.gameObject.SetActive(_page == PageState.STORAGE);
		tranTechnologyList.gameObject.SetActive(_page == PageState.TECHNOLOGY);

		switch(_page)
		{
			case PageState.ISLAND:
				// No rows are built for ISLAND; the profile object refreshes itself.
				showActorInfor.InitInfor(true);
				break;
			case PageState.BUILDING:
				InitBuildingList();
				break;
			case PageState.ACTOR:
				InitActorList();
				break;
			case PageState.STORAGE:
				InitStorageList();
				break;
			case PageState.TECHNOLOGY:
				InitTechnologyList();
				break;
		}
	}

	/// <summary>
	/// Every finished building on an unlocked plot; empty ground, rubble, sites under construction
	/// and adventure plots are left out.
	/// </summary>
	public void InitBuildingList()
	{
		foreach(KeyValuePair<int, FloorBox> fb in FloorController.Instance().GetAllFloorBox())
		{
			FloorBox floorBox = fb.Value;
			// Rows follow the iteration order of the floor dictionary.
			if(floorBox.IsLocked() || floorBox.IsNullBuilding() || floorBox.IsRubblish() || floorBox.IsBuild() || floorBox.IsAdventure()) continue;

			AddRowObj(buildingBoxObj, tranBuildingList).GetComponent<BuildingBoxObj>().Init(floorBox);
		}
	}

	public void InitActorList()
	{
		foreach(KeyValuePair<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt, DataObject.UserActor> ua in StaticHelper.GetUserProfile().getUserActor())
		{
			// Actors that the profile lists but the controller has no object for are skipped
			// rather than shown empty.
			ActorObject actor = ActorController.Instance().GetActor((int)ua.Value.getActorID());
			if(actor == null) continue;

			AddRowObj(actorBoxObj, tranActorList).GetComponent<ActorBoxObj>().Init(actor);
		}
	}

	/// <summary>
	/// Every held item the bag shows (item codes are 6000 plus the item index); each can be sold.
	/// </summary>
	public void InitStorageList()
	{
		// There is one slot per ItemType name. The index i is both the item data row and the
		// offset added to ResourceType.Item.
		int listLen = System.Enum.GetNames(typeof(Item.ItemType)).Length;
		for(int i = 0; i < listLen; i++)
		{
			if(GameData_Item.GetItemValue(i, GameData_Item.ItemDataEnum.Display) == -1) continue;
			// For example, i = 3 gives the resource code 6003.
			int resType = (int)ResourceType.Item + i;
			long count = StaticHelper.GetResourceTypeCount(resType);
			// Zero or negative counts are skipped, so an empty bag gives an empty page.
			if(count <= 0) continue;

			AddRowObj(storeRowObj, tranStorageList).GetComponent<StoreRowObj>().Init(resType, count, true);
		}
	}

	/// <summary>
	/// For each island level, a level row followed by the shop's buildings that need that level;
	/// levels above the island's are shown locked.
	/// </summary>
	public void InitTechnologyList()
	{
		int islandLevel = StaticHelper.GetIslandLevel();
		// This needs the main UI's buy-building box to have its sellDatas filled.
		List<SellListData> sellDatas = MainGame2DUI.Instance().GetMainBuildingBox().GetBuyBuildingBox().sellDatas;
		// Levels run from 1 to MAX_ISLAND_LEVEL inclusive. A level row is added only before that
		// level's first matching building, so a level with no shop building gets no row.
		for(int level = 1; level <= GameData_Default.MAX_ISLAND_LEVEL; level++)
		{
			bool addLevel = false;
			for(int i = 0; i < sellDatas.Count; i++)
			{
				// Here SellListData's own GetType returns the building id, not the .NET type.
				int buildingID = sellDatas[i].GetType();
				if(GameData_Building.GetBuildingValue(buildingID, GameData_Building.BuildingDataEnum.BuildResLevel) != level) continue;

				if(!addLevel)
				{
					AddRowObj(technologyLevelRowObj, tranTechnologyList).GetComponent<TechnologyLevelRowObj>().Init(level);
					addLevel = true;
				}
				int count = StaticHelper.GetCountOfBuilding((Building.BuildingType)buildingID);
				// The unlocked flag is islandLevel >= level. At island level 2, level-1 and
				// level-2 buildings show as unlocked and level-3 ones as locked. count is how many
				// of that building the island has.
				AddRowObj(technologyBuildingRowObj, tranTechnologyList).GetComponent<TechnologyBuildingRowObj>().Init(buildingID, islandLevel >= level, count, true);
			}
		}
	}

	/// <summary>
	/// Clones the prefab, parents it under the list and resets its local position, rotation and
	/// scale, which undoes any scale it picked up from keeping its world transform on reparenting.
	/// Every row gets the same name.
	/// </summary>
	GameObject AddRowObj(GameObject _rowObj, Transform _layer)
	{
		GameObject obj = Instantiate(_rowObj, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.name = string.Format("{0}", "_Row");
		obj.transform.SetParent(_layer);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		// Activated explicitly so that a prefab kept inactive still shows.
		obj.SetActive(true);
		rowObjs.Add(obj);
		return obj;
	}

	public void ClearRowObj()
	{
		if(rowObjs != null)
		{
			for(int i = 0; i < rowObjs.Count; i++)
			{
				// Unity defers Destroy to the end of the frame, so the old rows still sit under
				// their lists during the frame in which the new ones are added.
				Destroy(rowObjs[i]);
			}
		}
		rowObjs = new List<GameObject>();
	}

	public bool IsShow()
	{
		// Uses activeSelf rather than activeInHierarchy, so the window counts as shown even when a
		// parent is inactive.
		return tranSelf.gameObject.activeSelf;
	}
}

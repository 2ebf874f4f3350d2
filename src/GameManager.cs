/*
 * A persistent singleton that holds the player's current edit mode, the selected button, the
 * current and previous selected FloorBox, the selected state icon and the icon currently showing
 * edit state. It also records the longest path search times. Awake keeps the first instance across
 * scene loads and destroys later duplicates. Selecting or clearing a FloorBox first moves the
 * current one into the previous slot. ScreenStateUIUpdate clears the edit-state icon when it gets
 * null, as SetSelectedButton passes, or the box that is already selected.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake and reused across scenes; it stays null before any GameManager wakes.
	/// </summary>
	public static GameManager gameManager = null;

	//boss狀態
	public enum State{
		NULL,
		BUYING_FLOOR,
		BUYING_BUILDING,
		MOVE_BUILDING,
		SELECT_ARROW_TARGET
	};
	[Header("State")]
	public State state;

	//取得邏輯狀態
	public State GetState(){ return state; }

	//判斷是否有狀態
	public bool HadState(){
		// Any state other than NULL counts as an active mode.
		if (state == State.NULL)
			return false;
		else
			return true;
	}

	//變更狀態
	public void SetState(State _state){
		state = _state;
	}

	//變更狀態為NULL
	public void SetStateWithNULL(){
		SetState (State.NULL);
	}

	[Header("Selected Button")]
	public Button selectedButton;

	//解決畫面UI
	public void ScreenStateUIUpdate(FloorBox _floorBox){

		//若有顯示EditStateIcon
		if (IsShowingEditStateIcon ()) {
			//修復(skip不存在物件而做方法) OR 完成END狀態(全部方法滿足)
			if (_floorBox == null || CompleteSameThatPrevFloorBox (_floorBox)) {
				// Edit state is cleared only when an edit icon is showing and the box is null or
				// the current selection.
				RemoveALLFloorBoxEditState ();
			}
		}

	}

	public void SetSelectedButton(Button _btn){
		selectedButton = _btn;

		ScreenStateUIUpdate (null);
	}

	public Button GetSelectedButton(){
		return selectedButton;
	}

	[Header("Selected FloorBox")]
	public FloorBox selectActiveFloorBox;
	public FloorBox prevSelectActiveFloorBox;

	[Header("Selected StateIcon")]
	public FloorBoxStateIcon selectedFloorBoxStateIcon;

	public FloorBoxStateIcon selectedFloorBoxEditStateIcon;

	//移除所EditStateIcon
	public void RemoveALLFloorBoxEditState(){
		if (selectedFloorBoxEditStateIcon != null) {
			// The icon's own states are removed before the reference is dropped, so nothing is
			// left showing edit state.
			selectedFloorBoxEditStateIcon.RemoveALLEditState ();
			selectedFloorBoxEditStateIcon = null;
		}
	}

	//判斷是否有前者
	public bool IsPrevSelectedActiveFloorBox(){
		return (prevSelectActiveFloorBox != null);
	}

	//變更當前對象
	public void SetSelectionActiveFloorBox(FloorBox _floorBox){

		// Moving the current box into the previous slot must come first; otherwise the previous
		// box would be overwritten with the new one.
		SetPrevSelectionActiveFloorBox();

		selectActiveFloorBox = _floorBox;
	}

	//取得當前對象
	public FloorBox GetSelectionActiveFloorBox(){
		return selectActiveFloorBox;
	}

	//判斷是否相同單間
	public bool CompleteSameThatPrevFloorBox(FloorBox _floorBox){
		// Compares references, so passing null returns true when nothing is selected.
		return (selectActiveFloorBox == _floorBox);
	}

	//變更當前對象為NULL
	public void SetSelectionActiveFloorBoxNULL(){

		SetPrevSelectionActiveFloorBox ();

		selectActiveFloorBox = null;
	}

	//取得上一次選取對象
	public FloorBox GetPrevSelectionActiveFloorBox(){
		return prevSelectActiveFloorBox;
	}

	//重置上一次選取對象---當前對象
	void SetPrevSelectionActiveFloorBox(){
		prevSelectActiveFloorBox = selectActiveFloorBox;
	}

	//重置上一次選取對象
	public void SetPrevSelectionActiveFloorBox(FloorBox _floorBox){
		// This overload sets the previous box directly and does not touch the current selection.
		prevSelectActiveFloorBox = _floorBox;
	}

	//選取狀態的Icon
	public void SetSelectedFloorBoxStateIcon(FloorBoxStateIcon _stateIcon){
		selectedFloorBoxStateIcon = _stateIcon;
	}

	//取得選取狀態的Icon
	public FloorBoxStateIcon GetSelectedFloorBoxStateIcon(){
		return selectedFloorBoxStateIcon;
	}

	//判斷是否有顯示編輯狀態
	public bool IsShowingEditStateIcon(){
		return (selectedFloorBoxEditStateIcon != null);
	}

	//選取編輯狀態的Icon
	public void SetSelectedFloorBoxEditStateIcon(FloorBoxStateIcon _stateIcon){
		
		//重置目前編輯Stata
		RemoveALLFloorBoxEditState();

		//設置欲編輯
		selectedFloorBoxEditStateIcon = _stateIcon;
	}

	//--------------------------------
	//搜尋最長距離時間及對象
	public int maxWorldSStart = -1;
	public int maxWorldSEnd = -1;
	[Header("SearchPathTime")]
	public int maxWorldSearchPathTime;

	public int maxLocalSStart = -1;
	public int maxLocalSEnd = -1;
	[Space(5)]
	public int maxLocalSearchPathTime;
	public string maxLocalObjName = string.Empty;

	/// <summary>
	/// Only a strictly larger time replaces the record, and all four fields change together. For
	/// example, with a maximum of 40, a time of 40 is ignored and 55 replaces the maximum.
	/// </summary>
	public void SetLocalSearchTime(int _time, int _start, int _end, string _objName){
		if (_time > maxLocalSearchPathTime) {
			maxLocalSStart = _start;
			maxLocalSEnd = _end;
			maxLocalSearchPathTime = _time;
			maxLocalObjName = _objName;
		}
	}

	/// <summary>
	/// Same rule as the local version, but with no object name; because the maximum starts at 0,
	/// zero or negative times are never recorded.
	/// </summary>
	public void SetWorldSearchTime(int _time, int _start, int _end){
		if (_time > maxWorldSearchPathTime) {
			maxWorldSStart = _start;
			maxWorldSEnd = _end;
			maxWorldSearchPathTime = _time;
		}
	}

	void Awake(){
		// A duplicate from a reloaded scene destroys itself so that only one manager survives.
		if (gameManager != null) {
			Destroy (gameObject);
			return;
		}
		gameManager = this;
		DontDestroyOnLoad (gameObject);
	}
			
	public static GameManager Instance(){
		// A destroyed Unity object converts to false here, so the method then returns null.
		if (gameManager) {
			return gameManager;
		}
		return null;
	}

	void Start () {
		
	}
}

/*
 * Shows, hides and times the state icons over a floor box. stateIcons and stateTimers are indexed
 * by (int)StateIconType, so they need one entry per enum value in enum order, from NULL at 0 to
 * BUILD at 11. Timer entries may be null. selfStates queues the states that were added, and
 * Clicked removes the oldest one. state records the last icon shown. The file also bounces
 * tranEditor for edit feedback and places the flip icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloorBoxStateIcon : MonoBehaviour
{
	[Header("Anim")]
	public Transform tranEditor;

	#region StateUI
	
	[Header("StateUI")]
	public StateUISize					stateUISize;
	public enum PositionType
	{
		LEFT,
		CENTER,
		RIGHT,
	}
	
	public List<Transform>						stateIcons;
	public List<StateTimer>						stateTimers;

	#endregion

	#region FinishWork

	[Header("FinishWork")]
	public WorkingIcon						workingIcon;
	#endregion

	#region State

	[Header("State")]
	public List<StateIconType>		selfStates;
	public enum StateIconType
	{
		NULL,
		NEW_BUILDING,
		FLIP_BUILDING,
		WAIT_MISSION,
		FINISH_MISSION,
		WORK_CLEAR,
		MOVE_BUILDING,
		DELETE_BUILDING,
		WAIT_WORKING,
		FINISH_WORKING,
		TOUCH_TIMER,
		BUILD,
	};


	/// <summary>
	/// Only ShowStateIcon sets this, and RemoveState never clears it, so it can name a state whose
	/// icon is already hidden.
	/// </summary>
	public StateIconType							state;
	#endregion

	#region Clicked

	public void Clicked(RayCastCall_Actor.Caller _caller)
	{
		// With an empty queue GetCurrentState returns NULL, so the icon at index 0 is hidden and
		// nothing is removed.
		AutoRemoveState();
	}
	#endregion

	#region AddState
	
	[ContextMenu("AddNewBuildingState")]
	public void AddNewActorState()
	{
		AddState(StateIconType.NEW_BUILDING);
	}

	public void AddState(StateIconType _stateType, long _endTime = 0)
	{
		// New states go to the end of the list while GetCurrentState reads index 0, so removal by
		// click is first in, first out.
		selfStates.Add(_stateType);
		ShowStateIcon(_stateType, _endTime);
	}
	public void AddFinishWorkState(FloorBox.BuildingWorkType _workType)
	{
		if(workingIcon != null)		workingIcon.SetWorkType(_workType);
		AddState(StateIconType.FINISH_WORKING);
	}
	#endregion

	#region RemoveState
	
	public void AutoRemoveState()
	{
		RemoveState(GetCurrentState());
	}
	public void RemoveALLEditState()
	{
		RemoveState(StateIconType.FLIP_BUILDING);
		RemoveState(StateIconType.MOVE_BUILDING);
		RemoveState(StateIconType.DELETE_BUILDING);
	}
	public void RemoveALLWorkState()
	{
		RemoveState(StateIconType.WAIT_WORKING);
		RemoveState(StateIconType.FINISH_WORKING);
	}
	public void RemoveTimerState()
	{
		RemoveState(StateIconType.WORK_CLEAR);
	}
	public void RemoveState(StateIconType _stateType)
	{
		stateIcons[(int)_stateType].gameObject.SetActive(false);
		selfStates.Remove(_stateType);
	}
	#endregion

	#region ShowState
	
	public void ShowStateIcon(StateIconType _stateType, long _endTime = 0)
	{
		state = _stateType;
		stateIcons[(int)_stateType].gameObject.SetActive(true);
		// _endTime is handed to the timer's Init only when that state has a timer, and it defaults
		// to 0.
		if(stateTimers[(int)_stateType] != null)		stateTimers[(int)_stateType].Init(_endTime);
	}
	public void HoldStateIcon(StateIconType _stateType)
	{
		stateIcons[(int)_stateType].gameObject.SetActive(false);
	}
	#endregion
	
	#region Timer
	
	public void PlayStateTimer(StateIconType _stateType, float _sec)
	{
		if(stateTimers[(int)_stateType] != null)	stateTimers[(int)_stateType].StartTimer(0, MonkeyTimer.NextTimeYMDHMSLong(_sec));
	}
	public void PlayStateTimer(float _sec)
	{
		// Unlike the overload above, this one uses the last shown state and starts its timer only
		// if the timer object is active.
		if(stateTimers[(int)state] != null && stateTimers[(int)state].gameObject.activeSelf)	stateTimers[(int)state].StartTimer(0, MonkeyTimer.NextTimeYMDHMSLong(_sec));
	}
	public void PlayBuildTimer(long _startTime, long _endTime)
	{
		if(stateTimers[(int)StateIconType.BUILD] != null && stateTimers[(int)StateIconType.BUILD].gameObject.activeSelf)	stateTimers[(int)StateIconType.BUILD].StartTimer(_startTime, _endTime);
	}
	public void PlayWorkingTimer(long _startTime, long _endTime)
	{
		if(stateTimers[(int)StateIconType.WAIT_WORKING] != null && stateTimers[(int)StateIconType.WAIT_WORKING].gameObject.activeSelf)	stateTimers[(int)StateIconType.WAIT_WORKING].StartTimer(_startTime, _endTime);
	}
	#endregion
	
	#region PlayEditAnim
	
	[ContextMenu("PlayEditAnim")]
	public void PlayEditAnim()
	{
		// Stopping the running bounce before restarting keeps two coroutines from fighting over
		// tranEditor.
		if(ienumEditorAnim != null)
		{
			StopCoroutine(ienumEditorAnim);
		}
		ienumEditorAnim = IEnumEditAnim();
		StartCoroutine(ienumEditorAnim);
	}
	IEnumerator ienumEditorAnim;
	/// <summary>
	/// Moves up in steps of 0.05 every 0.03 seconds to about 0.2, falls back the same way, and then
	/// snaps to zero to absorb float drift.
	/// </summary>
	IEnumerator IEnumEditAnim()
	{
		tranEditor.localPosition = Vector3.zero;
		float pointY = 0;
		while(true)
		{
			tranEditor.localPosition = new Vector3(0, pointY, 0);
			pointY += 0.05f;
			if(pointY >= 0.2f)		break;
			yield return new WaitForSeconds(0.03f);
		}
		while(true)
		{
			tranEditor.localPosition = new Vector3(0, pointY, 0);
			pointY -= 0.05f;
			if(pointY <= 0)		break;
			yield return new WaitForSeconds(0.03f);
		}
		tranEditor.localPosition = Vector3.zero;
		yield return null;
	}
	#endregion
	
	public void ShowStateUI(bool _show)
	{
		stateUISize.ShowStateUI(_show);
	}
	
	#region Ani 행동
	
	public void SetFlipIconPosition(PositionType _positionType)
	{
		Vector3 localPos = Vector3.zero;
		
		switch(_positionType)
		{
		// Offsets are local x only: -1.1 for left and 1.2 for right.
		case PositionType.LEFT:		localPos = new Vector3(-1.1f, 0, 0);
			break;
		case PositionType.CENTER:	localPos = new Vector3(0, 0, 0);
			break;
		case PositionType.RIGHT:	localPos = new Vector3(1.2f, 0, 0);
			break;
		}
		
		stateIcons[ (int)StateIconType.FLIP_BUILDING ].localPosition = localPos;
	}
	
	#endregion
		
	#region Bool
	public bool IsNullState()
	{
		return (state == StateIconType.NULL);
	}
	public bool IsState(StateIconType _stateType)
	{
		return (state == _stateType);
	}
	/// <summary>
	/// Reads the icon's visibility, not selfStates, so it reflects HoldStateIcon and RemoveState
	/// immediately.
	/// </summary>
	public bool IsShowState(StateIconType _stateType)
	{
		return stateIcons[(int)_stateType].gameObject.activeSelf;
	}
	public bool IsShowEditState()
	{
		return (IsShowState(StateIconType.FLIP_BUILDING) || IsShowState(StateIconType.MOVE_BUILDING) || IsShowState(StateIconType.DELETE_BUILDING));
	}
	public StateIconType GetCurrentState()
	{
		if(selfStates != null && selfStates.Count > 0)			return selfStates[0];
		return StateIconType.NULL;
	}
	public StateIconType GetState()
	{
		return state;
	}
	#endregion
}

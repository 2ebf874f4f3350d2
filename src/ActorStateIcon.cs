/*
 * Shows one status icon above an actor from a list of pending states. The list is
 * first-in-first-out: the front entry's icon is shown, and removing it reveals the next one. Icon
 * transforms are stored by the enum's integer value, so the enum order and the stateIcons slots
 * must match. An optional StateTimer child shows a progress bar that other components drive
 * through ShowTimer, SetTimer and CloseTimer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorStateIcon : MonoBehaviour
{
	[Header("StateUI")]
	public List<Transform> stateIcons;

	public StateTimer stateTimer;

	[Header("State")]
	public List<ActorStateIcon.StateIconType> selfStates;

	/// <summary>
	/// Fills slots 0 to 3 by matching child names to enum names. It writes by index, so stateIcons
	/// must already hold at least four entries. The TIMER child is stored as stateTimer, and its
	/// clicks are forwarded to this actor's RayCastCall_Actor.
	/// </summary>
	[ContextMenu("SearchStateIcon")]
	public void SearchStateIcon()
	{
		Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == ActorStateIcon.StateIconType.NULL.ToString())
			{
				this.stateIcons[0] = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == ActorStateIcon.StateIconType.NEW_ACTOR.ToString())
			{
				this.stateIcons[1] = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == ActorStateIcon.StateIconType.CLICK.ToString())
			{
				this.stateIcons[2] = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == ActorStateIcon.StateIconType.SEARCH.ToString())
			{
				this.stateIcons[3] = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == ActorStateIcon.StateIconType.TIMER.ToString())
			{
				this.stateTimer = componentsInChildren[i].GetComponent<StateTimer>();
				componentsInChildren[i].GetComponent<RayCastCall_Actor>().SetRayCastTarget(base.GetComponent<RayCastCall_Actor>());
			}
		}
	}

	/// <summary>
	/// Clicks from any other caller are ignored.
	/// </summary>
	public void Clicked(RayCastCall_Actor.Caller _caller)
	{
		if (_caller == RayCastCall_Actor.Caller.STATE_ICON)
		{
			this.AutoRemoveState();
		}
	}

	[ContextMenu("AddNewActorState")]
	public void AddNewActorState()
	{
		this.AddState(ActorStateIcon.StateIconType.NEW_ACTOR);
	}

	/// <summary>
	/// The new state only becomes visible once it reaches the front. Icons for states already
	/// showing are not hidden here.
	/// </summary>
	public void AddState(ActorStateIcon.StateIconType _stateType)
	{
		this.selfStates.Add(_stateType);
		this.UpdateStateIcon();
	}

	/// <summary>
	/// Removes the front state. For example, with [NEW_ACTOR, CLICK], icon 1 is hidden and icon 2
	/// is shown. With an empty list, NULL is removed, which hides icon 0.
	/// </summary>
	public void AutoRemoveState()
	{
		this.RemoveState(this.GetCurrentState());
	}

	/// <summary>
	/// Only the first matching entry is removed, so duplicate states need one removal each.
	/// </summary>
	public void RemoveState(ActorStateIcon.StateIconType _stateType)
	{
		this.stateIcons[(int)_stateType].gameObject.SetActive(false);
		this.selfStates.Remove(_stateType);
		this.UpdateStateIcon();
	}

	public void UpdateStateIcon()
	{
		if (this.selfStates != null && this.selfStates.Count > 0)
		{
			this.ShowStateIcon(this.selfStates[0]);
		}
	}

	public void ShowStateIcon(ActorStateIcon.StateIconType _stateType)
	{
		this.stateIcons[(int)_stateType].gameObject.SetActive(true);
	}

	public void HoldStateIcon(ActorStateIcon.StateIconType _stateType)
	{
		this.stateIcons[(int)_stateType].gameObject.SetActive(false);
	}

	/// <summary>
	/// Both opening and closing reset the bar to full, so each timer starts from 1.
	/// </summary>
	public void ShowTimer()
	{
		if (this.stateTimer != null)
		{
			this.stateTimer.gameObject.SetActive(true);
			this.stateTimer.UpdateTimeBar(1f);
		}
	}

	public void CloseTimer()
	{
		if (this.stateTimer != null)
		{
			this.stateTimer.gameObject.SetActive(false);
			this.stateTimer.UpdateTimeBar(1f);
		}
	}

	public void SetTimer(float _percnet)
	{
		if (this.stateTimer != null)
		{
			this.stateTimer.UpdateTimeBar(_percnet);
		}
	}

	/// <summary>
	/// NULL stands for no pending state.
	/// </summary>
	public ActorStateIcon.StateIconType GetCurrentState()
	{
		if (this.selfStates != null && this.selfStates.Count > 0)
		{
			return this.selfStates[0];
		}
		return ActorStateIcon.StateIconType.NULL;
	}

	public enum StateIconType
	{
		NULL,
		NEW_ACTOR,
		CLICK,
		SEARCH,
		TIMER
	}
}

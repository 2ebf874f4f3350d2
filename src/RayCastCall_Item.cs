/*
 * Turns a pointer press and release into a tap on an item, gift box or advanced gift box, ignoring
 * presses that moved more than 10 pixels before release. A component set to CHILD forwards both
 * events to rayCastTarget, which runs the same check in its Call methods. The click is ignored
 * unless a press first set dropState.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Security.Cryptography;


public class RayCastCall_Item : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
	#region Variables

	#region Setting
	[Header("Setting")]
	public ItemType itemType = ItemType.ITEM;

	public RayType rayType = RayType.BEST;

	public Caller caller = Caller.NULL;

	/// <summary>
	/// Used only when rayType is CHILD; while null, CHILD events do nothing.
	/// </summary>
	public RayCastCall_Item rayCastTarget = null;
	#endregion


	#region Time
	[Header("Time")]
	public bool dropState = false;
	public float clickTime = 0f;
	#endregion


	#region Distance
	[Header("Distance")]
	public Vector2 dropPoint = Vector2.zero;
	public Vector2 upPoint = Vector2.zero;
	#endregion

	#endregion



	#region Function

	void Start ()
	{
	}



	/// <summary>
	/// Clearing here means one press yields at most one click, even when the distance check then
	/// rejects it.
	/// </summary>
	void EndDropState ()
	{
		dropState = false;
		clickTime = 0f;
	}

	public void SetRayCastTarget (RayCastCall_Item _rayCastTarget)
	{
		rayCastTarget = _rayCastTarget;
	}

	/// <summary>
	/// Runs on the target of a forwarding component; the caller and event data are not read.
	/// </summary>
	public void CallOnPointerDown (Caller _caller, PointerEventData _eventData)
	{
		dropPoint = upPoint = Input.mousePosition;
		dropState = true;
		clickTime = 0;
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		dropPoint = upPoint = Input.mousePosition;
		dropState = true;
		clickTime = 0;

		switch (rayType)
		{
			case RayType.BEST:
				break;
			case RayType.CHILD:
				if (rayCastTarget != null)
				{
					rayCastTarget.CallOnPointerDown (caller, eventData);
				}
				break;
		}
	}



	public void CallOnPointerClick (Caller _caller, PointerEventData _eventData)
	{
		if (dropState == false)
		{
			return;
		}

		upPoint = Input.mousePosition;

		EndDropState ();

		// Press at (100,100), release at (106,108): distance 10, so the tap counts; release at
		// (100,112) gives 12 and is dropped.
		if (Vector2.Distance (dropPoint, upPoint) > 10f)
		{
			return;
		}

		if (itemType == ItemType.ITEM)
		{
			// The component matching itemType must sit on this same object.
			transform.GetComponent<GameObjItem> ().CallClick ();
		}
		else if (itemType == ItemType.GIFTBOX)
		{
			transform.GetComponent<GameObjGiftBox> ().CallClick ();
		}
		else if (itemType == ItemType.ADVGIFTBOX)
		{
			transform.GetComponent<GameObjAdvGiftBox> ().CallClick ();
		}
	}


	public void OnPointerClick (PointerEventData eventData)
	{
		if (dropState == false)
		{
			return;
		}

		upPoint = Input.mousePosition;

		EndDropState ();

		if( Vector2.Distance (dropPoint, upPoint) > 10f)
		{
			return;
		}

		switch (rayType)
		{
		case RayType.BEST:
			if (itemType == ItemType.ITEM)
			{
				transform.GetComponent<GameObjItem> ().CallClick ();
			}
			else if (itemType == ItemType.GIFTBOX)
			{
				transform.GetComponent<GameObjGiftBox> ().CallClick ();
			}
			else if (itemType == ItemType.ADVGIFTBOX)
			{
				transform.GetComponent<GameObjAdvGiftBox> ().CallClick ();
			}
			break;
		case RayType.CHILD:
			if (rayCastTarget != null)
			{
				// The target checks its own dropState, so it acts only if it also got the
				// forwarded press.
				rayCastTarget.CallOnPointerClick (caller, eventData);
			}
			break;
		}
	}


	#endregion



	public enum ItemType
	{
		ITEM,
		GIFTBOX,
		ADVGIFTBOX
	}

	public enum RayType
	{
		BEST,
		CHILD
	}

	public enum Caller
	{
		NULL,
		STATE_ICON
	}
}

/*
 * Tells a short tap from a long press or a drag on a pointer-target object. BEST objects act on
 * their own FloorBox or FloorBoxP. CHILD objects forward press and release to rayCastTarget,
 * passing their caller tag. A press starts drop state; Update then cancels it if the pointer moves
 * more than 10 pixels, shows the FloorBox drop timer on the first frame, and fires LongClicked
 * after one second. Release runs the click path, which acts only if drop state is still on and the
 * pointer stayed close.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RayCastCall : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
	public enum RayType {
		BEST,
		CHILD
	}

	public enum Caller {
		NULL,
		FLOOR,
		BUILDING,
		FARM_PET,
		STATE_FLIP,
		STATE_WORK,	
		STATE_MOVE,
		STATE_DELETE
	}

	[Header("Setting")]
	public RayType rayType = RayType.BEST;
	public Caller caller = Caller.NULL;
	public RayCastCall rayCastTarget;

	[Header("Time")]
	public bool dropState;
	public float clickTime = 0f;

	[Header("Distance")]
	public Vector2 dropPoint;
	public Vector2 upPoint;

	/// <summary>
	/// Measured in screen pixels, the units of Input.mousePosition.
	/// </summary>
	private float		distanceCancelSize = 10f;

	void Update () {
		if (dropState == true) {
			// Moving past the limit while held cancels both the long press and the later tap.
			if (Vector2.Distance(dropPoint, Input.mousePosition) > distanceCancelSize) {
				EndDropState();
				return;
			}

			// clickTime is 0 only on the first Update after a press, so the timer is shown once.
			if (clickTime == 0f) {
				if (rayType == RayType.BEST) {
					if (transform.GetComponent<FloorBox>() != null) {
						transform.GetComponent<FloorBox>().ShowDropTimer(true);
					}
				}
			} else if (clickTime >= 1f) {
				switch (rayType) {
					case RayType.BEST: {
						EndDropState();
						if (transform.GetComponent<FloorBox>() != null) {
							transform.GetComponent<FloorBox>().LongClicked();
						}
					} break;
					case RayType.CHILD: {
					} break;
				}
			}
			clickTime += Time.deltaTime;
		}
	}

	void EndDropState() {
		dropState = false;
		clickTime = 0;
		switch (rayType) {
			case RayType.BEST: {
				if (transform.GetComponent<FloorBox>() != null) {
					transform.GetComponent<FloorBox>().ShowDropTimer(false);
				}
			} break;
			case RayType.CHILD: {
			} break;
		}
	}

	////////////////////////////////////////////////////////////////////
	public void SetRayCastTarget(RayCastCall _rayCastTarget) {
		rayCastTarget = _rayCastTarget;
	}

	////////////////////////////////////////////////////////////////////
	public void CallOnPointerDown(Caller _caller, PointerEventData _eventData) {
		// Called by a CHILD on its target. It resets the target's press state the same way
		// OnPointerDown does, so the target's own Update times the child's press.
		dropPoint = upPoint = Input.mousePosition;
		dropState = true;
		clickTime = 0f;
	}

	public void OnPointerDown(PointerEventData eventData) {
		dropPoint = upPoint = Input.mousePosition;
		dropState = true;
		clickTime = 0f;


		switch (rayType) {
			case RayType.BEST: {
			} break;
			case RayType.CHILD: {
				if (rayCastTarget != null) {
					rayCastTarget.CallOnPointerDown(caller, eventData);
				}
			} break;
		}
	}

	public void CallOnPointerUp(Caller _caller, PointerEventData _eventData) {
	}

	/// <summary>
	/// Release is routed into the click logic. Unity raises OnPointerClick after OnPointerUp, and
	/// by then dropState is already false, so the second call returns early.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData) {
		switch (rayType) {
			case RayType.BEST: {
				OnPointerClick(eventData);
			} break;
			case RayType.CHILD: {
				if (rayCastTarget != null) {
					rayCastTarget.CallOnPointerClick(caller, eventData);
				}
			} break;
		}
	}

	public void CallOnPointerClick(Caller _caller, PointerEventData _eventData) {
		// Only a press that is still active counts, which blocks double handling and taps after a
		// long press.
		if (dropState == false) {
			return;
		}
		upPoint = Input.mousePosition;
		EndDropState();

		// A release farther than 10 pixels from the press point counts as a drag, not a tap.
		if (Vector2.Distance(dropPoint, upPoint) > distanceCancelSize) {
			return;
		}

		if (transform.GetComponent<FloorBox>() != null) {
			// The forwarding child's caller tag reaches FloorBox, while FloorBoxP always gets
			// Caller.NULL.
			transform.GetComponent<FloorBox>().Clicked(_caller);
		}

		if (transform.GetComponent<FloorBoxP>() != null)
		{
			transform.GetComponent<FloorBoxP>().Clicked(Caller.NULL);
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (dropState == false) {
			return;
		}
		upPoint = Input.mousePosition;
		EndDropState();

		if (Vector2.Distance(dropPoint, upPoint) > distanceCancelSize) {
			return;
		}

		switch (rayType) {
			case RayType.BEST: {
				if (transform.GetComponent<FloorBox>() != null) {
					transform.GetComponent<FloorBox>().Clicked(Caller.NULL);
				}

				if (transform.GetComponent<FloorBoxP>() != null)
				{
					transform.GetComponent<FloorBoxP>().Clicked(Caller.NULL);
				}
			} break;
			case RayType.CHILD: {
				// CHILD objects do not handle taps themselves; the target decides whether the tap
				// counts.
				if (rayCastTarget != null) {
					rayCastTarget.CallOnPointerClick(caller, eventData);
				}
			} break;
		}
	}

}

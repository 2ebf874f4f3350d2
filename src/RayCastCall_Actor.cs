/*
 * Turns pointer down and up on an actor into a click or ignores it as a drag. OnPointerDown
 * records the mouse position and arms dropState. OnPointerClick accepts the click only if a press
 * was armed and the mouse moved at most 10 pixels, then kills an ActorWar or notifies an
 * ActorStateIcon. With RayType.CHILD both events are forwarded to rayCastTarget's Call methods
 * instead, and that target does its own drag test and dispatch.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RayCastCall_Actor : MonoBehaviour, IPointerClickHandler, IPointerDownHandler  {

    public enum Caller { NULL = 0, STATE_ICON, MONSTER, TIMER, }
    public enum RayType { BEST = 0, CHILD, }


    [Header("Setting")]
    public RayType rayType;
    public Caller caller;
    public RayCastCall_Actor rayCastTarget;

    [Header("Time")]
    public bool dropState = false;
    public float clickTime;

    [Header("Distance")]
    public Vector2 dropPoint;
    public Vector2 upPoint;


    // Use this for initialization
    void Start () {
        
	}
	
    private void EndDropState(){
        // Disarms so a second click event without a new press is ignored.
        dropState = false;
        clickTime = 0;
    }

    public void SetRayCastTarget(RayCastCall_Actor _rayCastTarget){
        rayCastTarget = _rayCastTarget;
    }

    public void CallOnPointerDown(Caller _caller, PointerEventData _eventData){
        // Starts the forwarded press on this target, since the drag test later compares against
        // this object's dropPoint.
        dropPoint = upPoint = Input.mousePosition;
        dropState = true;
        clickTime = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        dropPoint = upPoint = Input.mousePosition;
        dropState = true;
        clickTime = 0;

        switch(rayType){
            case RayType.BEST:
                break;
            case RayType.CHILD:
                if(rayCastTarget != null){
                    // The target receives this object's caller, which it later passes on to
                    // ActorStateIcon.Clicked.
                    rayCastTarget.CallOnPointerDown(caller, eventData);
                }
                break;
        }
    }

    public void CallOnPointerClick(Caller _caller, PointerEventData _eventData){
        if(!dropState)
          return;
        upPoint = Input.mousePosition;
        EndDropState();
        // Screen-space pixels: a press at (100,100) and release at (106,108) is exactly 10 apart
        // and still counts as a click.
        if(Vector2.Distance(dropPoint, upPoint) > 10)
            return;

        // Dispatch uses this object's own caller, while _caller from the forwarder is only passed
        // through to the state icon.
        if(caller == Caller.MONSTER){
            transform.GetComponent<ActorWar>().Kill();
        }else
        if(caller == Caller.TIMER){
            
        }else{
            // Any caller other than MONSTER or TIMER goes to the state icon.
            transform.GetComponent<ActorStateIcon>().Clicked(_caller);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(!dropState)
          return;

        upPoint = Input.mousePosition;
        EndDropState();
        if(Vector2.Distance(dropPoint, upPoint) > 10)
            return;

        if(caller == Caller.MONSTER){
            switch(rayType){
                case RayType.BEST:
                    transform.GetComponent<ActorWar>().Kill();
                    break;
                case RayType.CHILD:
                    if(rayCastTarget != null){
                        rayCastTarget.CallOnPointerClick(caller, eventData);
                    }
                    break;
            }
        }else
        if(caller == Caller.TIMER){
            
        }else{
            switch(rayType){
                case RayType.BEST:
                    // A direct click passes Caller.NULL, so the icon can tell it apart from a
                    // forwarded one.
                    transform.GetComponent<ActorStateIcon>().Clicked(Caller.NULL);
                    break;
                case RayType.CHILD:
                    if(rayCastTarget != null){
                        rayCastTarget.CallOnPointerClick(caller, eventData);
                    }
                    break;
            }
        }
    }
}

/*
 * Drives a 2D orthographic camera from touch, mouse and keys. Update gives two-finger input to
 * pinch zoom first, and otherwise feeds single-touch or mouse input to a drag-scroll state machine
 * that can end in an inertia glide. Manual moves pass through MoveCamera or SetCameraPosition,
 * which clamp the position to a range that widens with the game's layer value. Scripted moves
 * tween position and size with LeanTween and set moveToTarget, so manual drags and inertia are
 * held off until the tween completes. Coroutine handles are kept in fields so each new start stops
 * the previous run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Awake stores itself in the static cameraMove, and Instance() returns that same reference.
/// </summary>
public class CameraMove : MonoBehaviour
{
    [HeaderAttribute("Setting")]
    public float pcMoveSpeed = 5f;
    public float phoneMoveSpeed = 2f;
    public float pcScaleSpeedVal = 1f;
    public float phoneScaleSpeedVal = .25f;

    /// <summary>
    /// rowPointY, cloPointX and scaleFloorValue widen the clamp in CheckPositionInRange per layer
    /// value.
    /// </summary>
    public float rowPointY = 2f;
    public float cloPointX = 1.335f;
    public float scaleFloorValue = 1f;

    [SpaceAttribute(10)]
    public bool useInertia = true;

    /// <summary>
    /// The size is held in this range between gestures. ScaleCameraSize lets it overshoot to min -
    /// 0.5 and max + 1, and the auto-scale coroutine pulls it back.
    /// </summary>
    [SpaceAttribute(10)]
    public float maxCameraSize = 10f;
    public float minCameraSize = 5f;
    /// <summary>
    /// Scripted moves and resets restore this size, and GetOrthographicPercent divides by it.
    /// </summary>
    public static float DEFULT_CAMERA_SIZE = 5f;

    [HeaderAttribute("InertiaCamera")]
    public AnimationCurve tweenCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    public static CameraMove cameraMove;
    public CanvasScaler canvasScaler;
    [SpaceAttribute(10)]
    public Camera selfCamera;
    public Transform tranCamera;
    public EventSystem eventSystem;
    [SpaceAttribute(10)]
    public Vector2 moveRange;

    /// <summary>
    /// Written by SaveCameraALLState and restored by SetBackCameraALLState.
    /// </summary>
    private float prevOrthographicSize = DEFULT_CAMERA_SIZE;

    public Vector3 screenPoint = Vector3.zero;
    /// <summary>
    /// World-space gap between the camera and the point under the finger, which keeps the grabbed
    /// point under the finger while dragging.
    /// </summary>
    public Vector3 offset = Vector3.zero;
    /// <summary>
    /// True from a drag's first press until its release; starting a pinch also clears it.
    /// </summary>
    public bool isFirstTouch = false;
    /// <summary>
    /// Screen positions and realtime stamps of the current drag; on release, their differences
    /// decide whether inertia starts.
    /// </summary>
    public Vector3 startPoint = Vector3.zero;
    public Vector3 endPoint = Vector3.zero;
    public Vector3 prevPoint = Vector3.zero;
    public float downTime = 0f;
    public float upTime = 0f;

    /// <summary>
    /// Set while a pinch, key or wheel zoom is active; when a pinch ends, an out-of-range size is
    /// eased back.
    /// </summary>
    public bool zoomed = false;
    private float prevDeltaMagnitudeDiff = 0f;
    private Vector3 prevPosition;
    private ActorObject prevActorObject;
    public FloorBox prevFloorBox;

    [SpaceAttribute(10)]
    public bool moveToTarget;
    public bool lockMove;
    public bool lockScale;

    [HeaderAttribute("State")]
    public TouchState touchState = TouchState.Up;
    public string touchMessage = string.Empty;
    public CanvasRenderer touchTarget;
    [SerializeField]
    private float currPower;

    /// <summary>
    /// Running coroutine handles, kept so each Start/Stop pair can halt the previous run before
    /// starting another.
    /// </summary>
    private IEnumerator ienumInertia = null;
    private IEnumerator ienumAutoScaleCamera = null;
    private IEnumerator ienumDevWorld = null;
    private FloorController floorController = null;



    public enum TouchState
    {
        Down,
        Up,
        Move
    }

    private void Awake()
    {
        cameraMove = this;
    }

    public static CameraMove Instance()
    {
        if ( cameraMove != null )
        {
            return cameraMove;
        }

        return null;
    }

    // Use this for initialization
    void Start()
    {
        SetCameraSizeWithDefineOrthographicSize();

        if ( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            phoneMoveSpeed = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Two or more touches go to pinch zoom; only a handled pinch skips the rest of the frame.
        if ( TouchPointPinchZoom() == true )
        {
            return;
        }

        // When two touches over UI decline the pinch, the count is not below two, so nothing else
        // runs that frame.
        if ( Input.touchCount < 2 )
        {
            TouchUpdate();
        }
    }

    private void PinchZoom()
    {
    }

    /// <summary>
    /// Returns true when the frame's two-finger input is taken as a pinch. It returns false when
    /// any touch is dragging or pressing a UI element with a CanvasRenderer, or when such an
    /// element is selected.
    /// </summary>
    private bool TouchPointPinchZoom()
    {
        if ( Input.touchCount >= 2 )
        {
            // Ends any single-finger drag, so dropping back to one finger starts a fresh press.
            isFirstTouch = false;

            CustomStandaloneInputModule p = ( CustomStandaloneInputModule )eventSystem.currentInputModule;

            foreach ( Touch t in Input.touches )
            {
                if ( p.IsPointerOverGameObject( t.fingerId ) )
                {
                    if ( p.GetPointerData( t.fingerId ).pointerDrag != null )
                    {
                        return false;
                    }
                    else if ( p.GetPointerData( t.fingerId ).pointerPress != null )
                    {
                        if ( p.GetPointerData( t.fingerId ).pointerPress.GetComponent<CanvasRenderer>() != null )
                        {
                            return false;
                        }
                    }
                }
            }

            if ( eventSystem.currentSelectedGameObject != null )
            {
                if ( eventSystem.currentSelectedGameObject.GetComponent<CanvasRenderer>() != null )
                {
                    return false;
                }
            }

            Touch touchZero = Input.GetTouch( 0 );
            Touch touchOne = Input.GetTouch( 1 );

            Vector2 t0PrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 t1PrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = ( t0PrevPos - t1PrevPos ).magnitude;
            float currMagnitude = ( touchZero.position - touchOne.position ).magnitude;

            // Positive when the fingers move together. Example: a prior spacing of 300 px and a
            // current one of 280 px give 20, so ScaleCameraSize(true) adds phoneScaleSpeedVal
            // (0.25) to the size and zooms out. Spreading the fingers gives a negative value and
            // zooms in.
            float deltaMagnitudeDiff = prevMagnitude - currMagnitude;
            prevDeltaMagnitudeDiff = deltaMagnitudeDiff;
            // Rounding to one decimal ignores spacing changes under 0.05 px, though the frame
            // still counts as a pinch.
            if ( System.Math.Round( prevDeltaMagnitudeDiff, 1 ) != 0 )
            {
                // UI panels are hidden only on the first zooming frame of a gesture.
                if ( zoomed == false )
                {
                    if ( GameController.Instance().worldArea == GameController.WorldArea.MainWorld )
                    {
                        MainGame2DUI.Instance().HoldALL();
                    }
                    else
                    {
                        Adventure2DUI.Instance().HoldALL();
                    }
                }

                // A manual pinch overrides any running ease-back.
                StopAutoScaleCameraSize();
                zoomed = true;

                ScaleCameraSize( ( deltaMagnitudeDiff > 0 ), false );
            }

            return true;
        }
        else
        {
            // Once one or no finger remains, the size is eased back only if it overshot the range.
            if ( zoomed == true && Input.touchCount <= 1 )
            {
                zoomed = false;
                if ( selfCamera.orthographicSize > maxCameraSize || selfCamera.orthographicSize < minCameraSize )
                {
                    AutoScaleCameraSize();
                }

                return false;
            }
        }

        return false;
    }
    private void TouchUpdate()
    {
        Vector3 touchPoint = Input.mousePosition;

        CustomStandaloneInputModule p = ( CustomStandaloneInputModule )eventSystem.currentInputModule;

        // A press that starts on a selected UI element with a CanvasRenderer is recorded in
        // touchTarget and touchMessage and does not become a drag.
        if ( isFirstTouch == false && Input.GetMouseButtonDown(0) && eventSystem.currentSelectedGameObject != null )
        {
            touchTarget = eventSystem.currentSelectedGameObject.GetComponent<CanvasRenderer>();
            if ( touchTarget != null )
            {
                touchMessage = "Canvas : " + eventSystem.currentSelectedGameObject.name + " " + eventSystem.currentSelectedGameObject.tag;
                return;
            }
        }

        if ( isFirstTouch == false && Input.GetMouseButtonDown( 0 ) )
        {
            // While the UI mask is shown, a new press starts no drag.
            if ( MainGame2DUI.Instance().IsShowMask() == true )
            {
                return;
            }

            if ( GameController.Instance().worldArea == GameController.WorldArea.MainWorld )
            {
                MainGame2DUI.Instance().HoldALL();
            }
            else
            {
                Adventure2DUI.Instance().HoldALL();
            }

            // Starts a drag; later frames go to the held or released branches below while
            // isFirstTouch stays true.
            ScrollScreen( touchPoint, true );
        }
        else if ( isFirstTouch == true && Input.GetMouseButtonUp( 0 ) )
        {
            ScrollScreen( touchPoint, false );
        }
        else if ( isFirstTouch == true )
        {
            ScrollScreen( touchPoint, true );
        }
    }

    /// <summary>
    /// Three-phase drag handler chosen by isFirstTouch and _down. A press records start data and
    /// the grab offset, a move pans the camera, and a release decides on inertia. A held frame
    /// whose point equals prevPoint changes nothing.
    /// </summary>
    private void ScrollScreen( Vector3 _touchPoint, bool _down )
    {
        if ( isFirstTouch == false  && _down == true )
        {
            touchState = TouchState.Down;

            // A new press stops a gliding camera immediately.
            StopInertiaMove();
            isFirstTouch = true;
            startPoint = _touchPoint;
            endPoint = _touchPoint;
            prevPoint = _touchPoint;

            downTime = Time.realtimeSinceStartup;
            Vector2 v = Input.GetTouch(0).position;
            // The offset is read from the first touch, not from _touchPoint.
            offset = tranCamera.position - Camera.main.ScreenToWorldPoint(new Vector3(v.x, v.y));
        }
        else if ( isFirstTouch == true && _down == true && _touchPoint != prevPoint )
        {
            touchState = TouchState.Move;

            endPoint = _touchPoint;

            // Panning happens only for a touch in the Moved phase; mouse-only movement updates the
            // points but does not move the camera.
            if ( Input.touchCount > 0 )
            {
                if ( Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 touchDeltaPosition = Input.GetTouch(0).position;
                    // Trace: with grab offset C0 - W0 and the finger now at W1, tpoint = W1 + C0 -
                    // W0, so the move below is W0 - W1. The camera shifts opposite the finger by
                    // the same world distance, keeping the grabbed point under it.
                    Vector3 tpoint = Camera.main.ScreenToWorldPoint(new Vector3(touchDeltaPosition.x, touchDeltaPosition.y, 0)) + offset;

                    tpoint.z = 0f;
                    MoveCamera( tranCamera.position - tpoint );

                    // Re-anchors against the moved and possibly clamped camera, so the next
                    // frame's delta is incremental.
                    offset = tranCamera.position - Camera.main.ScreenToWorldPoint(new Vector3(touchDeltaPosition.x, touchDeltaPosition.y));
                }
            }

            prevPoint = endPoint;
        }
        else if ( isFirstTouch == true && _down == false )
        {
            touchState = TouchState.Up;

            isFirstTouch = false;
            endPoint = _touchPoint;
            upTime = Time.realtimeSinceStartup;

            // A flick triggers inertia: the press lasted under one second and the last frame moved
            // over 10 px. It is blocked during scripted moves or while movement is locked.
            if ( useInertia == true && moveToTarget == false && lockMove == false && ( upTime - downTime ) < 1f &&
                Vector2.Distance ( prevPoint, endPoint ) > 10f )
            {
                // Screen-pixel vector opposite the final finger motion, matching the camera's drag
                // direction.
                Vector3 direction = prevPoint - endPoint;

                // The hold time becomes the glide parameter, so a 0.4 s flick glides for 0.8 s.
                StartInertiaMove ( ( upTime - downTime ), direction );
            }

            prevPoint = _touchPoint;
        }
    }

    public void LongTouch()
    {

    }

    /// <summary>
    /// Desktop controls: WASD pans at twice pcMoveSpeed per second, Z and X step the size down and
    /// up by phoneScaleSpeedVal, C eases an active zoom back, and the wheel steps by
    /// pcScaleSpeedVal. Only one zoom branch runs per frame, and holding keypad 1 or 2 suppresses
    /// wheel zoom.
    /// </summary>
    private void KeyBoardUpdate()
    {
        if ( Input.GetKey( KeyCode.A ) )
        {
            MoveCamera( new Vector3( -pcMoveSpeed * 2f * Time.deltaTime, 0, 0 ) );
        }

        if ( Input.GetKey( KeyCode.S ) )
        {
            MoveCamera( new Vector3( 0, -pcMoveSpeed * 2f * Time.deltaTime, 0 ) );
        }

        if ( Input.GetKey( KeyCode.D ) )
        {
            MoveCamera( new Vector3( pcMoveSpeed * 2f * Time.deltaTime, 0, 0 ) );
        }

        if ( Input.GetKey( KeyCode.W ) )
        {
            MoveCamera( new Vector3( 0, pcMoveSpeed * 2f * Time.deltaTime, 0 ) );
        }

        if ( Input.GetKey( KeyCode.Z ) )
        {
            if ( GameController.Instance().worldArea == GameController.WorldArea.MainWorld )
            {
                MainGame2DUI.Instance().HoldALL();
            }
            else
            {
                Adventure2DUI.Instance().HoldALL();
            }

            StopAutoScaleCameraSize();
            zoomed = true;

            prevDeltaMagnitudeDiff = -1f;
            ScaleCameraSize( false, false );
        }
        else if ( Input.GetKey( KeyCode.X ) )
        {
            if (GameController.Instance().worldArea == GameController.WorldArea.MainWorld)
            {
                MainGame2DUI.Instance().HoldALL();
            }
            else
            {
                Adventure2DUI.Instance().HoldALL();
            }

            StopAutoScaleCameraSize();
            zoomed = true;


            prevDeltaMagnitudeDiff = 1f;
            ScaleCameraSize( true, false );
        }
        else if ( Input.GetKey( KeyCode.C ) && zoomed == true )
        {
            // Above max, the coroutine shrinks the size to max; otherwise it snaps to
            // minCameraSize on its first step, even when already in range.
            zoomed = false;
            AutoScaleCameraSize();
        }
        else if ( Input.GetKey( KeyCode.Keypad1 ) || Input.GetKey( KeyCode.Keypad2 ) )
        {
            return;
        }
        else if ( Input.mouseScrollDelta.y > 0 )
        {
            StopAutoScaleCameraSize();
            zoomed = true;

            prevDeltaMagnitudeDiff = 1f;
            ScaleCameraSize( true, true );
        }
        else if ( Input.mouseScrollDelta.y < 0 )
        {
            StopAutoScaleCameraSize();
            zoomed = true;

            prevDeltaMagnitudeDiff = -1f;
            ScaleCameraSize( false, true );
        }
    }

    /// <summary>
    /// Manual move path: ignored during scripted moves or when locked, otherwise translates and
    /// then clamps.
    /// </summary>
    private void MoveCamera( Vector3 _move )
    {
        if ( moveToTarget == true || lockMove == true )
        {
            return;
        }

        // Translate uses the camera transform's local space.
        tranCamera.Translate( _move );
        CheckPositionInRange();
    }

    public void SetCameraPosition( Vector3 _point )
    {
        tranCamera.position = _point;
        CheckPositionInRange();
    }

    /// <summary>
    /// Clamps x to ±(moveRange.x + layer·cloPointX·scaleFloorValue) and y to [-(moveRange.y +
    /// layer·rowPointY·scaleFloorValue), moveRange.y]. More layers widen x both ways but extend y
    /// only downward. Example: moveRange (5, 3), layer 4, cloPointX 1.335, rowPointY 2 and scale 1
    /// give x in [-10.34, 10.34] and y in [-11, 3].
    /// </summary>
    public void CheckPositionInRange()
    {
        int layerValue = GameController.Instance().GetLayerValue();
        Vector3 newPosition = tranCamera.position;

        newPosition.x = Mathf.Max( -(moveRange.x + layerValue * cloPointX * scaleFloorValue), Mathf.Min( moveRange.x + layerValue * cloPointX * scaleFloorValue , newPosition.x ) );
        newPosition.y = Mathf.Max( -(moveRange.y + layerValue * rowPointY * scaleFloorValue), Mathf.Min( moveRange.y, newPosition.y ) );

        tranCamera.position = newPosition;
    }

    private void StartInertiaMove( float _decelerationRate, Vector3 _direction )
    {
        StopInertiaMove();
        ienumInertia = IEnumInertiaMove( _decelerationRate, _direction );
        StartCoroutine( ienumInertia );
    }

    private void StopInertiaMove()
    {
        if ( ienumInertia != null )
        {
            StopCoroutine( ienumInertia );
            ienumInertia = null;
        }
    }

    /// <summary>
    /// Glides from the current position toward position + _direction·0.1 (a 20 px flick moves 2
    /// units) over twice _decelerationRate seconds, with tweenCurve shaping progress. Each step
    /// goes through SetCameraPosition, so the glide stops at the range edges. The loop exits before
    /// the rate reaches 1, so the last step can fall slightly short of the target.
    /// </summary>
    private IEnumerator IEnumInertiaMove( float _decelerationRate, Vector3 _direction )
    {
        Vector3 definePoint = tranCamera.position;
        Vector3 nextPoint = tranCamera.position + (_direction * 0.1f);

        float startTime = Time.time;
        float tweenTime = (_decelerationRate * 2f);

        while ( Time.time - startTime < tweenTime )
        {
            float rate = ( Time.time - startTime ) / tweenTime;
            float curvedRate = this.tweenCurve.Evaluate( rate );

            Vector3 iPoint = Vector3.Lerp( definePoint, nextPoint, curvedRate );

            SetCameraPosition( iPoint );

            yield return new WaitForEndOfFrame();
        }
        yield return null;
    }

    /// <summary>
    /// Targets the floor box's first point rather than its sit point.
    /// </summary>
    public void SetMoveToTarget( FloorBox _floorBox, float _speed = 0.4f )
    {
        SetMoveToTarget(_floorBox.GetFirstPoint().position, _speed);
    }

    public void SetMoveToTarget( Transform _target, float _speed = 0.4f )
    {
        SetMoveToTarget( _target.position, _speed );
    }

    /// <summary>
    /// Moves the SEARCH icon from the previously followed actor to this one. A working actor is
    /// framed by its current floor box with _speed and a fade-in; any other actor is framed by its
    /// transform at a fixed 0.4 s, ignoring _speed. A null actor does nothing.
    /// </summary>
    public void SetMoveToActor( ActorObject _actor, float _speed = 0.2f )
    {
        if ( _actor != null )
        {
            if (prevActorObject != null)
            {
                prevActorObject.GetStateIcon().HoldStateIcon(ActorStateIcon.StateIconType.SEARCH);
            }

            prevActorObject = _actor;
            if (_actor.IsWorking())
            {
                SetMoveToFloorBox( _actor.GetMover().GetCurrFloorBox(), _speed, true );
            }
            else
            {
                SetMoveToTarget( _actor.GetActorTransform(), 0.4f );
            }

        	_actor.GetStateIcon().ShowStateIcon(ActorStateIcon.StateIconType.SEARCH);
        }
    }

    /// <summary>
    /// Cancels any tween on the camera object, including a size tween, before moving to the floor's
    /// sit point. With _targetAnim, the box fades in after _speed seconds, when the move's duration
    /// has elapsed.
    /// </summary>
    public void SetMoveToFloorBox( FloorBox _floorBox, float _speed = 0.2f, bool _targetAnim = false )
    {
        if ( _floorBox != null )
        {
            LeanTween.pause( tranCamera.gameObject );
            LeanTween.cancel( tranCamera.gameObject );

            prevFloorBox = _floorBox;

            SetMoveToTarget( _floorBox.GetFloor().GetSitPoint().position + new Vector3( 0f, 0f, 0f ), _speed);

            if ( _targetAnim )
            {
                LeanTween.delayedCall(tranCamera.gameObject, _speed,  () =>
                {
                    _floorBox.FadeIn();
                } );
            }
        }
    }

    /// <summary>
    /// With _speed 0 the camera jumps at once to 0.25 units above the sit point at the default
    /// size, clearing moveToTarget and skipping the range clamp; otherwise it tweens there. The box
    /// is used without a null check.
    /// </summary>
    public void SetMoveToBuilding( FloorBox _floorBox, float _speed = 0.2f, bool _targetAnim = false )
    {
        LeanTween.pause( tranCamera.gameObject );
        LeanTween.cancel( tranCamera.gameObject );

        prevFloorBox = _floorBox;

        if ( _speed == 0 )
        {
            moveToTarget = false;
            Vector3 setVector = _floorBox.GetFloor().GetSitPoint().position + new Vector3(0f, 0.25f, 0f );
            setVector.z = 0f;
            tranCamera.position = setVector;
            SetCameraSizeWithDefineOrthographicSize();
        }
        else
        {
            SetMoveToTarget( _floorBox.GetFloor().GetSitPoint().position + new Vector3( 0f, 0.25f, 0f ), _speed);
        }

        if ( _targetAnim )
        {
            LeanTween.delayedCall(tranCamera.gameObject, _speed, () =>
            {
                _floorBox.FadeIn();
            } );
        }
    }

    /// <summary>
    /// Same as SetMoveToBuilding, with the target 3 units right of the sit point.
    /// </summary>
    public void SetMoveToBuildingRight( FloorBox _floorBox, float _speed = 0.2f, bool _targetAnim = false )
    {
        LeanTween.pause( tranCamera.gameObject );
        LeanTween.cancel( tranCamera.gameObject );

        prevFloorBox = _floorBox;

        if ( _speed == 0 )
        {
            moveToTarget = false;
            Vector3 setVector = _floorBox.GetFloor().GetSitPoint().position + new Vector3(3f, 0.25f, 0f );
            setVector.z = 0f;
            tranCamera.position = setVector;
            SetCameraSizeWithDefineOrthographicSize();
        }
        else
        {
            SetMoveToTarget( _floorBox.GetFloor().GetSitPoint().position + new Vector3( 3f, 0.25f, 0f ), _speed);
        }

        if ( _targetAnim )
        {
            LeanTween.delayedCall(tranCamera.gameObject, _speed, () =>
            {
                _floorBox.FadeIn();
            } );
        }
    }

    /// <summary>
    /// Same as SetMoveToBuilding, with the target 3 units left of the sit point.
    /// </summary>
    public void SetMoveToBuildingLeft( FloorBox _floorBox, float _speed = 0.2f, bool _targetAnim = false )
    {
        LeanTween.pause( tranCamera.gameObject );
        LeanTween.cancel( tranCamera.gameObject );

        prevFloorBox = _floorBox;

        if ( _speed == 0 )
        {
            moveToTarget = false;
            Vector3 setVector = _floorBox.GetFloor().GetSitPoint().position + new Vector3(-3f, 0.25f, 0f );
            setVector.z = 0f;
            tranCamera.position = setVector;
            SetCameraSizeWithDefineOrthographicSize();
        }
        else
        {
            SetMoveToTarget( _floorBox.GetFloor().GetSitPoint().position + new Vector3( -3f, 0.25f, 0f ), _speed);
        }

        if ( _targetAnim )
        {
            LeanTween.delayedCall(tranCamera.gameObject, _speed, () =>
            {
                _floorBox.FadeIn();
            } );
        }
    }

    /// <summary>
    /// Central scripted move: tweens to _point with z forced to 0 while zooming to the default size
    /// over the same _speed seconds. moveToTarget stays true until the move completes, and then the
    /// position is snapped exactly. The tween writes the transform directly, so the target is not
    /// clamped.
    /// </summary>
    public void SetMoveToTarget( Vector3 _point, float _speed = 0.4f )
    {
        Vector3 sPoint = _point;
        sPoint.z = 0f;

        moveToTarget = true;
        LeanTween.move(tranCamera.gameObject, sPoint, _speed).setOnComplete( () =>
        {
            moveToTarget = false;
            tranCamera.position = sPoint;
        } );

        LeanTween.value(tranCamera.gameObject, SetCameraSizeToValue, selfCamera.orthographicSize, DEFULT_CAMERA_SIZE, _speed);
    }

    /// <summary>
    /// Returns to the state SaveCameraALLState stored, with the same moveToTarget lock.
    /// prevPosition is the zero vector if nothing was saved, and the size falls back to the
    /// default.
    /// </summary>
    public void SetBackCameraALLState( float _speed = 0.2f )
    {
        moveToTarget = true;
        LeanTween.move(tranCamera.gameObject, prevPosition, _speed).setOnComplete( () =>
        {
            moveToTarget = false;
            tranCamera.position = prevPosition;
        } );

        LeanTween.value(tranCamera.gameObject, SetCameraSizeToValue, selfCamera.orthographicSize, prevOrthographicSize, _speed);
    }

    public void SaveCameraALLState()
    {
        prevPosition = tranCamera.position;
        prevOrthographicSize = selfCamera.orthographicSize;
    }

    /// <summary>
    /// Restarts the ease-back coroutine so only one runs.
    /// </summary>
    private void AutoScaleCameraSize()
    {
        StopAutoScaleCameraSize();

        ienumAutoScaleCamera = IEnumAutoScaleCameraSize();
        StartCoroutine( ienumAutoScaleCamera );
    }

    private void StopAutoScaleCameraSize()
    {
        if ( ienumAutoScaleCamera != null )
        {
            StopCoroutine( ienumAutoScaleCamera );
            ienumAutoScaleCamera = null;
        }
    }

    /// <summary>
    /// Eases the size back into range. Above max it shrinks at DEFULT_CAMERA_SIZE units per second
    /// and stops at max; otherwise it grows 2.5 units per second until it reaches min. Example at
    /// 60 fps: from 11 with max 10 it drops about 0.083 per frame, reaching 10 after 12 frames and
    /// snapping there.
    /// </summary>
    private IEnumerator IEnumAutoScaleCameraSize()
    {
        float iSize = selfCamera.orthographicSize;
        bool iScaleUp = !( iSize > maxCameraSize );

        while ( true )
        {
            iSize = selfCamera.orthographicSize + ( ( iScaleUp ? 1f : -1f ) *
                ( iScaleUp ? 2.5f : DEFULT_CAMERA_SIZE ) * Time.deltaTime );

            selfCamera.orthographicSize = iSize;

            if ( iScaleUp )
            {
                if ( selfCamera.orthographicSize >= minCameraSize )
                {
                    selfCamera.orthographicSize = minCameraSize;
                    break;
                }
            }
            else
            {
                if ( selfCamera.orthographicSize <= maxCameraSize )
                {
                    selfCamera.orthographicSize = maxCameraSize;
                    break;
                }
            }

            yield return new WaitForEndOfFrame();
        }
        // Clearing the handle after a natural finish lets later Stop calls skip it.
        ienumAutoScaleCamera = null;
    }

    /// <summary>
    /// Steps the size once, by pcScaleSpeedVal for wheel input or phoneScaleSpeedVal otherwise,
    /// then clamps it to [minCameraSize - 0.5, maxCameraSize + 1], which is 4.5 to 11 with
    /// defaults. This overshoot gives elastic zoom that the ease-back later removes. lockScale
    /// blocks the step.
    /// </summary>
    public void ScaleCameraSize( bool _scaleUp, bool _mouseWheel = false )
    {
        if ( lockScale == true )
        {
            return;
        }

        float iSize = selfCamera.orthographicSize + ( ( _scaleUp ? 1 : -1 ) *  ( _mouseWheel ?
                pcScaleSpeedVal : phoneScaleSpeedVal ) );
        selfCamera.orthographicSize = Mathf.Max ( minCameraSize - 0.5f, Mathf.Min ( maxCameraSize + 1, iSize ) );
    }

    /// <summary>
    /// Callback for LeanTween.value size tweens.
    /// </summary>
    private void SetCameraSizeToValue( float _size )
    {
        selfCamera.orthographicSize = _size;
    }

    public void SetCameraSizeWithDefineOrthographicSize()
    {
        selfCamera.orthographicSize = DEFULT_CAMERA_SIZE;
    }

    public void SetCameraSizeWithMaxSize()
    {
        selfCamera.orthographicSize = maxCameraSize;
    }

    public void SetCameraSizeWithMinSize()
    {
        selfCamera.orthographicSize = minCameraSize;
    }

	public void SetTouchDown()
	{

	}

    public void SetLockCameraMove( bool _lock )
    {
        lockMove = _lock;
    }
    public Camera GetCamera()
    {
        return selfCamera;
    }

    public float GetOrthographicSize()
    {
        return selfCamera.orthographicSize;
    }

    /// <summary>
    /// Current zoom relative to the default: a size of 7.5 over 5 gives 1.5.
    /// </summary>
    public float GetOrthographicPercent()
    {
        return selfCamera.orthographicSize / DEFULT_CAMERA_SIZE;
    }

    public Vector3 GetCameraPosition()
    {
        return GetCameraTransform().position;
    }

    /// <summary>
    /// The Vector2 is widened back to a Vector3, so z is 0.
    /// </summary>
    public Vector3 GetCameraPosition_Vector2()
    {
        Vector3 iResult = GetCameraPosition();
        return new Vector2( iResult.x, iResult.y );
    }

    public Transform GetCameraTransform()
    {
        return tranCamera;
    }

    [ContextMenu("ShowDeveloperWorld")]
    public void ShowDeveloperWorld()
    {
        if ( ienumDevWorld != null )
        {
            StopCoroutine( ienumDevWorld );
            ienumDevWorld = null;
        }

        ienumDevWorld = IEnumShowDeveloperWorld();
        StartCoroutine( ienumDevWorld );
    }
    /// <summary>
    /// Grows the size by 1 every 0.03 s until it reaches 100.
    /// </summary>
    private IEnumerator IEnumShowDeveloperWorld()
    {
        while ( selfCamera.orthographicSize < 100 )
        {
            selfCamera.orthographicSize = ( selfCamera.orthographicSize + 1 );
            yield return new WaitForSeconds( 0.03f );
        }
        yield return null;
    }

    [ContextMenu("HoldDeveloperWorld")]
    public void HoldDeveloperWorld()
    {
        if ( ienumDevWorld != null )
        {
            StopCoroutine( ienumDevWorld );
            ienumDevWorld = null;
        }

        ienumDevWorld = IEnumHoldDeveloperWorld();
        StartCoroutine( ienumDevWorld );
    }
    /// <summary>
    /// Shrinks the size by 1 every 0.01 s while it is above the default; a non-integer size can end
    /// below the default, for example 5.3 becomes 4.3.
    /// </summary>
    private IEnumerator IEnumHoldDeveloperWorld()
    {
        while ( selfCamera.orthographicSize > DEFULT_CAMERA_SIZE )
        {
            selfCamera.orthographicSize = ( selfCamera.orthographicSize - 1 );
            yield return new WaitForSeconds( 1f / 100f );
        }
        yield return null;
    }
}

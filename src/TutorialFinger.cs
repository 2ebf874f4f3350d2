/*
 * Places a tutorial pointing finger and its message. tranChild either follows tranTarget every
 * frame or is placed at a given point. The position then picks one of four layouts by comparing it
 * with screen thirds. Each layout sets fixed offsets, rotation, mirroring and text placement on
 * separate transforms, so the finger and its text lean toward the screen centre.
 */
using UnityEngine;

public class TutorialFinger : MonoBehaviour
{
    public enum FingerState {
        LeftTop,
        LeftDown,
        RightTop,
        RightDown,
    }

    [Header("Finger")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranPositionY;
    public Transform tranPositionX;
    public Transform tranRotate;
    public Transform tranFlipX;
    public Transform tranScale;
    public Transform tranText;
    public MainFont txtMsg;
    public Transform tranTarget;
    [Header("State")]
    public FingerState fingerState = FingerState.RightTop;

    public TutorialFinger()
    {
    }

    void Start()
    {

    }

    void Update() {
        if (tranTarget != null) {
            // While a target is set, this overwrites any point set by SetFingerPoint each frame.
            // The layout is not recomputed here.
            tranChild.position = tranTarget.position;
        }
    }


    public void SetTarget(Transform _targer) {
        tranTarget = _targer;

    }

    public void ShowFinger(bool _show)
    {
        tranChild.gameObject.SetActive(_show);
    }

    public void SetFingerPoint(Vector3 _point)
    {
        tranChild.position = _point;
        // The world position is compared with Screen pixel sizes, so the thirds match the screen
        // only when world coordinates are in pixels.
        SetFingerState(tranChild.position);
    }

    public void SetFinger_LocalPoint(Vector3 _point)
    {
        tranChild.localPosition = _point;
        // The local point is set first, then the resulting world position is used for the layout
        // choice.
        SetFingerState(tranChild.position);
    }

    public void SetFingerState(Vector3 _point)
    {
        // Example: on a 1080x1920 screen, the point (500, 300) has 500 ≥ 356.4, so it is right,
        // and 300 < 633.6, so it is down, giving RightDown.
        if (_point.x >= Screen.width * 0.33f)
        {
            if (_point.y >= Screen.height * 0.33f)
            {
                SetFingerState(FingerState.RightTop);
            }
            else
            {
                SetFingerState(FingerState.RightDown);
            }
        }
        else
        {
            if (_point.y >= Screen.height * 0.33f)
            {
                SetFingerState(FingerState.LeftTop);
            }
            else
            {
                SetFingerState(FingerState.LeftDown);
            }
        }
    }
    /// <summary>
    /// The editor context menu entries let each layout be previewed without a point.
    /// </summary>
    [ContextMenu("SetFingerState_LeftTop")]
    public void SetFingerState_LeftTop()
    {
        SetFingerState(FingerState.LeftTop);
    }

    [ContextMenu("SetFingerState_RightTop")]
    public void SetFingerState_RightTop()
    {
        SetFingerState(FingerState.RightTop);
    }

    [ContextMenu("SetFingerState_LeftDown")]
    public void SetFingerState_LeftDown()
    {
        SetFingerState(FingerState.LeftDown);
    }

    [ContextMenu("SetFingerState_RightDown")]
    public void SetFingerState_RightDown()
    {
        SetFingerState(FingerState.RightDown);
    }

    /// <summary>
    /// Each state writes all five transforms, so switching states leaves nothing from the previous
    /// layout.
    /// </summary>
    public void SetFingerState(FingerState _fingerState)
    {
        fingerState = _fingerState;

        switch (fingerState)
        {
            case FingerState.LeftTop:
                {
                    // Left states shift right and mirror the finger, while Right states use the
                    // negated x and no mirror. Top states shift down by 70; Down states shift up
                    // by 100.
                    tranPositionX.localPosition = new Vector3(100f, 0, 0);
                    tranPositionY.localPosition = new Vector3(0, -70, 0);
                    tranRotate.localEulerAngles = new Vector3(0, 0, 45);
                    tranFlipX.localScale = new Vector3(-1, 1, 1);
                    // The two-argument Vector3 sets z to 0.
                    tranText.localPosition = new Vector3(280f, -210f);
                }
                break;
            case FingerState.LeftDown:
                {
                    tranPositionX.localPosition = new Vector3(70f, 0, 0);
                    tranPositionY.localPosition = new Vector3(0, 100, 0);
                    tranRotate.localEulerAngles = new Vector3(0, 0, 135);
                    tranFlipX.localScale = new Vector3(-1, 1, 1);
                    tranText.localPosition = new Vector3(280f, 185f);
                }
                break;
            case FingerState.RightTop:
                {
                    tranPositionX.localPosition = new Vector3(-100, 0, 0);
                    tranPositionY.localPosition = new Vector3(0, -70, 0);
                    tranRotate.localEulerAngles = new Vector3(0, 0, -45);
                    tranFlipX.localScale = new Vector3(1, 1, 1);
                    tranText.localPosition = new Vector3(-280f, -200f);
                }
                break;
            case FingerState.RightDown:
                {
                    tranPositionX.localPosition = new Vector3(-70, 0, 0);
                    tranPositionY.localPosition = new Vector3(0, 100, 0);
                    tranRotate.localEulerAngles = new Vector3(0, 0, -135);
                    tranFlipX.localScale = new Vector3(1, 1, 1);
                    tranText.localPosition = new Vector3(-280, 200f);
                }
                break;
        }
    }

    public void SetMessage(string _msg) {
        // The text is handed to MainFont as given.
        txtMsg.SetText(_msg);
    }
}

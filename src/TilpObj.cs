/*
 * A floating tip. Init places it at the mouse or at a world point, sets its text and optional
 * resource icon, then tweens the inner child upward and destroys the tip when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TilpObj : MonoBehaviour
{

    public CanvasScaler canvasScaler;
    public RectTransform tranTilpSelf;
    public RectTransform tranTilpChild;
    public MainFont txtTilpMsg;

    public Image imgItem;
    // Use this for initialization
    void Start()
    {


    }

    public void Init(Transform _point, string _msg, int _resType)
    {

        if (imgItem != null)
        {

            imgItem.sprite = IconLoader.GetResourceTypeIcon(_resType);
        }
        Init(_point, _msg);
    }

    public void Init(Transform _point, string _msg)
    {
        if (_point == null)
        {
            Vector3 pos = Input.mousePosition;
            // Converts screen pixels to reference-resolution units measured from the canvas
            // centre. On a 1920-pixel-wide screen with a 1080 reference width, x 1440 gives
            // 1440/1920*1080 - 540 = 270.
            float newX = (pos.x / Screen.width) * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
            float newY = (pos.y / Screen.height) * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;

            tranTilpSelf.anchoredPosition3D = new Vector3(newX, newY, 0);
        }
        else
        {
            // A world point is first projected to screen pixels through the main camera, then
            // converted the same way.
            Vector3 pos = Camera.main.WorldToScreenPoint(_point.position);
            float newX = (pos.x / Screen.width) * canvasScaler.referenceResolution.x - canvasScaler.referenceResolution.x / 2;
            float newY = (pos.y / Screen.height) * canvasScaler.referenceResolution.y - canvasScaler.referenceResolution.y / 2;
            tranTilpSelf.anchoredPosition3D = new Vector3(newX, newY, 0);
        }

        // An empty or null message is shown as the literal text null.
        if (string.IsNullOrEmpty(_msg) || _msg == string.Empty)
        {
            txtTilpMsg.SetText("null");
        }
        else
        {

            txtTilpMsg.SetText(GameText.getInstance().GetStringNewLineFormat(_msg));
        }
        MoveUp();
    }


    public void Delete()
    {
        Destroy(this.tranTilpSelf.gameObject);
    }

    public void MoveUp()
    {
        float IMoveTime = 1f;

        // Moves the child from 0 to 100 units up over one second with ease-out, then Delete
        // destroys the whole tip root.
        LeanTween.value(tranTilpChild.gameObject, MoveCanvasRenderer, 0, 100f, IMoveTime).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => { Delete(); });

    }

    public void MoveCanvasRenderer(float _val)
    {
        tranTilpChild.anchoredPosition3D = new Vector3(0, _val, 0f);
    }
}

/*
 * Drives one floor tile: it holds the transforms for its layers, its sprite renderers, a move
 * pointer and a highlight component, and keeps the FloorBox handed in by Init. Locking and tinting
 * go to a SpritesPlusHighlightButton, which is fetched lazily from the same GameObject if it is
 * not assigned. Flip and FadeIn work only on tranChild, so tranSelf keeps its own scale and
 * position. Sorting order is written to every cached renderer, and GetOrderLayer reads it back
 * from the first one.
 */
using UnityEngine;
using AssemblyCSharp;

public class Floor : MonoBehaviour {
    public enum FloorType {
        /// <summary>
        /// FloorNULL is -1 so that Floor0 is 0. FloorObjectLoader.ResLoadFloor formats this int
        /// into the prefab name, so Floor3 loads "Floor3".
        /// </summary>
        FloorNULL = -1,
        Floor0,
        Floor1,
        Floor2,
        Floor3,
        Floor4,
        Floor5,
        Floor6,
        Floor7,
        Floor8,
        Floor9,
        Floor10,
        Floor11,
        Floor12,
        Floor13,
        Floor14,
        Floor15,
        Floor16,
        Floor17,
        Floor18,
        Floor19,
        Floor20,
        Floor21,
        Floor22,
        Floor23
    }

    [Header("Layer")]
    public Transform tranSelf;
    public Transform tranChild;
    public Transform tranModel;
    public Transform tranBuilding;
    public Transform tranActor;

    private FloorBox floorBox;

    [Header("Floor")]
    public SpriteRenderer[] sprFloors;

    [Header("FloorPoint")]
    public FloorPoint floorPoint;

    //MovePoint
    [Header("MovePointer")]
    public Transform tranMovePoint;
    public MovePointer movePointer;

    [Header("UIEffect")]
    public SpritesPlusHighlightButton spriteHighlightEffect;


    //상태
    public FloorType floorType = FloorType.Floor1;

    public void Enter() {
    }

    public void Clicked() {
    }

    public void Init(FloorBox _floorBox) {
        floorBox = _floorBox;
    }

    [ContextMenu("InitALLSpriteRenderer")]
    public void InitALLSpriteRenderer() {
        // Filled from the editor context menu. GetComponentsInChildren includes this object itself
        // but skips renderers on inactive objects.
        sprFloors = GetComponentsInChildren<SpriteRenderer>();
    }

    public void LockFloor(bool _lock) {
        // If no component is assigned in the inspector, it is looked up on this GameObject on
        // first use.
        if (spriteHighlightEffect == null) {
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }
        if (_lock) {
            spriteHighlightEffect.Lock(SpritesPlusHighlightButton.ColorStyle.Gray);
        } else {
            spriteHighlightEffect.UnLock(SpritesPlusHighlightButton.ColorStyle.Gray);
        }
    }

    public void SetLockColor(int _index) {
        if (spriteHighlightEffect == null) {
            spriteHighlightEffect = GetComponent<SpritesPlusHighlightButton>();
        }
        spriteHighlightEffect.SetHue(_index);
    }

    public void Flip(bool _flip) {
        // A negative x scale mirrors only the child, leaving the root transform untouched.
        tranChild.localScale = new Vector3(_flip ? -1f : 1f, 1f, 1f);
    }

    public void FadeIn() {
        // Any running tween is stopped and the child is reset to zero first, so repeated calls
        // restart the bounce instead of stacking offsets.
        LeanTween.pause(tranChild.gameObject);
        LeanTween.cancel(tranChild.gameObject);
        tranChild.localPosition = new Vector3(0f, 0f, 0f);
        // Two 0.1 s steps: up 0.5 units, then back to zero, giving about 0.2 s of bounce.
        LeanTween.moveLocal(tranChild.gameObject, new Vector3(0f, 0.5f, 0f), 0.1f).setOnComplete(()=>{
            LeanTween.moveLocal(tranChild.gameObject, Vector3.zero, 0.1f);
        });
    }

    public void SetOrderLayer(int _orderLayer) {
        // A null array is skipped, and an empty array changes nothing.
        if (sprFloors != null) {
            for (int i = 0; i < sprFloors.Length; i++) {
                sprFloors[i].sortingOrder = _orderLayer;
            }
        }
    }

    public FloorType GetFloorType() {
        return floorType;
    }

    public SpriteRenderer[] GetSpriteRenderer() {
        return sprFloors;
    }

    public int GetOrderLayer() {
        // Reads only the first renderer, since SetOrderLayer gives all of them the same value.
        // Returns 0 when there are no renderers.
        if ((sprFloors != null) && (sprFloors.Length > 0)) {
            return sprFloors[0].sortingOrder;
        } else {
            return 0;
        }
    }

    //MovePoint
    public MovePointer GetMovePointer() {
        if (movePointer==null) {
           // Fetched lazily from tranMovePoint. If it is still missing, the floor type is logged
           // and null is returned.
           movePointer = tranMovePoint.GetComponent<MovePointer>();
            if (movePointer==null) {
                Debug.Log("Miss MovePointer!!! " + floorType.ToString());
            }
        }
        return movePointer;
    }

    public Transform GetSitPoint() {
        return tranBuilding;
    }

    public void SetSODefault()
    {
        for (int i = 0; i < sprFloors.Length; i++)
        {
            // Sets the sorting layer ID, not the order, so the sortingOrder from SetOrderLayer
            // stays as it was.
            sprFloors[i].sortingLayerID = 0;
        }
    }
}

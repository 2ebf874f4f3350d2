using UnityEngine;
using System.Collections;

/// <summary>
/// An animal of a farm building. It wanders between the points of the building's second
/// MovePointer and follows the building's lock grey, hue and sorting order.
/// </summary>
public class FarmPet : MonoBehaviour
{
    /// <summary>
    /// The number is the farm building's sub type in the building table, and the name is the pet
    /// prefab's name under Prefabs/BuildingObj.
    /// </summary>
    public enum FarmPetType
    {
        NULL = 0,
        CHICKEN = 1,
        PIG = 2,
        SHEEP = 3,
        COW = 4,
        SNOWMAN = 5,
        GOLDFISH = 6,
        RABBIT = 7,
        SHELL = 8,
    }

    [Header("Setting")]
    public float moveSpeed = 0.3f;      //每秒移動距離

    private FloorBox floorBox;
    private AssemblyCSharp.SpritesPlusHighlightButton spriteHighlightEffect;
    private IEnumerator ienumMove;

    public void Init(FloorBox _floorBox)
    {
        floorBox = _floorBox;
        if (ienumMove != null)
        {
            StopCoroutine(ienumMove);
        }
        ienumMove = IEnumMove();
        StartCoroutine(ienumMove);
    }

    IEnumerator IEnumMove()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(1f, 4f));
            MovePointer movePointer = floorBox.GetMovePointer2();
            if (movePointer == null || movePointer.movePoints.Count == 0)
            {
                continue;
            }
            Vector3 point = movePointer.GetRandomPoint().position;
            while (Vector3.Distance(transform.position, point) > 0.01f)
            {
                Vector3 offset = point - transform.position;
                float step = Mathf.Min(moveSpeed * Time.deltaTime, offset.magnitude);
                transform.position = transform.position + offset * (step / offset.magnitude);
                yield return null;
            }
        }
    }

    /// <summary>
    /// The highlight component is fetched lazily, as on Floor and Building, and must sit on this
    /// object.
    /// </summary>
    public void LockPet(bool _lock)
    {
        if (spriteHighlightEffect == null)
        {
            spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
        }
        if (_lock)
        {
            spriteHighlightEffect.Lock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
        }
        else
        {
            spriteHighlightEffect.UnLock(AssemblyCSharp.SpritesPlusHighlightButton.ColorStyle.Gray);
        }
    }

    public void SetLockColor(int _index)
    {
        if (spriteHighlightEffect == null)
        {
            spriteHighlightEffect = GetComponent<AssemblyCSharp.SpritesPlusHighlightButton>();
        }
        spriteHighlightEffect.SetHue(_index);
    }

    public void SetOrderLayer(int _orderLayer)
    {
        SpriteRenderer[] sprs = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < sprs.Length; i++)
        {
            sprs[i].sortingOrder = _orderLayer;
        }
    }
}

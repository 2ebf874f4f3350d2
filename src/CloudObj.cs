using UnityEngine;
using System.Collections;

/// <summary>
/// A decorative cloud drifting sideways over the island. It moves speed units a second to the
/// right and wraps back moveRange units to the left of where it started.
/// </summary>
public class CloudObj : MonoBehaviour
{
    [Header("Setting")]
    public float speed = 0.3f;
    public float moveRange = 15f;

    private Vector3 startPoint;
    private IEnumerator ienumMove;

    void Awake()
    {
        startPoint = transform.localPosition;
    }

    public void Init()
    {
        StopMove();
        transform.localPosition = startPoint;
    }

    public void StartMove()
    {
        StopMove();
        ienumMove = IEnumMove();
        StartCoroutine(ienumMove);
    }

    IEnumerator IEnumMove()
    {
        while (true)
        {
            Vector3 point = transform.localPosition;
            point.x += speed * Time.deltaTime;
            if (point.x > startPoint.x + moveRange)
            {
                point.x -= moveRange * 2f;
            }
            transform.localPosition = point;
            yield return null;
        }
    }

    public void SetSpeed(float _speed)
    {
        speed = _speed;
    }

    public void StopMove()
    {
        if (ienumMove != null)
        {
            StopCoroutine(ienumMove);
            ienumMove = null;
        }
    }
}

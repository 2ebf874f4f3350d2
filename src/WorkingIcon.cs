using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The picture on a tile's finished-work sign: one sprite per FloorBox.BuildingWorkType, in the
/// enum's order.
/// </summary>
public class WorkingIcon : MonoBehaviour
{
    public SpriteRenderer sprIcon;
    public List<Sprite> sprWorkTypes;

    public void SetWorkType(FloorBox.BuildingWorkType _workType)
    {
        if ((int)_workType < sprWorkTypes.Count)
        {
            sprIcon.sprite = sprWorkTypes[(int)_workType];
        }
    }
}

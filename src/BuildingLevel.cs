/*
 * Shows one building variant from a level-ordered list. SetLevel hides all variants, then shows
 * the last one whose threshold the level reaches and records its index. GetMovePointer uses that
 * index to pick the matching pointer.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingLevel : MonoBehaviour
{
	public List<BuildingLevelGroup> buildingObj;
	public List<MovePointer> movePointer;
	[Header("State")]
	public int level;
	public int index;

	private void Start()
	{
	}

	[ContextMenu("Test_SetLevel10")]
	public void Test_SetLevel10()
	{
		this.SetLevel(10);
	}

	public void SetLevel(int _level)
	{
		this.level = _level;
		if (this.buildingObj != null && this.buildingObj.Count > 0)
		{
			for (int i = 0; i < this.buildingObj.Count; i++)
			{
				this.buildingObj[i].building.gameObject.SetActive(false);
			}
			// Scans from the end, so the list must be in rising level order. For example, with
			// thresholds 1, 5 and 10, level 7 shows entry 1. If no threshold is reached, every
			// variant stays hidden and index keeps its old value.
			for (int j = this.buildingObj.Count - 1; j >= 0; j--)
			{
				if (_level >= this.buildingObj[j].level)
				{
					this.index = j;
					this.buildingObj[j].building.gameObject.SetActive(true);
					break;
				}
			}
		}
	}

	public MovePointer GetMovePointer()
	{
		// movePointer is indexed in step with buildingObj, so it needs an entry for every index
		// SetLevel can record.
		return this.movePointer[this.index];
	}

	public int GetLevel()
	{
		return this.level;
	}
}

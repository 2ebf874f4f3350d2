using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the pick-ups lying on the island (goods a building dropped, advert gift boxes) under
/// one layer, so a cloud load can clear them all at once.
/// </summary>
public class GameItemController : MonoBehaviour
{
	[Header("Object")]
	public GameObject itemObj;			// GameObjItem
	public GameObject advGiftBoxObj;	// GameObjAdvGiftBox

	[Header("State")]
	public List<GameObject> gameObjItems = new List<GameObject>();

	/// <summary>
	/// Puts a pick-up of the goods on the plot. With _jump it flies from _from (or the plot) to
	/// the plot's sit point.
	/// </summary>
	public void AddItemObj(Transform _from, FloorBox _floorBox, int _resType, long _count, bool _jump)
	{
		if (_resType == -1 || _count <= 0)
			return;
		GameObject obj = AddObj(itemObj, _from, _floorBox, _jump);
		obj.GetComponent<GameObjItem>().Init(_floorBox, _resType, _count);
	}

	public void AddAdvGiftBoxObj(FloorBox _floorBox, int _itemID, long _count, bool _jump)
	{
		GameObject obj = AddObj(advGiftBoxObj, null, _floorBox, _jump);
		obj.GetComponent<GameObjAdvGiftBox>().Init(_floorBox, _itemID, _count);
	}

	GameObject AddObj(GameObject _template, Transform _from, FloorBox _floorBox, bool _jump)
	{
		Vector3 point = _floorBox.GetSitPoint().position;

		GameObject obj = Instantiate(_template, Vector3.zero, Quaternion.identity) as GameObject;
		obj.transform.SetParent(transform);
		obj.transform.position = (_from != null) ? _from.position : point;
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);

		if(_jump)
		{
			// Pops up one unit, then falls onto the sit point.
			LeanTween.move(obj, obj.transform.position + new Vector3(0f, 1f, 0f), 0.15f).setOnComplete(() =>
			{
				LeanTween.move(obj, point, 0.2f);
			});
		}
		else
		{
			obj.transform.position = point;
		}

		// Collected pick-ups destroy themselves; their empty slots are dropped here.
		gameObjItems.RemoveAll(o => o == null);
		gameObjItems.Add(obj);
		return obj;
	}

	/// <summary>
	/// Removes every pick-up still lying around (collected ones are already gone).
	/// </summary>
	public void DeleteALLGameObjItem()
	{
		for(int i = 0; i < gameObjItems.Count; i++)
		{
			if(gameObjItems[i] != null)
			{
				LeanTween.cancel(gameObjItems[i]);
				Destroy(gameObjItems[i]);
			}
		}
		gameObjItems = new List<GameObject>();
	}
}

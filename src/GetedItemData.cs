/*
 * Holds one gained item as an ID and a count in ObscuredInt fields. The default constructor gives
 * ID -1 and count 0, an entry that the item box skips.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;



/* ----------
 * Class : GetedItemData
 * Desc :
 *   儲存獲得道具的用的小類別。
 * ---------- */
[System.Serializable]
public class GetedItemData{
	public ObscuredInt itemID;
	public ObscuredInt count;

	public GetedItemData(){
		Init (-1, 0);
	}
	public GetedItemData(int _itemID, int _count){
		Init (_itemID, _count);
	}
	public bool Init(int _itemID, int _count){
		itemID = _itemID;
		count = _count;
		return true;
	}
}

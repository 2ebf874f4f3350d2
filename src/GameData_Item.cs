/*
 * Holds the item table as a static two-dimensional array, with one row per item and one column per
 * ItemDataEnum field, and reads single cells from it. Both GetItemValue overloads end in the same
 * array index, so callers may pass either an Item.ItemType or a raw row number. PrintItemData
 * walks every row and logs it.
 */
using UnityEngine;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 임시아이템 설정
/// </summary>
public class GameData_Item : MonoBehaviour
{
    #region [값 ENUM](Item)

    public enum ItemType
    {
        Food = 0,
        Item,
        Arm,
        AdvGiftBox,
    }

    /// <summary>
    /// Each value is a column index into ItemData, so this order must match the column order of the
    /// table rows.
    /// </summary>
    public enum ItemDataEnum
    {
        ItemID = 0,
        CreateDay,
        Display,
        ItemSubType,
        KEEP1
    }

    #endregion

    #region [데이터](Item)

    /// <summary>
    /// 아이템
    /// </summary>
    public static ObscuredInt[,] ItemData = new ObscuredInt[,]
    {
//      ID, CreateDay, Display, ItemSubType, KEEP1
        {   0, 20160901, 0, 0, 0 },
        {   1, 20160901, 0, 0, 0 },
        {   2, 20160901, 0, 0, 0 },
        {   3, 20160901, 0, 0, 0 },
        {   4, 20160901, 0, 0, 0 },
        {   5, 20160901, 0, 0, 0 },
        {   6, 20160901, 0, 0, 0 },
        {   7, 20160901, 0, 0, 0 },
        {   8, 20160901, 0, 0, 0 },
        {   9, 20160901, 0, 0, 0 },
        {   10, 20160901, 0, 0, 0 },
        {   11, 20160901, 0, 0, 0 },
        {   12, 20160901, 0, 1, 0 },
        {   13, 20160901, 0, 1, 0 },
        {   14, 20160901, 0, 1, 0 },
        {   15, 20160901, 0, 1, 0 },
        {   16, 20160901, 0, 1, 0 },
        {   17, 20160901, -1, 0, 0 },
        {   18, 20160901, -1, 0, 0 },
        {   19, 20160901, -1, 0, 0 },
        {   20, 20160901, -1, 0, 0 },
        {   21, 20160901, 0, 1, 0 },
        {   22, 20160901, 0, 0, 0 },
        {   23, 20160901, 0, 0, 0 },
        {   24, 20160901, 0, 1, 0 },
        {   25, 20161216, 0, 2, 0 },
        {   26, 20161216, 0, 2, 0 },
        {   27, 20161216, 0, 2, 0 },
        {   28, 20161216, 0, 2, 0 },
        {   29, 20161219, 0, 0, 0 },
        {   30, 20161219, 0, 0, 0 },
        {   31, 20170306, -1, 3, 0 },
    };


    #endregion

    /// <summary>
    /// 아이템 데이터 출력
    /// </summary>
    [ContextMenu("PrintItemData")]
    public void PrintItemData()
    {
        int totalLength = ItemData.GetLength(0);

        StringBuilder stbText = new StringBuilder();

        for(int i = 0; i < totalLength; i++)
        {
            // Logs the row index, the ItemID cast to FloorBox.FloorBoxType and the CreateDay cell;
            // ToString prints the bare number when no enum member has that value.
            stbText.Append(string.Format("{0}] {1}({2})", i, (FloorBox.FloorBoxType)GetItemValue(i, ItemDataEnum.ItemID), GetItemValue(i, ItemDataEnum.CreateDay)));
            stbText.Append("\r\n");
        }


        Debug.Log(stbText.ToString());
    }


    #region [아이템 데이터 가져오기]

    /// <summary>
    /// Casts the enum to its integer value and uses it as the row number, so item enum values must
    /// line up with table row order.
    /// </summary>
    public static int GetItemValue(Item.ItemType _itemType, ItemDataEnum _enum)
    {
        return GetItemValue((int)_itemType, _enum);
    }

    public static int GetItemValue(int _id, ItemDataEnum _enum)
    {
        // ObscuredInt converts implicitly to int. An id outside 0..rows-1 throws
        // IndexOutOfRangeException. Example: GetItemValue(12, ItemDataEnum.ItemSubType) reads
        // ItemData[12, 3], which is 1.
        return ItemData[_id, (int)_enum];
    }


    #endregion



}

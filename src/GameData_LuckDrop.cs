using UnityEngine;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

/// <summary>
/// 보물상자 아이템 설정
/// </summary>
public class GameData_LuckDrop : MonoBehaviour
{
    #region [데이터](LuckDrop)

    /// <summary>
    /// 드롭리스트 데이터
    /// &lt;아이템 id, 수량&gt;의 리스트 형태
    /// </summary>
    public static ObscuredString DropList = "1,20|2,1|6011,5|6014,5|6016,5";


    #endregion

    /// <summary>
    /// 드롭리스트 출력
    /// </summary>
    [ContextMenu("PrintDropList")]
    public void PrintDropList()
    {
        // Entries are separated by '|' and each holds "id,count"; an entry without a comma or with
        // a non-numeric part makes int.Parse or the index throw.
        string[] tempSplit = DropList.ToString().Split('|');
        StringBuilder stbText = new StringBuilder();

        for (int i = 0; i < tempSplit.Length; i++)
        {
            string[] tempSplit_2 = tempSplit[i].Split(',');
            // For "6011,5" this prints "6011 : 5".
            stbText.Append(string.Format("{0} : {1}", int.Parse(tempSplit_2[0]), int.Parse(tempSplit_2[1])));
            stbText.Append("\r\n");
        }


        Debug.Log(stbText.ToString());
    }

    /// <summary>
    /// 드롭리스트 문자열 가져오기
    /// </summary>
    /// <returns></returns>
    public static string GetDropList()
    {
        // Returns the raw string; callers split it themselves.
        return DropList;
    }
}

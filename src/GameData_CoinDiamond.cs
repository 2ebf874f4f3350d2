/*
 * Holds the static price tables for coin and diamond packs and returns either a pack's amount or a
 * price that depends on the current language. Each row of SellCoin or SellDiamond is one pack, and
 * its row index is the _id. Column 0 is the amount, column 1 is the price read for Chinese, and
 * column 2 is a price in hundredths read for English. The int getters return the raw cells, while
 * the string getters format them and divide column 2 by 100. The print methods only log the tables
 * from the editor context menu.
 */
using UnityEngine; 

public class GameData_CoinDiamond : MonoBehaviour {

    // Sell_項目:輩子 買入數量 Dollar 價值

    public enum SellCoinEnum
    {
        Count = 0,
        Dollar = 1
    }

    public enum SellDiamondEnum
    {
        Count = 0,
        Dollar = 1
    }

    /// <summary>
    /// There are three coin packs, so any _id outside 0 to 2 makes every coin getter throw
    /// IndexOutOfRangeException.
    /// </summary>
    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[,] SellCoin = {  
        {3000,23,299},
        {6000,38,499},
        {15000,78,999},
    };

    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[,] SellDiamond ={
        {100,8,99},
        {300,23,299},
        {600,38,499},
        {1300,78,999},
    };

    [ContextMenu ("PrintSellCoinList")]
    public void PrintSellCoinList()
    {
        // GetLength(0) is the number of packs, so the log covers every row, but it prints only
        // columns 0 and 1.
        int _count = SellCoin.GetLength(0);

        System.Text.StringBuilder _SB = new System.Text.StringBuilder();

        for (int i = 0; i < _count; i++)
        {
            _SB.Append(string.Format("{0} Count : {1} Dollar : {2}", i, SellCoin[i, 0], SellCoin[i, 1]));
            _SB.Append("\r\n");
        }
        Debug.Log(_SB.ToString());
    }

    public static int GetSellCoinValue(int _id, SellCoinEnum _enum)
    {
        // Only Dollar depends on the language, and Count reads column 0 directly.
        if (_enum == SellCoinEnum.Dollar)
        {
            switch (GameText.GetLanguage())
            {
                case "Chinese":
                    return SellCoin[_id, (int)_enum];

                case "English":
                    // Dollar is 1, so the +1 reads column 2: id 1 returns 499 instead of 38.
                    return SellCoin[_id, (int)_enum+1];

                default:
                    return SellCoin[_id, (int)_enum];
            }  
        }

        return SellCoin[_id, (int)_enum];
    }

    public static string GetSellCoinValue_String(int _id, SellCoinEnum _enum)
    {
        if (_enum == SellCoinEnum.Dollar)
        {
            switch (GameText.GetLanguage())
            {
                case "Chinese":
                    return string.Format("{0:0.##}", SellCoin[_id, (int)_enum]);

                case "English":
                    // Column 2 is scaled by 100f and shown with at most two decimals, so id 1
                    // gives 499 / 100 = 4.99, shown as "4.99".
                    return string.Format("{0:0.##}", SellCoin[_id, (int)_enum+1]/100f);

                default:
                    // Unlike the int getter, any language other than Chinese takes the scaled
                    // column 2 here.
                    return string.Format("{0:0.##}", SellCoin[_id, (int)_enum+1]/100f);
            }
        }

        // Count is shown as a plain integer, so id 2 gives "15000".
        return string.Format("{0:0.##}", SellCoin[_id, (int)_enum]);
    }

    [ContextMenu("PrintSellDiamondList")] 
    public void PrintSellDiamondList()
    {
        int _count = SellDiamond.GetLength(0);

        System.Text.StringBuilder _SB = new System.Text.StringBuilder();

        for (int i = 0; i < _count; i++)
        {
            _SB.Append(string.Format("{0} Count : {1} Dollar : {2}", i, SellDiamond[i, 0], SellDiamond[i, 1]));
            _SB.Append("\r\n");
        }
        Debug.Log(_SB.ToString());
    }

    public static int GetSellDiamondValue(int _id, SellDiamondEnum _enum)
    {
        if (_enum == SellDiamondEnum.Dollar)
        {
            switch (GameText.GetLanguage())
            {
                case "Chinese":
                    return SellDiamond[_id, (int)_enum];

                case "English":
                    // This uses the same column layout as the coin getter over four rows: id 3
                    // returns 999 for English and 78 otherwise.
                    return SellDiamond[_id, (int)_enum+1];

                default:
                    return SellDiamond[_id, (int)_enum];
            }
        }

        return SellDiamond[_id, (int)_enum];
    }


    public static string GetSellDiamondValue_String(int _id, SellDiamondEnum _enum)
    {
        if (_enum == SellDiamondEnum.Dollar)
        {
            switch (GameText.GetLanguage())
            {
                case "Chinese":
                    return string.Format("{0:0.##}", SellDiamond[_id, (int)_enum]);

                case "English":
                    // Id 0 gives 99 / 100 = 0.99, shown as "0.99".
                    return string.Format("{0:0.##}", SellDiamond[_id, (int)_enum+1]/100f);

                default:
                    return string.Format("{0:0.##}", SellDiamond[_id, (int)_enum+1]/100f);
            }
        }

        return string.Format("{0:0.##}", SellDiamond[_id, (int)_enum]);
    }
}

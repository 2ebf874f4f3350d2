using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 작업관련 설정들
/// </summary>
public class GameData_WorkData : MonoBehaviour
{
    public static ResourceType SPEED_UP_RES_TYPE = ResourceType.Gems;
    public static int SPEED_UP_RES_COUNT = 20;


    /// <summary>
    /// 시간값을 보석값으로 전환해서 리턴
    /// </summary>
    /// <param name="_sec"></param>
    /// <returns></returns>
    public static int GetSpeedUpDimaondCount(long _sec)
    {
        // One gem per started 300 seconds, clamped to 1..100: 900 s gives 3, 60 s gives 1, 40000 s
        // gives 100. The cast drops the fraction, so 599 s gives 1.
        return (int)Mathf.Min(100, Mathf.Max(1, _sec / 300f * 1));
    }
}

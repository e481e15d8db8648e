using System.Collections.Generic;

/// <summary>
/// Mission levels (GameLevData, in order of GameDataManager.curLevel) and their gift/bottle specs.
/// </summary>
public class MissionDataManager
{
    static List<GameLevData> levDatas;

    public static void Init()
    {
        levDatas = JsonUtil.ParseMissionDatas();
        SpecicalTargetsData.Init(JsonUtil.ParseSpecialDatas());
    }

    /// <summary>1-based; past the last level the last one is played again.</summary>
    public static GameLevData GetLevData(int lev)
    {
        return levDatas[System.Math.Min(lev, levDatas.Count) - 1];
    }

    public static int GetFinishChallengeCount()
    {
        return System.Math.Min(GameDataManager.curLevel - 1, levDatas.Count);
    }
}

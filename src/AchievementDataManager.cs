using System.Collections.Generic;
using UnityEngine;

// One level of an achievement: reach passdata to earn the awards.
public class AchievementData
{
    public AchievementType achiev;
    public string desc;                 // DescManager format
    public int passdata;
    public int conddata;
    public List<AwardType> awtype;
    public List<int> award;
}

/// <summary>
/// Achievements: each type has levels in config order; the level reached is saved per type, and
/// progress is read from the player's statistics. Claiming moves to the next level; after the last
/// one the type is received.
/// </summary>
public class AchievementDataManager
{
    public static int achieveTypeCount = System.Enum.GetValues(typeof(AchievementType)).Length;
    static List<List<AchievementData>> levDatas;
    static List<AchievementType> showOrder;

    public static void Init()
    {
        levDatas = new List<List<AchievementData>>();
        for (int i = 0; i < achieveTypeCount; i++)
        {
            levDatas.Add(new List<AchievementData>());
        }
        foreach (AchievementData data in JsonUtil.ParseAchievementDatas())
        {
            levDatas[(int)data.achiev].Add(data);
        }
        ResetDailyShowOrder();
    }

    static int GetLevIndex(AchievementType type)
    {
        return PlayerPrefs.GetInt("achieveLev_" + type, 0);
    }

    /// <summary>The level being worked on, or the last level once all are received.</summary>
    public static AchievementData GetCurLevData(AchievementType type)
    {
        List<AchievementData> levs = levDatas[(int)type];
        return levs[Mathf.Min(GetLevIndex(type), levs.Count - 1)];
    }

    public static int GetAchievePercentData(AchievementType type)
    {
        switch (type)
        {
            case AchievementType.playClassic: return GameDataManager.classicPlayCount;
            case AchievementType.winClassic: return GameDataManager.classicWinCount;
            case AchievementType.winTotalGold: return GameDataManager.classicWinGold + GameDataManager.timeWinGold;
            case AchievementType.hitEye: return GameDataManager.hitEyeCount;
            case AchievementType.winSteak: return GameDataManager.winSteakCount;
            default: return GameDataManager.rushWinCount;
        }
    }

    public static AchieveStatus GetAchieveStatus(AchievementType type)
    {
        if (GetLevIndex(type) >= levDatas[(int)type].Count)
        {
            return AchieveStatus.received;
        }
        return GetAchievePercentData(type) >= GetCurLevData(type).passdata ? AchieveStatus.completed : AchieveStatus.notComplete;
    }

    /// <summary>The awards are added by the caller; this only moves the type on a level.</summary>
    public static void ReceiveProc(AchievementType type)
    {
        PlayerPrefs.SetInt("achieveLev_" + type, GetLevIndex(type) + 1);
        PlayerPrefs.Save();
    }

    public static int GetCanReceiveCount()
    {
        int count = 0;
        for (int i = 0; i < achieveTypeCount; i++)
        {
            if (GetAchieveStatus((AchievementType)i) == AchieveStatus.completed)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>Claimable types first, then those in progress, then the received ones.</summary>
    public static void ResetDailyShowOrder()
    {
        showOrder = new List<AchievementType>();
        foreach (AchieveStatus status in new[] { AchieveStatus.completed, AchieveStatus.notComplete, AchieveStatus.received })
        {
            for (int i = 0; i < achieveTypeCount; i++)
            {
                if (GetAchieveStatus((AchievementType)i) == status)
                {
                    showOrder.Add((AchievementType)i);
                }
            }
        }
    }

    public static AchievementType GetTypeInOrder(int index)
    {
        return showOrder[index];
    }
}

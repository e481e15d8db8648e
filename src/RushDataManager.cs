using System.Collections.Generic;
using UnityEngine;

// A rush (timed) level.
public class RushData
{
    public int fee;
    public int reward;
    public string mapPath;
    public int scene;
    public Vector3 partiOffset;
    public int threshold;
    public int self;            // the player's seat, 1 or 2
    public float distBridle;
    public int minOnline;
    public int maxOnline;
    public string umengID;
}

/// <summary>
/// Rush levels and the state of the rush match: both scores and the elapsed time.
/// </summary>
public class RushDataManager
{
    static List<RushData> rushDatas;
    static int selfScore;
    static int otherScore;

    public static int curLevel = 1;
    public static int lastGameLev;          // 0 = none played yet
    public static float rushLastTime;

    public static void Init()
    {
        rushDatas = JsonUtil.ParseRushDatas();
        lastGameLev = PlayerPrefs.GetInt("rushLastGameLev", 0);
    }

    public static List<RushData> GetRushDatas()
    {
        return rushDatas;
    }

    public static int GetRushDataCount()
    {
        return rushDatas.Count;
    }

    public static RushData GetRushData(int index)
    {
        return rushDatas[index - 1];
    }

    public static RushData GetCurRushData()
    {
        return GetRushData(curLevel);
    }

    public static void SetLastGameLev()
    {
        lastGameLev = curLevel;
        PlayerPrefs.SetInt("rushLastGameLev", lastGameLev);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Prepares the next match: the opponent (the same one again after a lost match) and fresh scores.
    /// </summary>
    public static void GeneralPlayOrder()
    {
        RushMatchAi.GetInstance().MatchOppent(selfScore < otherScore);
        ResetGame();
    }

    public static void ResetGame()
    {
        selfScore = 0;
        otherScore = 0;
        rushLastTime = 0;
    }

    public static void RecordScore(bool isSelf, int score)
    {
        if (isSelf)
        {
            selfScore += score;
        }
        else
        {
            otherScore += score;
        }
    }

    public static int GetScore(bool isSelf)
    {
        return isSelf ? selfScore : otherScore;
    }
}

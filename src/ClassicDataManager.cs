using System.Collections.Generic;

/// <summary>
/// Classic solo levels and the state of the match being played: three regular rounds and the
/// tie-break round 4. Per-round arrays are indexed by gameRound - 1.
/// </summary>
public class ClassicDataManager
{
    const int roundCount = 4;
    // Extra distance of a player who has not hit the target in the round, so a miss loses the tie-break.
    const float missDist = 1000f;

    static List<ClassicSoloData> classicDatas;

    public static int curLevel = 1;
    public static int gameRound = 1;
    public static int curPlayerIndex = 0;
    public static int arrowCount;           // arrow pairs left in the round
    public static GameResult gameResult = GameResult.draw;
    public static int[] selfScore = new int[roundCount];
    public static int[] otherScore = new int[roundCount];
    public static GameResult[] roundResults = new GameResult[roundCount];
    static float[] selfExtraDist = new float[roundCount];
    static float[] otherExtraDist = new float[roundCount];

    public static void Init()
    {
        classicDatas = JsonUtil.ParseClassicDatas();
    }

    public static int GetClassicSoloCount()
    {
        return classicDatas.Count;
    }

    public static ClassicSoloData GetClassicData(int index)
    {
        return classicDatas[index - 1];
    }

    public static ClassicSoloData GetCurClassicData()
    {
        return GetClassicData(curLevel);
    }

    public static ClassicRoundData GetCurRoundClassicData()
    {
        return GetCurClassicData().roundDatas[gameRound - 1];
    }

    public static void InitRoundData()
    {
        gameRound = 1;
        curPlayerIndex = 0;
        gameResult = GameResult.draw;
        for (int i = 0; i < roundCount; i++)
        {
            roundResults[i] = GameResult.draw;
            ClearRound(i);
        }
        arrowCount = GetCurRoundClassicData().arrowCount;
    }

    static void ClearRound(int index)
    {
        selfScore[index] = 0;
        otherScore[index] = 0;
        selfExtraDist[index] = missDist;
        otherExtraDist[index] = missDist;
    }

    /// <summary>
    /// Moves to the next round; a drawn tie-break is replayed as round 4 again.
    /// </summary>
    public static void ResetRoundData()
    {
        if (gameRound < roundCount)
        {
            gameRound++;
        }
        ClearRound(gameRound - 1);
        arrowCount = GetCurRoundClassicData().arrowCount;
    }

    public static void RecordScore(bool isSelf, int score)
    {
        if (isSelf)
        {
            selfScore[gameRound - 1] += score;
        }
        else
        {
            otherScore[gameRound - 1] += score;
        }
    }

    public static void SetExtraDist(bool isSelf, float dist)
    {
        if (isSelf)
        {
            selfExtraDist[gameRound - 1] = dist;
        }
        else
        {
            otherExtraDist[gameRound - 1] = dist;
        }
    }

    public static int GetScore(bool isSelf)
    {
        return isSelf ? selfScore[gameRound - 1] : otherScore[gameRound - 1];
    }

    public static float GetExtraDist(bool isSelf)
    {
        return isSelf ? selfExtraDist[gameRound - 1] : otherExtraDist[gameRound - 1];
    }

    /// <summary>
    /// Rounds 1-3 go to the higher score, the tie-break to the arrow nearer the centre. The result
    /// is kept in roundResults for the round.
    /// </summary>
    public static GameResult CalRoundResult()
    {
        int i = gameRound - 1;
        float self = gameRound < roundCount ? -selfScore[i] : selfExtraDist[i];
        float other = gameRound < roundCount ? -otherScore[i] : otherExtraDist[i];
        GameResult result = self < other ? GameResult.win : self > other ? GameResult.fail : GameResult.draw;
        roundResults[i] = result;
        return result;
    }
}

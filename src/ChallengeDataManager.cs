using UnityEngine;

/// <summary>
/// A challenge run: the stage reached, the arrows carried to the next stage and the best
/// leaderboard rank (0 = none yet).
/// </summary>
public class ChallengeDataManager
{
    public static int curIndex;             // 0 = first stage
    public static int surplusArrowCount;

    public static void ResetChallengeData()
    {
        curIndex = 0;
        surplusArrowCount = GameConfig.challengeArrowCount;
    }

    /// <summary>
    /// Gold for a leaderboard rank better than the saved best (or the first rank saved): the
    /// better the rank, the more; 0 otherwise.
    /// </summary>
    public static int CheckRewardGold(int rank)
    {
        if (GetGoogleHistRank() > 0 && rank >= GetGoogleHistRank()) return 0;
        if (rank == 1) return 5000;
        if (rank <= 3) return 3000;
        if (rank <= 10) return 1000;
        if (rank <= 100) return 300;
        return 100;
    }

    public static int GetGoogleHistRank()
    {
        return PlayerPrefs.GetInt("challengeHistRank", 0);
    }

    public static void SaveGoogleHistRank(int rank)
    {
        PlayerPrefs.SetInt("challengeHistRank", rank);
        PlayerPrefs.Save();
    }
}

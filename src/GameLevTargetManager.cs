using System.Collections.Generic;

/// <summary>
/// Progress toward the targets of the mission level being played (GameLevData.gameTargetList),
/// one count per target.
/// </summary>
public class GameLevTargetManager
{
    public static List<int> targetCounts = new List<int>();

    /// <summary>A mission level starts: no target counted yet.</summary>
    public static void ResetTargetCounts()
    {
        targetCounts = new List<int>(new int[GameDataManager.GetGameLevData().gameTargetList.Count]);
    }

    /// <summary>A hit gift counts for every hitGift target of its colour (condData 0 = any colour).</summary>
    public static void CheckHitColorGift(int color)
    {
        List<GameTargetData> targets = GameDataManager.GetGameLevData().gameTargetList;
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i].type == GameTargetType.hitGift && (targets[i].condData == 0 || targets[i].condData == color))
            {
                targetCounts[i]++;
            }
        }
    }
}

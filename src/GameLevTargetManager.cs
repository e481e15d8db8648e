using System.Collections.Generic;

/// <summary>
/// Progress toward the targets of the mission level being played (GameLevData.gameTargetList),
/// one count per target; it starts again when the level changes.
/// </summary>
public class GameLevTargetManager
{
    static GameLevData levData;
    public static List<int> targetCounts = new List<int>();

    /// <summary>A hit gift counts for every hitGift target of its colour (condData 0 = any colour).</summary>
    public static void CheckHitColorGift(int color)
    {
        GameLevData curLevData = GameDataManager.GetGameLevData();
        if (levData != curLevData)
        {
            levData = curLevData;
            targetCounts = new List<int>(new int[levData.gameTargetList.Count]);
        }
        for (int i = 0; i < levData.gameTargetList.Count; i++)
        {
            GameTargetData target = levData.gameTargetList[i];
            if (target.type == GameTargetType.hitGift && (target.condData == 0 || target.condData == color))
            {
                targetCounts[i]++;
            }
        }
    }
}

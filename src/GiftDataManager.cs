/// <summary>
/// Gifts waiting in the gift box: today's sign-in reward and the chests of passed mission levels
/// not yet opened.
/// </summary>
public class GiftDataManager
{
    public static int GetReceiveGiftCount()
    {
        int count = SignInDataManager.CheckCanReceive() ? 1 : 0;
        for (int lev = 1; lev <= MissionDataManager.GetFinishChallengeCount(); lev++)
        {
            int chestId = MissionDataManager.GetLevData(lev).chestid;
            if (chestId > 0 && !ChestDataManager.GetChestReceiveBitMap(chestId - 1))
            {
                count++;
            }
        }
        return count;
    }
}

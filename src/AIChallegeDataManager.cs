/// <summary>
/// The AI rival of a challenge run: its level follows the player's level, its score starts at 0.
/// </summary>
public class AIChallegeDataManager
{
    public static int aiLev;
    public static int aiScore;

    public static void InitAiData()
    {
        aiLev = GameDataManager.lev;
        aiScore = 0;
    }
}

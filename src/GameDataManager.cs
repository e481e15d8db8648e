/*
 * Keeps the player's saved numbers (currencies, strength, experience and level, mission progress,
 * counters) as PlayerPrefs ints behind static properties. Every read goes through Get and every
 * write through Set, which saves at once. Init seeds a new player and measures the screen; until
 * it runs, every value reads 0 and screenScale stays (1, 1). Change stops currencies and strength
 * from going below zero, and ChangeExp rolls experience over into levels. Both a level-up and a
 * passed level ask EquipDataManager to check for unlocks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player state: currencies, experience, mission progress and statistics. Every persisted value
/// lives in PlayerPrefs and is read from there, so each change is saved at once.
/// </summary>
public class GameDataManager
{
    /// <summary>
    /// These four fields live in memory only and are never saved; GetGameLevData reads gameMode to
    /// choose between the challenge index and curLevel.
    /// </summary>
    public static GameMode gameMode = GameMode.mission;
    public static string showUserId = "Player";
    public static string otherShowUserId = string.Empty;
    public static Vector2 screenScale = new Vector2(1f, 1f);

    public static int gold { get { return Get("gold"); } }
    public static int diamond { get { return Get("diamond"); } }
    public static int ticket { get { return Get("ticket"); } }
    public static int strenth { get { return Get("strenth"); } }
    public static int exp { get { return Get("exp"); } }
    public static int lev { get { return Get("lev"); } }

    /// <summary>Current mission level, 1-based.</summary>
    public static int curLevel { get { return Get("curLevel"); } set { Set("curLevel", value); } }
    public static int isGuidRush { get { return Get("isGuidRush"); } set { Set("isGuidRush", value); } }
    /// <summary>
    /// The value is stored under the key gameFailedTime, not gameFailedCount, so renaming either
    /// one would lose the saved count.
    /// </summary>
    public static int gameFailedCount { get { return Get("gameFailedTime"); } set { Set("gameFailedTime", value); } }

    /// <summary>
    /// Statistics are stored under keys made of stat_ plus the enum name, e.g. stat_classicRecord,
    /// which is the same key SetStatData writes.
    /// </summary>
    public static int classicPlayCount { get { return Stat(GameStatisticsType.classicRecord); } }
    public static int classicWinCount { get { return Stat(GameStatisticsType.classicWin); } }
    public static int classicWinGold { get { return Stat(GameStatisticsType.classicWinGold); } }
    public static int hitEyeCount { get { return Stat(GameStatisticsType.hitEyeCounts); } }
    public static int winSteakCount { get { return Stat(GameStatisticsType.winSteak); } }
    public static int rushWinCount { get { return Stat(GameStatisticsType.rushWin); } }
    public static int timeWinGold { get { return Stat(GameStatisticsType.timeWinGold); } }
    public static int signCount { get { return Stat(GameStatisticsType.signCount); } }
    public static int videoCount { get { return Stat(GameStatisticsType.videoCount); } }

    /// <summary>
    /// A new player (no level saved yet) starts at level 1 of everything with some of each currency.
    /// </summary>
    public static void Init()
    {
        // Get returns 0 for a missing key, so level 0 means nothing was ever saved; an existing
        // player keeps their values.
        if (lev == 0)
        {
            Set("lev", 1);
            Set("curLevel", 1);
            Set("gold", 1000);
            Set("diamond", 20);
            Set("ticket", 3);
            Set("strenth", GameConfig.maxStrenthRestoreThreshold);
        }
        // Scales against a 1280x720 reference, so 1920x1080 gives (1.5, 1.5); unlike the seeding
        // above, this runs on every Init.
        screenScale = new Vector2(Screen.width / 1280f, Screen.height / 720f);
    }

    static int Get(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Every property write saves to disk, so Init's seeding saves six times.
        PlayerPrefs.Save();
    }

    static int Stat(GameStatisticsType type)
    {
        return Get("stat_" + type);
    }

    /// <summary>Adds delta; false and no change when the result would go below 0.</summary>
    static bool Change(string key, int delta)
    {
        // Example: gold 100 with delta -150 gives -50, so the call returns false and gold stays
        // 100; positive deltas have no cap.
        int value = Get(key) + delta;
        if (value < 0)
        {
            return false;
        }
        Set(key, value);
        return true;
    }

    public static bool ChangeGold(int delta) { return Change("gold", delta); }
    public static bool ChangeDiamond(int delta) { return Change("diamond", delta); }
    public static bool ChangeTicket(int delta) { return Change("ticket", delta); }
    public static bool ChangeStrenth(int delta) { return Change("strenth", delta); }

    /// <summary>
    /// Level n needs 200 * n experience to reach n + 1; the rest carries over.
    /// </summary>
    public static void ChangeExp(int delta)
    {
        int curExp = exp + delta;
        int curLev = lev;
        // Trace: level 2 with 350 exp gaining 100 gives 450; since 450 >= 400, that leaves 50 at
        // level 3, and 50 < 600 ends the loop, so one call can pass several levels.
        while (curExp >= 200 * curLev)
        {
            curExp -= 200 * curLev;
            curLev++;
        }
        Set("exp", curExp);
        // lev still reads the saved level at this point, so the unlock check runs only when at
        // least one level was gained.
        if (curLev != lev)
        {
            Set("lev", curLev);
            EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.levup);
        }
    }

    public static void SetStatData(GameStatisticsType type, int value)
    {
        Set("stat_" + type, value);
    }

    public static int GetPassTrainingCount()
    {
        return Stat(GameStatisticsType.passTraining);
    }

    public static int GetPerfectCount()
    {
        return Stat(GameStatisticsType.perfectCount);
    }

    /// <summary>The current mission level; a challenge run plays the mission levels in order, one a stage.</summary>
    public static GameLevData GetGameLevData()
    {
        // Challenge index 0 maps to mission level 1.
        return MissionDataManager.GetLevData(gameMode == GameMode.challenge ? ChallengeDataManager.curIndex + 1 : curLevel);
    }

    public static void PassLevel()
    {
        curLevel++;
        // The unlock check runs only after the new curLevel has been saved.
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.passChallenge);
    }

    public static void ReceiveAwards(List<AwardType> awtype, List<int> award)
    {
        // The two lists pair up by index, so award needs at least as many entries as awtype; the
        // Change results are ignored, so an amount that would take a value below 0 is dropped
        // without notice.
        for (int i = 0; i < awtype.Count; i++)
        {
            switch (awtype[i])
            {
                case AwardType.gold: ChangeGold(award[i]); break;
                case AwardType.diamond: ChangeDiamond(award[i]); break;
                case AwardType.strength: ChangeStrenth(award[i]); break;
                case AwardType.ticket: ChangeTicket(award[i]); break;
            }
        }
    }
}

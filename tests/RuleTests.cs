/*
 * Checks the rules behind play by calling the managers directly and, where a scene is needed, by
 * loading the Classic, Rush or mission scene. Covered here are ring scoring, round and match
 * results, the AI's reading of the player, saved bitmaps, cool-downs kept as date strings,
 * equipment recommendation, upgrades and unlocks, description parsing, the rush countdown and gift
 * indication. Time away is simulated by writing past dates into saved keys before `StartGame` or
 * `Restart`, since these are read at start. `Load`, `Shoot`, `Lit` and `Countdown` wrap the scene
 * steps that several tests share.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;

// The rules the game rests on: scoring, rounds, the AI, saved bits, dates and cool-downs, equipment,
// descriptions, the rush countdown and the gift targets.
public class RuleTests : GameTest
{
    /// <summary>
    /// `gameMode` is set before the scene loads so its control starts in that mode. One frame runs
    /// the start, and the control is taken from `GameController`.
    /// </summary>
    static T Load<T>(string scene, GameMode mode) where T : GameControl
    {
        GameDataManager.gameMode = mode;
        SceneOperator.GotoScene(scene);
        Host.Step();
        return Comp<T>("GameController");
    }

    static string Ago(double seconds)
    {
        return DateTime.Now.AddSeconds(-seconds).ToString();
    }

    /// <summary>
    /// Writes a saved int array directly, as if an earlier run had saved it.
    /// </summary>
    static void Ints(string key, params int[] values)
    {
        PlayerPrefsX.SetIntArray(key, values);
    }

    // Flies an arrow of the shooter into the target's face; the player's own arrow lands where the
    // control aimed it (arrowHitTargetPositon). Returns what the player's round score gained.
    static int Shoot(ClassicControl c, GameObject target, int shooterIdx, float offsetX)
    {
        // Reads the player's score, then aims the player's landing point `offsetX` to the right of
        // the centre. It places an arrow half a unit in front of the face, flying at 20 units/s
        // along +z, and returns the score gained after three frames.
        int before = ClassicDataManager.GetScore(true);
        Vector3 centre = target.transform.position;
        c.arrowHitTargetPositon = centre + new Vector3(offsetX, 0, 0);
        GameObject arrow = ResourceManager.CreateGameObj("equip/arrow1");
        arrow.GetComponent<ArrowObj>().shooterIdx = shooterIdx;
        arrow.transform.position = centre - new Vector3(0, 0, 0.5f);
        arrow.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Host.Step(3);
        return ClassicDataManager.GetScore(true) - before;
    }

    // The ring the target flashed after a hit (its highlight child).
    static bool Lit(GameObject target, int ring)
    {
        // Checks direct children only, where the hit highlight is added.
        return target.transform.Cast<Transform>().Any(t => t.name == "highlight" + ring);
    }

    [Fact]
    public void HitsScoreByRingsWithBullsEyeCountedAsTen()
    {
        TodaysTasks(0, 2, 5);   // no bull's-eye task
        StartGame();
        ClassicDataManager.curLevel = 1;
        ClassicControl c = Load<ClassicControl>("Classic", GameMode.classicsolo);
        GameObject own = c.senceInitor.GetCurBridle(), other = c.senceInitor.GetOtherBridle();
        float r = GameConfig.radiusPerRing;

        Assert.Equal(10, Shoot(c, own, 0, 0.4f * r));       // 10.6 >= 10.5: the bull's-eye, counted 10
        Assert.True(Lit(own, 11));
        Assert.False(Lit(own, 10));
        Assert.Equal(1, GameDataManager.hitEyeCount);
        // The hit score is 11 minus the offset in rings: 11 − 0.6 = 10.4 lands in ring 10, and 11
        // − 3.5 = 7.5 in ring 7.
        Assert.Equal(10, Shoot(c, own, 0, 0.6f * r));       // 10.4: ring 10
        Assert.True(Lit(own, 10));
        Assert.Equal(7, Shoot(c, own, 0, 3.5f * r));        // 7.5: ring 7
        // A fixed offset of 0.46, not a multiple of the ring radius.
        Assert.Equal(0, Shoot(c, own, 0, 0.46f));           // past ring 1
        // The player's arrow in the partner's target neither scores nor lights a ring.
        Assert.Equal(0, Shoot(c, other, 0, 0));             // dead centre of the partner's target
        Assert.DoesNotContain(other.transform.Cast<Transform>(), t => t.name.StartsWith("highlight"));
        // 10 + 10 + 7 + 0 + 0 = 27 on the self-score text.
        Assert.Equal("27", c.classicUiManager.transform.Find("txtSelfScore").GetComponent<UnityEngine.UI.Text>().text);

        // The plain ring count: 9.5 and above is the bull's-eye (11), below it the floor plus one.
        BridleManager b = own.GetComponent<BridleManager>();
        Assert.Equal(11, b.CalScore(0));
        Assert.Equal(11, b.CalScore(0.49f * r));
        Assert.Equal(10, b.CalScore(0.51f * r));
        // 10 − 2.45 = 7.55 rings, floor 7, plus one gives 8. At 10.2 rings, 10 − 10.2 is below
        // zero and gives 0.
        Assert.Equal(8, b.CalScore(2.45f * r));
        Assert.Equal(1, b.CalScore(9.9f * r));
        Assert.Equal(0, b.CalScore(10.2f * r));
    }

    // Each round: W/L/D by score in rounds 1-3; in the tie-break W = only the player hit (the AI
    // missed), L = the AI's arrow nearer the centre, D = equal distances (the tie-break is replayed).
    [Theory]
    [InlineData("WW", GameResult.win)]
    [InlineData("WLL", GameResult.fail)]
    [InlineData("WLDW", GameResult.win)]
    [InlineData("DDDDL", GameResult.fail)]
    public void MatchResultAfterTwoOrThreeRoundsOrTieBreak(string rounds, GameResult result)
    {
        StartGame();
        ClassicDataManager.curLevel = 1;
        ClassicControl c = Load<ClassicControl>("Classic", GameMode.classicsolo);
        foreach (char r in rounds)
        {
            Assert.NotEqual(ShootStatus.finish, c.getShootStatus());
            // Rounds 1 to 3 are decided by score: 25 against 20 wins, and 20 against 20 draws.
            if (ClassicDataManager.gameRound < 4)
            {
                ClassicDataManager.RecordScore(true, r == 'W' ? 25 : 20);
                ClassicDataManager.RecordScore(false, r == 'L' ? 25 : 20);
                GameResult expect = r == 'W' ? GameResult.win : r == 'L' ? GameResult.fail : GameResult.draw;
                Assert.Equal(expect, ClassicDataManager.CalRoundResult());
            }
            else
            {
                // In the tie-break a win sets only the player's distance; a loss or draw sets
                // both.
                ClassicDataManager.SetExtraDist(true, r == 'W' ? 40 : 25);
                if (r != 'W')
                {
                    ClassicDataManager.SetExtraDist(false, r == 'L' ? 20 : 25);
                }
            }
            ClassicDataManager.arrowCount = 1;
            c.NextArrowPrepare();
            c.NextRoundPrepare();
        }
        Assert.Equal(ShootStatus.finish, c.getShootStatus());
        Assert.Equal(result, ClassicDataManager.gameResult);
        // Repeated tie-breaks stay in round 4. In "DDDDL", three drawn rounds, a drawn tie-break
        // and a lost one end in round 4 as a failure.
        Assert.Equal(Math.Min(rounds.Length, 4), ClassicDataManager.gameRound);
    }

    // The AI reads the player's form as the average over the player's own arrows, a time-out
    // counting 0: 9.5 and a time-out is no reason to provoke ahead, 9.5 and 9 is.
    [Fact]
    public void AiReadsThePlayersFormPerOwnArrow()
    {
        ClassicMatchAi ai = ClassicMatchAi.GetInstance();
        for (int i = 0; i < 7; i++)
        {
            ai.BalanceEvaluate(true);                       // the next AI's level is capped, its match fresh
        }
        ClassicDataManager.curLevel = 2;
        ai.AddArrowCount();
        // One recorded 9.5 over two counted arrows averages 4.75, which leaves the AI normal.
        ai.RecordEvaluate(9.5f, 0, 0, 0);
        ai.AddArrowCount();
        ai.BalanceEvaluate(true);
        Assert.Equal(AiBehavior.normal, ai.GetAiBehavior());
        ai.AddArrowCount();
        ai.RecordEvaluate(9.5f, 0, 0, 0);
        ai.AddArrowCount();
        ai.RecordEvaluate(9f, 0, 0, 0);
        ai.BalanceEvaluate(true);
        Assert.Equal(AiBehavior.winWithProvocationAhead, ai.GetAiBehavior());
    }

    [Fact]
    public void BitmapBitsCrossWordsAndMergeWhenLoaded()
    {
        // 40 ids need two 32-bit words.
        BitMapManager.LoadLocalBitmap(40, out int[] bits, "testBits");
        Assert.Equal(2, bits.Length);
        // Bit 31 is word 0's sign bit, giving `int.MinValue`. Bits 32 and 37 are bits 0 and 5 of
        // word 1, giving 0b100001.
        BitMapManager.SetBitmap(bits, 31, true, "testBits");
        BitMapManager.SetBitmap(bits, 32, true, "testBits");
        BitMapManager.SetBitmap(bits, 37, true, "testBits");
        Assert.Equal(new[] { int.MinValue, 0b100001 }, bits);
        Assert.True(BitMapManager.GetBitmap(bits, 31));
        Assert.False(BitMapManager.GetBitmap(bits, 30));
        Assert.False(BitMapManager.GetBitmap(bits, 36));
        // Clearing 32 leaves word 1 as 32, with bits 31 and 37 still set.
        BitMapManager.SetBitmap(bits, 32, false, "testBits");
        Assert.Equal(2, BitMapManager.GetCompleteCount(bits));

        // After the reset the map is rebuilt from what `SetBitmap` saved.
        Host.Reset();
        BitMapManager.LoadLocalBitmap(40, out int[] loaded, "testBits");
        Assert.Equal(new[] { int.MinValue, 32 }, loaded);

        // A shorter saved map (fewer ids before) is merged into the longer one and saved so.
        Ints("testBits", 5);
        // The word count follows n / 32 + 1: 40 gives 2 words and 64 gives 3. The saved word is
        // kept first and the result is saved back.
        BitMapManager.LoadLocalBitmap(64, out loaded, "testBits");
        Assert.Equal(new[] { 5, 0, 0 }, loaded);
        Assert.Equal(new[] { 5, 0, 0 }, PlayerPrefsX.GetIntArray("testBits"));

        // A longer saved map (more ids before) keeps the words that still fit.
        BitMapManager.LoadLocalBitmap(40, out loaded, "testBits");
        Assert.Equal(new[] { 5, 0 }, loaded);
    }

    [Fact]
    public void AdGoldCoolDownSurvivesARestartAndExpires()
    {
        StartGame();
        // The cool-down lasts about 600 s, and the remaining time after a restart falls in 590 to
        // 600.
        CDManager.SetAdvGoldCD();
        Restart();
        Assert.True(CDManager.IsAdvGoldInCD());
        Assert.InRange(CDManager.CalSurplusTimeForAdvTime(), 590f, 600f);

        // 595 s ago leaves about 5 s, so the cool-down still holds and ends within the 6 s run.
        PlayerPrefs.SetString("AdvGoldCD", Ago(595));
        Restart();
        Assert.True(CDManager.CheckCDForAdvGold());
        Host.Run(6);
        Assert.False(CDManager.CheckCDForAdvGold());

        // 700 s ago is past the cool-down.
        PlayerPrefs.SetString("AdvGoldCD", Ago(700));
        Restart();
        Assert.False(CDManager.IsAdvGoldInCD());
    }

    [Fact]
    public void StaminaRestoresForTheTimeAwayUpToTheCap()
    {
        StartGame();
        for (int i = 0; i < 3; i++)
        {
            Assert.True(CDManager.CastOneStrenth());
        }
        Assert.Equal(2, GameDataManager.strenth);

        // Too short for a point: the time away is added to the progress and counted once.
        PlayerPrefs.SetString("StrenthRstStrtTm", Ago(300));
        // Saved progress of 100 s plus 300 s away gives 400 s. The time left shrinks by the same
        // 400 s, and the ranges leave room for run time.
        PlayerPrefs.SetFloat("StrenthRstLastTm", 100);
        Restart();
        Assert.Equal(2, GameDataManager.strenth);
        Assert.InRange(PlayerPrefs.GetFloat("StrenthRstLastTm", -1), 399f, 402f);
        Assert.InRange(CDManager.CalStrengthSurplusTime(), 197f, 201f);
        Restart();
        Assert.Equal(2, GameDataManager.strenth);

        // A day away fills stamina to the cap, clears the progress to 0 and stops the restore.
        PlayerPrefs.SetString("StrenthRstStrtTm", Ago(86400));
        Restart();
        Assert.Equal(GameConfig.maxStrenthRestoreThreshold, GameDataManager.strenth);
        Assert.Equal(0f, PlayerPrefs.GetFloat("StrenthRstLastTm", -1));
        Assert.False(CDManager.CheckRestoreStrength());
    }

    [Fact]
    public void FreePrizeDrawsHaveACoolDownAndADailyCount()
    {
        // A refresh today, one draw played and the last free draw 1000 s ago: the cool-down still
        // holds and 2 of 3 free draws remain.
        PlayerPrefs.SetString("lastPrizeRefreshDay", Ago(0));
        PlayerPrefs.SetString("lastPrizeFreeTime", Ago(1000));
        PlayerPrefs.SetInt("playPrizeCount", 1);
        StartGame();
        Assert.False(CDManager.CanPrizeFree());
        Assert.Equal(2, CDManager.GetFreeCount());

        PlayerPrefs.SetString("lastPrizeFreeTime", Ago(2000));
        Restart();
        Assert.True(CDManager.CanPrizeFree());
        // The two remaining free draws are used, leaving 0.
        CDManager.SetPrizeCD();
        CDManager.SetPrizeCD();
        Assert.Equal(0, CDManager.GetFreeCount());
        PlayerPrefs.SetString("lastPrizeFreeTime", Ago(2000));
        Restart();
        Assert.False(CDManager.CanPrizeFree());                     // all three used today

        // A refresh date of yesterday is a new day, so all three draws return.
        PlayerPrefs.SetString("lastPrizeRefreshDay", Ago(86400));
        Restart();
        Assert.Equal(3, CDManager.GetFreeCount());
        Assert.True(CDManager.CanPrizeFree());
    }

    [Fact]
    public void ANewDayRefreshesTheRecommendations()
    {
        // Bow 2 is owned and bow 4 recommended, both from yesterday, so the start must pick again.
        Ints("OwnedEquipIds", 1, 6, 11, 14, 2);
        Ints("recommendedEquips", 4, -1, -1, -1);
        Ints("recommendedStatus", 3, 3, 3, 3);
        PlayerPrefs.SetString("recommendedDate", Ago(86400));
        StartGame();
        int bow = EquipDataManager.GetRecommendEquip(EquipType.bow).id;
        Assert.Contains(bow, new[] { 3, 4 });                        // diamond price over 200, above the best owned
        Assert.Contains(EquipDataManager.GetRecommendEquip(EquipType.arrow).id, new[] { 8, 9, 10 });
        Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.sight));
        Assert.Equal(EquipRecomStatus.noUse, EquipDataManager.GetRecommandStatus(EquipType.bow));
        Assert.Equal(bow, EquipDataManager.GetEquipGrpShow(EquipType.bow)[0]);
        // The refresh saves today's date, so it is no new day any more.
        Assert.False(CDManager.IsDayRefresh(PlayerPrefs.GetString("recommendedDate", "")));
    }

    [Fact]
    public void SpecialUpgradeStopsAtTheTableSizeAndIsSaved()
    {
        StartGame();
        EquipData bow5 = EquipDataManager.GetEquipData(5);
        Assert.Equal(1, bow5.isSpec);
        // Strength goes from level 1 to 4. Adding 5 more is held at the table's top level of 6,
        // and the second property stays at 1.
        EquipDataManager.AddSpecEquipProp(5, 0, 3);
        Assert.Equal(4, bow5.levelDataList[0].level);
        Assert.False(EquipDataManager.IsSpecLevupMax(5, 0, 1));
        EquipDataManager.AddSpecEquipProp(5, 0, 5);
        Assert.Equal(6, bow5.levelDataList[0].level);             // strength has 6 levels
        Assert.True(EquipDataManager.IsSpecLevupMax(5, 0, 1));
        Assert.Equal(1, bow5.levelDataList[1].level);

        Restart();
        bow5 = EquipDataManager.GetEquipData(5);
        Assert.Equal(6, bow5.levelDataList[0].level);
        // Level 6 strength is 3.
        Assert.Equal(3f, EquipDataManager.GetEquipPropData(bow5, PropType.strength));
        Assert.Equal(1, bow5.levelDataList[1].level);
    }

    [Fact]
    public void UnlocksByProgressGrantOrListTheEquipment()
    {
        StartGame();
        // Nine wins unlock nothing and ten grant arrow 9.
        GameDataManager.SetStatData(GameStatisticsType.classicWin, 9);
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
        Assert.False(EquipDataManager.IsOwnedEquip(9));
        Assert.Equal(0, EquipDataManager.GetNewUnlockEquipsCount());
        GameDataManager.SetStatData(GameStatisticsType.classicWin, 10);
        EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
        Assert.True(EquipDataManager.IsOwnedEquip(9));               // arrow 9: 10 classic wins, granted and worn
        Assert.Equal(9, EquipDataManager.GetCurEquipId(EquipType.arrow));
        Assert.True(EquipDataManager.IsInNewUnlockEquips(9));

        GameDataManager.ChangeExp(2000);                             // level 5 unlocks bow 3: listed only
        Assert.Equal(5, GameDataManager.lev);
        Assert.True(EquipDataManager.IsInNewUnlockEquips(3));
        Assert.False(EquipDataManager.IsOwnedEquip(3));
        Assert.Equal(3, EquipDataManager.GetLevUnlockEquipId());

        GameDataManager.PassLevel();
        GameDataManager.PassLevel();
        Assert.False(EquipDataManager.IsOwnedEquip(13));
        GameDataManager.PassLevel();                                 // sight 13: 3 missions passed
        Assert.True(EquipDataManager.IsOwnedEquip(13));

        Restart();
        // The three unlocks (9, 3 and 13) are saved as new.
        Assert.Equal(3, EquipDataManager.GetNewUnlockEquipsCount());
        Assert.True(EquipDataManager.IsOwnedEquip(9));
    }

    [Fact]
    public void BowOfferWithoutFundsOpensTheMatchingShop()
    {
        // The recommendation is bow 3, expired and dated today, so the start keeps it and the shop
        // offers it.
        Ints("recommendedEquips", 3, -1, -1, -1);
        Ints("recommendedStatus", (int)EquipRecomStatus.expired, 1, 1, 1);
        PlayerPrefs.SetString("recommendedDate", Ago(0));
        UIBaseManager.returnCvsName = string.Empty;
        CDManager.lastEquipTryPushTime = string.Empty;           // no offer yet in this run
        StartGame();
        Comp<BottomManager>("UIRoot/cvsMain/bottom").ClickBtnEquipShop();
        Comp<BuyEquipPush>("UIRoot/cvsEquipShop/palPushBuyEquip").ClickBtnBuy();   // 180 of 20 diamonds
        // Nothing is spent or granted, and the diamond shop opens instead.
        Assert.Equal(20, GameDataManager.diamond);
        Assert.False(EquipDataManager.IsOwnedEquip(3));
        Assert.True(Host.Find("UIRoot/cvsDiamondShop").activeSelf);
    }

    [Fact]
    public void DescriptionFormatErrorsGiveEmptyAndLog()
    {
        StartGame();
        // Codes are joined by "+", with the arguments filled in order.
        Assert.Equal("Play 3Win  challenges5", DescManager.ParseDescString("1+pd+2+20+cd", 3, 5));
        Assert.NotEqual("", DescManager.ParseDescString("44"));
        // Bad codes, including "0", "45", an unknown part and an empty part, give "" and a log
        // line naming the format.
        foreach (string bad in new[] { "0", "45", "1+x", "1++2" })
        {
            Assert.Equal("", DescManager.ParseDescString(bad));
            Assert.Contains(log, l => l.Contains("failed, format:" + bad));
        }
    }

    static int Rgb(Color c)
    {
        // Packs 0–1 channels into 0xRRGGBB, rounding each to 0–255.
        return (int)Math.Round(c.r * 255) << 16 | (int)Math.Round(c.g * 255) << 8 | (int)Math.Round(c.b * 255);
    }

    // Sets the elapsed rush time and lets the 0.2 s refresh run: the seconds shown and their colour.
    static string Countdown(float elapsed)
    {
        RushDataManager.rushLastTime = elapsed;
        Host.Step(7);
        // The text is returned as "seconds colour", such as "23 25E0ED".
        UnityEngine.UI.Text t = Comp<UnityEngine.UI.Text>("cvsGame/imgTime/txtCutdown");
        return t.text + " " + Rgb(t.color).ToString("X6");
    }

    [Fact]
    public void RushCountdownColourBandsFlashAndSoundOnce()
    {
        StartGame();
        RushDataManager.curLevel = 1;
        Load<RushControl>("Rush", GameMode.rush);
        RushUiManager ui = Comp<RushUiManager>("cvsGame");
        Host.Run(1.1f);
        // 45 − 21.05 = 23.95 left, shown as 23.
        Assert.Equal("23 25E0ED", Countdown(21.05f));               // cyan from half of 45 s
        Assert.Equal("22 E9CC00", Countdown(22.05f));               // amber
        Assert.Equal("8 E9CC00", Countdown(36.05f));
        Assert.False(ui.imgTimeOutFade.gameObject.activeSelf);
        // 45 − 37.05 = 7.95, shown as 7 in red, which starts the fade.
        Assert.Equal("7 EB2F0A", Countdown(37.05f));                // red, the flash starts
        Assert.True(ui.imgTimeOutFade.gameObject.activeSelf);
        // The fade is hidden by hand so a second start would show again.
        ui.imgTimeOutFade.gameObject.SetActive(false);
        Assert.DoesNotContain("[audio] cutdown", log);
        // 45 − 43.05 = 1.95, shown as 1.
        Assert.Equal("1 EB2F0A", Countdown(43.05f));
        Host.Step(20);
        Assert.False(ui.imgTimeOutFade.gameObject.activeSelf);      // flashed once only
        Assert.Single(log, "[audio] cutdown");
    }

    // Regular indication walks the colours in turn and skips a colour with no gifts left.
    [Fact]
    public void GiftIndicationWalksColoursSkippingOnesWithNoneLeft()
    {
        StartGame();
        GameDataManager.curLevel = 4;                                // the regular-indication gift level
        UIBaseManager.GotoMission();
        Host.Run(0.2f);
        GiftTargetGroup group = (GiftTargetGroup)Comp<MissionController>("GameController").bridleManager;
        // Resetting the index to 1 makes green the next pick in both calls, so blue after the hits
        // shows green was skipped.
        group.curIndicateType = 1;
        Assert.Equal(GiftTargetType.green, group.ChangeGift());
        Collider arrow = ResourceManager.CreateGameObj("equip/arrow1").GetComponent<Collider>();
        // Hits every gift under the two green offsets with one arrow's collider.
        foreach (GiftTargets g in group.GetComponentsInChildren<GiftTargets>().Where(g => g.transform.parent.parent.name == "giftOffset2" || g.transform.parent.parent.name == "giftOffset5"))
        {
            g.OnTriggerEnter(arrow);                                 // every green gift hit
        }
        group.curIndicateType = 1;
        Assert.Equal(GiftTargetType.blue, group.ChangeGift());       // green skipped: none left
        Assert.Equal(GiftTargetType.red, group.ChangeGift());        // wraps to red
    }
}

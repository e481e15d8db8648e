/*
 * Drives whole game scenes through the host's simulated frames, touches, keys and stick axes, then
 * checks scene names, UI text found by path and the game's static data managers. The helpers at
 * the top build one shot from smaller steps: wait until the controller reports idle, hold the
 * press, steer the sight until it rests on a target's position, then release. The Start helpers
 * walk from StartGame through the menus into a scene and return that scene's controller, so each
 * match test begins there. Time moves only through Host.Step and Host.Run, and each check reads
 * the state left after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

// Rush select and match, classic match, gift and bottle levels, moving helpers,
// descriptions, analytics and the Google dialog.
public class GameJobTests : GameTest
{
    /// <summary>
    /// Path of the rush match's countdown text, which starts at "45" and must stay frozen while the
    /// match is paused.
    /// </summary>
    const string Cutdown = "cvsGame/imgTime/txtCutdown";

    /// <summary>
    /// Sets the touch phase and mouse button 0 together, so a press reads the same whichever input
    /// the game polls: Began with the button held, Ended with it released.
    /// </summary>
    static void Touch(bool down)
    {
        Host.SetTouch(down ? TouchPhase.Began : TouchPhase.Ended);
        Host.SetMouseButton(0, down);
    }

    /// <summary>
    /// Uses activeSelf, so it reports the object's own flag whatever the state of its parents.
    /// </summary>
    static bool Active(string path)
    {
        return Host.Find(path).activeSelf;
    }

    /// <summary>
    /// A target counts as gone when the reference is null or the object is inactive in the
    /// hierarchy; either a destroyed or a hidden target passes.
    /// </summary>
    static bool Gone(Transform t)
    {
        return t == null || !t.gameObject.activeInHierarchy;
    }

    // The player steers the sight with the stick until it rests on the point.
    static void AimAt(GameControl control, Vector3 point)
    {
        // Fifty frames of steering, with the stick set afresh from the remaining error on each
        // one.
        for (int i = 0; i < 50; i++)
        {
            // Read inside the loop because the stick moves the shooter between steps.
            Transform aim = control.shooterManager.transform;
            // Runs the sight's forward ray out to the target's depth and subtracts the point it
            // reaches. Example: sight at (0,0,0) facing (0,0,1), point (0.2,-0.1,10) gives a step
            // of 10, a reach of (0,0,10) and an error of (0.2,-0.1,0). The sight must face along
            // z, since the step divides by forward.z.
            Vector3 err = point - (aim.position + aim.forward * ((point.z - aim.position.z) / aim.forward.z));
            // Gain 2 and clamp to [-1,1]: an error of 0.5 or more gives full stick, and smaller
            // errors give proportionally less, so the stick eases off near the point (0.2 gives
            // 0.4).
            Host.SetAxis("MoveX", Mathf.Clamp(err.x * 2, -1, 1));
            Host.SetAxis("MoveY", Mathf.Clamp(err.y * 2, -1, 1));
            Host.Step();
        }
        // Centres the stick so no steering carries into the frames after aiming.
        Host.SetAxis("MoveX", 0);
        Host.SetAxis("MoveY", 0);
    }

    // Runs until the player's turn; false when the game ended first (30 s at most).
    static bool WaitForTurn(GameControl control)
    {
        // Steps until the controller is idle or game over, stopping early if the controller
        // compares equal to null; a run that hits the 900-step cap without reaching idle also
        // returns false.
        for (int i = 0; i < 900 && control != null && control.getShootStatus() != ShootStatus.idle
            && control.getShootStatus() != ShootStatus.gameOver; i++)
        {
            Host.Step();
        }
        return control != null && control.getShootStatus() == ShootStatus.idle;
    }

    // On the player's turn: holds to draw, aims at the target (default: the centre of the
    // player's target) and lets go. False when the game ended first.
    static bool Shoot(GameControl control, Transform target = null)
    {
        if (!WaitForTurn(control))
        {
            return false;
        }
        // The hold is started before the target is looked up, and 0.6 s of it is the draw.
        Touch(true);
        Host.Run(0.6f);
        // With no target given, it aims at the current target object that the "SenceInit" scene
        // initializer holds.
        target = target ?? Comp<GameSenceInitor>("SenceInit").GetCurBridle().transform;
        AimAt(control, target.position);
        Touch(false);
        // One frame after release so the game handles the let-go before the caller's next step;
        // callers loop on the result until a false marks the end of the game.
        Host.Step();
        return true;
    }

    // The rush select screen as the menu opens it, with the first-open guide tapped away.
    static RushSelectUi OpenRushSelect()
    {
        // Pushes the select canvas and waits half a second for it to open.
        UIBaseManager.PushAndGotoCvs("cvsRushSelect", true, false);
        Host.Run(0.5f);
        // A press and release on separate frames is the tap that closes the guide.
        Touch(true);
        Host.Step();
        Touch(false);
        Host.Step();
        return Comp<RushSelectUi>("UIRoot/cvsRushSelect");
    }

    // Level 1 chosen on the select screen by a signed-in player on top of the challenge board;
    // matchmaking shows the pairing the match shows, then loads "Loading", which loads "Rush".
    RushControl StartRush()
    {
        // Two board entries are reported, and "Tester", the signed-in player, has the higher score
        // of 900.
        StartGame();
        Report("Ann", 100);
        Report("Tester", 900);
        ChallengeDataManager.SaveGoogleHistRank(1);   // no rank gold
        OpenChallenge();
        OpenRushSelect().ClickItemBtn();
        // Read on the matchmaking canvas right after the click: the player's own name first, the
        // rival's second.
        string[] pairing = { TextOf("UIRoot/cvsRushMatch/txtSelfName"), TextOf("UIRoot/cvsRushMatch/txtOtherName") };
        Assert.Equal(new[] { "Tester", GameDataManager.otherShowUserId }, pairing);
        Assert.NotEqual("", GameDataManager.otherShowUserId);
        // 2.3 s covers matchmaking and the "Loading" scene until "Rush" is active.
        Host.Run(2.3f);
        Assert.Equal("Rush", Host.ActiveScene);
        // The in-game name plates must show the same pairing the matchmaking canvas showed.
        Assert.Equal(pairing, new[] { TextOf("cvsGame/btmPlayer1/txtgName"), TextOf("cvsGame/btmPlayer2/txtgName") });
        return Comp<RushControl>("GameController");
    }

    [Fact]
    public void RushSelectListsLevelsGuidesAndStartsMatchmaking()
    {
        StartGame();
        UIBaseManager.PushAndGotoCvs("cvsRushSelect", true, false);
        Host.Run(0.5f);
        Assert.Equal(GameMode.rush, GameDataManager.gameMode);
        Transform content = Host.Find("UIRoot/cvsRushSelect/imgContent").transform;
        // One item per rush level, four in all; item i shows level i+1.
        Assert.Equal(4, content.childCount);
        for (int i = 0; i < 4; i++)
        {
            RushData data = RushDataManager.GetRushData(i + 1);
            Transform map = content.GetChild(i).Find("palMap");
            Assert.Equal(data.fee.ToString(), map.Find("txtFee").GetComponent<Text>().text);
            // The award is twice the fee, so level 1's 100 gold fee shows "200".
            Assert.Equal((data.fee * 2).ToString(), map.Find("txtAward").GetComponent<Text>().text);
            Assert.Equal(data.reward.ToString(), map.Find("txtDimond").GetComponent<Text>().text);
            // The map image is checked through overrideSprite, whose name must equal the level's
            // map path.
            Assert.Equal(data.mapPath, map.Find("imgMapBG").GetComponent<Image>().overrideSprite.name);
            // Scene numbers start at 1, hence the index scene-1 into the scene names.
            Assert.Equal(GameConfig.senceName[data.scene - 1], map.Find("imgName/txtName").GetComponent<Text>().text);
            // Each item carries its own effect clone, named with its 1-based position.
            Assert.NotNull(map.Find("tx_dzcj_guangxiao" + (i + 1) + "(Clone)"));
        }

        // The guide is up on the first open: Escape does nothing until a tap closes it.
        Assert.True(Active("UIRoot/cvsRushSelect/palGuide"));
        // Escape while the guide is up must leave the select canvas open.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Active("UIRoot/cvsRushSelect"));
        Touch(true);
        Host.Step();
        Touch(false);
        Host.Step();
        Assert.False(Active("UIRoot/cvsRushSelect/palGuide"));
        // The tap records the guide as seen, which is why the reopened screen shows no guide.
        Assert.Equal(1, GameDataManager.isGuidRush);
        // With the guide gone, Escape returns to the main canvas.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(Active("UIRoot/cvsMain"));
        Assert.False(Active("UIRoot/cvsRushSelect"));
        UIBaseManager.PushAndGotoCvs("cvsRushSelect", true, false);
        Host.Run(0.5f);
        Assert.False(Active("UIRoot/cvsRushSelect/palGuide"));
        RushSelectUi select = Comp<RushSelectUi>("UIRoot/cvsRushSelect");

        // Level 4 costs 2000 of the new player's 1000 gold: the level is recorded, the coin shop opens.
        select.sliderControl.ScrollToItem(4, false);
        select.ClickItemBtn();
        Assert.Equal(4, RushDataManager.curLevel);
        Assert.Equal(4, PlayerPrefs.GetInt("rushLastGameLev", 0));
        Assert.True(Active("UIRoot/cvsCoinShop"));
        // Closes the coin shop so the select screen takes clicks again.
        UIBaseManager.BackAndHideCvs(false);

        // Level 3 asks for 6 equipment stars; the starting gear has 4.
        select.sliderControl.ScrollToItem(3, false);
        select.ClickItemBtn();
        Assert.Equal("Equipment stars 4/6", TextOf("UIRoot/cvsRushSelect/txtPrompt"));
        Assert.False(Active("UIRoot/cvsRushMatch"));

        // Level 1: the play order is drawn with fresh scores, matchmaking opens; the fee is paid
        // when the match starts.
        RushDataManager.RecordScore(false, 5);
        select.sliderControl.ScrollToItem(1, false);
        // Clicks the first item itself instead of the screen's button, so both ways of choosing
        // are exercised.
        content.GetChild(0).GetComponent<ClassicSoloItem>().ClickItem();
        Assert.Equal(1, RushDataManager.curLevel);
        Assert.True(Active("UIRoot/cvsRushMatch"));
        Assert.False(Active("UIRoot/cvsRushSelect"));
        // Still the starting 1000: unlike classic mode, the rush fee is taken only when the match
        // starts.
        Assert.Equal(1000, GameDataManager.gold);
        Assert.Equal(0, RushDataManager.GetScore(false));
    }

    [Fact]
    public void RushMatchCountsDownScoresPausesAndReturnsToSelect()
    {
        // A streak of 2 set beforehand, so the loss must visibly reset it to 0.
        GameDataManager.SetStatData(GameStatisticsType.winSteak, 2);
        RushControl control = StartRush();
        RushUiManager ui = Comp<RushUiManager>("cvsGame");
        Assert.Equal("READY", TextOf("cvsGame/imgReady/txtReady"));
        Assert.Equal("45", TextOf(Cutdown));
        // 1000 minus level 1's 100 gold fee, taken once the match has started.
        Assert.Equal(900, GameDataManager.gold);
        // After 1.1 s the ready banner has changed to "GO!".
        Host.Run(1.1f);
        Assert.Equal("GO!", TextOf("cvsGame/imgReady/txtReady"));

        Shoot(control);
        Host.Run(1.5f);
        int self = RushDataManager.GetScore(true);
        Assert.True(self > 0);
        Assert.Equal(self.ToString(), TextOf("cvsGame/btmPlayer1/btmNormRoud/txtScore"));

        // Escape pauses the match, and a second Escape resumes it.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.True(ui.isPause);
        // The countdown text is sampled, and 3 s later it must be unchanged while paused.
        string left = TextOf(Cutdown);
        Host.Run(3);
        Assert.Equal(left, TextOf(Cutdown));
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.False(ui.isPause);

        bool finishShown = false;
        // Up to 1800 steps, ending as soon as the scene leaves "Rush"; the finish panel is
        // recorded on any frame because it is up only before the scene changes.
        for (int i = 0; i < 1800 && Host.ActiveScene == "Rush"; i++)
        {
            finishShown |= Active("cvsGame/palFinishProm");
            Host.Step();
        }
        Assert.True(finishShown);

        // The rival scored on and won: no pay, the streak is reset, the select screen is back.
        Assert.True(RushDataManager.GetScore(false) > self);
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.True(Active("UIRoot/cvsRushSelect"));
        Assert.Equal(0, GameDataManager.winSteakCount);
        // Still 900: a loss returns no fee.
        Assert.Equal(900, GameDataManager.gold);
    }

    [Fact]
    public void RushWinPaysTwiceTheFeeAndTheReward()
    {
        RushControl control = StartRush();
        // Shoots at the centre on every turn until Shoot returns false at game over.
        while (Shoot(control))
        {
            Host.Run(1);
        }
        Host.Run(4);
        Assert.True(RushDataManager.GetScore(true) > RushDataManager.GetScore(false));
        // The 900 left after the fee, plus twice the 100 gold fee.
        Assert.Equal(900 + 200, GameDataManager.gold);
        Assert.Equal(21, GameDataManager.diamond);
        Assert.Equal(1, GameDataManager.winSteakCount);
        Assert.Equal(1, GameDataManager.rushWinCount);
        Assert.True(Active("UIRoot/cvsRushSelect"));
    }

    // Classic level 1 from its select screen, through "Loading" to "Classic".
    ClassicControl StartClassic()
    {
        StartGame();
        UIBaseManager.PushAndGotoCvs("cvsClassicSelect", true, false);
        Host.Run(0.5f);
        Comp<ClassicSelectUI>("UIRoot/cvsClassicSelect").sliderControl.ScrollToItem(1, false);
        // Clicks the one item clone directly after scrolling to level 1.
        Comp<ClassicSoloItem>("UIRoot/cvsClassicSelect/imgContent/ClassicItem(Clone)").ClickItem();
        // Gold drops to 900 on the click itself, before any scene loads.
        Assert.Equal(900, GameDataManager.gold);
        Host.Run(0.3f);
        Assert.Equal("Classic", Host.ActiveScene);
        return Comp<ClassicControl>("GameController");
    }

    [Fact]
    public void ClassicMatchPlaysRoundsToAResultAndPays()
    {
        // Today's tasks: complete a classic match, win one, hit ring 10 twice.
        TodaysTasks(0, 2, 5);
        ClassicControl control = StartClassic();
        Shoot(control);
        Host.Run(1.5f);
        // A centred first shot scores 10, the ring the daily task counts.
        Assert.Equal(10, ClassicDataManager.GetScore(true));
        Assert.Equal("10", TextOf("ClassicUiController(Clone)/txtSelfScore"));
        // The remaining turns are played the same way until the game ends.
        while (Shoot(control))
        {
            Host.Run(1);
        }
        Assert.True(ClassicDataManager.GetScore(false) > 0);
        Assert.Equal(GameResult.win, ClassicDataManager.gameResult);
        Assert.Equal(GameResult.win, ClassicDataManager.roundResults[0]);
        Assert.Equal("WIN", TextOf("ClassicUiController(Clone)/palGameResult/txtResult"));

        // Four seconds after the result the game is back in "Menu", on the classic finish canvas.
        Host.Run(4);
        Assert.Equal("Menu", Host.ActiveScene);
        Assert.True(Active("UIRoot/cvsClassicFinish"));
        // The 100 gold fee back twice over on a win.
        Assert.Equal(900 + 200, GameDataManager.gold);
        Assert.Equal(21, GameDataManager.diamond);
        Assert.Equal(100, GameDataManager.exp);
        Assert.Equal(1, GameDataManager.classicPlayCount);
        Assert.Equal(1, GameDataManager.classicWinCount);
        Assert.Equal(1, GameDataManager.winSteakCount);
        Assert.Equal(100, GameDataManager.classicWinGold);
        Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.completeClassic));
        Assert.Equal(1, DailyDataManager.GetCompPercetCount(TaskType.winGameTimes));
        Assert.Equal(2, DailyDataManager.GetCompPercetCount(TaskType.shootAtRing));
    }

    [Fact]
    public void ClassicAimTimeOutScoresZeroAndPassesTheTurn()
    {
        ClassicControl control = StartClassic();
        // Three resets of the round data before the first turn.
        for (int i = 0; i < 3; i++)
        {
            ClassicDataManager.ResetRoundData();   // the tie-break, with its heartbeat
        }
        Assert.True(WaitForTurn(control));
        // Waits half a second past the longest allowed aim without touching.
        Host.Run(GameConfig.maxAimTime + 0.5f);
        Assert.Equal(ShootStatus.aimTimeOut, control.getShootStatus());
        Assert.Equal("0", TextOf("ClassicUiController(Clone)/txtPoint"));
        // Clearing the log first means the check below sees only lines written during the time-out
        // prompt and after it.
        log.Clear();
        Host.Run(GameConfig.aimTimeOutPromptTime + 0.5f);
        Assert.DoesNotContain("[audio] heartbeat", log);
        // The turn has passed to the rival: the shooter is no longer the player.
        Assert.False(control.shooterManager.isSelf);
        // The bridle manager must again point at the current target object after the turn change.
        Assert.Same(control.senceInitor.GetCurBridle().GetComponent<BridleManager>(), control.bridleManager);
        Assert.Equal(0, ClassicDataManager.GetScore(true));
    }

    // The player's next mission level (1: gifts, 2: random bottles, 5: regular bottles, 6: changing
    // bottles), from the main menu's mission entry.
    MissionController StartMission(int level)
    {
        StartGame();
        // The level must be set before GotoMission, which loads the level held in curLevel.
        GameDataManager.curLevel = level;
        UIBaseManager.GotoMission();
        Host.Run(0.2f);
        Assert.Equal("Mission", Host.ActiveScene);
        return Comp<MissionController>("GameController");
    }

    [Fact]
    public void GiftLevelScoresTheIndicatedColourRejectsOthersAndRefills()
    {
        MissionController control = StartMission(1);
        // Level 1 builds its targets as a gift group, so the cast holds there.
        GiftTargetGroup group = (GiftTargetGroup)control.bridleManager;
        // Spec: two rows; colours 1,2,3,1,2,3 with sizes 1,2,3,3,2,1 (scale 1, 0.75, 0.5).
        Assert.Equal(2, group.transform.childCount);
        Transform row = group.transform.GetChild(0);
        // Slot scales in order: slots 1 to 6 have sizes 1,2,3,3,2,1, and sizes 1, 2 and 3 map to
        // 1, 0.75 and 0.5.
        float[] scale = { 1, 0.75f, 0.5f, 0.5f, 0.75f, 1 };
        for (int j = 0; j < 6; j++)
        {
            Transform offset = row.Find("giftOffset" + (j + 1));
            // j%3+1 gives colours 1,2,3,1,2,3 across slots 1 to 6.
            Assert.Equal("gift" + (j % 3 + 1) + "(Clone)", offset.GetChild(0).name);
            Assert.Equal(scale[j], offset.GetChild(0).localScale.x, 3);
        }
        // Six matches the front row alone, the same count later compared against row 0's gifts.
        Assert.Equal(6, group.GetGiftCountOnTheTable());

        // Colour c stands at giftOffset c with size c, worth 3c; the arrow also takes the gift
        // behind it in the second row. Each hit frees its slot on the table.
        int right = group.curIndicateType;
        Assert.InRange(right, 1, 3);
        // The prompt is "HIT " and the colour's enum name in capitals.
        Assert.Equal("HIT " + ((GiftTargetType)right).ToString().ToUpper(), TextOf("cvsGame/txtIndicate"));
        Transform gift = row.Find("giftOffset" + right).GetChild(0);
        Transform behind = group.transform.GetChild(1).Find("giftOffset" + right).GetChild(0);
        Shoot(control, gift.Find("gift"));
        Host.Run(1.5f);
        // Colour c scores 3c, so colour 2 shows "6".
        Assert.Equal((3 * right).ToString(), TextOf("cvsGame/txtPoint"));
        Assert.Equal(2, GameLevTargetManager.targetCounts[1]);
        Assert.True(Gone(gift) && Gone(behind));
        Assert.Equal(row.GetComponentsInChildren<GiftTargets>().Length, group.GetGiftCountOnTheTable());

        Assert.True(WaitForTurn(control));
        // The next colour in the cycle, never the indicated one: 1 gives 2, 2 gives 3, 3 gives 1.
        int wrong = group.curIndicateType % 3 + 1;
        // Slots 4 to 6 repeat colours 1 to 3, so slot wrong+3 holds the wrong colour in a slot the
        // first arrow did not take.
        gift = row.Find("giftOffset" + (wrong + 3)).GetChild(0);
        Shoot(control, gift.Find("gift"));
        Host.Run(1.5f);
        Assert.Equal("WRONG COLOR!", TextOf("cvsGame/txtHitError"));
        Assert.True(Active("cvsGame/txtHitError"));
        // The wrong-colour hit leaves targetCounts[1] at the 2 the right hit gave it.
        Assert.Equal(2, GameLevTargetManager.targetCounts[1]);
        Assert.True(Gone(gift));
        int onTable = group.GetGiftCountOnTheTable();
        Assert.Equal(row.GetComponentsInChildren<GiftTargets>().Length, onTable);

        // Resupply fills free slots every few seconds.
        Host.Run(6);
        Assert.True(group.GetGiftCountOnTheTable() > onTable);
    }

    [Fact]
    public void BottleLevelBuildsRowsFromTheSpecAndBreaksHitBottles()
    {
        MissionController control = StartMission(2);
        BottleTargetGroup group = (BottleTargetGroup)control.bridleManager;
        // Two rows of five slots, each slot holding one bottle as its first child.
        Assert.Equal(2, group.transform.childCount);
        foreach (Transform row in new[] { group.transform.GetChild(0), group.transform.GetChild(1) })
        {
            Assert.Equal(5, row.childCount);
            for (int j = 0; j < 5; j++)
            {
                Assert.NotNull(row.GetChild(j).GetChild(0).GetComponent<BottleTarget>());
            }
        }
        // Five matches one row of bottles, not both rows.
        Assert.Equal(5, group.GetGiftCountOnTheTable());

        // The middle bottle of the first row.
        Transform bottle = group.transform.GetChild(0).GetChild(2).GetChild(0);
        Shoot(control, bottle);
        Host.Run(1.5f);
        // The hit bottle is destroyed, so the held reference compares equal to null.
        Assert.True(bottle == null);
        Assert.InRange(int.Parse(TextOf("cvsGame/txtPoint")), 1, 3);
        Assert.Equal(4, group.GetGiftCountOnTheTable());
    }

    [Fact]
    public void BottleChangeModeShrinksTheBottlesAndGrowsThreeNew()
    {
        MissionController control = StartMission(6);
        // 0.8 s lets the first three bottles reach full size.
        Host.Run(0.8f);
        BottleTargetGroup group = (BottleTargetGroup)control.bridleManager;
        Assert.Equal(1, group.transform.childCount);
        BottleTarget[] first = group.GetComponentsInChildren<BottleTarget>();
        Assert.Equal(3, first.Length);
        Assert.All(first, b => Assert.Equal(GameConfig.bottleScale, b.transform.localScale.y));

        // A missed shot; at the next arrow the three are replaced.
        Shoot(control, group.transform.GetChild(0).GetChild(0));
        // Steps until the first bottle is destroyed, then two more frames for the three new ones
        // to appear.
        for (int i = 0; i < 300 && first[0] != null; i++) Host.Step();
        Host.Step(2);
        BottleTarget[] next = group.GetComponentsInChildren<BottleTarget>();
        Assert.Equal(3, next.Length);
        Assert.All(first, b => Assert.True(b == null));
        // The new bottles start below full scale and reach it within half a second.
        Assert.All(next, b => Assert.True(b.transform.localScale.y < GameConfig.bottleScale));
        Host.Run(0.5f);
        Assert.All(next, b => Assert.Equal(GameConfig.bottleScale, b.transform.localScale.y));
        Assert.Equal(3, group.GetGiftCountOnTheTable());
    }

    [Fact]
    public void MissionPassShowsItPaysTheRewardAndOpensTheNextLevel()
    {
        // Mission 5: two rows of five regular bottles worth 1 each; every arrow aims at one left.
        MissionController control = StartMission(5);
        // Aims at the first bottle still standing; once none is left the target is null and Shoot
        // falls back to its default target.
        while (Shoot(control, control.bridleManager.GetComponentsInChildren<BottleTarget>().FirstOrDefault()?.transform))
        {
            Host.Run(1);
        }
        Assert.Equal("PASS", TextOf("cvsGame/palGameResult/txtResult"));
        // The starting 1000 gold plus 500 from the pass; a mission takes no fee.
        Assert.Equal(1000 + 500, GameDataManager.gold);
        // Passing level 5 advances the player's level to 6.
        Assert.Equal(6, GameDataManager.curLevel);
        Host.Run(3.5f);
        Assert.True(Active("UIRoot/cvsMain"));
    }

    // A challenge run plays the mission levels in order: stage 1 (gifts) cleared, stage 2 starts
    // with the arrows left; missing every arrow there fails it and the run ends on the challenge
    // screen.
    [Fact]
    public void ChallengeRunCarriesArrowsToTheNextStageAndEndsOnTheChallengeScreen()
    {
        StartGame();
        OpenChallenge().ClickBtnPlay();
        // Up to 150 steps for the challenge to load "Mission".
        for (int i = 0; i < 150 && Host.ActiveScene != "Mission"; i++) Host.Step();
        Host.Run(0.2f);
        MissionController control = Comp<MissionController>("GameController");
        int shots = 0;
        while (WaitForTurn(control))
        {
            GiftTargetGroup group = (GiftTargetGroup)control.bridleManager;
            // The gift clone name carries the indicated colour, so the search below finds a
            // right-coloured gift in either row.
            string gift = "gift" + group.curIndicateType + "(Clone)";
            Shoot(control, Array.Find(group.GetComponentsInChildren<Transform>(), t => t.name == gift).Find("gift"));
            // Counted so the arrows carried into stage 2 can be checked as the challenge's arrow
            // count minus these.
            shots++;
            Host.Run(1);
        }
        Assert.Equal("PASS", TextOf("cvsGame/palGameResult/txtResult"));
        Host.Run(3.5f);
        Assert.Equal("Mission", Host.ActiveScene);
        // Index 1 is the second stage; stages count from 0.
        Assert.Equal(1, ChallengeDataManager.curIndex);
        Assert.Equal(GameConfig.challengeArrowCount - shots, ChallengeDataManager.surplusArrowCount);
        control = Comp<MissionController>("GameController");
        Assert.IsType<BottleTargetGroup>(control.bridleManager);
        // The arrow counter on screen shows the same carried number.
        Assert.Equal((GameConfig.challengeArrowCount - shots).ToString(), control.senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>().text.text);

        while (WaitForTurn(control))
        {
            // Draws and releases without steering, so every arrow misses.
            Touch(true);
            Host.Run(0.6f);
            Touch(false);
            Host.Step();
        }
        Assert.Equal("FAIL", TextOf("cvsGame/palGameResult/txtResult"));
        Host.Run(3.5f);
        Assert.True(Active("UIRoot/cvsChallenge"));
        // The player's own mission level stays at 1 after the run.
        Assert.Equal(1, GameDataManager.curLevel);
    }

    [Fact]
    public void CircleMovementOrbitsItsCentre()
    {
        GameObject ball = new GameObject("ball");
        ball.transform.position = new Vector3(2, 0, 5);
        CircleMovement circle = ball.AddComponent<CircleMovement>();
        // The ball starts 2 from the centre, and 2 is the radius the checks below expect.
        circle.SetCircle(new Vector3(0, 0, 5));
        // Starts at 120 degrees and turns clockwise at 120 degrees a second.
        Host.Run(0.5f);
        // 120 degrees less 0.5 s times 120 degrees a second is 60 degrees, so x = 2cos60 = 1 and y
        // = 2sin60 ≈ 1.732.
        Assert.Equal(Mathf.Cos(60 * Mathf.PI / 180) * 2, ball.transform.position.x, 3);
        Assert.Equal(Mathf.Sin(60 * Mathf.PI / 180) * 2, ball.transform.position.y, 3);
        Assert.Equal(5, ball.transform.position.z);
        circle.PauseMove();
        Host.Run(0.5f);
        // While paused the angle holds at 60 degrees, so x stays 1.
        Assert.Equal(1, ball.transform.position.x, 3);
        circle.Move();
        Host.Run(0.5f);
        // Half a second more turns from 60 to 0 degrees, giving (2,0).
        Assert.Equal(2, ball.transform.position.x, 3);
        Assert.Equal(0, ball.transform.position.y, 3);
    }

    [Fact]
    public void SpineAnimatorFollowsItsSplineStopsPausesAndJumps()
    {
        GameObject path = new GameObject("path");
        for (int i = 0; i < 2; i++)
        {
            GameObject point = new GameObject("p" + i);
            point.transform.SetParent(path.transform);
            // Two points, at x=0 and x=10, give a straight spline of length 10.
            point.transform.position = new Vector3(10 * i, 0, 0);
        }
        AcherySpineAnimator rider = new GameObject("rider").AddComponent<AcherySpineAnimator>();
        rider.spline = path.AddComponent<Spline>();
        rider.speed = 0.1f;
        Host.Run(1);
        // Speed 0.1 of the spline a second for 1 s puts the rider a tenth of the way along, at
        // x=1.
        Assert.Equal(1, rider.transform.position.x, 3);

        // Stopped, it stays put while its time runs on; restored, it is where the time says.
        rider.Stop();
        Host.Run(1);
        Assert.Equal(1, rider.transform.position.x, 3);
        rider.Restore();
        Host.Run(1);
        // The second spent stopped still counted, so 3 s have run: x=3.
        Assert.Equal(3, rider.transform.position.x, 3);

        // Paused, its time stands still.
        rider.Pause();
        Host.Run(1);
        rider.Resume();
        Host.Run(1);
        // The paused second did not count, so 4 s have run: x=4.
        Assert.Equal(4, rider.transform.position.x, 3);

        rider.Stop();
        // Moves at once, with no step, to half the spline: x=5.
        rider.MakeMove(0.5f);
        Assert.Equal(5, rider.transform.position.x, 3);
    }

    [Fact]
    public void CircularRollingLoopsItsScrollbar()
    {
        // A placeholder object, so the component's lookups of children it needs create them.
        CircularRolling rolling = Host.CreatePlaceholder("rolling").AddComponent<CircularRolling>();
        Host.Step();
        rolling.StartRolling();
        Host.Run(0.5f);
        // Half a second fills the scrollbar to 0.5, one full sweep a second.
        Assert.Equal(0.5f, rolling.scrollbar.value, 3);
        Host.Run(0.55f);
        // At 1.05 s the value has wrapped past 1 to about 0.05.
        Assert.InRange(rolling.scrollbar.value, 0.01f, 0.1f);
        rolling.StopRolling();
        Host.Run(0.5f);
        // Stopping sets the scrollbar back to 0.
        Assert.Equal(0, rolling.scrollbar.value);
    }

    [Fact]
    public void DescManagerFormatsFragmentsAndNumbers()
    {
        StartGame();
        // The numbers come from the arguments, not the string: 3 in the first call, and 9 and 2 in
        // the second.
        Assert.Equal("Complete 3 classic matches", DescManager.ParseDescString("10+pd+3", 3));
        Assert.Equal("Hit ring 9, 2 times", DescManager.ParseDescString("11+cd+12+pd+8", 2, 9));
    }

    [Fact]
    public void UmengTrackLogsAndSendsTheJsonArrayOnAndroid()
    {
        const string java = "[android] com.galvotia.archery.archerybow.GameJavaHelper.onUmengEvent(";
        UmengTrack.SendBuyPropToUmeng(GamePropType.bullseye, 4);
        // Off Android the call is only logged; no Java call is made.
        Assert.Contains("CallAndroid track:onUmengEvent", log);
        Assert.DoesNotContain(log, line => line.StartsWith(java));

        Host.Platform = RuntimePlatform.Android;
        UmengTrack.SendBuyPropToUmeng(GamePropType.bullseye, 4);
        // On Android the event goes to the Java helper as a JSON array of six strings.
        Assert.Contains(java + "[\"6\",\"1\",\"aimeye\",\"\",\"20\",\"0\"])", log);
    }

    [Fact]
    public void GoogleDialogLikesSharesShowsTheBoardAndCloses()
    {
        StartGame();
        GameObject dialog = Host.Find("UIRoot/cvsMain/palGoogleDialog");
        dialog.SetActive(true);
        GoogleDialog google = dialog.GetComponent<GoogleDialog>();
        // Each button callback is checked by the line it writes to the log.
        google.LikeBtnCallback();
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.archery", log);
        google.ShareBtnCallback();
        Assert.Contains(log, line => line.StartsWith("[url] mailto:?body=") && line.Contains("com.example.archery"));
        google.RankBtnCallback();
        Assert.Contains("[social] leaderboard", log);
        // The player is signed in to Google once the board is shown.
        Assert.True(GameSDKManager.s_instance.isGoogleLogin);
        google.CloseBtnCallback();
        // Closing deactivates the dialog's own object.
        Assert.False(dialog.activeSelf);
    }
}

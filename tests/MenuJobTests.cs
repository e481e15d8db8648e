/*
 * Drives the game through its host from the Menu scene and checks the menu screens and the data
 * managers behind them: start-up loading, the bottom bar and settings, the daily and achievement
 * screen, chests, sign-in, cool-downs, equipment order, the bow offer and the challenge board.
 * Each test gets the base class's fresh engine and empty save folder. Values that must survive are
 * therefore changed first and checked after `Restart`, which resets the engine and starts again on
 * the same folder. Some tests write saved keys directly, such as start times moved into the past,
 * so that the next start reads them as if time had gone by. `ExpireBowTrial`, `OpenBowOffer` and
 * `ShopList` chain these steps for the offer tests.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

// The start, the menu screens and the managers behind them.
public class MenuJobTests : GameTest
{
    /// <summary>
    /// Scene paths under `UIRoot`, as found by `Host.Find`. The spelling `cvsArchieve` must match
    /// the scene object's name.
    /// </summary>
    const string Main = "UIRoot/cvsMain";
    const string Archieve = "UIRoot/cvsArchieve";
    const string Challenge = "UIRoot/cvsChallenge";

    /// <summary>
    /// A property, so each use looks the component up again. After `Restart` it finds the new
    /// bottom bar rather than holding one from before the reset.
    /// </summary>
    static BottomManager Bottom => Comp<BottomManager>(Main + "/bottom");
    /// <summary>
    /// Uses `activeInHierarchy`, so a child counts as hidden when any parent canvas is off.
    /// </summary>
    static bool Active(string path) => Host.Find(path).activeInHierarchy;
    /// <summary>
    /// A local time `seconds` in the past, written with `DateTime.ToString` as the saved dates are.
    /// For example, `Ago(86400)` is this moment yesterday.
    /// </summary>
    static string Ago(double seconds) => DateTime.Now.AddSeconds(-seconds).ToString();

    // The player tries the recommended bow, and the trial started longer ago than it lasts.
    static EquipData ExpireBowTrial()
    {
        // The recommendation is read before the trial starts and is then worn as the current bow,
        // so the expired trial has an equipment to take back.
        EquipData rec = EquipDataManager.GetRecommendEquip(EquipType.bow);
        CDManager.BeginTryEquip(EquipType.bow);
        EquipDataManager.SetCurEquipId(EquipType.bow, rec.id);
        // Takes the saved trial start times, moves the first entry `equipTryTime + 100` s into the
        // past and stores the array under the bow key. The trial is then 100 s past its end when
        // the game next reads it.
        string[] times = CDManager.equipTryStartTime;
        times[0] = Ago(GameConfig.equipTryTime + 100);
        PlayerPrefsX.SetStringArray("bowTryStartTime", times);
        return rec;
    }

    /// <summary>
    /// Start-up loads the tables and opens the main canvas; a second start must rebuild the same
    /// state from the save folder alone.
    /// </summary>
    [Fact]
    public void Start_LoadsEverythingOpensMainMenu_SecondStartKeepsSavedState()
    {
        StartGame();
        Assert.NotNull(GameSDKManager.s_instance);
        Assert.True(Active(Main));
        // Fresh-save values: 1000 starting gold, 16 equipment entries, 7 sign-in days, 3 daily
        // tasks, and 20 as chest 4's second award.
        Assert.Equal(1000, GameDataManager.gold);
        Assert.Equal(16, EquipDataManager.GetEquipTotalCount());
        Assert.Equal(7, SignInDataManager.GetSignDataCount());
        Assert.Equal(3, DailyDataManager.GetDailyCount());
        Assert.Equal(20, ChestDataManager.GetChest(4).award[1]);

        GameDataManager.ChangeGold(250);
        EquipDataManager.ObtainEquip(2);
        ChestDataManager.ReceiveChest(1);      // 500 gold
        SignInDataManager.ReceiveSign();

        Restart();
        Assert.NotNull(GameSDKManager.s_instance);
        Assert.True(Active(Main));
        // 1000 starting gold + 250 + 500 from chest 1 = 1750, so the day's sign-in is expected to
        // add no gold.
        Assert.Equal(1750, GameDataManager.gold);
        Assert.True(EquipDataManager.IsOwnedEquip(2));
        // Chest id n is bit n − 1 of the receive bitmap: chest 1 is bit 0, and chest 2 (bit 1)
        // stays unclaimed.
        Assert.True(ChestDataManager.GetChestReceiveBitMap(0));
        Assert.False(ChestDataManager.GetChestReceiveBitMap(1));
        Assert.Equal(1, SignInDataManager.receiveCount);
    }

    [Fact]
    public void BottomBar_BadgesSettingsTogglesAndCanvasButtons()
    {
        // Set before `StartGame` so the badge counts built at start include the claimable
        // achievement.
        GameDataManager.SetStatData(GameStatisticsType.classicRecord, 5);   // one achievement claimable
        StartGame();
        BottomManager bottom = Bottom;
        Assert.Equal("1", TextOf(Main + "/bottom/btnPerson/imgReceive/txtCount"));
        Assert.Equal("1", TextOf(Main + "/bottom/btnGiftBox/imgReceive/txtCount"));  // today's sign-in

        // A double click followed by one frame must still leave exactly one settings panel, as the
        // count of `palSetting` children checks.
        bottom.ClickBtnSetting();
        bottom.ClickBtnSetting();
        Host.Step();
        // While settings are open the bottom bar is banned and its mask is shown; closing clears
        // both.
        Assert.True(UIBaseManager.isBottomBan);
        Assert.True(bottom.palMask.activeSelf);
        GameObject setting = Host.Find(Main + "/palSetting");
        Assert.True(setting.activeSelf);
        Assert.Equal(1, Host.Find(Main).GetComponentsInChildren<Transform>(true).Count(t => t.name.StartsWith("palSetting")));

        // Sound toggled once ends off, shown with `shezhi_1`. Music toggled twice ends back on,
        // shown with `shezhi_2`.
        bottom.ClickBtnSoundInSet();
        Assert.False(MusicManager.isSoundEnable);
        Assert.Equal("shezhi_1", bottom.btnSoundInSet.GetComponent<Image>().overrideSprite.name);
        bottom.ClickBtnMusicInSet();
        bottom.ClickBtnMusicInSet();
        Assert.True(MusicManager.isMusicEnable);
        Assert.Equal("shezhi_2", bottom.btnMusicInSet.GetComponent<Image>().overrideSprite.name);
        bottom.ClickCloseSetting();
        Assert.False(UIBaseManager.isBottomBan);
        Assert.False(setting.activeSelf);
        Assert.False(bottom.palMask.activeSelf);
        // Closed during its fly-in and shown again, the panel still comes to rest in its place.
        bottom.ClickBtnSetting();
        // Half a second is expected to cover the whole fly-in, so the panel must then sit at local
        // zero.
        Host.Run(0.5f);
        Assert.Equal(Vector3.zero, setting.transform.localPosition);
        bottom.ClickCloseSetting();

        // Each pair is a bottom-bar click and the canvas it opens. The canvas must replace the
        // main one, and back must restore the main canvas.
        foreach (var (click, cvs) in new (Action, string)[] {
            (bottom.ClickBtnEquipShop, "cvsEquipShop"), (bottom.ClickGiftBoxEnd, "cvsGift"), (bottom.ClickBtnPersonEnd, "cvsArchieve") })
        {
            click();
            Assert.True(Active("UIRoot/" + cvs));
            Assert.False(Active(Main));
            bottom.ClickBackBtn();
            Assert.False(Active("UIRoot/" + cvs));
            Assert.True(Active(Main));
        }

        // The sound setting is saved. `Bottom` is read again because the old bar is gone after the
        // reset.
        Restart();
        Assert.False(MusicManager.isSoundEnable);
        Assert.Equal("shezhi_1", Bottom.btnSoundInSet.GetComponent<Image>().overrideSprite.name);
    }

    /// <summary>
    /// Opening the person screen lands on the daily tab; the achievement tab lists one item per
    /// achievement type.
    /// </summary>
    [Fact]
    public void DailyAndAchievements_DailyTabFirst_ClaimOnce_NextLevel_EscapeCloses()
    {
        StartGame();
        // Set after start this time, so only the achievement screen, built when it opens, sees the
        // claimable level.
        GameDataManager.SetStatData(GameStatisticsType.classicRecord, 5);
        Bottom.ClickBtnPersonEnd();
        Host.Step();
        AchieveAndDailyUi ui = Comp<AchieveAndDailyUi>(Archieve);
        Assert.True(Active(Archieve + "/dailyUi"));
        Assert.False(Active(Archieve + "/achieveUi"));
        Assert.Equal(3, ui.dailyUi.dailyContent.transform.childCount);
        Assert.False(Active(Archieve + "/dailyUi/dailyContent/dailyItem(Clone)/award2"));  // one award

        ui.ClickBtnAchieve();
        // Two frames after switching tabs, before the list and its texts are read.
        Host.Step(2);
        Assert.False(Active(Archieve + "/dailyUi"));
        Transform content = ui.achieveUi.achieveContent.transform;
        Assert.Equal(AchievementDataManager.achieveTypeCount, content.childCount);
        string show = Archieve + "/achieveUi/achieveContent/achieveItem(Clone)/achieveItemShow/";   // first item: the claimable one
        // Compared with the parser's own output, so the check follows the description table rather
        // than fixed text.
        Assert.Equal(DescManager.ParseDescString("1+pd+3", 5), TextOf(show + "txtDesc"));
        Assert.NotEqual("", TextOf(show + "txtDesc"));
        // The record of 5 meets the first level's target of 5, so the bar is full and the claim
        // button shows.
        Assert.Equal("5/5", TextOf(show + "percent/txtPercent"));
        Assert.Equal(1f, Comp<Slider>(show + "percent/sldPercent").value);
        Assert.Equal("500", TextOf(show + "award1/txtAward"));
        Assert.True(Active(show + "btnReceive"));
        Assert.True(ui.achieveUi.imgReceive.gameObject.activeSelf);
        Assert.Equal("1", TextOf(Archieve + "/achieveUi/imgReceive/txtCount"));

        AchieveItem item = content.GetChild(0).GetComponent<AchieveItem>();
        // Clicked twice, yet gold is 1000 + 500 = 1500, so a level pays once.
        item.ClickBtnReceive();
        item.ClickBtnReceive();
        Host.Run(1f);
        Assert.Equal(1500, GameDataManager.gold);
        Assert.Equal("1500", TextOf(Archieve + "/top/txtGold"));
        Assert.False(ui.achieveUi.imgReceive.gameObject.activeSelf);
        // The claim also clears the badge on the main bottom bar, not only the one on this screen.
        Assert.False(Active(Main + "/bottom/btnPerson/imgReceive"));
        // After claiming, the next level's target of 20 is shown against the same progress of 5,
        // with no claim button.
        Assert.Equal("5/20", TextOf(show + "percent/txtPercent"));   // the next level
        Assert.False(Active(show + "btnReceive"));

        // Escape closes the canvas and returns to the main one.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.False(Active(Archieve));
        Assert.True(Active(Main));
    }

    [Fact]
    public void Chest_PreviewShowsTwoAwards_ClaimAddsAndSaves_ThenEmpty_OkPops()
    {
        StartGame();
        Bottom.ClickGiftBoxEnd();
        // The preview border is pushed onto the gift canvas and then filled by `SetPreview` for
        // each chest.
        UIBaseManager.PushBorder("palChestPreview", BorderShowMode.scaleUp, null);
        string pal = "UIRoot/cvsGift/palChestPreview";
        ChestPreview preview = Comp<ChestPreview>(pal);
        preview.SetPreview(ChestDataManager.GetChest(2));
        Assert.True(Active(pal + "/palAward"));
        Assert.False(Active(pal + "/txtEmpty"));
        // Chest 2 gives 1000 gold and 5 diamonds; chest 1 has a single award.
        Assert.Equal("1000", TextOf(pal + "/palAward/award1/txtAward"));
        Assert.Equal("5", TextOf(pal + "/palAward/award2/txtAward"));
        preview.SetPreview(ChestDataManager.GetChest(1));               // one award: the second slot hides
        Assert.False(Active(pal + "/palAward/award2"));

        ChestDataManager.ReceiveChest(2);
        // 1000 + 1000 = 2000 gold, and 20 starting diamonds + 5 = 25. The saved word is 2, meaning
        // bit 1 is set for chest id 2.
        Assert.Equal(2000, GameDataManager.gold);
        Assert.Equal(25, GameDataManager.diamond);
        Assert.Equal(2, PlayerPrefsX.GetIntArray("ChestReceviedBitmap")[0]);
        // A claimed chest previews as empty and hides the award panel.
        preview.SetPreview(ChestDataManager.GetChest(2));
        Assert.True(Active(pal + "/txtEmpty"));
        Assert.False(Active(pal + "/palAward"));

        // OK removes the border entirely, so its path no longer resolves, while the gift canvas
        // stays open.
        preview.ClickBtnOk();
        Host.Step();
        Assert.Null(Host.Find(pal));
        Assert.True(Active("UIRoot/cvsGift"));
    }

    [Fact]
    public void SignIn_OneClaimADay_CappedByWeekday_NewWeekResets()
    {
        StartGame();
        Assert.True(SignInDataManager.CheckCanReceive());
        // The first claim is day 1. After it, the next day is 2 and no second claim is allowed
        // today.
        Assert.Equal(1, SignInDataManager.GetCurSignData().id);
        SignInDataManager.ReceiveSign();
        Assert.False(SignInDataManager.CheckCanReceive());
        Assert.Equal(2, SignInDataManager.GetCurSignData().id);

        // The week starts on Sunday (0): today's weekday plus one claims fit in the week so far.
        int weekday = (int)DateTime.Now.DayOfWeek;
        // The last claim is moved to yesterday so only the weekday cap decides. On Wednesday (3),
        // a count of 3 leaves one claim, while 4 fills Sunday to Wednesday.
        PlayerPrefs.SetString("signLastRcvDt", Ago(86400));
        PlayerPrefs.SetInt("signRcvCount", weekday);
        Restart();
        Assert.True(SignInDataManager.CheckCanReceive());
        PlayerPrefs.SetInt("signRcvCount", weekday + 1);
        Restart();
        Assert.False(SignInDataManager.CheckCanReceive());

        // A refresh 8 days back crosses a week boundary whatever today's weekday is. The count
        // then resets to 0 and day 1 is offered.
        PlayerPrefs.SetString("signLastRfrshDt", Ago(8 * 86400));
        Restart();
        Assert.Equal(0, SignInDataManager.receiveCount);
        Assert.True(SignInDataManager.CheckCanReceive());
        Assert.Equal(1, SignInDataManager.GetCurSignData().id);
    }

    [Fact]
    public void CoolDowns_StaminaRestoresAcrossRestart_BowTrialExpires()
    {
        StartGame();
        // Three spends leave 2, so a fresh save starts with 5 stamina.
        for (int i = 0; i < 3; i++) Assert.True(CDManager.CastOneStrenth());
        Assert.Equal(2, GameDataManager.strenth);
        // Two whole restore periods and 50 s of the next have passed since the first point was spent.
        PlayerPrefs.SetString("StrenthRstStrtTm", Ago(2 * GameConfig.strengthRestoreTime + 50));
        // A trial just begun is not expired; `ExpireBowTrial` then begins another one and moves it
        // into the past.
        CDManager.BeginTryEquip(EquipType.bow);
        Assert.False(CDManager.IsEquipTryExpire(EquipType.bow));
        ExpireBowTrial();

        Restart();
        // Two whole periods restore 2 points (2 + 2 = 4), and the 50 s left over is saved as
        // progress. The range leaves room for the time the test takes.
        Assert.Equal(4, GameDataManager.strenth);
        Assert.InRange(PlayerPrefs.GetFloat("StrenthRstLastTm", 0), 49f, 53f);
        // On the restart the expired trial marks the recommendation expired, puts back new-player
        // bow 1 and asks for the buy offer.
        Assert.Equal(EquipRecomStatus.expired, EquipDataManager.GetRecommandStatus(EquipType.bow));
        Assert.Equal(1, EquipDataManager.GetCurEquipId(EquipType.bow));
        Assert.True(CDManager.IsNeedPushBuyEquip(EquipType.bow));
    }

    [Fact]
    public void Equipment_NewPlayerGear_ShopOrderRecommendationFirst_ObtainEquipSaved()
    {
        StartGame();
        // The new-player set holds one item per equipment type, in type order 1 to 4.
        int[] newPlayer = { 1, 6, 11, 14 };
        for (int t = 1; t <= EquipDataManager.equipTypeCount; t++)
        {
            Assert.Equal(newPlayer[t - 1], EquipDataManager.GetCurEquipId((EquipType)t));
            Assert.True(EquipDataManager.IsOwnedEquip(newPlayer[t - 1]));
        }
        Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.sight));
        // Sight has no recommendation, so its shop order is plain id order.
        Assert.Equal(new[] { 11, 12, 13 }, EquipDataManager.GetEquipGrpShow(EquipType.sight));
        EquipData rec = EquipDataManager.GetRecommendEquip(EquipType.bow);
        Assert.Contains(rec.id, new[] { 3, 4 });   // diamond bows above 200 better than the owned one
        Assert.Equal(rec.id, EquipDataManager.GetEquipGrpShow(EquipType.bow)[0]);
        Assert.Equal(EquipDataManager.GetRecommendEquip(EquipType.arrow).id, EquipDataManager.GetEquipGrpShow(EquipType.arrow)[0]);

        EquipDataManager.ObtainNewEquip(EquipDataManager.GetEquipData(2));
        // Shop order puts the recommendation first, then owned bows by id, then the rest. With a
        // recommendation of 4, this gives 4, 1, 2, 3, 5.
        int[] order = new[] { rec.id, 1, 2 }.Concat(new[] { 3, 4, 5 }.Where(id => id != rec.id)).ToArray();
        Assert.Equal(order, EquipDataManager.GetEquipGrpShow(EquipType.bow));
        Assert.Equal(2, EquipDataManager.GetCurEquipId(EquipType.bow));

        // On the same day the recommendation is kept, so the saved ownership and order come back
        // unchanged.
        Restart();
        Assert.True(EquipDataManager.IsOwnedEquip(2));
        Assert.Equal(2, EquipDataManager.GetCurEquipId(EquipType.bow));
        Assert.Equal(rec.id, EquipDataManager.GetRecommendEquip(EquipType.bow).id);
        Assert.Equal(order, EquipDataManager.GetEquipGrpShow(EquipType.bow));
    }

    /// <summary>
    /// The shop's item names in display order, compared against `"equip" + id`.
    /// </summary>
    static string[] ShopList()
    {
        Transform list = Comp<EquipShopUiManager>("UIRoot/cvsEquipShop").equipContent.transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).name).ToArray();
    }

    // The shop opens on its bows in the shop order, with the offer of the expired bow trial.
    BuyEquipPush OpenBowOffer(out EquipData rec)
    {
        StartGame();
        rec = ExpireBowTrial();
        Restart();
        Bottom.ClickBtnEquipShop();
        Assert.Equal(EquipDataManager.GetEquipGrpShow(EquipType.bow).Select(id => "equip" + id), ShopList());
        BuyEquipPush push = Comp<BuyEquipPush>("UIRoot/cvsEquipShop/palPushBuyEquip");
        Assert.True(push.gameObject.activeSelf);
        return push;
    }

    [Fact]
    public void BowOffer_At60Percent_BuyingGrantsEquipsAndReorders()
    {
        BuyEquipPush push = OpenBowOffer(out EquipData rec);
        // Adds 500 diamonds so the discounted price is affordable.
        GameDataManager.ChangeDiamond(500);
        // 60% in integer division. A price of 300 gives 300 × 3 / 5 = 180.
        int price = rec.price * 3 / 5;
        Assert.Equal(price.ToString(), push.btnBuy.transform.Find("txtPrice").GetComponent<Text>().text);
        Assert.Equal(rec.price.ToString(), push.btnBuy.transform.Find("txOritPrice").GetComponent<Text>().text);
        // While the offer is shown, the bow's recommendation status is invalid.
        Assert.Equal(EquipRecomStatus.invalid, EquipDataManager.GetRecommandStatus(EquipType.bow));

        int diamond = GameDataManager.diamond;
        // A double click charges the price once.
        push.ClickBtnBuy();
        push.ClickBtnBuy();
        Host.Step();
        Assert.Equal(diamond - price, GameDataManager.diamond);
        Assert.Equal((diamond - price).ToString(), TextOf("UIRoot/cvsEquipShop/top/txtDiamond"));
        Assert.True(EquipDataManager.IsOwnedEquip(rec.id));
        Assert.Equal(rec.id, EquipDataManager.GetCurEquipId(EquipType.bow));
        // Once bought, the bow is no longer recommended, so it sits after bow 1 and before bow 2.
        // With a recommendation of 4, this gives 1, 4, 2, 3, 5, and the shop list is rebuilt in
        // that order.
        Assert.Null(EquipDataManager.GetRecommendEquip(EquipType.bow));
        int[] order = new[] { 1, rec.id, 2 }.Concat(new[] { 3, 4, 5 }.Where(id => id != rec.id)).ToArray();
        Assert.Equal(order, EquipDataManager.GetEquipGrpShow(EquipType.bow));
        Assert.Equal(order.Select(id => "equip" + id), ShopList());
        Assert.False(push.gameObject.activeSelf);
    }

    [Fact]
    public void Challenge_BoardLoads_PodiumListRankGoldRise_PlaySpendsTicketAndLoads()
    {
        StartGame();
        // Tester reports last, so Tester is the signed-in user when the board opens.
        Report("Ann", 900); Report("Bob", 800); Report("Cid", 700); Report("Dan", 500);
        Report("Tester", 600);
        // A saved best rank of 10 makes rank 4 a rise of 6, paying 1000 gold (1000 → 2000) and
        // saving 4 as the new best.
        ChallengeDataManager.SaveGoogleHistRank(10);
        ChallengeRankingManager crm = OpenChallenge();

        Assert.False(crm.isLoading);
        Assert.True(crm.btnPlay.interactable);
        Assert.False(crm.palGotoMission.activeSelf);
        string podium = Challenge + "/palMedalsPodium/";
        Assert.Equal(new[] { "Ann", "Bob", "Cid" }, new[] { 1, 2, 3 }.Select(i => TextOf(podium + "txtName" + i)));
        Assert.Equal("700", TextOf(podium + "txtResult3"));
        Transform list = crm.content.transform;
        // The podium takes ranks 1 to 3, and the list holds only ranks 4 and 5.
        Assert.Equal(2, list.childCount);
        Assert.Equal(new[] { "4 Tester 600", "5 Dan 500" }, Enumerable.Range(0, 2).Select(i => string.Join(" ",
            new[] { "txtRank", "txtName", "txtResult" }.Select(n => list.GetChild(i).Find(n).GetComponent<Text>().text))));
        Assert.Equal("Your rank:4", crm.txtMyRank.text);
        Assert.Equal(2000, GameDataManager.gold);
        Assert.Equal("+1000", TextOf(Challenge + "/palRank/txtAwardGold"));
        Assert.Equal("6", TextOf(Challenge + "/palRank/txtRiseData"));
        Assert.Equal(4, ChallengeDataManager.GetGoogleHistRank());

        // Loaded again on the next start: the same rank pays no more gold.
        Restart();
        crm = OpenChallenge();
        Assert.Equal("Your rank:4", crm.txtMyRank.text);
        Assert.Equal(2000, GameDataManager.gold);

        // A double click spends one ticket, so a fresh save has 3. It also sets challenge mode and
        // the arrow count.
        crm.ClickBtnPlay();
        crm.ClickBtnPlay();
        Assert.Equal(2, GameDataManager.ticket);
        Assert.Equal(GameMode.challenge, GameDataManager.gameMode);
        Assert.Equal(GameConfig.challengeArrowCount, ChallengeDataManager.surplusArrowCount);
        // Steps up to 90 frames for the scene change and stops as soon as the Menu scene is left.
        for (int i = 0; i < 90 && Host.ActiveScene == "Menu"; i++) Host.Step();
        Assert.Equal("Loading", Host.ActiveScene);
    }

    /// <summary>
    /// An empty user name makes the board load fail: a prompt shows, the spinner hides and play
    /// stays disabled.
    /// </summary>
    [Fact]
    public void Challenge_FailedLoad_ShowsPromptAndKeepsPlayDisabled()
    {
        StartGame();
        Host.UserName = "";
        ChallengeRankingManager crm = OpenChallenge();
        Assert.False(crm.isLoading);
        Assert.False(crm.btnPlay.interactable);
        Assert.StartsWith("Loading Rankings Failed", TextOf(Challenge + "/palWaitingForRank/txtPrompt"));
        Assert.False(Active(Challenge + "/palWaitingForRank/imgLoadingBtm"));
    }

    [Fact]
    public void Challenge_WithoutTicket_ShowsMissionPanel_PlaySaysNotEnough()
    {
        StartGame();
        // Spends every ticket, leaving 0.
        GameDataManager.ChangeTicket(-GameDataManager.ticket);
        ChallengeRankingManager crm = OpenChallenge();
        Assert.True(crm.palGotoMission.activeSelf);
        Assert.False(crm.palWaitingForRank.gameObject.activeSelf);
        Assert.False(crm.btnPlay.interactable);

        // Play with no ticket shows "Not Enough", spends nothing, and after 2 s the game is still
        // in Menu.
        crm.ClickBtnPlay();
        Host.Step();
        Assert.Contains(crm.palTopRank.GetComponentsInChildren<Text>(true), t => t.text == "Not Enough");
        Assert.Equal(0, GameDataManager.ticket);
        Host.Run(2f);
        Assert.Equal("Menu", Host.ActiveScene);
    }
}

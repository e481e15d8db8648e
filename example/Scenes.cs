// The host's part: the content of each scene the game loads, as a Unity scene would hold it. Every
// object is a blank placeholder (it grows the children and engine components the code looks up);
// the components the code finds are added and their game-type fields wired as an inspector would.
using UnityEngine;
using UnityHost;

public static class Scenes
{
    /// <summary>
    /// Parent of every canvas Cvs makes; Menu assigns it before its first Cvs call.
    /// </summary>
    static Transform uiRoot;

    public static void Register()
    {
        // Each builder fills its scene with placeholders; Loading holds a single empty object.
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("Loading", () => Host.CreatePlaceholder("Loading"));
        Host.RegisterScene("Classic", () => {
            // No UI type is passed, so cvsGame gets no UI manager; the state machine sits on the
            // control's own object.
            ClassicControl control = Game<ClassicControl>(null);
            control.classicStateMachine = control.gameObject.AddComponent<ClassicStateMachine>();
        });
        Host.RegisterScene("Rush", () => {
            Game<RushControl>(typeof(RushUiManager));
            // Game added the RushUiManager to cvsGame, so it is looked up again here to wire the
            // extra child.
            RushUiManager ui = Host.Find("cvsGame").GetComponent<RushUiManager>();
            ui.excetingUi = Add<ExcetingUi>("excetingUi", ui.transform);
            Hide(ui.imgReady, ui.imgTimeOutFade, ui.palFinishProm, ui.palGameResult);
        });
        Host.RegisterScene("Mission", () => {
            Game<MissionController>(typeof(GameUiBaseManager));
            // The result panel starts hidden under the cvsGame that Game created.
            Host.CreatePlaceholder("palGameResult", Host.Find("cvsGame").transform).SetActive(false);
            Movers();
        });
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Host.CreatePlaceholder(name, parent).AddComponent<T>();
    }

    static Transform Cvs(string name)
    {
        // Canvases start inactive, so the OnEnable of their components waits until the game shows
        // them.
        GameObject cvs = Host.CreatePlaceholder(name, uiRoot);
        cvs.SetActive(false);
        return cvs.transform;
    }

    // Panels the code only ever shows start hidden, as in the scene.
    static void Hide(params Component[] panels)
    {
        foreach (Component panel in panels)
        {
            panel.gameObject.SetActive(false);
        }
    }

    static T Hidden<T>(string name, Transform parent) where T : Component
    {
        // The object is still active during AddComponent, so the component's Awake and OnEnable
        // have run before it is hidden.
        T c = Add<T>(name, parent);
        c.gameObject.SetActive(false);
        return c;
    }

    static void Menu()
    {
        Add<GameStart>("GameStart");
        // uiRoot is needed by every Cvs call below.
        uiRoot = Host.CreatePlaceholder("UIRoot").transform;
        Transform main = Cvs("cvsMain");
        BottomManager bottom = Add<BottomManager>("bottom", main);
        bottom.palMask.SetActive(false);
        Add<TopUiManager>("top", main);
        Hidden<GoogleDialog>("palGoogleDialog", main);

        Transform shop = Cvs("cvsEquipShop");
        // The push panel is reached through the shop manager and gets its own top bar, return
        // layer, canvas and layer index.
        BuyEquipPush push = Hidden<BuyEquipPush>("palPushBuyEquip", shop);
        shop.gameObject.AddComponent<EquipShopUiManager>().buyEquipPush = push;
        push.topUiManager = Add<TopUiManager>("top", shop);
        push.callBackLayer = shop.gameObject;
        push.cvsUI = shop.gameObject.AddComponent<Canvas>();
        push.layerIndex = LayerIndex.equipShop;

        Hidden<ChestPreview>("palChestPreview", Cvs("cvsGift"));

        Transform archieve = Cvs("cvsArchieve");
        AchieveAndDailyUi achieveAndDaily = archieve.gameObject.AddComponent<AchieveAndDailyUi>();
        // The achieve and daily panels share one top bar and the bottom bar made on cvsMain.
        AchieveUi achieve = achieveAndDaily.achieveUi = Add<AchieveUi>("achieveUi", archieve);
        DailyUi daily = achieveAndDaily.dailyUi = Add<DailyUi>("dailyUi", archieve);
        achieve.topUiManager = daily.topUiManager = Add<TopUiManager>("top", archieve);
        achieve.bottomManager = daily.bottomManager = bottom;
        achieve.viewAdvForDouble = archieve.gameObject.AddComponent<ViewAdvForDouble>();

        // Select requires a ClassicSelectUI type, so RushSelectUi must derive from it.
        Select<RushSelectUi>("cvsRushSelect", GameMode.rush);
        Select<ClassicSelectUI>("cvsClassicSelect", GameMode.classicsolo);
        Cvs("cvsRushMatch").gameObject.AddComponent<RushMatchUi>();
        Transform challenge = Cvs("cvsChallenge");
        ChallengeRankingManager ranking = challenge.gameObject.AddComponent<ChallengeRankingManager>();
        ranking.topUiManager = Add<TopUiManager>("top", challenge);
        Hide(ranking.palRank);
        // These canvases are created hidden with no components.
        Cvs("cvsClassicFinish");
        Cvs("cvsCoinShop");
        Cvs("cvsDiamondShop");
    }

    static void Select<T>(string name, GameMode mode) where T : ClassicSelectUI
    {
        Transform cvs = Cvs(name);
        // cvs is inactive, so ClassicSelectUI's first OnEnable, which calls StartProc, runs only
        // once the game shows it, after the mode, slider and top bar below are set.
        T select = cvs.gameObject.AddComponent<T>();
        select.gameMode = mode;
        // imgContent is the list LoadItems fills with level cards; ClickItemBtn reads the chosen
        // level from this slider's index.
        select.sliderControl = select.imgContent.AddComponent<SliderControl>();
        select.topUiManager = Add<TopUiManager>("top", cvs);
        Add<CircularRolling>("rolling", cvs).classicSleceUI = select;
    }

    // Game scenes: "SenceInit", "GameController" (the mode's control), "CameraController", "cvsGame".
    static T Game<T>(System.Type ui) where T : GameControl
    {
        GameSenceInitor senceInitor = Add<GameSenceInitor>("SenceInit");
        T control = Add<T>("GameController");
        control.gameObject.AddComponent<ShooterMoveControl>();
        // The initor holds the control's GameObject, not the component; the camera manager then
        // holds the initor.
        senceInitor.gameController = control.gameObject;
        CameraManager cameraManager = Add<CameraManager>("CameraController");
        cameraManager.senceInitor = senceInitor;
        Host.CreatePlaceholder("TestCamera", cameraManager.transform);
        Transform cvsGame = Host.CreatePlaceholder("cvsGame").transform;
        Host.CreatePlaceholder("palPause", cvsGame).SetActive(false);
        // The UI type must derive from GameUiBaseManager or the cast throws; its joystick is a
        // child of cvsGame.
        if (ui != null)
        {
            ((GameUiBaseManager)cvsGame.gameObject.AddComponent(ui)).virualJoy = Add<VirtualJoystick>("virualJoy", cvsGame);
        }
        return control;
    }

    // Scenery that moves on its own: a circling object and one that follows a three-point spline.
    static void Movers()
    {
        CircleMovement circle = Add<CircleMovement>("circleMover");
        circle.r = 2;
        circle.dotCircle = new Vector3(0, 3, 30);
        Spline spline = Add<Spline>("spline");
        for (int i = 0; i < 3; i++)
        {
            // Positions are (4i - 4, 2 + i % 2, 30): i = 0 gives (-4, 2, 30), 1 gives (0, 3, 30),
            // 2 gives (4, 2, 30), a raised middle at the circle centre's depth.
            Host.CreatePlaceholder("point" + i, spline.transform).transform.position = new Vector3(4 * i - 4, 2 + i % 2, 30);
        }
        AcherySpineAnimator spineMover = Add<AcherySpineAnimator>("spineMover");
        spineMover.spline = spline;
        spineMover.speed = 0.2f;
    }
}

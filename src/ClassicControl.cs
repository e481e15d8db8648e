/*
 * Runs a two-player classic archery match between the local player and an AI opponent, as a
 * per-frame state machine driven by the shared `status` field. Awake builds the scene, UI,
 * shooters and targets, and Start picks the first target and the arrow speeds. After that, each
 * state handler or delayed NoticeNextStatus call moves `status` on to the next step. Turns
 * alternate through ClassicDataManager.curPlayerIndex, and comleteCount counts the shots in one
 * arrow pair. When both players have shot, NextArrowPrepare uses up an arrow, judges the round
 * and, through winCount, either ends the match after round 2 or 3 or goes into repeated overtime
 * rounds. FinishGame then pays rewards and records stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 经典模式游戏控制模块
public class ClassicControl : GameControl
{
    /// <summary>
    /// Set by ChangePlayerPrepare. While it is true, GotoPlayerTurn only replays the camera turn
    /// display and does not swap shooters again.
    /// </summary>
    public bool isTurnPrepare = false;                                      // 转换手机是否已经准备
    /// <summary>
    /// Shots finished in the current arrow pair. shoot, OtherShootParamPrepare and AimTimeOutProc
    /// each add one, and a timeout counts as a shot. At 2 the next status becomes nextArrow, and
    /// NextArrowPrepare sets it back to 0.
    /// </summary>
    public int comleteCount;                                                //完成的射箭数量            


    /// <summary>
    /// Net round balance. NextArrowPrepare adds 1 for a round win and subtracts 1 for a loss, and a
    /// draw leaves it unchanged. NextRoundPrepare decides the match from it.
    /// </summary>
    private int winCount;                                                   // 胜利次数
    public ClassicUiManager classicUiManager;


    /// <summary>
    /// Delay before leaving judgeWhoWin in normal rounds. Overtime uses
    /// GameConfig.judgeWhoWinOverTime instead.
    /// </summary>
    public float timeJudgeWhoWin;                                           // 判断完整轮输赢时间

    /// <summary>
    /// Velocity change given to the AI's arrow along its aim direction. CalOtherArrowImpulse
    /// replaces the default of 10 at start.
    /// </summary>
    protected float otherArrowImpulse = 10;                                  // 其他玩家的箭初速度大小的调节器（箭的速度是可以增加的）
    protected float otherTotalAimTime;                                      // 瞄准时间
    protected bool isAimPrepare = false;                                    // 是否已经瞄准准备
    protected bool isOtherAimPrepare = false;                               // 其他玩家是否开始瞄准


    /// <summary>
    /// Length of one AI aim step in seconds. SetAiAimAction sets it to 0.5 for every step type.
    /// </summary>
    protected float otherAimInterval;                                       // 瞄准间隔时间
    /// <summary>
    /// Intermediate point the AI turns toward during the current aim step. It is otherHitPos plus a
    /// random offset.
    /// </summary>
    protected Vector3 otherTargetPoint;                                     // 瞄准点
    /// <summary>
    /// Final point the AI arrow is fired at, chosen once per AI turn by GetOtherShootPos.
    /// </summary>
    protected Vector3 otherHitPos;                                          // 射中箭靶的位置

    /// <summary>
    /// Number of aim steps the AI makes before it releases the arrow.
    /// </summary>
    protected int otherAimCount;                                            // 瞄准次数
    protected int otherCurAimCount ;                                        // 当前瞄准移动次数
    /// <summary>
    /// Radius of the random offset around otherHitPos for the current aim step. Larger values give
    /// wider sweeps.
    /// </summary>
    protected float otherAimDist ;                                          // 瞄准距离
    protected float speedOtherMove;                                             // 瞄准速度
    /// <summary>
    /// Turn rate passed to LookatPoint on every frame of the current aim step.
    /// </summary>
    protected float otherAimDegreesDelta;                                       // 瞄准的变化的角度

    /// <summary>
    /// Time spent in the current aim step. It is clamped to otherAimInterval so the end-of-step
    /// equality test can match exactly.
    /// </summary>
    protected float otherAimStepTime;                                       // AI瞄准动画每次运动时间
    /// <summary>
    /// Set once the AI has made all its aim steps. It keeps DoAiAimAction from doing anything until
    /// OtherShootParamPrepare clears it.
    /// </summary>
    protected bool isOtherAimOver = false;                                  // AI更换瞄准目标时间是否结束

    /// <summary>
    /// Set by IsAiShootOtherTarget when the AI picks the opponent's target. It widens the first aim
    /// sweeps and is cleared after each AI shot.
    /// </summary>
    public bool isAiHitOtherBrilde;                                        // AI是否会去打悬挂的靶
    /// <summary>
    /// Set through SetPlayerHitWrongTarget. It makes IsAiShootOtherTarget more likely to aim at the
    /// other target in rounds 1 and 2.
    /// </summary>
    public bool isPlayerHitOtherBrilde;                                    // 玩家是否打了悬挂靶

    /// <summary>
    /// Target of the player who is not shooting. Its "ban" child is switched on while the current
    /// shooter plays.
    /// </summary>
    protected GameObject otherBridle;                                        // 对方玩家的靶

    public ClassicStateMachine classicStateMachine;

    /// <summary>
    /// True while the overtime heartbeat loop in PlayHeartBeatWhenOverTime should keep playing.
    /// </summary>
    public bool isPlayHeartBeat = false;

    private void Awake()
    {
        // init must run first, because the field resets and shooter setup below need senceInitor,
        // cameraManager and the round data that it creates.
        init();
        // 胜利次数
        winCount = 0;
        // 瞄准时间
        aimTime = 0;
        // 射箭倒计时是否显示
        isTimeCritical = false;
        isTurnPrepare = false;
        isBowInRange = true;
        addTimeArrowAndSight = 0;
        status = ShootStatus.showSence;
        shootResult = ShootResult.outBridle;
        isOtherAimPrepare = false;
        isAiHitOtherBrilde = false;
        isPlayerHitOtherBrilde =  false;

        // Shooter slot 0 is always set up as the local player and slot 1 as the opponent,
        // whichever side init placed them on.
        for (int i = 0; i < 2; i++)
        {
            bool isSelf = false;
            if (i == 0)
            {
                isSelf = true;
            }
            senceInitor.shooters[i].transform.GetComponent<ShooterManager>().Init(i, isSelf);
        }
        cameraManager.Init();

        // In aim view mode 1 the shoot camera starts from its alternative start rotation.
        if (GameConfig.aimViewMode == 1)
        {
            cameraManager.ResetShootCameraStartRotation(true);
        }
    }


    private void Start()
    {
        StartProc();
    }

    /// <summary>
    /// 计算其他玩家大力设3 初速度的大小
    /// </summary>
    /// <param name="distBridle"></param>
    /// <param name="equipData"></param>
    public virtual void CalOtherArrowImpulse(float distBridle, EquipData equipData)
    {
        //武器的力量加成
        float strengthAddBuf = EquipDataManager.GetEquipPropData(equipData, PropType.strength, 0);

        // A negative strength bonus is clamped to 0, so equipment can shorten the flight time but
        // never lengthen it.
        if (strengthAddBuf < 0)
        {
            strengthAddBuf = 0;
        }

        // 设定距离
        float designDist = 10f;
        // 10米的速度
        float designVelocity = 10;
        // 达到10米的时间
        float arrowFlyTime = GameConfig.arrowFlyTime;
        // 设定到目标的距离时间
        float toTargetTime = arrowFlyTime + (distBridle - designDist) / designDist * arrowFlyTime;
        // 出箭时间不小于0.2秒
        float minToTargetTime = 0.2f;
        // 计算出箭时间
        toTargetTime /= (1+ strengthAddBuf); 
        // The target flight time works out to arrowFlyTime × distBridle / 10 / (1 + strength),
        // with a minimum of 0.2 s. For example, with arrowFlyTime 0.5, distance 30 and strength
        // 0.5, this is 1.5 / 1.5 = 1.0 s, so the impulse is 10 × 3 / 1.0 = 30. The impulse is the
        // average speed needed to cover the distance in that time.
        toTargetTime = toTargetTime < minToTargetTime ? minToTargetTime : toTargetTime;
        // 计算力量
        otherArrowImpulse = designVelocity * ((distBridle) / designDist) / toTargetTime;
    }


    /// <summary>
    /// 更新环节
    /// </summary>
    private void Update()
    {
        // While a game UI control is being clicked, the state machine is not advanced at all for
        // that frame.
        if (classicUiManager.isGameUiClick)
        {
            return;
        }
 
        classicStateMachine.StateUpdate();
       
    }
    #region 初始化准备
    protected override void init()
    {
        // The order below matters. Config and round data come first, because InitSence reads
        // GetCurClassicData().self. InitGameUi has to run before InitGameObjAndParam, which
        // searches children of classicUiManager.
        ReadConfData();

        ClassicDataManager.InitRoundData();

        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();

        // 初始化场景
        InitSence();

        InitGameUi();

        // 初始化游戏关卡参数
        InitGameObjAndParam();

        // When the local player is in slot 2, both shooters' local x positions are mirrored, which
        // swaps their sides of the field.
        for (int i = 0; i < 2; i++)
        {
            if (ClassicDataManager.GetCurClassicData().self == 2)
            {
                Vector3 position = senceInitor.shooters[i].transform.localPosition;
                position.x = -position.x;
                senceInitor.shooters[i].transform.localPosition = position;
            }
        }

        senceInitor.CreateBridleForClassic();

        // 初始化经典模式环境
        environmentManager.AwakeProc();
    }

    protected override void InitGameObjAndParam()
    {
        // All the managers below are found by child name under the UI prefab's GameInfo object, so
        // renaming those children breaks lookup.
        senceInitor.gameInfo = classicUiManager.transform.Find("GameInfo").gameObject;

        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
        aimTimeManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<AimTimeManager>();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>(); 
    }

    public override void InitGameUi()
    {
        string path = ResourceManager.pathGameCorePref;
        path += "ClassicUiController";

        // Loads the classic UI prefab from the core prefab folder and keeps its ClassicUiManager.
        classicUiManager = ResourceManager.CreateGameObjFullPath(path).GetComponent<ClassicUiManager>();
    }
    // 初始化场景
    protected override void InitSence()
    {
        //  初始化发射者和关卡
        InitShooter();
        // 游戏控制
        senceInitor.gameController = this.transform.gameObject;

        // 设置当前射箭者
        shooterManager = senceInitor.shooters[ClassicDataManager.GetCurClassicData().self - 1].GetComponent<ShooterManager>();
    }


    // 读取配置信息
    protected override void ReadConfData()
    {
        // The base config is read first, then the classic-specific timers used by
        // ChangeShootStatusDelay are added.
        base.ReadConfData();

        timeBtwRound = GameConfig.timeBtwRound;
        timeWhenMoveCnt = GameConfig.timeWhenMoveCnt;
        timeWhenshowResult = GameConfig.timeWhenshowResult;
        timeJudgeWhoWin = GameConfig.judgeWhoWinTime;

    }


    // 重置靶等
    protected override void ResetCurBridle()
    {
        this.bridle = senceInitor.GetCurBridle();

        this.bridleManager = this.bridle.GetComponent<BridleManager>();

        this.otherBridle = senceInitor.GetOtherBridle();
        // 关闭遮挡
        bridle.transform.Find("ban").gameObject.SetActive(false);

        otherBridle.transform.Find("ban").gameObject.SetActive(true);

        // The local arrow speed is calculated from the round's design distance, not from the
        // measured distance to the target.
        CalArrowImpulse(GetBridleDesignDistance());

        outBridleZ = bridle.transform.position.z;
        // outBridleZ is the target's z plus one arrow length, which is the capsule height scaled
        // by the arrow's z scale. CheckArrowOutBridle treats arrows past this point, plus a
        // buffer, as misses.
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height * shooterManager.arrow.transform.localScale.z;

    }


    public override float GetBridleDesignDistance()
    {
        ClassicSoloData curClassicsData = ClassicDataManager.GetCurClassicData();
        // gameRound is 1-based, so round 1 reads roundDatas[0] and overtime (round 4) reads
        // roundDatas[3].
        return curClassicsData.roundDatas[ClassicDataManager.gameRound - 1].distBridle;
    }


    /// <summary>
    /// 检测是否弓在可拉范围内
    /// </summary>
    void CheckBowInRange()
    {
    }
    /// <summary>
    /// 游戏开始，初始化
    /// </summary>

    protected override void StartProc()
    {
        // 现在目标靶
        ResetCurBridle();

        // Starts the UI side of the match after the first target has been chosen.
        classicUiManager.BeginClassicGame();

        status = ShootStatus.showSence;
        // Adds one to the classic play counter.
        GameDataManager.SetStatData(GameStatisticsType.classicRecord, GameDataManager.classicPlayCount + 1);

        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 1, ClassicDataManager.GetCurClassicData().umengID, string.Empty, 0, 0);

        SetReturnCvs("cvsClassicSelect");
        // 启动时设置其他玩家的初速度
        InitOtherParam();

    }

    protected void InitOtherParam()
    {
        ShooterManager otherShooter = GetOtherShooter();

        // The AI arrow speed uses the same design distance as the player's, scaled by the AI bow's
        // strength bonus.
        CalOtherArrowImpulse(GetBridleDesignDistance(), otherShooter.bowData);
    }


    public ShooterManager GetOtherShooter()
    {
        // Asks the scene initializer for the shooter manager at index 1.
        return senceInitor.GetShooterManager(1);
    }

    #endregion


    #region 射击状态处理方法

    /// <summary>
    /// 更新过程处理方法
    /// </summary>
    protected override void UpdateProc()
    {
        // This dispatch runs one handler per frame for the current status. Statuses not listed
        // here, such as moveToBridleCenter, aimTimeOut, judgeWhoWin and gameOver, only move on
        // through the timers that ChangeShootStatusDelay schedules.
        if (classicUiManager.isGameUiClick)
        {
            return;
        }
        // 空闲
        if (status == ShootStatus.idle)
        {
            IdleProc();
        }
        // 显示场景
        else if(status == ShootStatus.showSence)
        {
            ShowPlayerTurn();
        }
        else if(status == ShootStatus.nextDrawPrepare)
        {
            DrawPrepare();
        }
        // 拉住箭
        else if (status == ShootStatus.drawArrow)
        {
            DrawArrow();
        }
        // 射箭瞄准中
        else if (status == ShootStatus.aiming)
        {
            aimBeforeShoot();
        }
        // 射箭预测
        else if (status == ShootStatus.shootForecast)
        {
            ShootForecast();
        }
        // 射箭射击中
        else if (status == ShootStatus.shooting)
        {
            ShootingProc();

        }
        else if (status == ShootStatus.otherShooting)
        {
            OtherShootingProc();
        }
        // 显示射箭结果
        else if (status == ShootStatus.showResult)
        {
            ShowResultProc();
        }
        else if (status == ShootStatus.finish)
        {
            FinishGame();
        }
        else if(status == ShootStatus.otherTurn || status == ShootStatus.selfTurn)
        {
            GotoPlayerTurn();
        }
        else if(status == ShootStatus.otherDrawArrow)
        {
            OtherDrawArrow();
        }
        else if(status == ShootStatus.otherAim)
        {
            OtherAiming();
        }
        else if(status == ShootStatus.nextArrow)
        {
            NextArrowPrepare();
        }
        else if(status == ShootStatus.nextRound)
        {
            NextRoundPrepare();
        }

    }

    public override void beginShoot()
    {
        // Skips straight to the draw step.
        status = ShootStatus.drawArrow;

    }

    protected override void ResetShooter()
    {
        // Moving targets use a separate rotation reset for the shooter.
        if (bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget())
        {
            shooterManager.ResetMoveShootRotation();
        }
        else
        {
            shooterManager.ResetShootRotation();
        }
    }
    /// <summary>
    /// 射箭
    /// </summary>
    public override void shoot()
    {
        // Resets the forecast timer and ring prediction so that the forecast phase that follows
        // starts from zero.
        shootForestLastTime = 0;
        isPreCalRings = false;
        // Counts the player's shot toward the pair of two that ends an arrow.
        comleteCount++;
        aimTimeManager.isTiming = false;

        MusicManager.PlaySound("sound/ArrowShoot");

        //场景Log
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(shooterManager.arrow.transform.forward);

        // shootResult is read further down, after this call has calculated the arrow velocity and
        // the result evaluation.
        AddVelocityAndCalResultEvaluate();

        classicUiManager.EndAimTime();

        // The target stops moving so the arrow hits it where it is. DrawPrepare resumes it.
        bridleManager.movement.GetComponent<TargetMovement>().PauseMove();

        // Detaching the arrow lets it fly free of the shooter's transform. isArrowNew marks that a
        // new arrow is needed.
        shooterManager.arrow.transform.SetParent(null);

        shooterManager.isArrowNew = false;

        classicUiManager.RefreshClassicArrowCountUi();

        HideBowAndShooter();

        // The bow and shooter are hidden briefly and shown again after 0.12 s.
        Invoke("ResetBowAndShooter", 0.12f);

        StartCoroutine(shooterManager.ShowArrowEffectDelay(0));

        // Every released arrow, including the player's, is counted by the match AI.
        ClassicMatchAi.GetInstance().AddArrowCount();

        cameraManager.ResetViewField();

        StartCoroutine(PlayArrowShotingSoundDelay(0));

        if (isPlayHeartBeat)
        {
            isPlayHeartBeat = false;
        }

        // A perfect shot makes the arrow spin during its flight.
        if (shootResult == ShootResult.perfect)
        {
            shooterManager.arrow.transform.GetComponent<ArrowObj>().StartRotaion();
        }
    }

    // 重写完成游戏
    public override void FinishGame()
    {
        // The try-once equipment check runs whether or not score can be submitted.
        EquipDataManager.CheckIsTryOnce();
        // Rewards and stats are only applied when CDManager allows a score submit. Otherwise only
        // an error is logged, and the UI and music shutdown below still run.
        if (CDManager.CanSubmitScore())
        {
           // 每日任务完成匹配赛数量
            DailyDataManager.AddCompPercetCount(TaskType.completeClassic, 1);

            bool isGetScore = false;
            // Base experience is (expMuti + 50 × (level − 1)) × skill bonus, floored. For example,
            // with expMuti 100, level 3 and a bonus of 1.2, this is 240. A draw pays 75% (180) and
            // a loss 50% (120).
            int expAdd = Mathf.FloorToInt((GameConfig.expMuti + 50 * (ClassicDataManager.curLevel - 1)) * EquipDataManager.GetPropAdd(PropType.skill));

            if (ClassicDataManager.gameResult == GameResult.win)
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);

                // Win gold is the entry fee × (1 + bounds bonus). For example, a fee of 200 with a
                // bonus of 0.1 pays 220, and 110 of that is added to the classicWinGold stat.
                int goldAdd = Mathf.FloorToInt(ClassicDataManager.GetCurClassicData().fee * (1f + EquipDataManager.GetPropAdd(PropType.bounds)));
                GameDataManager.ChangeGold(goldAdd);
                GameDataManager.ChangeDiamond(ClassicDataManager.GetCurClassicData().reward);

                GameDataManager.SetStatData(GameStatisticsType.classicWin, GameDataManager.classicWinCount + 1);
                GameDataManager.SetStatData(GameStatisticsType.winSteak, GameDataManager.winSteakCount + 1);
                GameDataManager.SetStatData(GameStatisticsType.classicWinGold, GameDataManager.classicWinGold + goldAdd/ 2);

                int leaderboardIndex = 0;

                // Sends the cumulative classic win gold to leaderboard 0.
                GameSDKManager.s_instance.BeginSubmitGGPScoreProc(GameDataManager.classicWinGold, leaderboardIndex);

                // Stores the submit time for the next CanSubmitScore check.
                CDManager.SetLastSubmitScoreTime();

                isGetScore = true;

                // 每日任务赢 Random赛
                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);

                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMultiGold);

                UmengTrack.Track(UmengTrack.TRACK_ID.Bonus, 5, string.Empty, string.Empty, goldAdd, 0);
            }
            else if(ClassicDataManager.gameResult == GameResult.draw)
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);

                // A draw still counts as a classic win and extends the win streak, but it gives no
                // gold, diamonds or leaderboard submit.
                expAdd = Mathf.FloorToInt(expAdd * 0.75f);

                GameDataManager.SetStatData(GameStatisticsType.classicWin, GameDataManager.classicWinCount + 1);
                GameDataManager.SetStatData(GameStatisticsType.winSteak, GameDataManager.winSteakCount + 1);

                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winClassic);
                EquipDataManager.CheckHasUnlockedEquip(EquipUnlockCond.winMulti);

                // 每日任务赢 Random赛
                DailyDataManager.AddCompPercetCount(TaskType.winGameTimes, 1);
            }
            else
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);

                expAdd = Mathf.FloorToInt(expAdd * 0.5f);

                // Only a loss resets the win streak.
                GameDataManager.SetStatData(GameStatisticsType.winSteak, 0);
                GameDataManager.gameFailedCount++;
            }

            GameDataManager.ChangeExp(expAdd);

            // isGetScore is only true for a win, so draws and losses send the same level event
            // code 3.
            if(isGetScore)
            {
                UmengTrack.Track(UmengTrack.TRACK_ID.Level, 2, ClassicDataManager.GetCurClassicData().umengID, string.Empty, 0, 0);
            }
            else
            {
                UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, ClassicDataManager.GetCurClassicData().umengID, string.Empty, 0, 0);
            }

            // The match AI receives the match outcome after the rewards have been applied.
            ClassicMatchAi.GetInstance().BalanceEvaluate(isGetScore);
        }
        else
        {
            Debug.LogError("multidata is invalid");
        }

        GameSDKManager.s_instance.HideBanner();//关闭BANNER广告
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        classicUiManager.OverGame();

        // gameOver has no handler in UpdateProc, so the match stops advancing here.
        status = ShootStatus.gameOver;
    }
    #endregion

    /// <summary>
    /// 重置后续下着状态
    /// </summary>
    protected override void NoticeNextStatus()
    {
        // Called through Invoke after the delay set by ChangeShootStatusDelay. Each branch moves
        // on from a timed display state: a result moves to the target close-up, and after the
        // close-up play either passes to the other side or, once both have shot, moves to
        // nextArrow.
        if (status == ShootStatus.showResult)
        {

            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.otherShowResult)
        {
            // 对方玩家击中了靶子

            status = ShootStatus.otherMoveToBridleCenter;
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
            {
                status = ShootStatus.selfTurn;
            }
        }
        else if(status == ShootStatus.moveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
            {
                status = ShootStatus.otherTurn;
            }
        }
        else if (status == ShootStatus.aimTimeOut)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
            {
                // After a timeout the turn goes to whichever side did not just time out.
                if (shooterManager.isSelf)
                {
                    status = ShootStatus.otherTurn;
                }
                else
                {
                    status = ShootStatus.selfTurn;
                }
            }
        }
        else if(status == ShootStatus.otherIdle)
        {
            // OtherIdle switches straight to the AI draw step.
            OtherIdle();
        }
        else if(status == ShootStatus.judgeWhoWin)
        {
            // The judgeWhoWin display is followed by NextRoundPrepare through the nextRound state.
            status = ShootStatus.nextRound;
        }
    }

    /// <summary>
    /// IdleProc starts this loop with no delay in overtime. While isPlayHeartBeat stays true, it
    /// plays a heartbeat and starts itself again one second later.
    /// </summary>
    IEnumerator PlayHeartBeatWhenOverTime(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The loop stops as soon as shoot or the aim time-out clears the flag.
        if (isPlayHeartBeat)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.heartbeat, -1);

            StartCoroutine(PlayHeartBeatWhenOverTime(1f));
        }
       
    }


    #region 单次射击模块

    /// <summary>
    /// 准备绘制弓箭
    /// </summary>
    public override void DrawPrepare()
    {
        // Both targets are reset before each draw, so positions left over from the previous arrow
        // are cleared.
        senceInitor.ResetBridlesForClassic();

        cameraManager.ResetShootCamera();

        cameraManager.isCameraBackStart = false;
        cameraManager.isCameraGoAhead = false;

        // The pause button is shown again for the player's draw.
        GameObject btnPauseGame = classicUiManager.btnPauseGame.gameObject;
        btnPauseGame.SetActive(true);
        isEnterBridle = false;
        // Target movement paused at the last release starts again.
        bridleManager.movement.GetComponent<TargetMovement>().ResumeMove();

        status = ShootStatus.drawArrow;
    }

    // 前往下一个角色
    public override void GotoPlayerTurn()
    {
        // The shooter swap and hit flag resets run only once per turn change. After that, each
        // frame only drives the camera's turn display.
        if (!isTurnPrepare)
        {
            ChangePlayerPrepare();
            isEnterBridle = false;
            addTimeArrowAndSight = 0;
            isHitBridle = false;
        }

        cameraManager.ShowPlayerTurn();

    }


    protected virtual void ChangePlayerPrepare()
    {
        // Toggles the turn between index 0 and 1.
        ClassicDataManager.curPlayerIndex = 1 - ClassicDataManager.curPlayerIndex;
        shooterManager = GetCurShooter();

        cameraManager.ResetShootCamera();

        bridle = senceInitor.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        otherBridle = senceInitor.GetOtherBridle();

        // The new shooter's target has its cover off and the opponent's target has it on, as in
        // ResetCurBridle.
        bridle.transform.Find("ban").gameObject.SetActive(false);

        otherBridle.transform.Find("ban").gameObject.SetActive(true);

        cameraManager.ResetShootCameraPosForChangeTurn();

        isTurnPrepare = true;

    }

    protected ShooterManager GetCurShooter()
    {
        // The mapping from turn index to shooter slot depends on which slot is local. With self 1,
        // index 0 is shooters[0]. With self 2, index 0 is shooters[1].
        if(ClassicDataManager.GetCurClassicData().self == 1)
        {
            return senceInitor.shooters[ClassicDataManager.curPlayerIndex].GetComponent<ShooterManager>();
        }

        return senceInitor.shooters[1 - ClassicDataManager.curPlayerIndex].GetComponent<ShooterManager>();
    }

    #endregion

    public void OtherDrawIdleProc()
    {
        // The random pause of 0.2 to 0.6 s before NoticeNextStatus makes the AI's idle length vary
        // from turn to turn.
        float idleTime = UnityEngine.Random.Range(0.2f, 0.6f);

        Invoke("NoticeNextStatus", idleTime);
    }

    
    public virtual void OtherShoot()
    {
        // Counting the shot, pausing the target and resetting the forecast have to happen before
        // the velocity is applied.
        OtherShootParamPrepare();

        MusicManager.PlaySound("sound/ArrowShoot");

        OtherCalAndArrowAddVelocity();

        shooterManager.arrow.transform.SetParent(null);
        shooterManager.isArrowNew = false;

        classicUiManager.RefreshClassicArrowCountUi();

        aimTimeManager.isTiming = false;
        HideBowAndShooter();
        Invoke("ResetBowAndShooter", 0.2f);
        shooterManager.ShowArrowEffect();

        cameraManager.ResetViewField();

        // The AI shot goes through the same forecast phase as the player's. ShootForecast sends it
        // on to otherShooting.
        status = ShootStatus.shootForecast;

        MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot, -1);

        // Both target-choice flags are cleared after every AI shot, so the memory of the player
        // hitting the wrong target lasts only until the AI's next shot.
        RestAiBehavio();

    }

    /// <summary>
    /// 重置当局Ai行为
    /// </summary>
    protected void RestAiBehavio()
    {
        if(isAiHitOtherBrilde)
        {
            isAiHitOtherBrilde = false;
        }
        if(isPlayerHitOtherBrilde)
        {
            isPlayerHitOtherBrilde = false;
        }
    }


    /// <summary>
    /// 计算并且添加力速度
    /// </summary>
    protected void OtherCalAndArrowAddVelocity()
    {
        // 计算命中点方向和力度

        Vector3 dir = (otherHitPos - shooterManager.arrow.transform.position).normalized;

        // 计算四元素
        Vector3 eulerAngle = Quaternion.FromToRotation(Vector3.forward, dir).eulerAngles;

        // The recorded angle is the rotation from world forward to the aim direction, not the
        // arrow's current facing.
        shooterManager.arrow.GetComponent<ArrowObj>().RecordEulerAngle(eulerAngle);
        Rigidbody rb = shooterManager.arrow.GetComponent<Rigidbody>();

        // The arrow is fired straight along the line from the arrow to otherHitPos.
        // ForceMode.VelocityChange adds otherArrowImpulse as a velocity, whatever the arrow's
        // mass.
        Vector3 force = dir * otherArrowImpulse;

        rb.AddForce(force, ForceMode.VelocityChange);

        // The camera reloads its config before calculating the flight time from the velocity and
        // the follow speed it uses toward the target.
        cameraManager.ReadConfData();

        cameraManager.CalShootingTime(force);
        cameraManager.CalCameraToBridleSpeed();

    }

    /// <summary>
    /// 其他玩家射箭前的参数准备
    /// </summary>
    private void OtherShootParamPrepare()
    {
        classicUiManager.EndAimTime();
        // Clearing this lets DoAiAimAction run again on the AI's next turn.
        isOtherAimOver = false;

        comleteCount++;

        bridleManager.movement.GetComponent<TargetMovement>().PauseMove();

        shootForestLastTime = 0;
        isPreCalRings = false;

    }

    /// <summary>
    /// 游戏更新过程
    /// </summary>
    public virtual void GotoNextArrow()
    {
        // Resets both shooters for the next arrow.
        senceInitor.ResetShooters();
    }


    public override void NextArrowPrepare()
    {
        // The arrow pair starts again, and the per-turn aim setup flags are cleared so that the
        // next AI turn chooses a new hit point.
        comleteCount = 0;
        isEnterBridle = false;
        isOtherAimPrepare = false;
        isAimPrepare = false;
        // One arrow is used up per pair of shots, so a round lasts for as many pairs as the
        // starting arrowCount.
        ClassicDataManager.arrowCount--;

        GotoNextArrow();
        // Shooters are reset before the round-over check, so they are fresh whether play continues
        // or the round ends.
        if (ClassicDataManager.arrowCount <= 0)
        {
            SetReturnCvs("cvsClassicFinish");

            GameResult resultGame = ClassicDataManager.CalRoundResult();

            if (resultGame == GameResult.win)
            {
                winCount++;

                resultGame = GameResult.win;
            }
            else if (resultGame == GameResult.fail)
            {
                winCount--;
                resultGame = GameResult.fail;
            }
            else
            {
                resultGame = GameResult.draw;
            }
            status = ShootStatus.judgeWhoWin;
            // Rounds 1 to 3 show the round result. In overtime the match result is stored right
            // away.
            if (ClassicDataManager.gameRound < 4)
            {
                
                classicUiManager.ShowRoundResult(resultGame);
            }
            else
            {
                ClassicDataManager.gameResult = ClassicDataManager.CalRoundResult();
                if (ClassicDataManager.gameResult != GameResult.draw)
                {
                    classicUiManager.ShowOverTimeResult(resultGame);
                }
                else
                {
                    // A drawn overtime skips the result display, the score tracking and the timer,
                    // and goes straight to NextRoundPrepare, which starts another overtime.
                    status = ShootStatus.nextRound;
                    return;
                }
            }

            TrackRoundScore();

            ChangeShootStatusDelay();
        }
        else
        {
            // While arrows remain, the turn passes to the side that did not shoot last.
            if (shooterManager.isSelf)
            {
                status = ShootStatus.otherTurn;
            }
            else
            {
                status = ShootStatus.selfTurn;
            }
        }
    }
    /// <summary>
    /// 埋点记录
    /// </summary>
    private void TrackRoundScore()
    {
        // For example, level 3, round 2 gives "classic_score_3_set2".
        string label = "classic_score_" + ClassicDataManager.curLevel + "_set" + ClassicDataManager.gameRound;
        string attribute = string.Empty;
        int score = 0;

        if (ClassicDataManager.gameRound == 4)
        {
            attribute = ClassicDataManager.GetExtraDist(true).ToString();
            // In overtime the score is the extra distance × 100, floored. For example, 0.237 gives
            // 23.
            score = Mathf.FloorToInt(ClassicDataManager.GetExtraDist(true) * 100);
        }
        else
        {
            attribute = ClassicDataManager.GetScore(true).ToString();
            score = ClassicDataManager.GetScore(true);
        }

        UmengTrack.Track(UmengTrack.TRACK_ID.gameScore, score, label, attribute, 0, 0);

    }

    /// <summary>
    /// 前往下一局
    /// </summary>
    public virtual void NextRoundPrepare()
    {
        // After round 2, only a 2–0 result ends the match. Any other balance goes on to round 3.
        if (ClassicDataManager.gameRound == 2)
        {
            // 2局游戏胜负判断
            if (winCount >= 2)
            {
                ClassicDataManager.gameResult = GameResult.win;
                status = ShootStatus.finish;
                return;
            }
            else if (winCount <= -2)
            {
                ClassicDataManager.gameResult = GameResult.fail;
                status = ShootStatus.finish;
                return;
            }
        }
        else if (ClassicDataManager.gameRound == 3)
        {
            // 3局游戏胜负判断
            if (winCount > 0)
            {
                ClassicDataManager.gameResult = GameResult.win;
                status = ShootStatus.finish;
                return;
            }
            else if (winCount < 0)
            {
                ClassicDataManager.gameResult = GameResult.fail;
                status = ShootStatus.finish;
                return;
            }
        }
        else if (ClassicDataManager.gameRound == 4)
        {
            //加时赛游戏
            ClassicDataManager.gameResult = ClassicDataManager.CalRoundResult();
            // A drawn overtime resets scores and wind and plays again straight away. It does not
            // reset the targets and does not show the overtime countdown.
            if (ClassicDataManager.gameResult == GameResult.draw)
            {
                // 平分继续加时
                ClassicDataManager.ResetRoundData();
                environmentManager.ResetWindParam(0);
                classicUiManager.ResetScore();
                classicUiManager.SetRound();

                if (shooterManager.isSelf)
                {
                    status = ShootStatus.otherTurn;
                }
                else
                {
                    status = ShootStatus.selfTurn;
                }
                return;
            }
            else
            {
                status = ShootStatus.finish;
                return;
            }
        }

        // Nothing here sets gameRound, but it is read again after ResetRoundData, so the overtime
        // branch below applies when that call leaves it at 4.
        ClassicDataManager.ResetRoundData();
        
            senceInitor.ResetBridlesForClassic();

        // The round's target and arrow speed are chosen again from the new round's design
        // distance.
        ResetCurBridle();
        environmentManager.ResetWindParam(0);
        classicUiManager.ResetScore();
        classicUiManager.SetRound();

        if (ClassicDataManager.gameRound == 4)
        {
            // 进入加时赛倒数准备
            status = ShootStatus.overTimePrepaer;
            // Overtime waits for the UI countdown, and OverTimeEndProc then passes the turn.
            classicUiManager.OverTimePrepare();
        }
        else if (shooterManager.isSelf)
        {
            status = ShootStatus.otherTurn;
        }
        else
        {
            status = ShootStatus.selfTurn;
        }
    }

    /// <summary>
    /// 加时赛倒计时结果
    /// </summary>
    public void OverTimeEndProc()
    {
        // The first overtime turn goes to the side that did not shoot last.
        if (shooterManager.isSelf)
        {
            status = ShootStatus.otherTurn;
        }
        else
        {
            status = ShootStatus.selfTurn;
        }
    }


    /// <summary>
    /// 显示射击结果
    /// </summary>
    public override void ChangeShootStatusDelay()
    {
        if (status == ShootStatus.showResult)
        {
            if(isHitBridle)
            {
                // A hit shows the result for timeWhenshowResult. A miss waits for
                // GameConfig.timeWaitWhenOutBridle.
                Invoke("NoticeNextStatus", timeWhenshowResult);
            }
            else
            {
                Invoke("NoticeNextStatus", GameConfig.timeWaitWhenOutBridle);
            }
        }
        else if (status == ShootStatus.otherShowResult)
        {
            Invoke("NoticeNextStatus", timeWhenshowResult);
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt + GameConfig.timeAfterMoveCnt);
        }
        else if (status == ShootStatus.otherMoveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt + GameConfig.timeAfterMoveCnt);
        }
        else if(status == ShootStatus.judgeWhoWin)
        {
            float timeForWhoWin = timeJudgeWhoWin;
            // From round 4 onward, the result display uses the overtime duration.
            if(ClassicDataManager.gameRound >= 4)
            {
                timeForWhoWin = GameConfig.judgeWhoWinOverTime;
            }
            Invoke("NoticeNextStatus", timeForWhoWin);
        }
        else if(status == ShootStatus.nextRound)
        {
            Invoke("NoticeNextStatus", timeBtwRound);
        }
        else if(status == ShootStatus.aimTimeOut)
        {
            Invoke("NoticeNextStatus", GameConfig.aimTimeOutPromptTime);
        }
    }

    /// <summary>
    /// 检测箭是否超出射箭范围
    /// </summary>
    protected override void CheckArrowOutBridle()
    {
        // Only the z position is checked, so an arrow counts as a miss once it passes the target's
        // depth plus one arrow length and the buffer, whatever its x and y.
        float arrowZ = shooterManager.arrow.transform.position.z;

        // 离开目标范围
        if (arrowZ >= outBridleZ + GameConfig.outTargetBuffer)
        {
            isHitBridle = false;

            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget, -1);

            if (shooterManager.isSelf)
            {
                setShootStatus(ShootStatus.showResult);
            }
            else
            {
                setShootStatus(ShootStatus.otherShowResult);
            }

            // A point value of -1 shows a miss in the UI.
            GetGameUi().showPoint(-1, false);

            cameraManager.NoticeArrowOver();

            bridleManager.movement.GetComponent<TargetMovement>().PauseMove();

            // The missed arrow is destroyed after a delay so that it stays visible for a moment.
            Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
        }
    }

    /// <summary>
    /// 对方玩家射击计算命中位置
    /// </summary>
    /// <returns></returns>
    protected Vector3 CalOtherHitPosA(Vector3 bridleCenterPos)
    {
        //// 找到命中的圈
        // 环数概率（尽量接近实际概率）
        float predictedRings = 0;

        // Overtime uses the AI's tie-break shot model, and other rounds use its single-shot model.
        if (ClassicDataManager.gameRound == 4)
        {
            predictedRings = ClassicMatchAi.GetInstance().CalAiTieBreakShootResult();
        }
        else
        {
            predictedRings = ClassicMatchAi.GetInstance().CalAiOneShootResult();
        }

        // The predicted ring is stored as preRings, which IsShootWithSlowCamera compares with
        // GameConfig.minBullEye.
        preRings = predictedRings;
        //距离误差
        Vector3 shootPos = bridleCenterPos;
        Vector2 ringStep = Random.insideUnitCircle;
        ringStep = ringStep.normalized * GameConfig.radiusPerRing;

        shootPos.x += (11 - predictedRings) * ringStep.x;
        // The hit lands (11 − rings) ring radii from the center in a random direction. For
        // example, 10 rings puts it one ring radius out and 8 rings puts it three radii out.
        shootPos.y += (11 - predictedRings) * ringStep.y;

        return shootPos;
    }
    /// <summary>
    /// 对方玩家射击计算命中位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetOtherShootPos()
    {
        // IsAiShootOtherTarget can set isAiHitOtherBrilde, so this call belongs once per AI turn.
        // OtherAiming calls it only while setting up the turn.
        if(IsAiShootOtherTarget())
        {
            return CalOtherHitPosA(otherBridle.GetComponent<BridleManager>().GetBridleCenterPos());
        }

        return CalOtherHitPosA(bridle.GetComponent<BridleManager>().GetBridleCenterPos()); 
    }
    /// <summary>
    /// AI 是否打别的靶
    /// </summary>
    /// <returns></returns>
    public bool IsAiShootOtherTarget()
    {
        /// AI 记住对手打过悬挂靶 10% 概率降低其他概率
        if(isPlayerHitOtherBrilde)
        {
            // If the player hit the other target, the AI may answer in rounds 1 and 2. When the AI
            // leads, the chance is 1 in 2 (Random.Range(0, 2) gives 0 or 1). When it trails, the
            // chance is 1 in 5. When scores are level, it does not.
            if(ClassicDataManager.gameRound == 1 || ClassicDataManager.gameRound == 2)
            {
                if(ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] > ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
                {
                        if(Random.Range(0, 2) == 0)
                        {
                            isAiHitOtherBrilde = true;
                            return true;
                        }
                }
                else if(ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] < ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
                {
                         if(Random.Range(0, 5) == 0)
                        {
                            isAiHitOtherBrilde = true;
                            return true;
                        }
                }
            }
        }

        // The normal behavior never aims at the other target unless the check above already chose
        // it.
        if(ClassicMatchAi.GetInstance().GetAiBehavior() == AiBehavior.normal)
        {
            return false;
        }

        if(ClassicMatchAi.GetInstance().GetAiBehavior() == AiBehavior.winWithProvocation)
        {
            // This behavior aims at the other target on the turn where arrowCount is 2 in round 1.
            if(ClassicDataManager.gameRound == 1 && ClassicDataManager.arrowCount == 2)
            {
                isAiHitOtherBrilde = true;
                return true;
            }
        }

        if(ClassicMatchAi.GetInstance().GetAiBehavior() == AiBehavior.winWithProvocationAhead)
        {
            if(ClassicDataManager.gameRound == 2 && ClassicDataManager.arrowCount == 2)
            {
                // This behavior aims at the other target in round 2 when arrowCount is 2, but only
                // if roundResults[0] is fail.
                if(ClassicDataManager.roundResults[0] == GameResult.fail)
                {
                    isAiHitOtherBrilde = true;
                    return true;

                }
            }
        }

        if (ClassicMatchAi.GetInstance().GetAiBehavior() == AiBehavior.loseGiveUp)
        {
            if(ClassicDataManager.GetCurClassicData().self == 1)
            {
                if(!isAiHitOtherBrilde)
                {
                    if(ClassicDataManager.gameRound >= 1 && ClassicDataManager.gameRound <= 3)
                    {
                        if(ClassicDataManager.arrowCount == 1)
                        {
                            // Give-up behavior applies only when the local player is slot 1, in
                            // rounds 1 to 3 on the last arrow, and when the player leads by more
                            // than 9. For example, AI 15 and player 25 gives 24 < 25, which is
                            // true.
                            if(ClassicDataManager.otherScore[ClassicDataManager.gameRound - 1] + 9 < ClassicDataManager.selfScore[ClassicDataManager.gameRound - 1])
                            {
                                isAiHitOtherBrilde = true;
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// AI 瞄准
    /// </summary>
    public override void OtherAiming()
    {
        // 玩家选择点击瞄准状态点击
        CheckTouchWhenOtherTurn();

        // The AI's hit point, aim duration and step count are chosen once per turn. The flag is
        // cleared in NextArrowPrepare.
        if ( !isOtherAimPrepare)
        {
            isOtherAimPrepare = true;

            // 计算他的射击点
            otherHitPos = GetOtherShootPos();

            // 瞄准时间
            otherTotalAimTime = UnityEngine.Random.Range(GameConfig.otherMinAimTime, GameConfig.otherMaxAimTime);

            // Two thirds of the time (normalOffset 1 or 2), the AI takes 6 to 14 aim steps.
            // Otherwise it takes 10 to 24. Random.Range with ints excludes the maximum.
            int minAimCount = 10;
            int maxAimCount = 25;
            int normalOffset = UnityEngine.Random.Range(0, 3);
            if(normalOffset > 0)
            {
                minAimCount = 6;
                maxAimCount = 15;
            }
            // 计算瞄准次数
            otherAimCount = UnityEngine.Random.Range(minAimCount, maxAimCount);

            otherCurAimCount = 0;
        }
        
        // 没有超时
        if (!CheckTimeOut())
        {
            // Aiming stops for good once CheckTimeOut fires, because AimTimeOutProc then changes
            // the status.
            DoAiAimAction();

        }
    }

    private bool SetAiAimAction()
    {
        // 判定AI是否已经完成了目标计算
        otherCurAimCount++;
        // The call that follows the last step returns true, which tells DoAiAimAction to fire.
        // With otherAimCount 10, the AI makes 10 steps of 0.5 s, about 5 s, unless the aim timer
        // runs out first.
        if (otherCurAimCount > otherAimCount)
        {
            otherCurAimCount = 0;
            otherAimStepTime = 0;
            isOtherAimOver = true;

            // The AI's draw flag is cleared when it finishes aiming.
            if (shooterManager.isDrawing)
            {
                shooterManager.isDrawing = false;
            }

            return true;
        }
        // 计算下对角变化值和

        int jitterRoll = 0;
        otherAimStepTime = 0;
        int actionType = 1;
        // 前面3次强制
        if (otherCurAimCount <= 3)
        {
            actionType = 1;
        }
        else
        {
            // From the fourth step on, the step type is random from 1 to 4. That gives 25% wide
            // sweeps (1), 25% medium (2) and 50% fine adjustments (3 or 4).
            actionType = UnityEngine.Random.Range(1, 5);
        }
        // 根据偏移程度进行遍历，看看是微调还是大幅度变化

        if (actionType == 1)
        {
            // 没有对目标产生影响
            otherAimInterval = 0.5f;
            otherAimDist = UnityEngine.Random.Range(0, GameConfig.radiusPerRing * 5f);

            //AI更容易打到悬挂靶不受影响
            if(isAiHitOtherBrilde)
            {
                // Aiming at the other target gives the first sweeps a much faster turn rate.
                otherAimDegreesDelta = 4.7999997f;
            }
            else
            {
                otherAimDegreesDelta = 1.8f;
            }
        }
        else if (actionType == 2)
        {
            otherAimInterval = 0.5f;
            otherAimDist = UnityEngine.Random.Range(0, GameConfig.radiusPerRing * 2f);
            otherAimDegreesDelta = 0.59999996f;
        }
        else
        {
            // 对目标产生近一步影响
            otherAimInterval = 0.5f;
            jitterRoll = UnityEngine.Random.Range(0, 2);
            otherAimDegreesDelta = 0.120000005f;
            // Half of the fine steps aim exactly at otherHitPos, and the other half stay within
            // half a ring radius of it.
            if (jitterRoll != 1)
            {
                otherAimDist = 0;
            }
            else
            {
                otherAimDist = UnityEngine.Random.Range(0, GameConfig.radiusPerRing * 0.5f);
            }
        }
        // 进行半径偏移

        Vector2 targetOffset = UnityEngine.Random.insideUnitCircle * otherAimDist;

        otherTargetPoint.x = otherHitPos.x + targetOffset.x;
        otherTargetPoint.y = otherHitPos.y + targetOffset.y;
        // The offset only changes x and y, so the target point stays at the depth of the hit
        // point.
        otherTargetPoint.z = otherHitPos.z;

        return false;
    }

    private void DoAiAimAction()
    {
        // AI已经瞄准结束
        if (isOtherAimOver)
        {
            return;
        }

        // A count of 0 means the turn has just started, so the first step is chosen before any
        // time passes.
        if (otherCurAimCount == 0)
        {
            SetAiAimAction();
        }

        otherAimStepTime += Time.deltaTime;

        if (otherAimStepTime >  otherAimInterval)
        {
            otherAimStepTime = otherAimInterval;
        }

        // The shooter turns toward the current step's point on every frame, at the step's turn
        // rate.
        LookatPoint(shooterManager.gameObject, otherTargetPoint, otherAimDegreesDelta);

        // This exact float comparison works because of the clamp just above. When a step ends, the
        // next one is chosen, or the arrow is released once all steps are used.
        if (otherAimStepTime == otherAimInterval)
        {
            if(SetAiAimAction())
            {
                OtherShoot();
            }
        }
    }

    /// <summary>
    /// 射击前瞄准
    /// </summary>
    public override void aimBeforeShoot()
    {
        if (!isAimPrepare)
        {
            // This is only a marker flag. NextArrowPrepare clears it.
            isAimPrepare = true;
        }


        if (!CheckTimeOut())
        {
            // The arrow is released when the mouse button or the first touch is let go.
            if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                shoot();
            }
        }
    }


    /// <summary>
    /// 瞄准
    /// </summary>
    protected void AimTimeOutProc()
    {
        // A timeout counts as a completed shot worth 0. The arrow is destroyed after a delay, and
        // the heartbeat loop stops.
        status = ShootStatus.aimTimeOut;
        Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);

        if (shooterManager.isDrawing)
        {
            shooterManager.isDrawing = false;
        }
        isPlayHeartBeat = false;

        comleteCount++;

        // The timed-out arrow is still counted by the match AI.
        ClassicMatchAi.GetInstance().AddArrowCount();

        // Records a score of 0 for the shooter who timed out, without the extra distance that hit
        // scoring records.
        ScoreProc(0, 0);

        ChangeShootStatusDelay();
    }

    /// <summary>
    /// 计算得分
    /// </summary>
    /// <param name="score"></param>
    /// <param name="realScore"></param>
    private void ScoreProc(int score, int realScore)
    {
        // Score is stored under the current shooter's side, so shooterManager must still point at
        // the shooter who timed out.
        ClassicDataManager.RecordScore(shooterManager.isSelf, score);
        classicUiManager.RecordScore(shooterManager.isSelf);


        classicUiManager.showPoint(realScore, false);
    }

    /// <summary>
    /// 检查时间是否超时
    /// </summary>
    /// <returns></returns>
    protected bool CheckTimeOut()
    {
        // aimTime grows by one frame's time on every call. Each state that calls this calls it
        // once per frame, and reaching GameConfig.maxAimTime triggers the timeout in that frame.
        aimTime += Time.deltaTime;

        classicUiManager.ReflushAimTime();

        if (aimTime >= GameConfig.maxAimTime)
        {
            AimTimeOutProc();
            return true;
        }
        return false;
    }


    /// <summary>
    /// 射击进行处理
    /// </summary>
    public override void ShootingProc()
    {
        CheckArrowOutBridle();
        // Perfect shots change the time scale on every frame of the flight.
        if (shootResult == ShootResult.perfect)
        {
            TimeScaleChange();
        }
       
    }

    /// <summary>
    /// 射箭预备处理
    /// </summary>
    void SelfShootForecast()
    {
        // The forecast time is clamped at GameConfig.shootForestTime at the same moment the status
        // changes to shooting.
        shootForestLastTime += Time.deltaTime;

        if(shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            this.status = ShootStatus.shooting;
        }

        cameraManager.CamerShootForestProc();

    }

    /// <summary>
    /// 射箭预备处理
    /// </summary>
    void OtherShootForecast()
    {
        // Same as the player forecast, but it moves on to otherShooting.
        shootForestLastTime += Time.deltaTime;

        if (shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            this.status = ShootStatus.otherShooting;
        }
        cameraManager.CamerShootForestProc();
    }


    /// <summary>
    /// 射箭预备处理
    /// </summary>
    void OtherShootForecast1()
    {
        shootForestLastTime += Time.deltaTime;

        if (shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            this.status = ShootStatus.otherShooting;
        }

        cameraManager.CalCameraToBridleSpeed();
        if(cameraManager.isFollowArrow)
        {
            cameraManager.CamerShootForestProc();
        }
    }

    /// <summary>
    /// 射击预备
    /// </summary>
    public override void ShootForecast()
    {
        // The forecast phase is shared by both players. The current shooter decides which shooting
        // state comes next.
        if (shooterManager.isSelf)
        {
            SelfShootForecast();
        }
        else
        {
            OtherShootForecast();
        }
    }


    #region 重置相关属性
    public override GameUiBaseManager GetGameUi()
    {
        // The classic UI manager is the game UI for this mode.
        return classicUiManager;
    }

    #endregion





    /// <summary>
    /// 是否发射自己的箭
    /// </summary>
    /// <param name="playerIndex"></param>
    /// <returns></returns>
    public override bool IsSelf(int playerIndex)
    {
        // Answers for the current shooter regardless of playerIndex.
        return shooterManager.isSelf;
    }

    /// <summary>
    /// 靶击中后处理
    /// </summary>
    /// <param name="score"></param>
    public override void SelfHitBridleProc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0f)
    {
        // The score sound is played before scoring, then the result display and camera hand-off
        // follow.
        PlayScoreSound(score, precisionScore);

        ScoreProc(score, realScore, distWithCenter, precisionScore);

        setShootStatus(ShootStatus.showResult);

        cameraManager.NoticeArrowOver();
    }
    /// <summary>
    /// 对方的箭击中靶
    /// </summary>
    /// <param name="score"></param>
    public override void OtherHitBridleProc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0f)
    {
        PlayOtherScoreSound(score, precisionScore);

        // Scoring is recorded under shooterManager.isSelf, which is the AI while it is shooting.
        ScoreProc(score, realScore, distWithCenter, precisionScore);

        setShootStatus(ShootStatus.otherShowResult);
        cameraManager.NoticeArrowOver();
    }

    private void ScoreProc(int score, int realScore, float dist, float precisionScore)
    {
        ClassicDataManager.RecordScore(shooterManager.isSelf, score);
        // The distance from the center is stored for overtime scoring and the tracking event.
        ClassicDataManager.SetExtraDist(shooterManager.isSelf, dist);

        // Only the local player's hits are reported to the match AI, together with the precision,
        // the current wind and the round's target distance.
        if(shooterManager.isSelf)
        {
            float disBridle = ClassicDataManager.GetCurRoundClassicData().distBridle;
            ClassicMatchAi.GetInstance().RecordEvaluate(precisionScore, environmentManager.windForce, disBridle, 0f);
        }

        ClassicUiManager classicUi = (ClassicUiManager)GetGameUi();
        classicUi.RecordScore(shooterManager.isSelf);

        classicUi.showPoint(realScore, false);
    }

    /// <summary>
    /// 显示玩家的切换过程
    /// </summary>
    public override void ShowPlayerTurn()
    {
        // Hands the turn display over to the camera manager.
        cameraManager.ShowClassicPlayerTurn();
    }

    private void CheckTouchWhenOtherTurn()
    {
        // Taps during the AI's turn are ignored while paused.
        if (classicUiManager.isPause)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            Vector3 spritePos = Input.mousePosition;
            // The prompt is shown at the tap's x position and 250 scaled pixels below the top of
            // the screen, since screen y starts at the bottom.
            spritePos.y = Screen.height - 250 * GameDataManager.screenScale.y;
            classicUiManager.ShowNotYourTurn(spritePos);
        }
    }
    public override void IdleProc()
    {
        // In overtime, entering idle starts the heartbeat loop once. shoot or AimTimeOutProc
        // clears the flag so the loop stops.
        if(ClassicDataManager.gameRound > 3)
        {
            if(!isPlayHeartBeat)
            {
                isPlayHeartBeat = true;
                StartCoroutine(PlayHeartBeatWhenOverTime(0f));
            }
        }

        if(!CheckTimeOut())
        {
            // Base idle handling runs only while the aim timer has not expired.
            base.IdleProc();
        }
    }

    public override void DrawArrow()
    {
        if (!CheckTimeOut())
        {
            // The player's draw step also uses up aim time.
            shooterManager.DrawArrow();
        }
    }
    public override void OtherDrawArrow()
    {
        // During the AI's draw, taps show the not-your-turn prompt and the aim timer keeps
        // running.
        CheckTouchWhenOtherTurn();
        if (!CheckTimeOut())
        {
            shooterManager.OtherDrawArrow();
        }
    }

    public override void OtherIdle()
    {
        CheckTouchWhenOtherTurn();
        // The AI skips any idle time and goes straight to drawing.
        status = ShootStatus.otherDrawArrow;
    }

    public override void GotoNextRound()
    {
        NextRoundPrepare();
    }

    public override void JudgeFinishOrGoNextRound()
    {
        // Follows the same turn rules as the close-up branches of NoticeNextStatus, but it runs
        // immediately instead of after a timer.
        if (status == ShootStatus.otherMoveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
            {
                status = ShootStatus.selfTurn;
            }
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            if (comleteCount == 2)
            {
                status = ShootStatus.nextArrow;
            }
            else
            {
                status = ShootStatus.otherTurn;
            }
        }
    }


    public override bool IsShootWithSlowCamera(float preRings)
    {
        // The slow camera is used when the predicted rings reach GameConfig.minBullEye.
        if(preRings >= GameConfig.minBullEye)
        {
            return true;
        }
        return false;
    }

    public override void ResetShootCameraPostion()
    {
        cameraManager.ResetAimOffset();
        Vector3 cameraPos = GameConfig.ClassicStartPos;

        // The camera's x side follows the turn index: positive for index 0 and negative for index
        // 1.
        if (ClassicDataManager.curPlayerIndex == 0)
        {
            cameraPos.x = Mathf.Abs(cameraPos.x);
        }
        else
        {
            cameraPos.x = -Mathf.Abs(cameraPos.x);
        }

        cameraManager.shootCamera.transform.position = cameraPos;
    }

    public override void ResetShootCameraPostionForChangeTurn()
    {
        // A turn change only resets the aim offset and leaves the camera position unchanged.
        cameraManager.ResetAimOffset();
    }

    public override void SelfHitCollision()
    {
        setShootStatus(ShootStatus.showResult);
    }

    public override void OtherHitCollision()
    {
        setShootStatus(ShootStatus.otherShowResult);
    }

    /// <summary>
    /// 是否正在射击，且箭脱靶
    /// </summary>
    /// <param name="isSelf"></param>
    /// <returns></returns>
    public override bool IsShootingAndOutTarget(bool isSelf = true)
    {
        if(isSelf)
        {
            // The local player counts as shooting during the forecast phase as well. The AI only
            // counts while in otherShooting.
            if (getShootStatus() == ShootStatus.shooting || getShootStatus() == ShootStatus.shootForecast)
            {
                return true;
            }
        }

        if (!isSelf)
        {
            if (getShootStatus() == ShootStatus.otherShooting)
            {
                return true;
            }
        }

        return false;
    }


    protected override Vector3 AdjustPerfVelocity(Vector3 arrowVelocity)
    {
        if (shootResult == ShootResult.perfect)
        {
            float timeShootingRaw = cameraManager.timeShooting;
            cameraManager.SetShootingTimeWhenPerfect();

            // On a perfect shot, the camera's flight time is shortened and the arrow is sped up by
            // the same ratio so that it still arrives on cue. For example, a raw time of 1.0 s
            // changed to 0.5 s doubles the velocity.
            float arrowVelocityScaler = timeShootingRaw / cameraManager.timeShooting;

            Vector3 arrowImpactAdjust = arrowVelocity * arrowVelocityScaler;

            cameraManager.CalCameraToClassicBridlePerfSpeed();

            return arrowImpactAdjust;
        }

        // Other shots keep their velocity and use the normal camera speed toward the target.
        cameraManager.CalCameraToBridleSpeed();

        return arrowVelocity;
    }

    public override void SetPlayerHitWrongTarget()
    {
        // Marks that the player hit the opponent's target. IsAiShootOtherTarget uses this on the
        // AI's next shot.
        isPlayerHitOtherBrilde = true;
    }

}

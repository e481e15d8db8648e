/*
 * Runs one shot after another as a state machine over ShootStatus. Update calls UpdateProc each
 * frame, and UpdateProc runs the step for the current status. A shot moves from nextDrawPrepare
 * through showSence, drawArrow, aiming, shootForecast and shooting to showResult. Some steps
 * advance only through calls from outside. ChangeShootStatusDelay schedules NoticeNextStatus,
 * which walks showResult to moveToBridleCenter, then to nextArrow, and from there to GotoNextRound
 * and the next draw. When arrowCount reaches 0, the flow goes to finish and then gameOver. The
 * per-shot fields shootResult, isHitBridle, isEnterBridle and arrowCount carry state between these
 * steps.
 */
using System.Collections;
using UnityEngine;

// Shared shot state and helpers, and the single-shooter flow (mission, rush)
// that ClassicControl replaces with its two-player flow.
public class GameControl : MonoBehaviour
{
    public ShooterManager shooterManager;
    public GameSenceInitor senceInitor;
    public CameraManager cameraManager;
    public EnvironmentManager environmentManager;
    protected AimTimeManager aimTimeManager;
    protected ArrowCountManager arrowCountManager;
    public BridleManager bridleManager;
    /// <summary>
    /// Cached in ResetCurBridle together with bridleManager. This is the target the shot is aimed
    /// at.
    /// </summary>
    protected GameObject bridle;
    public GameDrawPrize gameDrawPrize;
    protected GameUiBaseManager gameUi;

    /// <summary>
    /// Picks the wait in ChangeShootStatusDelay. DrawPrepare clears it for each shot, and
    /// CheckArrowOutBridle clears it for an arrow that goes out.
    /// </summary>
    public bool isHitBridle = false;
    /// <summary>
    /// Set by gift, bottle and wrong-gift hits. When set, an arrow flying past the target is not
    /// counted as a miss.
    /// </summary>
    public bool isEnterBridle = false;
    public Vector3 arrowHitTargetPositon;
    /// <summary>
    /// Predicted at release from preRings, not from the real impact. DrawPrepare resets it to
    /// outBridle.
    /// </summary>
    public ShootResult shootResult = ShootResult.outBridle;

    public float startTime;
    /// <summary>
    /// Time spent in shootForecast, clamped at GameConfig.shootForestTime.
    /// </summary>
    public float shootForestLastTime;
    public float timeWhenMoveCnt;
    public float timeBtwRound;
    protected float timeWhenshowResult;
    /// <summary>
    /// Read by ClassicUiManager.ReflushAimTime to move the aim bar.
    /// </summary>
    public float aimTime;
    public bool isTimeCritical = false;
    public bool isNoWind = false;
    public float cutDownTime = 0;
    public bool isBoomin = false;
    public bool isBullEye = false;
    public bool isAfterFinish = false;

    protected bool isBowInRange = true;
    protected float addTimeArrowAndSight = 0;
    protected bool isPreCalRings = false;
    protected float preRings;
    /// <summary>
    /// The z the arrow must pass to count as out. It is computed in ResetCurBridle.
    /// </summary>
    protected float outBridleZ;
    protected ShootStatus status;

    /// <summary>
    /// A speed applied with ForceMode.VelocityChange. CalArrowImpulse recomputes it for each
    /// target; 10 only lasts until then.
    /// </summary>
    protected float arrowImpulse = 10;
    protected int arrowCount = -1;          // arrows left; -1 = unlimited
    /// <summary>
    /// Sums the hit scores from SelfHitBridleProc and HitGiftTargetProc.
    /// </summary>
    protected int totalScore = 0;
    private float timeToMenu;
    protected string sceneAfterGame = "Menu";   // loaded once the result has been shown
    /// <summary>
    /// Guards TimeScaleChange and ShowResultProc, so fixedDeltaTime is halved once and doubled back
    /// once.
    /// </summary>
    private bool isSlowMotion = false;

    /// <summary>
    /// In the base InitSence, init replaces shooterManager with the scene's shooter 0, so Init runs
    /// on that shooter rather than on the inspector value.
    /// </summary>
    private void Awake()
    {
        init();
        shooterManager.Init(0, true);
        cameraManager.Init();
    }

    private void Start()
    {
        StartProc();
    }

    private void Update()
    {
        // While the pause panel is up nothing moves, except leaving the game.
        if (GetGameUi().isPause && status != ShootStatus.gameOver)
        {
            return;
        }
        UpdateProc();
    }

    /// <summary>
    /// ClassicStateMachine calls this to run one step. It skips the pause check that Update makes.
    /// </summary>
    public void StateProc()
    {
        UpdateProc();
    }

    public ShootStatus getShootStatus()
    {
        return status;
    }

    public void setShootStatus(ShootStatus shootStatus)
    {
        status = shootStatus;
    }

    /// <summary>
    /// The order matters. InitGameObjAndParam reads GetGameUi(), so InitGameUi must come first.
    /// environmentManager is looked up in InitGameObjAndParam before AwakeProc uses it.
    /// </summary>
    protected virtual void init()
    {
        ReadConfData();
        gameDrawPrize = new GameDrawPrize();
        senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        InitSence();
        InitGameUi();
        InitGameObjAndParam();
        environmentManager.AwakeProc();
    }

    protected virtual void InitSence()
    {
        InitShooter();
        shooterManager = senceInitor.GetShooterManager(0);
        senceInitor.CreateBridle();
    }

    /// <summary>
    /// Classic solo gets two shooters, the player and the rival; every other mode gets one.
    /// </summary>
    protected void InitShooter()
    {
        senceInitor.CreateShooters(transform, GameDataManager.gameMode == GameMode.classicsolo ? 2 : 1);
    }

    public virtual void InitGameUi()
    {
        gameUi = GameObject.Find("cvsGame").GetComponent<GameUiBaseManager>();
    }

    /// <summary>
    /// Replaces the inspector values of cameraManager and environmentManager with scene lookups.
    /// </summary>
    protected virtual void InitGameObjAndParam()
    {
        senceInitor.gameInfo = GetGameUi().transform.Find("GameInfo").gameObject;
        cameraManager = GameObject.Find("CameraController").GetComponent<CameraManager>();
        environmentManager = senceInitor.gameInfo.transform.Find("EnvmController").GetComponent<EnvironmentManager>();
    }

    protected virtual void ReadConfData()
    {
        timeBtwRound = GameConfig.timeBtwRound;
        timeWhenMoveCnt = GameConfig.timeWhenMoveCnt;
        timeWhenshowResult = GameConfig.timeWhenshowResult;
    }

    protected virtual void ResetCurBridle()
    {
        bridle = senceInitor.GetCurBridle();
        bridleManager = bridle.GetComponent<BridleManager>();
        CalArrowImpulse(GetBridleDesignDistance());
        // An arrow is out once its tail has passed the target face.
        outBridleZ = bridle.transform.position.z;
        // For example, a target face at z = 20 and an arrow collider 0.8 long at scale 1 give
        // outBridleZ = 20.8. The arrow then counts as out at z >= 21.8.
        outBridleZ += shooterManager.arrow.GetComponent<CapsuleCollider>().height * shooterManager.arrow.transform.localScale.z;
    }

    /// <summary>
    /// Virtual so a subclass can use another distance for the arrow speed.
    /// </summary>
    public virtual float GetBridleDesignDistance()
    {
        return bridleManager.distBridle;
    }

    // Arrow speed from the bow's strength: 10 m takes arrowFlyTime, longer distances take proportionally
    // longer, strength shortens it, never under 0.2 s.
    protected void CalArrowImpulse(float distBridle)
    {
        EquipData bowData = EquipDataManager.GetCurEquipData(EquipType.bow);
        float strengthAddBuf = EquipDataManager.GetEquipPropData(bowData, PropType.strength);
        // For example, 20 m with strength 0 gives 0.5 * 2 / 1 = 1 s and an impulse of 20; strength
        // 1 gives 0.5 s and 40. At 2 m the time is 0.1 s, so the 0.2 s floor holds it at an
        // impulse of 10.
        float toTargetTime = GameConfig.arrowFlyTime * (1 + (distBridle - 10f) / 10f) / (1 + strengthAddBuf);
        arrowImpulse = distBridle / Mathf.Max(toTargetTime, 0.2f);
    }

    protected virtual void StartProc()
    {
        ResetCurBridle();
        status = ShootStatus.nextDrawPrepare;
    }

    /// <summary>
    /// Statuses that have no case here, such as moveToBridleCenter, do nothing per frame. They wait
    /// for ChangeShootStatusDelay, JudgeFinishOrGoNextRound or GotoNextRound to move them on.
    /// </summary>
    protected virtual void UpdateProc()
    {
        switch (status)
        {
            case ShootStatus.showSence: ShowPlayerTurn(); break;
            case ShootStatus.nextDrawPrepare: DrawPrepare(); break;
            case ShootStatus.idle: IdleProc(); break;
            case ShootStatus.drawArrow: DrawArrow(); break;
            case ShootStatus.aiming: aimBeforeShoot(); break;
            case ShootStatus.shootForecast: ShootForecast(); break;
            case ShootStatus.shooting: ShootingProc(); break;
            case ShootStatus.showResult: ShowResultProc(); break;
            case ShootStatus.nextArrow: NextArrowPrepare(); break;
            case ShootStatus.finish: FinishGame(); break;
            case ShootStatus.gameOver: GameOverProc(); break;
        }
    }

    public virtual void ShowPlayerTurn()
    {
        cameraManager.ShowSinglePlayerTurn();
    }

    public virtual void IdleProc()
    {
        // && binds tighter than ||, so either a mouse press or a touch that has just begun starts
        // the draw.
        if (Input.GetMouseButtonDown(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            status = ShootStatus.drawArrow;
        }
    }

    public virtual void beginShoot()
    {
        status = ShootStatus.drawArrow;
    }

    /// <summary>
    /// Clears the last shot's flags and predicted result. It resumes the target movement that shoot
    /// paused and resets the bow aim before the turn is shown.
    /// </summary>
    public virtual void DrawPrepare()
    {
        cameraManager.ResetShootCamera();
        isEnterBridle = false;
        isHitBridle = false;
        shootResult = ShootResult.outBridle;
        bridleManager.movement.GetComponent<TargetMovement>().ResumeMove();
        ResetShooter();
        cameraManager.ResetAimOffset();
        if (GameConfig.aimViewMode == 1)
        {
            cameraManager.ResetShootCameraStartRotation(true);
        }
        else
        {
            cameraManager.shootCamera.transform.localRotation = Quaternion.identity;
        }
        status = ShootStatus.showSence;
    }

    protected virtual void ResetShooter()
    {
        // A moving target gets its own starting aim rotation.
        if (bridleManager.movement.GetComponent<TargetMovement>().IsMoveTarget())
        {
            shooterManager.ResetMoveShootRotation();
        }
        else
        {
            shooterManager.ResetShootRotation();
        }
    }

    public virtual void DrawArrow()
    {
        shooterManager.DrawArrow();
    }

    public virtual void aimBeforeShoot()
    {
        // Releasing the press or touch looses the arrow; this mirrors IdleProc.
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            shoot();
        }
    }

    public virtual void shoot()
    {
        shootForestLastTime = 0;
        isPreCalRings = false;
        // The count drops before AddVelocityAndCalResultEvaluate runs, so IsLastArrowHitTarget
        // already sees 0 for the final arrow. Unlimited (-1) is never decremented.
        if (arrowCount > 0)
        {
            arrowCount--;
        }
        MusicManager.PlaySound("sound/ArrowShoot");

        ArrowObj arrowObj = shooterManager.arrow.GetComponent<ArrowObj>();
        arrowObj.RecordEulerAngle(shooterManager.arrow.transform.forward);
        AddVelocityAndCalResultEvaluate();

        bridleManager.movement.GetComponent<TargetMovement>().PauseMove();
        // The arrow is unparented so it flies free of the bow. The bow and arms reappear 0.12 s
        // later, when ResetBowAndShooter runs.
        shooterManager.arrow.transform.SetParent(null);
        shooterManager.isArrowNew = false;

        HideBowAndShooter();
        Invoke("ResetBowAndShooter", 0.12f);
        StartCoroutine(shooterManager.ShowArrowEffectDelay(0));
        cameraManager.ResetViewField();
        StartCoroutine(PlayArrowShotingSoundDelay(0));

        // shootResult was set just above by AddVelocityAndCalResultEvaluate, so only a predicted
        // perfect shot spins the arrow.
        if (shootResult == ShootResult.perfect)
        {
            arrowObj.StartRotaion();
        }
    }

    // The arrow flies at the point where the aim (the shooter's forward) meets the target face;
    // that point is also where BridleManager puts the player's arrow when it hits.
    protected void AddVelocityAndCalResultEvaluate()
    {
        // bridle is the current shooter's target (ClassicControl turns it with the turn).
        BridleManager target = bridle.GetComponent<BridleManager>();
        Transform aim = shooterManager.transform;
        Vector3 center = target.GetBridleCenterPos();
        // This is the distance along the aim ray to the target's plane. For example, shooter z 0,
        // centre z 20 and forward.z 0.8 give 25, so the hit point is 25 units along forward.
        float dist = (center.z - aim.position.z) / aim.forward.z;
        arrowHitTargetPositon = aim.position + aim.forward * dist;

        Vector3 offset = arrowHitTargetPositon - center;
        // Depth is dropped so that only the distance across the face decides the rings.
        offset.z = 0;
        preRings = target.CalPrecisionScore(offset.magnitude);
        isPreCalRings = true;
        if (preRings >= GameConfig.minBullEye)
        {
            shootResult = ShootResult.perfect;
        }
        else
        {
            shootResult = preRings > 0 ? ShootResult.hit : ShootResult.outBridle;
        }

        GameObject arrow = shooterManager.arrow;
        // The direction runs from the arrow's own position to the aimed point, so the arrow heads
        // for the spot where the aim ray meets the target.
        Vector3 velocity = (arrowHitTargetPositon - arrow.transform.position).normalized * arrowImpulse;
        // The camera's flight time is computed from the unadjusted velocity; AdjustPerfVelocity
        // then rescales the velocity against it.
        cameraManager.ReadConfData();
        cameraManager.CalShootingTime(velocity);
        velocity = AdjustPerfVelocity(velocity);
        arrow.GetComponent<Rigidbody>().AddForce(velocity, ForceMode.VelocityChange);

        status = ShootStatus.shootForecast;
    }

    // A perfect (or last scoring) shot gets the close-up camera; the arrow is sped up or slowed
    // so that it lands together with the camera.
    protected virtual Vector3 AdjustPerfVelocity(Vector3 arrowVelocity)
    {
        if (shootResult == ShootResult.perfect || IsLastArrowHitTarget())
        {
            float timeShootingRaw = cameraManager.timeShooting;
            cameraManager.SetShootingTimeWhenPerfect();
            // For example, a raw flight time of 1 s and a close-up time of 2 s halve the velocity,
            // so the arrow lands when the camera arrives.
            arrowVelocity *= timeShootingRaw / cameraManager.timeShooting;
            cameraManager.CalCameraToBridlePerfSpeed();
            return arrowVelocity;
        }
        cameraManager.CalCameraToBridleSpeed();
        return arrowVelocity;
    }

    public virtual void ShootForecast()
    {
        shootForestLastTime += Time.deltaTime;
        if (shootForestLastTime >= GameConfig.shootForestTime)
        {
            shootForestLastTime = GameConfig.shootForestTime;
            status = ShootStatus.shooting;
        }
        // Close-up shots skip the forecast camera move, which would fight the close-up.
        if (shootResult != ShootResult.perfect && !IsLastArrowHitTarget())
        {
            cameraManager.CamerShootForestProc();
        }
    }

    /// <summary>
    /// Slow motion starts only for a perfect shot. TimeScaleChange applies it once per flight.
    /// </summary>
    public virtual void ShootingProc()
    {
        CheckArrowOutBridle();
        if (shootResult == ShootResult.perfect)
        {
            TimeScaleChange();
        }
    }

    /// <summary>
    /// Does nothing until the arrow's z reaches outBridleZ + outTargetBuffer. From then on the
    /// arrow is treated as past the target.
    /// </summary>
    protected virtual void CheckArrowOutBridle()
    {
        if (shooterManager.arrow.transform.position.z < outBridleZ + GameConfig.outTargetBuffer)
        {
            return;
        }
        isHitBridle = false;
        // An arrow that went through gifts or bottles has already scored.
        if (!isEnterBridle)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.missTarget, -1);
            GetGameUi().showPoint(-1, false);
        }
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
        Destroy(shooterManager.arrow, GameConfig.timeDestoyOutArrow);
    }

    /// <summary>
    /// The rival's flight gets the same out check but no slow motion.
    /// </summary>
    protected void OtherShootingProc()
    {
        CheckArrowOutBridle();
    }

    // Normal time again once the slowed perfect shot is over.
    protected void ShowResultProc()
    {
        if (isSlowMotion)
        {
            isSlowMotion = false;
            Time.timeScale = 1f;
            // Halving fixedDeltaTime together with timeScale keeps the physics steps per real
            // second unchanged during slow motion; this doubling restores the earlier step.
            Time.fixedDeltaTime *= 2;
        }
    }

    // Slow motion for the flight of a perfect shot.
    protected void TimeScaleChange()
    {
        if (!isSlowMotion)
        {
            isSlowMotion = true;
            Time.timeScale = 0.5f;
            Time.fixedDeltaTime *= 0.5f;
        }
    }

    /// <summary>
    /// score goes into totalScore and realScore is what the HUD shows. precisionScore only picks
    /// the sound.
    /// </summary>
    public virtual void SelfHitBridleProc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0f)
    {
        PlayScoreSound(score, precisionScore);
        totalScore += score;
        GetGameUi().showPoint(realScore, false);
        setShootStatus(ShootStatus.showResult);
        cameraManager.NoticeArrowOver();
    }

    // Two-player only (ClassicControl): a single shooter never shoots the other's arrow.
    public virtual void OtherHitBridleProc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0f)
    {
    }

    public virtual void ChangeShootStatusDelay()
    {
        if (status == ShootStatus.showResult)
        {
            // With the defaults, a hit and a miss both wait 1.5 s. moveToBridleCenter waits 1.5 +
            // 1 = 2.5 s, and nextArrow waits 2 s. Any other status schedules nothing.
            Invoke("NoticeNextStatus", isHitBridle ? timeWhenshowResult : GameConfig.timeWaitWhenOutBridle);
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            Invoke("NoticeNextStatus", timeWhenMoveCnt + GameConfig.timeAfterMoveCnt);
        }
        else if (status == ShootStatus.nextArrow)
        {
            Invoke("NoticeNextStatus", timeBtwRound);
        }
    }

    /// <summary>
    /// Invoked by name. It does not schedule itself again, so each later wait needs another
    /// ChangeShootStatusDelay call.
    /// </summary>
    protected virtual void NoticeNextStatus()
    {
        if (status == ShootStatus.showResult)
        {
            status = ShootStatus.moveToBridleCenter;
        }
        else if (status == ShootStatus.moveToBridleCenter)
        {
            status = ShootStatus.nextArrow;
        }
        else if (status == ShootStatus.nextArrow)
        {
            GotoNextRound();
        }
    }

    // A missed arrow: the camera has nothing to look at, go on at once.
    public virtual void JudgeFinishOrGoNextRound()
    {
        if (status == ShootStatus.moveToBridleCenter)
        {
            status = ShootStatus.nextArrow;
            ChangeShootStatusDelay();
        }
    }

    // Every frame of nextArrow: finish when the arrows are gone, else the camera closes its view
    // of the target (ViewBridleOver calls GotoNextRound) or walks back until NoticeNextStatus does.
    public virtual void NextArrowPrepare()
    {
        if (arrowCount == 0)
        {
            status = ShootStatus.finish;
            return;
        }
        cameraManager.GotoNextRound();
    }

    public virtual void GotoNextRound()
    {
        // Cancels a wait that is still pending, so it cannot step the status of the new shot.
        CancelInvoke("NoticeNextStatus");
        senceInitor.ResetShooters();
        status = ShootStatus.nextDrawPrepare;
    }

    public virtual void FinishGame()
    {
        isAfterFinish = true;
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);
        // The result stays on screen a moment before the menu comes back.
        timeToMenu = 3f;
        status = ShootStatus.gameOver;
    }

    private void GameOverProc()
    {
        // Counts down in scaled time. Update lets gameOver through even while paused, so the menu
        // still loads.
        timeToMenu -= Time.deltaTime;
        if (timeToMenu <= 0)
        {
            SceneOperator.GotoScene(sceneAfterGame);
        }
    }

    // Two-player steps (ClassicControl): the single-shooter flow never reaches these.
    public virtual void GotoPlayerTurn()
    {
    }

    public virtual void OtherAiming()
    {
    }

    public virtual void OtherDrawArrow()
    {
    }

    public virtual void OtherIdle()
    {
    }

    public virtual void SetPlayerHitWrongTarget()
    {
    }

    public virtual GameUiBaseManager GetGameUi()
    {
        return gameUi;
    }

    /// <summary>
    /// Index 0 is the player.
    /// </summary>
    public virtual bool IsSelf(int playerIndex)
    {
        return playerIndex == 0;
    }

    public bool IsLastArrowHitTarget()
    {
        // True only for a predicted hit with the final arrow; with unlimited arrows (-1) it is
        // never true.
        return arrowCount == 0 && shootResult != ShootResult.outBridle;
    }

    /// <summary>
    /// Uses the same threshold as the perfect result.
    /// </summary>
    public virtual bool IsShootWithSlowCamera(float preRings)
    {
        return preRings >= GameConfig.minBullEye;
    }

    public virtual bool IsShootingAndOutTarget(bool isSelf = true)
    {
        // True while the arrow is in forecast or flight.
        return status == ShootStatus.shooting || status == ShootStatus.shootForecast;
    }

    public virtual void SelfHitCollision()
    {
        setShootStatus(ShootStatus.showResult);
    }

    public virtual void OtherHitCollision()
    {
        setShootStatus(ShootStatus.otherShowResult);
    }

    public virtual void ResetShootCameraPostion()
    {
        cameraManager.ResetShootCameraPostionForCourseAndRush();
    }

    public virtual void ResetShootCameraPostionForChangeTurn()
    {
        cameraManager.ResetAimOffset();
    }

    protected void HideBowAndShooter()
    {
        // Hidden at release; ResetBowAndShooter shows them again.
        shooterManager.bow.SetActive(false);
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(false);
    }

    // Invoked by name after a shot.
    protected void ResetBowAndShooter()
    {
        shooterManager.ResetBowString();
        shooterManager.bow.SetActive(true);
        shooterManager.transform.Find("wolfarms_skin_new").gameObject.SetActive(true);
    }

    protected IEnumerator PlayArrowShotingSoundDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        MusicManager.PlaySoundWithEvent(SoundEvent.arrowShot, -1);
    }

    protected void PlayScoreSound(int score, float precisionScore)
    {
        // The precision test comes first. For example, score 10 with precision 10.2 plays the
        // cheer, and precision 10.6 plays the bullseye sound.
        if (precisionScore >= 10.5f)
        {
            MusicManager.PlaySound("sound/Bullseye");
        }
        else if (score >= 8)
        {
            MusicManager.PlaySound("sound/Cheer");
        }
    }

    protected void PlayOtherScoreSound(int score, float precisionScore)
    {
        // The rival's shots only ever play the bullseye sound.
        if (precisionScore >= 10.5f)
        {
            MusicManager.PlaySound("sound/OtherBullseye");
        }
    }

    public void LookatPoint(GameObject obj, Vector3 point, float maxDegreesDelta)
    {
        Quaternion toRotation = Quaternion.LookRotation((point - obj.transform.position).normalized);
        // Turns by at most maxDegreesDelta per call, so repeated calls ease the object toward the
        // point.
        obj.transform.rotation = Quaternion.RotateTowards(obj.transform.rotation, toRotation, maxDegreesDelta);
    }

    public void HideArrowEffect(bool isSelf, GameObject arrow)
    {
        // The player's own arrow keeps its trail a moment longer.
        if (isSelf)
        {
            shooterManager.HideArrowEffectDlay(arrow);
        }
        else
        {
            shooterManager.HideArrowEffect(arrow);
        }
    }

    // The menu canvas to open when the Menu scene comes back.
    public void SetReturnCvs(string cvsName)
    {
        UIBaseManager.returnCvsName = cvsName;
    }

    // A gift or bottle hit: the arrow flies on, so the hit counts as entering a target.
    public void HitGiftTargetProc(int score)
    {
        isEnterBridle = true;
        totalScore += score;
        GetGameUi().showPoint(score, false);
        // Draw-prize games also count each gift hit in gameDrawPrize.
        if (GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameDrawPrize.AddHit();
        }
    }

    // A gift of the wrong colour: no score, no miss either (the UI has shown the error).
    public void HitErrorPrizeProc()
    {
        isEnterBridle = true;
    }

    public void ShowParticle(GameObject effect)
    {
        effect.SetActive(true);
        // The effect is destroyed after 1.5 s.
        Destroy(effect, 1.5f);
    }
}

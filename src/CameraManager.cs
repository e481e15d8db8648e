/*
 * Moves and turns the shooting camera through each phase of a shot. LateUpdate reads the shoot
 * status from GameControl every frame and runs one phase: a short push forward with zoom while
 * aiming, following the arrow in flight, facing the arrow after it lands, gliding toward it after
 * a bridle hit, and returning to the aim point for the next turn. GameControl calls
 * CalShootingTime and the CalCamera setup methods to fix the flight time before the follow phase.
 * The follow methods then advance lastTimeShooting each frame against timeShooting. Most phases
 * run a one-time setup guarded by a bool, keep their start point and elapsed time in shared
 * fields, and end by asking GameControl to change status.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;


/// <summary>
/// Init must run before Start, because Start reads shootCamera and gameControl, which Init assigns.
/// aimOffsetObj is assigned in this class only by ResetAimOffset, and it must be set before Start
/// reaches ResetBridleParam.
/// </summary>
public class CameraManager : MonoBehaviour {

    public Camera mapCamera;
    public Camera shootCamera;
    public GameObject shootPlayer;
    public GameObject gameController;
    /// <summary>
    /// Set by Init from the scene initializer's game controller; most phase endings go back through
    /// it.
    /// </summary>
    public GameControl gameControl;
    /// <summary>
    /// Easing curve for the z slide behind the arrow in the follow methods, sampled with a progress
    /// value from 0 to 1.
    /// </summary>
    public AnimationCurve shootingSmoothCurv;
    /// <summary>
    /// Current bridle from the scene initializer, refreshed in ResetBridleParam; CameraViewBridle
    /// aims at its position.
    /// </summary>
    public GameObject bridle;

	//使用出场动画
    public float timeWhenshowResult;

    //偏移量。
    //展示箭前随机出现的偏移量，现在用于总体偏移。
    public Vector3 offset;

    /// <summary>
    /// ResetInitPerfOffset picks this at random from the preset lists, using the same index as for
    /// minOffsetPerf, so the two always belong to one preset.
    /// </summary>
    public Vector3 initOffsetPerf;//从准星出发到目的idle位置的偏移量，用于用于360度全色镜下什么时间移动准星。
    /// <summary>
    /// CameraFollowPerfectArrow eases x and y toward this value over the first half of the flight,
    /// and CheckIsArriveShootingCenter compares against its x.
    /// </summary>
    public Vector3 minOffsetPerf;//目标idle位置的偏移量，用于360度全色镜下什么时间移动准星。
    //摄像机向前移动
    public bool isCameraBack = false;
    //飞行时间
    public float timeShooting;
    //飞行已经过时间
    public float lastTimeShooting;
    //是否是跟随模式
    public bool isFollowArrow = false;
    //跟随模式是否结束。
    public bool isFollowArrowOver = false;

    public GameObject gameInfo;//游戏信息文本

    /// <summary>
    /// Easing curve shared by the forward push, the return after a round, the bridle move and the
    /// turn transitions. Each samples it with elapsed time divided by that phase's duration.
    /// </summary>
    public AnimationCurve curveBack;
    /// <summary>
    /// Camera offset from the arrow during the follow phases; ResetRoundParam and FollowArrowOver
    /// zero it.
    /// </summary>
    private Vector3 curOffset;
    //与箭的距离
    private float distLastBtwCameraAndArrow = GameConfig.distLastBtwCameraAndArrow;
    /// <summary>
    /// Z gap from the arrow to the bridle, recomputed by ResetBridleParam, CalShootingTime and
    /// CalCameraToBridlePerfSpeed.
    /// </summary>
    private float distInitBtwArrowAndBridle;
    /// <summary>
    /// Camera returned by GetCurCamera; in this class only ChangeCamera assigns it, always to
    /// shootCamera.
    /// </summary>
    private Camera curCamera;
    //起始时间
    private float timeSmooth = 0.5f;

    /// <summary>
    /// Arrow the camera follows and faces. Start and ResetShootCamera fetch it again from the
    /// shooter manager, so it has to be refreshed before each shot.
    /// </summary>
    private GameObject arrow;
    /// <summary>
    /// Local position of the aim offset object, captured in ResetBridleParam. ResetShootCamera
    /// restores it, and CameraBack converts it into a world point to use as its end.
    /// </summary>
    private Vector3 initLocalposShootCamera = new Vector3(0, 0, 0);
    //出现目标位置的偏移量
    private GameObject aimOffsetObj;
    /// <summary>
    /// World position of the aim offset object, cached by ResetAimOffset; the turn transitions end
    /// exactly here.
    /// </summary>
    public Vector3 aimOffset;

    /// <summary>
    /// Set once a post-hit move toward the bridle or the arrow starts; GotoNextRound checks it to
    /// choose ViewBridleOver over CameraBack.
    /// </summary>
    public bool isCameraToBridleMoving = false;
    /// <summary>
    /// Marks the end of the move toward the bridle center; once it is set, CameraViewBridle stops
    /// moving the camera.
    /// </summary>
    private bool isCameraArriveCenter = false;
    /// <summary>
    /// Movement vector shared by the forward push, the bridle move and the turn transitions. The
    /// first two use only its direction; the turn transitions use its full length.
    /// </summary>
    private Vector3 vectorMove;
    /// <summary>
    /// Straight-line distance to the bridle stop point; the bridle move scales the curve value by
    /// it and snaps into place once the camera has covered it.
    /// </summary>
    private float distFrmCmrToBrl;

    /// <summary>
    /// Start point recorded by the one-time setups of the forward push, the bridle move and the
    /// turn transitions; each setup overwrites it.
    /// </summary>
    private Vector3 startPostionCamera;
    public bool isCameraBackStart = false;
    /// <summary>
    /// Guards the one-time setup in CameraGoAhead; ResetShootCamera clears it so the next aim
    /// pushes forward again.
    /// </summary>
    public bool isCameraGoAhead = false;
    /// <summary>
    /// Scene initializer that supplies the game controller and the shooters in Init.
    /// </summary>
    public GameSenceInitor senceInitor;
    /// <summary>
    /// Elapsed time of CameraBack and of the turn transitions, clamped to the duration of whichever
    /// phase is running.
    /// </summary>
    private float backLastTime = 0f;

    /// <summary>
    /// Elapsed time of the move toward the bridle or the arrow after a hit.
    /// </summary>
    private float viewBridleLastTime = 0f;

    private Vector3 offsetadd;
    private Vector3 flySpeedPerf;
    private float perfSpeedFirstHalfZ;
    private float perfSpeedSecondHalfZ;


    /// <summary>
    /// Elapsed time of the forward push, clamped to GameConfig.timeCameraGoAhead.
    /// </summary>
    private float goAheadTime = 0;
    /// <summary>
    /// Length of the forward push, 0.15 units as set up in CameraGoAhead.
    /// </summary>
    private float distFrmCmrToSight = 0;


    /// <summary>
    /// Rotation the camera goes back to between rounds. Start captures it, and
    /// ResetShootCameraStartRotation recomputes it from the shooter's angles.
    /// </summary>
    private Quaternion shootCameraStartRotation;
    
	//默认转动
    private float defRotation = 12000f;

    //经线处理
    private List<Vector3> initOffsetPerfList;
    /// <summary>
    /// Paired with initOffsetPerfList: index i of both lists forms one preset, so the two lists
    /// must keep the same count and order.
    /// </summary>
    private List<Vector3> minOffsetPerfList;

    /// <summary>
    /// Camera offset from the arrow at launch; the forest phase moves linearly from it toward
    /// offset.
    /// </summary>
    public Vector3 forestStartPos;
    public Vector3 forestEndPos;
    /// <summary>
    /// Start and end of CameraViewArrow's move; the end is the arrow position plus
    /// GameConfig.offsetViewAfterHitBridle, fixed when the move starts.
    /// </summary>
    public Vector3 moveToCntStartPos;
    public Vector3 moveToCntEndPos;

    /// <summary>
    /// World start and end of CameraBack's return, both fixed on its first call.
    /// </summary>
    public Vector3 backStartPos;
    public Vector3 backEndPos;

    /// <summary>
    /// Set when a follow phase has used its full duration; after that the camera stays in place and
    /// only turns toward the arrow.
    /// </summary>
    public bool isFollowArrowTimeOver;



    public void Init()
    {
        

        ReadConfData();
        Destroy(transform.Find("TestCamera").gameObject);
        gameControl = senceInitor.gameController.GetComponent<GameControl>();
        // shootCamera is taken from the first shooter's AimCamera child, which replaces any camera
        // assigned in the inspector.
        this.shootCamera = gameControl.senceInitor.shooters[0].transform.Find("AimCamera").GetComponent<Camera>();


        // Runs after shootCamera has been reassigned, so the field of view is applied to the
        // shooter's camera.
        ResetViewField();
        isCameraToBridleMoving = false;
        isCameraBack = false;
        this.isTurnPrepare = false;
        isFollowArrow = false;
        this.isFollowArrowOver = false;

        resetCamera();

    }


    public void ResetAimOffset()
    {
        // Finds AimOffsetObj under the shooter manager and caches its world position.
        // ResetBridleParam and the turn transitions depend on both values, so this must run before
        // them.
        this.aimOffsetObj = gameControl.shooterManager.transform.Find("AimOffsetObj").gameObject;
        this.aimOffset = this.aimOffsetObj.transform.position;
    }

    public void ResetViewField()
    {
        // Restores the unzoomed field of view that CameraGoAhead zooms in from.
        shootCamera.fieldOfView = GameConfig.viewOfShootCamare;
    }

    void Start()
    {
		//射之前的摄像机的偏移量
        shootCameraStartRotation = this.shootCamera.transform.rotation;
        // Position reset happens before the arrow and bridle data are read; all of it relies on
        // gameControl already being set by Init.
        ResetShootCameraPostion();
        arrow = gameControl.shooterManager.GetCurArrow();
        ResetBridleParam();

    }

    public void ResetShootCameraPostion()
    {
        gameControl.ResetShootCameraPostion();
    }

    public void ResetShootCameraPosForChangeTurn()
    {
        gameControl.ResetShootCameraPostionForChangeTurn();
    }

    public void ResetShootCameraPostionForCourseAndRush()
    {
        // aimOffset is refreshed first, so the camera lands on the aim object's current world
        // position rather than on an older cached one.
        ResetAimOffset();
        shootCamera.transform.position = this.aimOffset; 
    }

    void ResetBridleParam()
    {
        GameSenceInitor senceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        this.bridle = senceInitor.GetCurBridle();
        Vector3 arrowPos = arrow.transform.position;
        // aimOffsetObj is assigned only by ResetAimOffset, so that method must have run before
        // this point.
        initLocalposShootCamera = this.aimOffsetObj.transform.localPosition;
        float bridlePost_z = this.bridle.transform.position.z;
        // Arrow-to-bridle z gap at reset time; CalShootingTime measures it again at launch.
        this.distInitBtwArrowAndBridle = bridlePost_z - arrowPos.z;
        // Default distance of 10 for modes not listed below, such as course. That value also
        // selects the 4.5 follow distance further down.
        float distBridle = 10;
        if (GameDataManager.gameMode == GameMode.singlesolo || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize)
        {
            GameLevData curGameLevData = GameDataManager.GetGameLevData();
            // Each later bridle in a level adds bridleDistAdd. For example, distBridle 20,
            // bridleDistAdd 5 and bridleIndex 2 give 30.
            distBridle = curGameLevData.distBridle + curGameLevData.bridleDistAdd * senceInitor.bridleIndex;
        }
        else if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicSoloData curClassicData = ClassicDataManager.GetCurClassicData();
            // gameRound counts from 1, so round 1 reads roundDatas[0].
            distBridle = curClassicData.roundDatas[ClassicDataManager.gameRound - 1].distBridle;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            RushData curRushData = RushDataManager.GetCurRushData();
            distBridle = curRushData.distBridle;
        }

        // Presets are rebuilt for the new distance, so the next ResetInitPerfOffset picks from
        // values that match this bridle.
        ResetInitPerfList(distBridle);

        // Short shots end with the camera 4.5 units behind the arrow instead of the configured
        // distance. For example, distBridle 10 gives 4.5, and 12 gives
        // GameConfig.distLastBtwCameraAndArrow.
        if (distBridle <= 10)
        {
            this.distLastBtwCameraAndArrow = 4.5f;
        }
        else
        {
            this.distLastBtwCameraAndArrow = GameConfig.distLastBtwCameraAndArrow;
        }
    }

    //读取配置信息
    public void ReadConfData()
    {
        // Each call starts again from the configured start-of-shot offset, so repeated calls do
        // not build on an earlier random x.
        offset = GameConfig.offsetCameraForStartShoot;
        // Float Random.Range includes both bounds; for a configured x of -0.8, x is drawn from
        // -0.8 to 0.2.
        offset.x = UnityEngine.Random.Range(offset.x, -offset.x / 4);
    }

    private void ResetInitPerfOffset()
    {
        // Integer Random.Range excludes the upper bound, so presetIndex runs from 0 to Count-1.
        // With the eight-preset table, each preset has a 1 in 8 chance.
        int presetIndex = UnityEngine.Random.Range(0, this.minOffsetPerfList.Count);
        this.initOffsetPerf = initOffsetPerfList[presetIndex];
        this.minOffsetPerf = minOffsetPerfList[presetIndex];
    }

    //初始化经线动画。
    void ResetInitPerfList(float distBridle)
    {
        // Both lists are rebuilt from scratch, so calling this again replaces the presets rather
        // than adding to them.
        initOffsetPerfList = new List<Vector3>();
        minOffsetPerfList = new List<Vector3>();

        // Each preset is a start offset and an idle offset relative to the arrow. They start at
        // zero, so a distance above 55, which matches no branch, leaves all eight presets at zero.
        Vector3 initOffsetPerf1 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf2 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf3 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf4 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf5 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf6 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf7 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf8 = new Vector3(0, 0, 0);

        Vector3 minOffsetPerf1 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf2 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf3 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf4 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf5 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf6 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf7 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf8 = new Vector3(0, 0, 0);

        // Branches are checked in order, so each one covers the range up to its bound. For
        // example, 12 takes this branch, 20 the next one and 50 the one for 55.
        if (distBridle <= 15)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 3.3f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 3.3f);


            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 3.2f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 3.2f);


            initOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);


            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 2.8f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 2.5f);


            // Presets 5 to 8 start behind the arrow with negative z, while 1 to 4 start in front.
            // CameraFollowPerfectArrow reads only x and y of minOffsetPerf; z runs from
            // initOffsetPerf.z to -0.1.
            initOffsetPerf5 = new Vector3(-0.25f, 0.2f, -1.0f);
            minOffsetPerf5 = new Vector3(-0.05f, 0.2f, 1f);

            initOffsetPerf6 = new Vector3(-0.15f, 0.2f, -2.5f);
            minOffsetPerf6 = new Vector3(0.0f, 0.08f, 1f);

            initOffsetPerf7 = new Vector3(-0.10f, 0.1f, -2.5f);
            minOffsetPerf7 = new Vector3(0.0f, 0.1f, 1f);

            initOffsetPerf8 = new Vector3(0f, 0.2f, -2.5f);
            minOffsetPerf8 = new Vector3(0.0f, 0.05f, 1f);
        }
        else if (distBridle <= 25)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 3.3f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 3.3f);


            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 3.5f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 3.5f);


            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 1.6f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);


            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 3.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 3.0f);


            initOffsetPerf5 = new Vector3(-0.25f, 0.2f, -1.0f);
            minOffsetPerf5 = new Vector3(-0.05f, 0.2f, 1f);

            initOffsetPerf6 = new Vector3(-0.15f, 0.2f, -2.5f);
            minOffsetPerf6 = new Vector3(0.0f, 0.08f, 1f);

            initOffsetPerf7 = new Vector3(-0.10f, 0.1f, -2.5f);
            minOffsetPerf7 = new Vector3(0.0f, 0.1f, 1f);

            initOffsetPerf8 = new Vector3(0f, 0.2f, -2.5f);
            minOffsetPerf8 = new Vector3(0.0f, 0.05f, 1f);
        }
        else if (distBridle <= 35)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 3.3f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 3.3f);


            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 3.5f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 3.5f);


            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 1.8f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.5f);


            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 3.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 3.0f);


            initOffsetPerf5 = new Vector3(-0.30f, 0.2f, -1.0f);
            minOffsetPerf5 = new Vector3(-0.05f, 0.05f, 1f);

            initOffsetPerf6 = new Vector3(-0.15f, 0.2f, -2.5f);
            minOffsetPerf6 = new Vector3(0.0f, 0.08f, 1f);

            initOffsetPerf7 = new Vector3(-0.10f, 0.1f, -2.5f);
            minOffsetPerf7 = new Vector3(0.0f, 0.1f, 1f);

            initOffsetPerf8 = new Vector3(0f, 0.2f, -2.5f);
            minOffsetPerf8 = new Vector3(0.0f, 0.05f, 1f);
        }
        else if (distBridle <= 45)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 4.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 4.0f);


            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 4.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 4.0f);


            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 2f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.5f);


            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 3.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 3.0f);


            initOffsetPerf5 = new Vector3(-0.25f, 0.2f, -1.0f);
            minOffsetPerf5 = new Vector3(-0.05f, 0.2f, 1f);

            initOffsetPerf6 = new Vector3(-0.15f, 0.2f, -2.5f);
            minOffsetPerf6 = new Vector3(0.0f, 0.08f, 1f);

            initOffsetPerf7 = new Vector3(-0.10f, 0.1f, -2.5f);
            minOffsetPerf7 = new Vector3(0.0f, 0.1f, 1f);

            initOffsetPerf8 = new Vector3(0f, 0.2f, -2.5f);
            minOffsetPerf8 = new Vector3(0.0f, 0.05f, 1f);
        }
        else if (distBridle <= 55)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 5.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 2.2f);


            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 4.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 3.0f);


            initOffsetPerf3 = new Vector3(0.1f, -0.4f, 1f);
            minOffsetPerf3 = new Vector3(0.1f, -0.4f, 1f);


            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 4.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 4.0f);


            initOffsetPerf5 = new Vector3(-0.25f, 0.2f, -1.0f);
            minOffsetPerf5 = new Vector3(-0.05f, 0.2f, 1f);

            initOffsetPerf6 = new Vector3(-0.15f, 0.2f, -2.5f);
            minOffsetPerf6 = new Vector3(0.0f, 0.08f, 1f);

            initOffsetPerf7 = new Vector3(-0.10f, 0.1f, -2.5f);
            minOffsetPerf7 = new Vector3(0.0f, 0.1f, 1f);

            initOffsetPerf8 = new Vector3(0f, 0.2f, -2.5f);
            minOffsetPerf8 = new Vector3(0.0f, 0.05f, 1f);
        }

        // The first four presets are mirrored to negative x, so 2.0 and 0.4 become -2.0 and -0.4.
        // Presets 5 to 8 keep their x as written.
        initOffsetPerf1.x = -initOffsetPerf1.x;
        minOffsetPerf1.x = -minOffsetPerf1.x;


        initOffsetPerf2.x = -initOffsetPerf2.x;
        minOffsetPerf2.x = -minOffsetPerf2.x;


        initOffsetPerf3.x = -initOffsetPerf3.x;
        minOffsetPerf3.x = -minOffsetPerf3.x;


        initOffsetPerf4.x = -initOffsetPerf4.x;
        minOffsetPerf4.x = -minOffsetPerf4.x;


        // The order of these Add calls sets the index that pairs each entry with minOffsetPerfList
        // below.
        this.initOffsetPerfList.Add(initOffsetPerf1);
        this.initOffsetPerfList.Add(initOffsetPerf2);
        this.initOffsetPerfList.Add(initOffsetPerf3);
        this.initOffsetPerfList.Add(initOffsetPerf4);
        this.initOffsetPerfList.Add(initOffsetPerf5);
        this.initOffsetPerfList.Add(initOffsetPerf6);
        this.initOffsetPerfList.Add(initOffsetPerf7);
        this.initOffsetPerfList.Add(initOffsetPerf8);

        this.minOffsetPerfList.Add(minOffsetPerf1);
        this.minOffsetPerfList.Add(minOffsetPerf2);
        this.minOffsetPerfList.Add(minOffsetPerf3);
        this.minOffsetPerfList.Add(minOffsetPerf4);
        this.minOffsetPerfList.Add(minOffsetPerf5);
        this.minOffsetPerfList.Add(minOffsetPerf6);
        this.minOffsetPerfList.Add(minOffsetPerf7);
        this.minOffsetPerfList.Add(minOffsetPerf8);
    }

    //跟指定经线数值进行判断。
    void ResetInitPerfListForClassic(float distBridle)
    {
        // Builds a four-preset table with the same structure; every z here is 1.0, so only x and y
        // vary with distance.
        initOffsetPerfList = new List<Vector3>();
        minOffsetPerfList = new List<Vector3>();

        Vector3 initOffsetPerf1 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf2 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf3 = new Vector3(0, 0, 0);
        Vector3 initOffsetPerf4 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf1 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf2 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf3 = new Vector3(0, 0, 0);
        Vector3 minOffsetPerf4 = new Vector3(0, 0, 0);


        if (distBridle <= 15)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 1.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 1.0f);

            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 1.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 1.0f);

            initOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);

            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 1.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 1.0f);
        }
        else if (distBridle == 25)
        {
            // Only exactly 25 reaches this branch. A value such as 20 falls through to the branch
            // for 35, which holds the same four presets.
            initOffsetPerf1 = new Vector3(2.0f, 0f, 1.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 1.0f);

            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 1.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 1.0f);

            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 1.0f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);

            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 1.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 1.0f);
        }
        else if (distBridle <= 35)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 1.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 1.0f);

            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 1.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 1.0f);

            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 1.0f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);

            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 1.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 1.0f);
        }
        else if (distBridle <= 45)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 1.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 1.0f);

            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 1.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 1.0f);

            initOffsetPerf3 = new Vector3(0.4f, -0.3f, 1.0f);
            minOffsetPerf3 = new Vector3(0.1f, -0.3f, 1.0f);

            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 1.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 1.0f);
        }
        else if (distBridle <= 55)
        {
            initOffsetPerf1 = new Vector3(2.0f, 0f, 1.0f);
            minOffsetPerf1 = new Vector3(0.4f, 0f, 1.0f);

            initOffsetPerf2 = new Vector3(2.0f, -0.2f, 1.0f);
            minOffsetPerf2 = new Vector3(0.4f, -0.2f, 1.0f);

            initOffsetPerf3 = new Vector3(0.1f, -0.4f, 1f);
            minOffsetPerf3 = new Vector3(0.1f, -0.4f, 1f);

            initOffsetPerf4 = new Vector3(1.5f, 0.1f, 1.0f);
            minOffsetPerf4 = new Vector3(0.4f, 0.1f, 1.0f);
        }

        // Mirrors x to the negative side, as ResetInitPerfList does for its first four presets.
        initOffsetPerf1.x = -initOffsetPerf1.x;
        minOffsetPerf1.x = -minOffsetPerf1.x;


        initOffsetPerf2.x = -initOffsetPerf2.x;
        minOffsetPerf2.x = -minOffsetPerf2.x;


        initOffsetPerf3.x = -initOffsetPerf3.x;
        minOffsetPerf3.x = -minOffsetPerf3.x;


        initOffsetPerf4.x = -initOffsetPerf4.x;
        minOffsetPerf4.x = -minOffsetPerf4.x;

        this.initOffsetPerfList.Add(initOffsetPerf1);
        this.initOffsetPerfList.Add(initOffsetPerf2);
        this.initOffsetPerfList.Add(initOffsetPerf3);
        this.initOffsetPerfList.Add(initOffsetPerf4);

        this.minOffsetPerfList.Add(minOffsetPerf1);
        this.minOffsetPerfList.Add(minOffsetPerf2);
        this.minOffsetPerfList.Add(minOffsetPerf3);
        this.minOffsetPerfList.Add(minOffsetPerf4);
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the arrow has already moved this frame when the
    /// camera follows it. One branch runs per frame, chosen by the shoot status; statuses not
    /// listed leave the camera untouched.
    /// </summary>
    private void LateUpdate()
    {
        ShootStatus shootStatus = gameControl.getShootStatus();

        if (shootStatus == ShootStatus.aiming)
        {
            CameraGoAhead();
        }
        else if (shootStatus == ShootStatus.shooting)
        {
            CameraShootingProc();
        }
        else if (shootStatus == ShootStatus.otherShooting)
        {
            CameraOtherShootingProc();
        }
        else if (shootStatus == ShootStatus.showResult || shootStatus == ShootStatus.otherShowResult)
        {
            // NoticeArrowOver sets this flag. Handling it here resets the follow state once and
            // asks GameControl to move on, while the camera keeps facing the arrow.
            if (this.isFollowArrowOver)
            {
                FollowArrowOver();
            }
            LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        }
        else if (shootStatus == ShootStatus.moveToBridleCenter || shootStatus == ShootStatus.otherMoveToBridleCenter)
        {
            // On a bridle hit the camera glides toward the arrow. On a miss GameControl decides
            // whether the game ends or the next round starts, and the camera does not move.
            if (gameControl.isHitBridle == true)
            {
                CameraViewArrow();
            }
            else
            {
                gameControl.JudgeFinishOrGoNextRound();
            }
        }
        else if (shootStatus == ShootStatus.finish && this.isCameraBack == true)
        {
            // Clearing the flag lets the next CameraBack call record a fresh start and end point.
            this.isCameraBack = false;
        }
    }
   
    //去往下一个回合
    public void GotoNextRound()
    {
        // After a bridle hit, the round ends through ViewBridleOver in one call. Otherwise each
        // call moves CameraBack one Time.deltaTime step back toward the aim point.
        if (isCameraToBridleMoving)
        {
            this.ViewBridleOver();
        }
        else
        {
            CameraBack();
        }
    }

    public void ResetShootCamera()
    {
        // Clearing these guards makes the next aim, return and bridle move run their one-time
        // setup again.
        this.isCameraBack = false;
        this.isCameraGoAhead = false;
        this.isCameraToBridleMoving = false;
        // Classic mode places the camera through ShowClassicPlayerTurn, so its local position is
        // not reset here.
        if (GameDataManager.gameMode != GameMode.classicsolo)
        {
            shootCamera.transform.localPosition = this.initLocalposShootCamera;
        }

        // Fetches the new arrow before ResetBridleParam measures its distance to the bridle.
        arrow = gameControl.shooterManager.GetCurArrow();
        ResetBridleParam();
    }

    //摄像机向前走
    void CameraGoAhead()
    {
        // The first call only records the start and the 0.15 push along local z; movement begins
        // on the next frame.
        if (!this.isCameraGoAhead)
        {
            this.isCameraGoAhead = true;
            Vector3 curPos = shootCamera.transform.localPosition;
            Vector3 toPos = curPos + new Vector3(0f, 0f, 0.15f);

            this.startPostionCamera = curPos;
            goAheadTime = 0;
            this.vectorMove = toPos - curPos;

            // Equals 0.15 here; the position below scales the curve value by it.
            this.distFrmCmrToSight = (toPos - curPos).magnitude;
        }
        else
        {
            // Clamping holds progress at 1 once the push is done, so position and zoom stay
            // steady.
            goAheadTime += Time.deltaTime;
            if (goAheadTime > GameConfig.timeCameraGoAhead)
            {
                goAheadTime = GameConfig.timeCameraGoAhead;
            }

            //步进向前进.
            shootCamera.transform.localPosition =
                startPostionCamera +
                vectorMove.normalized * (curveBack.Evaluate(goAheadTime / GameConfig.timeCameraGoAhead) *
                distFrmCmrToSight);

            EquipData equipData = EquipDataManager.GetCurEquipData(EquipType.sight);
            // The sight's zoomin property narrows the target view. For example,
            // aimViewOfShootCamare 40 and zoomin 10 give a target of 30.
            float toZoom = GameConfig.aimViewOfShootCamare - EquipDataManager.GetEquipPropData(equipData, PropType.zoomin, 0);
            if (gameControl.isBoomin)
            {
                toZoom = GameConfig.maxAimView;
            }
            // Zoom is linear while the position follows the curve. For example, with
            // viewOfShootCamare 60 and a target of 30, the view is 45 halfway through the push.
            shootCamera.fieldOfView = GameConfig.viewOfShootCamare - (GameConfig.viewOfShootCamare - toZoom) * goAheadTime / GameConfig.timeCameraGoAhead;
        }
    }

    //别人射击过来.
    public void CameraOtherShootingProc()
    {
        // The other player's shots use only the plain follow, never the perfect-shot path.
        CameraFollowArrow();
    }

    //摄像机射击
    public void CameraShootingProc()
    {
        // Picks the follow style by mode. Classic has its own pair. Single, mission and draw-prize
        // take the perfect path when the last arrow hit the target or the shot was perfect. Course
        // takes it only on a perfect result, and the remaining modes use the plain follow.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            CameraFollowArrowClassicProc();
        }
        else if (GameDataManager.gameMode == GameMode.singlesolo ||
            GameDataManager.gameMode == GameMode.mission ||
            GameDataManager.gameMode == GameMode.drawPrize)
        {
            if (gameControl.IsLastArrowHitTarget() || gameControl.shootResult == ShootResult.perfect)
            {
                CameraFollowPerfectArrow();//精确瞄准
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else if(GameDataManager.gameMode == GameMode.course)
        {
            if (gameControl.shootResult == ShootResult.perfect)
            {
                CameraFollowPerfectArrow();//精确瞄准
            }
            else
            {
                CameraFollowArrow();
            }
        }
        else
        {
            CameraFollowArrow();
        }
    }

    //摄像机查看弹弓
    void ViewBridleOver()
    {
        // Clears both move flags, so the next round's bridle move sets up again.
        this.isCameraToBridleMoving = false;
        this.isCameraArriveCenter = false;
        // In aimViewMode 1, the start rotation is recomputed from the shooter without being
        // applied; in other modes the camera's local rotation is zeroed at once.
        if (GameConfig.aimViewMode == 1)
        {
            ResetShootCameraStartRotation();
        }
        else
        {
            shootCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        gameControl.ChangeShootStatusDelay();
        gameControl.GotoNextRound();
    }

    //摄像机瞄准箭的动画播放完毕
    public void NoticeArrowOver()
    {
        // Read on the next LateUpdate in a result status, which then calls FollowArrowOver.
        this.isFollowArrowOver = true;
    }

    /// <summary>
    /// Makes the same resets as ResetRoundParam and also asks GameControl for a status change,
    /// which ends the follow phase.
    /// </summary>
    public void FollowArrowOver()
    {
        this.isFollowArrowOver = false;
        this.isFollowArrow = false;
        this.curOffset = new Vector3(0, 0, 0);
        this.flySpeedPerf = new Vector3(0, 0, 0);
        this.timeShooting = 0;
        this.lastTimeShooting = 0;
        this.isFollowArrowTimeOver = false;

        gameControl.ChangeShootStatusDelay();
    }

    /// <summary>
    /// Clears the same follow state as FollowArrowOver but asks for no status change.
    /// </summary>
    public void ResetRoundParam()
    {
        this.isFollowArrowOver = false;
        this.isFollowArrow = false;
        this.flySpeedPerf = new Vector3(0, 0, 0);
        this.curOffset = new Vector3(0, 0, 0);
        this.timeShooting = 0;
        this.isFollowArrowTimeOver = false;
        this.lastTimeShooting = 0;
    }

    //摄像机朝弓前进
    void CameraViewBridle()
    {
        // The first call only plans the move: the stop point is the bridle position pulled back on
        // z by GameConfig.distGoAheadToBridle, and GameControl is asked for a status change.
        if (!this.isCameraToBridleMoving)
        {
            Vector3 curPos = shootCamera.transform.position;
            Vector3 bridlePos = bridle.transform.position;
            this.startPostionCamera = curPos;
            bridlePos.z = bridle.transform.position.z - GameConfig.distGoAheadToBridle;

            float lastTime = GameConfig.timeWhenMoveCnt - timeSmooth;
            this.viewBridleLastTime = 0;
            // Only the direction of this vector is used below; the distance covered comes from the
            // curve value times distFrmCmrToBrl.
            this.vectorMove = (bridlePos - curPos) / lastTime;

            this.distFrmCmrToBrl = (bridlePos - curPos).magnitude;
            this.isCameraToBridleMoving = true;

            gameControl.ChangeShootStatusDelay();
        }
        else if(!this.isCameraArriveCenter)
        {
            float dist = (shootCamera.transform.position - startPostionCamera).magnitude;
            // Arrival is judged by the distance from the start. The camera is then placed exactly
            // on the stop point, so it cannot end up slightly short.
            if (dist >= distFrmCmrToBrl)
            {
                Vector3 bridlePos = bridle.transform.position;
                bridlePos.z = bridle.transform.position.z - GameConfig.distGoAheadToBridle;
                shootCamera.transform.position = bridlePos;
                this.isCameraArriveCenter = true;
            }
            else
            {
                viewBridleLastTime += Time.deltaTime;
                // Progress is elapsed time over gameControl.timeWhenMoveCnt minus 0.2. The
                // distance check above ends the move once distFrmCmrToBrl has been covered.
                shootCamera.transform.position =
                              startPostionCamera +
                              vectorMove.normalized * (curveBack.Evaluate(viewBridleLastTime / (gameControl.timeWhenMoveCnt - 0.2f)) *
                              distFrmCmrToBrl);
            }
        
        }
        // Turns toward world +z at up to 12 degrees per second on every call, both while moving
        // and after arrival.
        LookFoward(shootCamera.gameObject, 12 * Time.deltaTime);
    }
    
    //观察箭
    void CameraViewArrow()
    {
        // The move lasts timeWhenMoveCnt minus timeSmooth (0.5); for example, a timeWhenMoveCnt of
        // 1.5 gives 1.0 s.
        float lastTime = GameConfig.timeWhenMoveCnt - timeSmooth;

        if (!this.isCameraToBridleMoving)
        {
            // The first call fixes the start and end points, so later arrow movement does not
            // change the destination; only the facing below keeps tracking the arrow.
            this.moveToCntStartPos = shootCamera.transform.position;
            //构建出一个新的观察点
            this.moveToCntEndPos = arrow.transform.position + GameConfig.offsetViewAfterHitBridle;
            this.viewBridleLastTime = 0;


            // Setting this makes GotoNextRound end the round through ViewBridleOver.
            this.isCameraToBridleMoving = true;

            gameControl.ChangeShootStatusDelay();
        }

        viewBridleLastTime += Time.deltaTime;
        // Once the full time has passed, progress is held at 1 and arrival is flagged.
        if (viewBridleLastTime > lastTime)
        {
            viewBridleLastTime = lastTime;
            this.isCameraArriveCenter = true;
        }


        Vector3 pos;
        // Interpolates each axis linearly: 0.25 s into a 1.0 s move, the camera is a quarter of
        // the way there.
        pos.x = Mathf.Lerp(moveToCntStartPos.x, moveToCntEndPos.x, viewBridleLastTime / (lastTime));
        pos.y = Mathf.Lerp(moveToCntStartPos.y, moveToCntEndPos.y, viewBridleLastTime / (lastTime));
        pos.z = Mathf.Lerp(moveToCntStartPos.z, moveToCntEndPos.z, viewBridleLastTime / (lastTime));
        shootCamera.transform.position = pos;

        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    //摄像机后退操作
    void CameraBack()
    {
        // The return lasts timeBtwRound minus 0.2, for example 1.2 for a timeBtwRound of 1.4.
        float maxTime = gameControl.timeBtwRound - 0.2f;
        if (!isCameraBack)
        {
            // Start and end are fixed on the first call; isCameraBack stays set until
            // ResetShootCamera or the finish status clears it.
            this.backStartPos = shootCamera.transform.position;

            // initLocalposShootCamera is turned into a world point through the shooter manager's
            // transform, so the end point follows the shooter's current placement.
            this.backEndPos = gameControl.shooterManager.transform.TransformPoint(initLocalposShootCamera);
            gameControl = gameControl.GetComponent<GameControl>();

            this.isCameraBack = true;
            backLastTime = 0;
        }


        backLastTime += Time.deltaTime;

        // The clamp holds the camera at the curve's end value for the last frames.
        if (backLastTime > maxTime)
        {
            backLastTime = maxTime;
        }
        Vector3 pos;
        pos.x = Mathf.Lerp(backStartPos.x, backEndPos.x, curveBack.Evaluate(backLastTime / maxTime));
        pos.y = Mathf.Lerp(backStartPos.y, backEndPos.y, curveBack.Evaluate(backLastTime / maxTime));
        pos.z = Mathf.Lerp(backStartPos.z, backEndPos.z, curveBack.Evaluate(backLastTime / maxTime));
        shootCamera.transform.position = pos;
        // Only in aimViewMode 1 is the rotation eased back, at up to 600 degrees per second toward
        // shootCameraStartRotation.
        if (GameConfig.aimViewMode == 1)
        {
            ResetShootCameraFoward(shootCamera.gameObject, 600 * Time.deltaTime);
        }
    }

    //对准箭头飞行的轨迹
    void CameraFollowArrowProc()
    {
        // The follow lasts the flight time minus the forest phase. For example, timeShooting 1.2
        // and shootForestTime 0.2 make the camera slide back over 1.0 s.
        lastTimeShooting += Time.deltaTime;
        float maxFollowTime = timeShooting - GameConfig.shootForestTime;
        if (lastTimeShooting > maxFollowTime)
        {
            lastTimeShooting = maxFollowTime;
        }

        if (!isFollowArrowTimeOver)
        {
            // The camera rides the arrow's followObj child, so its x and y offset turn with the
            // arrow, while only the local z is driven here.
            GameObject gameObjectCamera = arrow.transform.Find("followObj").gameObject;
            curOffset = gameObjectCamera.transform.localPosition;

            float distLastPos = -distLastBtwCameraAndArrow;
            // The follow point slides from the start offset to distLastBtwCameraAndArrow behind
            // the arrow, as in the other follow paths.
            curOffset.z = Mathf.Lerp(GameConfig.offsetCameraForStartShoot.z, distLastPos, shootingSmoothCurv.Evaluate(lastTimeShooting / maxFollowTime));
            gameObjectCamera.transform.localPosition = curOffset;
            shootCamera.transform.position = gameObjectCamera.transform.position;

            // Exact equality holds because the clamp above assigns maxFollowTime itself. From then
            // on only the look-at below runs.
            if (lastTimeShooting == maxFollowTime)
            {
                isFollowArrowTimeOver = true;
            }
        }


        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    //古典计算飞行速度。
    public void CalCameraToClassicBridlePerfSpeed()
    {
        // Setup for the classic perfect follow. It records the start time on GameControl and the
        // camera's offset from the arrow as forestStartPos.
        isFollowArrow = true;


        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        gameControl.startTime = Time.time;

        offsetadd.x = 0;
        offsetadd.y = 0;
        offsetadd.z = (-(distLastBtwCameraAndArrow) / timeShooting);

        // Halved because CameraPerfectFollowArrowClassicProc runs over twice this value, so the
        // whole follow still spans the original flight time.
        timeShooting = timeShooting * 0.5f;

        lastTimeShooting = 0;
        this.isFollowArrowTimeOver = false;

        this.forestStartPos = shootCamera.transform.position - arrow.transform.position;

    }

    //计算古典精确射击。
    void CameraPerfectFollowArrowClassicProc()
    {
        // The total follow time is twice the halved timeShooting.
        float maxFollowTime = 2 * timeShooting;
        lastTimeShooting += Time.deltaTime;
        if (lastTimeShooting > maxFollowTime)
        {
            lastTimeShooting = maxFollowTime;
        }

        // The forest phase lasts shootForestTime plus 0.05, for example 0.25 s for a
        // shootForestTime of 0.2. This method advances and clamps gameControl.shootForestLastTime
        // for that phase.
        float maxForestLastTime = GameConfig.shootForestTime + 0.05f;
        gameControl.shootForestLastTime = gameControl.shootForestLastTime + Time.deltaTime;
        if (gameControl.shootForestLastTime > maxForestLastTime)
        {
            gameControl.shootForestLastTime = maxForestLastTime;
        }

        // After the forest phase, x and y stay at offset and z eases from offset.z to
        // -distLastBtwCameraAndArrow over the remaining time. Before it, all three axes move
        // linearly from forestStartPos to offset.
        if (this.lastTimeShooting > maxForestLastTime)
        {
            this.curOffset.z = Mathf.Lerp(offset.z, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate((lastTimeShooting - maxForestLastTime) / (maxFollowTime - maxForestLastTime)));
            this.curOffset.x = offset.x;
            this.curOffset.y = offset.y;
        }
        else
        {
            this.curOffset.x = Mathf.Lerp(this.forestStartPos.x, offset.x, gameControl.shootForestLastTime / maxForestLastTime);
            this.curOffset.y = Mathf.Lerp(this.forestStartPos.y, offset.y, gameControl.shootForestLastTime / maxForestLastTime);
            this.curOffset.z = Mathf.Lerp(this.forestStartPos.z, offset.z, gameControl.shootForestLastTime / maxForestLastTime);
        }



        // curOffset is added to the arrow's world position, so unlike the followObj path the
        // camera does not turn with the arrow.
        shootCamera.transform.position = arrow.transform.position + curOffset;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    //古典标准前进射击。
    void CameraNormalFollowArrowClassicProc()
    {
        // The plain classic follow keeps x and y at offset and eases z over timeShooting minus
        // shootForestTime. lastTimeShooting keeps growing, but Mathf.Lerp clamps its factor, so z
        // never passes -distLastBtwCameraAndArrow.
        float maxFollowTime = timeShooting - GameConfig.shootForestTime;
        lastTimeShooting += Time.deltaTime;


        this.curOffset.x = offset.x;
        this.curOffset.y = offset.y;
        this.curOffset.z = Mathf.Lerp(offset.z, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate(lastTimeShooting / maxFollowTime));
        shootCamera.transform.position = arrow.transform.position + curOffset;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    /// <summary>
    /// Perfect results use the two-phase classic follow; all other results use the plain one.
    /// </summary>
    void CameraFollowArrowClassicProc()
    {
        if (gameControl.shootResult == ShootResult.perfect)
        {
            CameraPerfectFollowArrowClassicProc();
        }
        else
        {
            CameraNormalFollowArrowClassicProc();
        }
    }

    //通用前进射击效果。
    public void CamerShootForestProc()
    {
        // Reads gameControl.shootForestLastTime but does not advance it. The progress
        // shootForestLastTime / shootForestTime moves the offset linearly from forestStartPos to
        // offset.
        this.curOffset.x = Mathf.Lerp(this.forestStartPos.x, offset.x, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        this.curOffset.y = Mathf.Lerp(this.forestStartPos.y, offset.y, gameControl.shootForestLastTime / GameConfig.shootForestTime);
        this.curOffset.z = Mathf.Lerp(this.forestStartPos.z, offset.z, gameControl.shootForestLastTime / GameConfig.shootForestTime);

        shootCamera.transform.position = arrow.transform.position + curOffset;

        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }
    //跟随飞行
    void CameraFollowArrow()
    {
        // Shared entry for the plain follow, used by the non-classic and the other-player paths.
        CameraFollowArrowProc();
    }

    //看向目标
    void LookatTarget(GameObject srcObj, GameObject targetObj, float maxDegreesDelta = 0.5f)
    {
        if (srcObj == null || targetObj == null)
        {
            return;
        }
        //开始看向目标
        Vector3 srcPos = srcObj.transform.position;
        Quaternion srcRotation = srcObj.transform.rotation;

        Vector3 relativePos = (targetObj.transform.position - srcPos).normalized;
        Quaternion toRotation = Quaternion.LookRotation(relativePos);

        // Turns at most maxDegreesDelta degrees per call, so callers pass a rate times deltaTime;
        // 12000 degrees per second makes the turn nearly instant.
        srcObj.transform.rotation = Quaternion.RotateTowards(srcRotation, toRotation, maxDegreesDelta);
    }

    //看向正前方
    void LookFoward(GameObject srcObj, float maxDegreesDelta = 0.2f)
    {
        if (srcObj == null)
        {
            return;
        }
        //开始看向目标
        Quaternion srcRotation = srcObj.transform.rotation;

        // LookRotation of world +z is the identity rotation, so the camera turns toward world
        // forward with no tilt or roll.
        Vector3 relativePos = new Vector3(0, 0, 1f);
        Quaternion toRotation = Quaternion.LookRotation(relativePos);

        srcObj.transform.rotation = Quaternion.RotateTowards(srcRotation, toRotation, maxDegreesDelta);
    }

    /// <summary>
    /// Unity reports Euler angles from 0 to 360, so turns to the left and upward looks show up here
    /// as values of 180 and above.
    /// </summary>
    public void ResetShootCameraStartRotation(bool isSet = false)
    {
        Vector3 euler = new Vector3(0, 0, 0);
        // Yaw past the limit is pulled back by maxDownAimStaticRotation, and yaw within it becomes
        // 0. With maxRightAimStaticRotation 20 and maxDownAimStaticRotation 10, yaw 30 gives 20
        // and yaw 15 gives 0. On the left, yaw 330 with maxLeftStaticRotation 340 gives 340.
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
            {
                euler.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                euler.y = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
            {
                euler.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                euler.y = 0;
            }
        }

        // Pitch follows the same pattern: maxUpAimStaticRotation is the upward limit, and
        // maxDownAimStaticRotation is both the downward limit and the step.
        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)//朝上看
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
            {
                euler.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                euler.x = 0;
            }
        }
        else//朝下看
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
            {
                euler.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                euler.x = 0;
            }
        }

        // Roll is copied unchanged from the shooter manager.
        euler.z = gameControl.shooterManager.transform.eulerAngles.z;

        shootCameraStartRotation = Quaternion.Euler(euler);

        // Without isSet, only the stored rotation changes; ResetShootCameraFoward, called from
        // CameraBack, eases toward it later.
        if (isSet)
        {
            shootCamera.transform.rotation = shootCameraStartRotation;
        }
    }

    //看向正前方
    void ResetShootCameraFoward(GameObject srcObj, float maxDegreesDelta = 0.2f)
    {
        Quaternion srcRotation = srcObj.transform.rotation;


        // Turns at most maxDegreesDelta per call, so the camera reaches the start rotation over
        // several frames.
        srcObj.transform.rotation = Quaternion.RotateTowards(srcRotation, shootCameraStartRotation, maxDegreesDelta);
    }

    /// <summary>
    /// The perfect-shot follow runs over twice timeShooting. In the first half, z slides linearly
    /// from the preset's start to 0.1 behind the arrow while x and y ease to the idle offset. In
    /// the second half, z eases back to -distLastBtwCameraAndArrow while x and y hold.
    /// </summary>
    void CameraFollowPerfectArrow()
    {
        Vector3 arrowPos = arrow.transform.position;
        float maxFollowTime = timeShooting * 2;
        lastTimeShooting += Time.deltaTime;
        if (lastTimeShooting > maxFollowTime)
        {
            lastTimeShooting = maxFollowTime;
        }

        if (!isFollowArrowTimeOver)
        {
            if (lastTimeShooting <= timeShooting)
            {
                // For example, with timeShooting 0.6 and a preset z of 3.3, z is 1.6 at 0.3 s.
                curOffset.z = Mathf.Lerp(initOffsetPerf.z, -0.1f, lastTimeShooting / timeShooting);
            }
            else
            {
                float thisPerfShootingTime = lastTimeShooting - timeShooting;
                curOffset.z = Mathf.Lerp(-0.1f, -distLastBtwCameraAndArrow, shootingSmoothCurv.Evaluate(thisPerfShootingTime / timeShooting));
            }

            // Lateral progress is capped at 1 after the first half, so x and y stay at
            // minOffsetPerf.
            float lateralBaseTime = lastTimeShooting;
            if (lateralBaseTime > timeShooting)
            {
                lateralBaseTime = timeShooting;
            }

            curOffset.x = Mathf.Lerp(initOffsetPerf.x, minOffsetPerf.x, lateralBaseTime / timeShooting);
            curOffset.y = Mathf.Lerp(initOffsetPerf.y, minOffsetPerf.y, lateralBaseTime / timeShooting);

            // The world offset is added to the arrow position rather than to the followObj child,
            // so the camera does not turn with the arrow.
            arrowPos = arrowPos + curOffset;
            shootCamera.transform.position = arrowPos;

            // Exact equality holds because the clamp assigns maxFollowTime. After this the camera
            // stops moving and only keeps facing the arrow.
            if (lastTimeShooting == timeShooting * 2)
            {
                isFollowArrowTimeOver = true;
            }
        }


        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
    }

    /// <summary>
    /// Reads only x: returns true when curOffset.x is at or below minOffsetPerf.x.
    /// </summary>
    public bool CheckIsArriveShootingCenter()
    {
        if (curOffset.x <= minOffsetPerf.x)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks once per frame, for at most 2000 frames, whether curOffset.x has reached
    /// minOffsetPerf.x. On the first match it sets Time.timeScale to 1, doubles Time.fixedDeltaTime
    /// and stops.
    /// </summary>
    IEnumerator CheckPerfTime()
    {
        int duration = 2000;
        for (int i = 0; i < duration; ++i)
        {
            if (curOffset.x <= minOffsetPerf.x)
            {
                Time.timeScale = 1.0f;
                Time.fixedDeltaTime = Time.fixedDeltaTime * 2;
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Returns the rotation that would face targetPos from frmTransform, without applying it.
    /// </summary>
    private Quaternion RotateToTarget(Transform frmTransform, Vector3 targetPos)
    {
        Vector3 srcPos = frmTransform.position;

        Vector3 relativePos = (targetPos - srcPos).normalized;
        Quaternion toRotation = Quaternion.LookRotation(relativePos);

        return toRotation;
    }

    //计算初始速度
    public bool CalCameraToBridleSpeed()
    {
        // Prepares the plain follow. followObj is moved onto the camera, so the first
        // CameraFollowArrowProc frame starts from the camera's current spot, and forestStartPos
        // records the camera's offset from the arrow.
        isFollowArrow = true;


        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);


        offsetadd.x = 0;
        offsetadd.y = 0;
        offsetadd.z = (-(distLastBtwCameraAndArrow + GameConfig.offsetCameraForStartShoot.z) / timeShooting);

        GameObject gameObjectCamera = arrow.transform.Find("followObj").gameObject;
        gameObjectCamera.transform.position = shootCamera.transform.position;

        this.forestStartPos = shootCamera.transform.position - arrow.transform.position;



        // Returns true on every call.
        return true;
    }

    /// <summary>
    /// Flight time is z distance over z speed. For example, a bridle at z 30, an arrow at z 0 and
    /// speed.z 25 give 1.2 s. A zero speed.z gives infinity under float division rather than an
    /// exception.
    /// </summary>
    public void CalShootingTime(Vector3 speed)
    {
        float bridlePos = this.gameControl.bridleManager.transform.position.z;
        Vector3 arrowPos = arrow.transform.position;

        this.distInitBtwArrowAndBridle = bridlePos - arrowPos.z;
        this.timeShooting = this.distInitBtwArrowAndBridle / speed.z;
    }

    public void SetShootingTimeWhenPerfect()
    {
        // Overrides the computed flight time. If CalCameraToBridlePerfSpeed runs afterwards, it
        // halves this to 0.2, and CameraFollowPerfectArrow then spans 0.4 s.
        timeShooting = 0.4f;
    }

    //展示射击效果
    public void CalCameraToBridlePerfSpeed()
    {
        // Picks a random preset and places the camera at the arrow plus the preset's start offset,
        // turning it toward the arrow at once.
        ResetInitPerfOffset();
        Vector3 arrowPos = arrow.transform.position;
        isFollowArrow = true;
        arrowPos = arrowPos + initOffsetPerf;

        curOffset = arrowPos;
        shootCamera.transform.position = arrowPos;
        LookatTarget(shootCamera.gameObject, arrow, defRotation * Time.deltaTime);
        gameControl.startTime = Time.time;


        float bridlePos = this.gameControl.bridleManager.transform.position.z;
        arrowPos = arrow.transform.position;

        this.distInitBtwArrowAndBridle = bridlePos - arrowPos.z;
        // Halved because CameraFollowPerfectArrow runs over twice timeShooting.
        timeShooting = timeShooting * 0.5f;

        lastTimeShooting = 0;
        this.isFollowArrowTimeOver = false;
    }

    void resetCamera()
    {
        ChangeCamera();
    }

    public void ChangeCamera()
    {
        curCamera = this.shootCamera;
    }

    public Camera GetCurCamera()
    {
        return
            curCamera;
    }

    /// <summary>
    /// Guards the one-time setup of the turn transitions; both ShowClassicPlayerTurn and
    /// ShowSinglePlayerTurn clear it on arrival.
    /// </summary>
    public bool isTurnPrepare = false;//是否准备回到下一个玩家.

    /// <summary>
    /// Each call advances the classic turn change by one Time.deltaTime. The first call also
    /// records the start, shows the player-turn UI and snaps the rotation to
    /// shootCameraStartRotation.
    /// </summary>
    public void ShowClassicPlayerTurn()
    {
        if (!this.isTurnPrepare)
        {
            Vector3 curPos = this.shootCamera.transform.position;
            this.startPostionCamera = curPos;
            this.isCameraArriveCenter = false;
            Vector3 toPos = this.aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            // This is the full vector, not normalized, so a curve value of 1 lands exactly on
            // aimOffset.
            this.vectorMove = toPos - curPos;
            this.isTurnPrepare = true;
            this.backLastTime = 0;
            if (GameDataManager.gameMode == GameMode.classicsolo)
            {
                (gameControl.GetGameUi() as ClassicUiManager).ShowPlayerTurn();
                shootCamera.transform.rotation = this.shootCameraStartRotation;
            }
        }

        this.backLastTime += Time.deltaTime;

        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }

        shootCamera.transform.position =
            startPostionCamera +
            vectorMove * (curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer));

        // Exact equality holds because the clamp assigns the duration itself, so this block runs
        // once per transition.
        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            gameControl.aimTime = 0;
            (this.gameControl as ClassicControl).isTimeCritical = false;
            (gameControl.GetGameUi() as ClassicUiManager).StartReflushAimTime();
            ShootStatus shootStatus = gameControl.getShootStatus();
            // Snaps to aimOffset whatever the curve's end value is.
            shootCamera.transform.position = this.aimOffset;
            gameControl.environmentManager.resetWindForce(false);

            (gameControl as ClassicControl).classicUiManager.btnPauseGame.gameObject.SetActive(true);

            // The next status depends on the current one. selfDrawTurn gives idle when the classic
            // data's self equals 1 and otherIdle otherwise. selfTurn gives idle, otherTurn gives
            // otherIdle, and any other status is left as it is.
            if (shootStatus == ShootStatus.selfDrawTurn)
            {
                if (ClassicDataManager.GetCurClassicData().self == 1)
                {
                    gameControl.setShootStatus(ShootStatus.idle);
                }
                else
                {
                    
                    gameControl.setShootStatus(ShootStatus.otherIdle);
                    (gameControl as ClassicControl).OtherDrawIdleProc();
                }
            }
            else if(shootStatus == ShootStatus.selfTurn)
            {
                gameControl.setShootStatus(ShootStatus.idle);
      
                
            }
            else if (shootStatus == ShootStatus.otherTurn)
            {
                gameControl.setShootStatus(ShootStatus.otherIdle);
                (gameControl as ClassicControl).OtherDrawIdleProc();
            }


            // Both this class and ClassicControl keep a turn flag, and both are cleared here.
            this.isTurnPrepare = false;
            (gameControl as ClassicControl).isTurnPrepare = false;
        }
    }

    /// <summary>
    /// Makes the same move to aimOffset as the classic version, without the UI and rotation steps.
    /// </summary>
    public void ShowSinglePlayerTurn()
    {
        if (!this.isTurnPrepare)
        {
            Vector3 curPos = this.shootCamera.transform.position;
            this.startPostionCamera = curPos;
            this.isCameraArriveCenter = false;
            Vector3 toPos = this.aimOffset;
            gameControl = gameControl.GetComponent<GameControl>();
            this.vectorMove = toPos - curPos;
            this.isTurnPrepare = true;
            this.backLastTime = 0;
        }

        this.backLastTime += Time.deltaTime;

        if (backLastTime > GameConfig.timeTurnToPlayer)
        {
            backLastTime = GameConfig.timeTurnToPlayer;
        }

        shootCamera.transform.position =
            startPostionCamera +
            vectorMove * (curveBack.Evaluate(backLastTime / GameConfig.timeTurnToPlayer));

        if (backLastTime == GameConfig.timeTurnToPlayer)
        {
            shootCamera.transform.position = this.aimOffset;
            gameControl.environmentManager.resetWindForce(gameControl.isNoWind);
            gameControl.setShootStatus(ShootStatus.idle);
            this.isTurnPrepare = false;
            // The mission countdown starts only when a positive cutDownTime is set.
            if (GameDataManager.gameMode == GameMode.mission && gameControl.cutDownTime > 0)
            {
                (gameControl as MissionController).isCutDown = true;
            }
        }
    }

    /// <summary>
    /// Course, rush and other modes have no turn transition here, so the call does nothing for
    /// them.
    /// </summary>
    public void ShowPlayerTurn()
    {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            this.ShowClassicPlayerTurn();
        }
        else if (GameDataManager.gameMode == GameMode.singlesolo ||
            GameDataManager.gameMode == GameMode.mission ||
            GameDataManager.gameMode == GameMode.drawPrize)
        {
            this.ShowSinglePlayerTurn();
        }
    }


}

/*
 * Builds and animates one archer rig. Init reads the draw time from the equipped gear and picks
 * bow, arrow and sight data: the player's own, a stored opponent set, or a random pick weighted by
 * level that is then recorded as the opponent's. It creates those pieces under this transform and
 * records their rest poses. DrawArrow and OtherDrawArrow are called repeatedly to blend arrow,
 * bowstring, right arm and elbow from those rest poses toward full draw, and switch the shoot
 * status when the draw time is reached. The Reset methods re-aim the rig, NewRoundPrepare spawns
 * the next arrow, and the Hide/Show methods toggle the arrow's erraweffect and taileffect
 * children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShooterManager : MonoBehaviour {

    public GameControl gameControl;
    public Vector3 initRotation;

    /// <summary>
    /// Seconds of draw built up so far, shared by DrawArrow and OtherDrawArrow. It goes back to 0
    /// when a draw completes and shrinks at twice real time while the player is not holding.
    /// </summary>
    private float curDrawtime = 0;
    /// <summary>
    /// Set true by CreateNewArrow; DrawArrow returns at once while it is false.
    /// </summary>
    public bool isArrowNew = false;
    /// <summary>
    /// True while a draw is under way. Its change from false to true starts the draw sound, and
    /// DrawArrow stops the sound when input ends while it is still true.
    /// </summary>
    public bool isDrawing = false;

    //变量和物体的声明
    private Vector3 bowOffset;

    private GameObject arrowModel;
    private GameObject bowModel;
    private GameObject sightModel;
    public EquipData arrowData;
    public EquipData bowData;
    public EquipData sightData;

    /// <summary>
    /// Arrow rest position in this transform's space: the bow's arrowOffset plus bowOffset, later
    /// moved by offsetForSight. Every draw pulls z back from here.
    /// </summary>
    private Vector3 initArrowPos;
    private Vector3 initArrowEuler;
    /// <summary>
    /// The bow prefab's "bowstring" child. Its local position is the rest point the draw moves back
    /// from and ResetBowString restores.
    /// </summary>
    private GameObject bowString;
    private Vector3 initBowstringPos;
    public GameObject rightArm;
    public GameObject rightElbow;
    private Vector3 initRightArmPos;
    public Vector3 inityRightElbowArmEuler;

    private GameUiBaseManager gameUiManager;

    public GameObject arrow;
    public GameObject bow;
    public GameObject sight;
    /// <summary>
    /// Shift applied once to every direct child so the bow lands at minus the sight's local x and
    /// y. z is zeroed so depth is untouched.
    /// </summary>
    private Vector3 offsetForSight;

    /// <summary>
    /// Distance arrow, string and arm move back at full draw. ReadConfData replaces this inspector
    /// value with GameConfig.drawDistance.
    /// </summary>
    public float drawDistance = 0.5f;
    /// <summary>
    /// Seconds for a full draw; ReadConfData shortens it by the gear's drawProficiency.
    /// </summary>
    private float timeDrawArrow = GameConfig.timeDrawArrow;
    public bool isSelf = true;

    /// <summary>
    /// Must run before any draw or reset call. It takes gameControl from the parent, so this object
    /// must sit under a GameControl. AimOffsetObj is a direct child, so AdjustShooterChildOffset
    /// has already shifted it; the assignment below replaces that shift. Index 0 puts it at bow
    /// plus sight local positions plus distBtwSghtAndCame; any other index uses
    /// ClassicViewOtherOffset.
    /// </summary>
    public void Init(int playerIndex = 0, bool isSelfOrOther = true) {

        ReadConfData();
        gameControl = transform.parent.GetComponent<GameControl>();

        isSelf = isSelfOrOther;
        gameUiManager = gameControl.GetGameUi();
        InitEquips(playerIndex);

        GameObject viewOffsetObj = transform.Find("AimOffsetObj").gameObject;
        if (playerIndex == 0)
        {
            viewOffsetObj.transform.localPosition = bow.transform.localPosition + sight.transform.localPosition + GameConfig.distBtwSghtAndCame;
        }
        else {
            viewOffsetObj.transform.localPosition = GameConfig.ClassicViewOtherOffset;
        }
    }

    /// <summary>
    /// The gear read here is the local player's current gear, whatever isSelf is. Example: if
    /// GameConfig.timeDrawArrow were 2 s and drawProficiency 0.25, the draw would take 2 × (1 −
    /// 0.25) = 1.5 s.
    /// </summary>
    private void ReadConfData()
    {
        drawDistance = GameConfig.drawDistance;
        EquipData gear = EquipDataManager.GetCurEquipData(EquipType.gear);
        float drawPropertyValue = EquipDataManager.GetEquipPropData(gear, PropType.drawProficiency, 0);
        timeDrawArrow = GameConfig.timeDrawArrow * (1 - drawPropertyValue);
    }

    /// <summary>
    /// Order matters. The bow must exist before the sight and the bowstring lookup. The sight is
    /// parented to the bow at the prefab's hidden "sight" placeholder. The first arrow is made at
    /// the unshifted initArrowPos. AdjustShooterChildOffset then moves it as a child and adds the
    /// same offset to initArrowPos, so both stay in step.
    /// </summary>
    private void InitEquips(int shooterIdx)
    {

        bowOffset = GameConfig.bowOffset;

        if (isSelf)
        {
            bowData = EquipDataManager.GetCurEquipData(EquipType.bow);
            arrowData = EquipDataManager.GetCurEquipData(EquipType.arrow);
            sightData = EquipDataManager.GetCurEquipData(EquipType.sight);
        }
        else
        {
            // For an opponent, the stored set is reused when the match AI reports the same
            // opponent. Otherwise each piece is chosen by GeneralAiEquipData and its id is
            // recorded as the opponent's.
            bool isSameOppent = IsSameOppent();

            if (isSameOppent)
            {
                bowData = EquipDataManager.GetOpponentEquipData(EquipType.bow);
                arrowData = EquipDataManager.GetOpponentEquipData(EquipType.arrow);
                sightData = EquipDataManager.GetOpponentEquipData(EquipType.sight);
            }
            else
            {
                bowData = GeneralAiEquipData(EquipType.bow);
                arrowData = GeneralAiEquipData(EquipType.arrow);
                sightData = GeneralAiEquipData(EquipType.sight);

                EquipDataManager.SetOpponentEquipId(EquipType.bow, bowData.id);
                EquipDataManager.SetOpponentEquipId(EquipType.arrow, arrowData.id);
                EquipDataManager.SetOpponentEquipId(EquipType.sight, sightData.id);
            }

        }

        // fileName[0] names the prefab to load. The bow's arrowOffset puts the arrow on the rest.
        bowModel = ResourceManager.LoadEquipPrep(bowData.fileName[0]);
        initArrowPos = bowData.arrowOffset + bowOffset;
        initArrowEuler = new Vector3(0, 0, 0);
        CreateNewBow();

        GameObject curSight = bow.transform.Find("sight").gameObject;

        sightModel = ResourceManager.LoadEquipPrep(sightData.fileName[0]);
        curSight.SetActive(false);
        CreateNewSight(curSight.transform.localPosition);

        bowString = bow.transform.Find("bowstring").gameObject;
        initBowstringPos = bowString.transform.localPosition;

        // The arm's rest position comes from the bow data, so each bow sets its own start point
        // for the draw hand.
        rightArm.transform.localPosition = bowData.armOffset;
        initRightArmPos = rightArm.transform.localPosition;
        inityRightElbowArmEuler = rightElbow.transform.localEulerAngles;

        arrowModel = ResourceManager.LoadEquipPrep(arrowData.fileName[0]);
        CreateNewArrow(shooterIdx);

        curDrawtime = 0;
        isDrawing = false;

        ChangeGlave(shooterIdx);
        AdjustShooterChildOffset();
        // Ends by giving the rig a small random starting tilt.
        this.ResetShootRotation();
    }

    /// <summary>
    /// Only classicsolo and rush ask their match AI singleton; any other mode counts as a new
    /// opponent.
    /// </summary>
    private bool IsSameOppent() {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            return ClassicMatchAi.GetInstance().isSameOppent;
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            return RushMatchAi.GetInstance().isSameOppent;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Moves every direct child by offsetForSight, the bow and the current arrow included.
    /// initArrowPos gets the same amount, so later arrows spawn where the moved one sits. Each call
    /// adds the offset again.
    /// </summary>
    private void AdjustShooterChildOffset()
    {
        initArrowPos += offsetForSight;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).localPosition = this.transform.GetChild(i).localPosition + offsetForSight;
        }
    }

    /// <summary>
    /// Looks up the id at the index GetAiEquipIndex chooses in the group list for that type, then
    /// returns its data.
    /// </summary>
    private EquipData GeneralAiEquipData(EquipType type)
    {
        int equipIndex = GetAiEquipIndex(type);
        int equipId = EquipDataManager.GetEquipsByGrpType(type)[equipIndex];
        EquipData equipData = EquipDataManager.GetEquipData(equipId);
        return equipData;
    }

    /// <summary>
    /// Picks a random index inside a band set by the player's level and the AI's level. Player
    /// levels up to 2 count as beginner. AI level 9 and up is strong, 4 and up is middle. The int
    /// Random.Range excludes its upper bound. Example with 10 items in normal play: strong 5–9,
    /// middle 3–7, weak 3–4. For a beginner: strong 3–9, middle 0–5, weak 0–2. With 1 item some
    /// bands become Range(0, 0), which returns 0.
    /// </summary>
    private int GetAiEquipIndex(EquipType type)
    {
        int targetEquipCount = EquipDataManager.GetEquipsByGrpType(type).Count;
        int equipIndex = Random.Range(0, targetEquipCount);

        int curLevel = 1;
        int beginnerMaxLevel = 2;
        int aiLevel = 1;
        int strongAiMinLevel = 9;
        int middleAiMinLevel = 4;

        // Any mode other than classicsolo reads rush's level and AI.
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {//ClassicMatchAi
            ClassicMatchAi instance = ClassicMatchAi.GetInstance();
            curLevel = ClassicDataManager.curLevel;//总关卡级别
            aiLevel = instance.GetAiLev();
        }
        else
        {
            curLevel = RushDataManager.curLevel;//用户级别
            RushMatchAi instance = RushMatchAi.GetInstance();
            aiLevel = instance.GetAiLev();
        }


        if (curLevel <= beginnerMaxLevel)
        {//新手期
            if (aiLevel >= strongAiMinLevel)
            {
                equipIndex = Random.Range(targetEquipCount / 3, targetEquipCount);
            }
            else if (aiLevel >= middleAiMinLevel)
            {
                equipIndex = Random.Range(0, targetEquipCount * 3 / 5);
            }
            else
            {
                equipIndex = Random.Range(0, targetEquipCount / 3);
            }

        }
        else
        {//正常期
            if (aiLevel >= strongAiMinLevel)
            {
                equipIndex = Random.Range(targetEquipCount / 2, targetEquipCount);
            }
            else if (aiLevel >= middleAiMinLevel)
            {
                equipIndex = Random.Range(targetEquipCount / 3, targetEquipCount * 4 / 5);
            }
            else
            {
                equipIndex = Random.Range(targetEquipCount / 3, targetEquipCount / 2);
            }
        }
        return equipIndex;
    }

    /// <summary>
    /// Example: sight local (0.1, 0.2, 0.3) and bowOffset (0.5, −0.4, 1) give a target of (−0.1,
    /// −0.2, −0.3) and offsetForSight (−0.6, 0.2, 0). After AdjustShooterChildOffset the bow sits
    /// at (−0.1, −0.2, 1).
    /// </summary>
    public void CreateNewBow()
    {
        bow = Instantiate(bowModel);
        bow.transform.SetParent(transform, false);
        bow.transform.localPosition = bowOffset;
        bow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        Vector3 relatedDistBtwSightAndShoter = bow.transform.Find("sight").transform.localPosition;
        Vector3 targetSightPost = -relatedDistBtwSightAndShoter;

        offsetForSight = targetSightPost - bowOffset;
        offsetForSight.z = 0;

    }

    /// <summary>
    /// pos is in the bow's space, since the sight is parented to the bow. InitEquips passes the
    /// hidden placeholder's position.
    /// </summary>
    public void CreateNewSight(Vector3 pos)
    {
        sight = Instantiate(sightModel);
        sight.transform.SetParent(bow.transform, false);
        sight.transform.localPosition = pos;
    }

    /// <summary>
    /// Each call makes a new arrow and replaces the arrow reference; the old object is not touched
    /// here. Both effects start hidden until ShowArrowEffect. The prefab must carry ArrowObj. A
    /// "followObj" child is added at offsetCameraForStartShoot.
    /// </summary>
    public void CreateNewArrow(int shooterIdx = 0)
    {
        arrow = Instantiate(arrowModel);
        arrow.transform.SetParent(transform, false);
        arrow.transform.localPosition = initArrowPos;
        arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject erraweffect = arrow.transform.Find("erraweffect").gameObject;
            erraweffect.SetActive(false);
        }
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject temptaileffect = arrow.transform.Find("taileffect").gameObject;
            temptaileffect.SetActive(false);
        }
        isArrowNew = true;
        arrow.transform.GetComponent<ArrowObj>().SetShooter(shooterIdx);

        GameObject followObj = new GameObject("followObj");
        followObj.transform.SetParent(arrow.transform);
        followObj.transform.localPosition = GameConfig.offsetCameraForStartShoot;

    }

    /// <summary>
    /// insideUnitCircle × 2 gives a point within radius 2. Pitch becomes −2..2 degrees and yaw −1 −
    /// |y|, so −1..−3 degrees; z keeps whatever initRotation held. This sets the world rotation and
    /// overwrites any current aim.
    /// </summary>
    public void ResetShootRotation()
    {

        Vector2 randomInCircle = UnityEngine.Random.insideUnitCircle * 2;
        initRotation.x = randomInCircle.x;
        initRotation.y = -1 - Mathf.Abs(randomInCircle.y);

        transform.rotation = Quaternion.Euler(initRotation);
    }

    /// <summary>
    /// Self reads the current item of equipType. An opponent reuses the stored gear, or draws
    /// evenly from the whole group, with no level bands unlike GetAiEquipIndex, and records that
    /// id.
    /// </summary>
    private EquipData GetGearData(EquipType equipType){
        EquipData targetEquipData;
        if (isSelf)
        {
            targetEquipData = EquipDataManager.GetCurEquipData(equipType);
        }
        else
        {
            bool isSameOppent = IsSameOppent();

            if (isSameOppent)
            {
                targetEquipData = EquipDataManager.GetOpponentEquipData(EquipType.gear);
            }
            else
            {

                int targetEquipCount = EquipDataManager.GetEquipsByGrpType(equipType).Count;
                int equipIndex = Random.Range(0, targetEquipCount);
                int equipId = EquipDataManager.GetEquipsByGrpType(equipType)[equipIndex];
                targetEquipData = EquipDataManager.GetEquipData(equipId);

                EquipDataManager.SetOpponentEquipId(EquipType.gear, equipId);
            }

        }
        return targetEquipData;
    }
    /// <summary>
    /// Entry i of the gear's fileName drives child "Glaves(i+1)" under wolfarms_skin_new, so one
    /// such child must exist per entry. An empty entry hides it; otherwise a material under
    /// character/Materials is loaded and assigned. Only classicsolo and rush go through
    /// GetGearData; other modes use the player's current gear.
    /// </summary>
    public void ChangeGlave(int shooterIdx = 0)
    {

        EquipData equipData;

        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            equipData = GetGearData(EquipType.gear);
        }
        else if (GameDataManager.gameMode == GameMode.rush)
        {
            equipData = GetGearData(EquipType.gear);
        }
        else
        {
            equipData = EquipDataManager.GetCurEquipData(EquipType.gear);  //获取自己的数据
        }

        for (int i = 0; i < equipData.fileName.Count; i++)
        {
            string childName = "Glaves" + (i + 1);
            GameObject childGlaves = transform.Find("wolfarms_skin_new").Find(childName).gameObject;

            if (equipData.fileName[i] == string.Empty)
            {
                childGlaves.SetActive(false);
            }
            else
            {
                childGlaves.SetActive(true);
                string path = ResourceManager.pathGamePref + "character/Materials/" + equipData.fileName[i];
                childGlaves.GetComponent<SkinnedMeshRenderer>().material = Resources.Load(path, typeof(Material)) as Material;
            }
        }
    }

    /// <summary>
    /// Player draw, once per frame. The mouse button or a moving touch advances curDrawtime; a
    /// finger held still counts as released, because only TouchPhase.Moved is accepted. Reaching
    /// timeDrawArrow resets the timer and switches to aiming. Releasing early winds the draw back
    /// at double speed: with a 1 s draw and 0.6 s drawn, 0.3 s of release returns it to rest. The
    /// pose is rebuilt from the rest values each frame, so it cannot drift.
    /// </summary>
    public void DrawArrow()
    {


        //拉弓过程
        Vector3 tempInitArrow = initArrowPos;
        Vector3 tempArrowRotation = initArrowEuler;
        Vector3 tempBowstring = initBowstringPos;
        Vector3 tempRightArm = initRightArmPos;
        Vector3 tempRightElbowArm = inityRightElbowArmEuler;
        float rotation = 9;

        if (!isArrowNew)
        {
            return;
        }

        bool isTouching = Input.GetMouseButton(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved);

        if (isTouching)
        {

            if (!isDrawing)
            {
                isDrawing = true;
                MusicManager.PlaySound("sound/BowDraw");  //拉开弓弦的声音
            }

            curDrawtime += Time.deltaTime;
            // Dividing by the larger of elapsed and full time keeps the ratio at most 1; on the
            // frame that passes the limit it is exactly 1.
            float drawDuration = curDrawtime > timeDrawArrow ? curDrawtime : timeDrawArrow;
            // drawRatio runs from 0 to 1 across the draw. Arrow, string and arm move back by
            // drawDistance * drawRatio, and arrow and elbow rotate by up to 9 degrees.
            float drawRatio = curDrawtime / drawDuration;

            tempInitArrow.z = initArrowPos.z - drawDistance * drawRatio;
            tempArrowRotation.z = initArrowEuler.z + rotation * drawRatio;
            tempBowstring.z = initBowstringPos.z - drawDistance * drawRatio;
            tempRightArm.z = initRightArmPos.z - drawDistance * drawRatio;
            tempRightElbowArm.x = inityRightElbowArmEuler.x + rotation * drawRatio;

            if (curDrawtime >= timeDrawArrow)
            {//张弓结束，进入弓箭瞄准状态
                // The temporary pose was computed before this reset, so the completing frame still
                // shows full draw.
                curDrawtime = 0;
                if (isDrawing)
                {
                    isDrawing = false;
                }

                gameControl.setShootStatus(ShootStatus.aiming);

                // In score, mission and drawPrize modes the pause button is hidden once aiming
                // starts.
                if (GameDataManager.gameMode == GameMode.score || GameDataManager.gameMode == GameMode.mission || GameDataManager.gameMode == GameMode.drawPrize)
                {
                    GameObject btnPauseGame = gameUiManager.btnPauseGame.gameObject;
                    btnPauseGame.SetActive(false);
                }
            }
        }
        else
        {
            if (isDrawing)
            {
                isDrawing = false;
                MusicManager.StopSound();
            }
            //松开手，张弓迅速回退
            curDrawtime -= 2 * Time.deltaTime;
            // Clamped at zero so the ratio, and with it the pose, never goes past rest.
            if (curDrawtime < 0)
            {
                curDrawtime = 0;
            }
            float drawRatio = curDrawtime / timeDrawArrow;
            tempInitArrow.z = initArrowPos.z - drawDistance * drawRatio;
            tempArrowRotation.z = initArrowEuler.z + rotation * drawRatio;
            tempBowstring.z = initBowstringPos.z - drawDistance * drawRatio;
            tempRightArm.z = initRightArmPos.z - drawDistance * drawRatio;
            tempRightElbowArm.x = inityRightElbowArmEuler.x + rotation * drawRatio;

            if (tempInitArrow.z > initArrowPos.z)
            {
                tempInitArrow.z = initArrowPos.z;
            }
        }

        //使用临时变量进行拉弓
        arrow.transform.localPosition = tempInitArrow;
        arrow.transform.localRotation = Quaternion.Euler(tempArrowRotation);
        bowString.transform.localPosition = tempBowstring;
        rightArm.transform.localPosition = tempRightArm;
        rightElbow.transform.localRotation = Quaternion.Euler(tempRightElbowArm);
    }



    public GameObject GetCurArrow()
    {
        return arrow;
    }

    /// <summary>
    /// Aims the rig at the bridle centre moved by a random point within 0.2 in x and y, through
    /// GameControl.LookatPoint.
    /// </summary>
    public void ResetMoveShootRotationExceting()
    {
        Vector2 randomInCircle = Random.insideUnitCircle * 0.2f;
        Vector3 ResetDirection = new Vector3(randomInCircle.x, randomInCircle.y);
        Vector3 aimCenter = gameControl.bridleManager.GetBridleCenterPos();
        aimCenter.x += randomInCircle.x;
        aimCenter.y += randomInCircle.y;
        gameControl.LookatPoint(gameObject, aimCenter, 2000f);
    }

    /// <summary>
    /// The jitter point lies within 0.5. Its direction at length 0.75 is added to the point itself,
    /// so the offset length falls between 0.75 and 1.25, or 0 if the point is exactly zero. y is
    /// made positive and halved, so the aim never sits lower in y than the centre.
    /// </summary>
    public void ResetMoveShootRotation()
    {
        Vector2 randomInCircle = Random.insideUnitCircle * 0.5f;
        Vector3 ResetDirection = new Vector3(randomInCircle.x, randomInCircle.y);
        ResetDirection = ResetDirection.normalized * 0.75f;
        ResetDirection.x += randomInCircle.x;
        ResetDirection.y += randomInCircle.y;
        Vector3 aimCenter = gameControl.bridleManager.GetBridleCenterPos();

        aimCenter.x += ResetDirection.x;
        aimCenter.y += Mathf.Abs(ResetDirection.y) * 0.5f;
        gameControl.LookatPoint(gameObject, aimCenter, 2000f);
        //在一个小圆中重新复位瞄准
    }

    public void ResetBowString()
    {
        bowString.transform.localPosition = initBowstringPos;//初始大弓弦位置
    }

    /// <summary>
    /// Spawns a fresh arrow at the shifted initArrowPos and returns the arm to rest. The bowstring
    /// is reset separately by ResetBowString.
    /// </summary>
    public void NewRoundPrepare(int shooterIdx = 0)
    {
        CreateNewArrow(shooterIdx);//更新一个新的弓箭（新一轮必须返回弓箭后方）
        rightArm.transform.localPosition = initRightArmPos;
    }

    /// <summary>
    /// Draw for the other shooter, driven only by time with no input check. The ratio is not
    /// capped, so the completing frame can go slightly past full draw: 1.02 s of a 1 s draw moves
    /// 1.02 × drawDistance. On completion the status becomes otherAim and isDrawing is left true.
    /// </summary>
    public void OtherDrawArrow()
    {//AI和拉伸弓弦动态

        Vector3 tempInitArrow = initArrowPos;
        Vector3 tempArrowRotation = initArrowEuler;
        Vector3 tempBowstring = initBowstringPos;
        Vector3 tempRightArm = initRightArmPos;
        Vector3 tempRightElbowArm = inityRightElbowArmEuler;
        float rotation = 9;
        if (!isDrawing)
        {
            isDrawing = true;
            MusicManager.PlaySound("sound/BowDraw");  //拉开弓弦的声音
        }

        curDrawtime += Time.deltaTime;
        tempInitArrow.z = initArrowPos.z - drawDistance * curDrawtime / timeDrawArrow;
        tempArrowRotation.z = initArrowEuler.z + rotation * curDrawtime / timeDrawArrow;
        tempBowstring.z = initBowstringPos.z - drawDistance * curDrawtime / timeDrawArrow;
        tempRightArm.z = initRightArmPos.z - drawDistance * curDrawtime / timeDrawArrow;
        tempRightElbowArm.x = inityRightElbowArmEuler.x + rotation * curDrawtime / timeDrawArrow;

        if (curDrawtime >= timeDrawArrow)
        {//张弓结束，进入弓箭瞄准状态
            curDrawtime = 0;
            gameControl.setShootStatus(ShootStatus.otherAim);
        }

        arrow.transform.localPosition = tempInitArrow;
        arrow.transform.localRotation = Quaternion.Euler(tempArrowRotation);
        bowString.transform.localPosition = tempBowstring;
        rightArm.transform.localPosition = tempRightArm;
        rightElbow.transform.localRotation = Quaternion.Euler(tempRightElbowArm);
    }

    /// <summary>
    /// Either argument may be null, as when HideArrowEffectDlay1 finds no such child.
    /// </summary>
    public void HideArrowEffect(GameObject headffect, GameObject taileffect)
    {
        if (headffect != null)
        {
            headffect.SetActive(false);
        }
        if (taileffect != null)
        {
            taileffect.SetActive(false);
        }
    }

    //隐藏背影带火箭火特效
    public void HideArrowEffect()
    {

        // Effects are found by child name on the current arrow; an arrow prefab may lack either
        // one.
        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject erraweffect = arrow.transform.Find("erraweffect").gameObject;
            erraweffect.SetActive(false);
        }

        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject taileffect = arrow.transform.Find("taileffect").gameObject;
            taileffect.SetActive(false);
        }
    }

    /// <summary>
    /// Hides that arrow's effects 0.2 s later. Because the object is passed in, the target stays
    /// fixed even if arrow is replaced meanwhile.
    /// </summary>
    public void HideArrowEffectDlay(GameObject curarrow)
    {
        StartCoroutine(HideArrowEffectDlay(0.2f, curarrow));
    }
    private IEnumerator HideArrowEffectDlay(float delay, GameObject curarrow)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(curarrow);
    }

    public void HideArrowEffect(GameObject curarrow)
    {

        if (curarrow.transform.Find("erraweffect") != null)
        {
            GameObject erraweffect = curarrow.transform.Find("erraweffect").gameObject;
            erraweffect.SetActive(false);
        }

        if (curarrow.transform.Find("taileffect") != null)
        {
            GameObject taileffect = curarrow.transform.Find("taileffect").gameObject;
            taileffect.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the current arrow's effects in the same call; no coroutine is started.
    /// </summary>
    public void HideArrowEffectDlay()
    {
        GameObject curerraweffect = null;

        if (arrow.transform.Find("erraweffect") != null)
        {
            curerraweffect = arrow.transform.Find("erraweffect").gameObject;
            curerraweffect.SetActive(false);
        }

        GameObject curtaileffect = null;
        if (arrow.transform.Find("taileffect") != null)
        {
            curtaileffect = arrow.transform.Find("taileffect").gameObject;
            curtaileffect.SetActive(false);
        }
    }

    /// <summary>
    /// Detaches both effects to the scene root so they stay put instead of following the arrow,
    /// then hides them 0.2 s later. Once detached they are no longer children, so later Find calls
    /// on the arrow will not see them.
    /// </summary>
    public void HideArrowEffectDlay1()
    {
        GameObject curerraweffect = null;

        if (arrow.transform.Find("erraweffect") != null)
        {
            curerraweffect = arrow.transform.Find("erraweffect").gameObject;
            curerraweffect.transform.SetParent(null);
        }

        GameObject curtaileffect = null;
        if (arrow.transform.Find("taileffect") != null)
        {
            curtaileffect = arrow.transform.Find("taileffect").gameObject;
            curtaileffect.transform.SetParent(null);
        }
        StartCoroutine(HideArrowEffectDlay(0.2f, curerraweffect, curtaileffect));
    }

    private IEnumerator HideArrowEffectDlay(float delay)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect();
    }

    private IEnumerator HideArrowEffectDlay(float delay, GameObject headffect, GameObject taileffect)
    {
        yield return new WaitForSeconds(delay);
        HideArrowEffect(headffect, taileffect);
    }

    public void ShowArrowEffect()
    {

        if (arrow.transform.Find("erraweffect") != null)
        {
            GameObject erraweffect = arrow.transform.Find("erraweffect").gameObject;
            erraweffect.SetActive(true);
        }

        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject taileffect = arrow.transform.Find("taileffect").gameObject;
            taileffect.SetActive(true);
        }
    }

    /// <summary>
    /// Only the tail effect is turned on here.
    /// </summary>
    public void ShowOtherArrowEffect()
    {
        if (arrow.transform.Find("taileffect") != null)
        {
            GameObject taileffect = arrow.transform.Find("taileffect").gameObject;
            taileffect.SetActive(true);
        }
    }

    /// <summary>
    /// The caller must start this with StartCoroutine. It shows the effects of whichever arrow is
    /// current when the wait ends.
    /// </summary>
    public IEnumerator ShowArrowEffectDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowArrowEffect();
    }
}

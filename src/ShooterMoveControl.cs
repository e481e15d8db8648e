/*
 * Turns aiming input into rotation of the shooter rig on each physics step, while the shoot status
 * is aiming and gameControl.isBullEye is false. Start picks a curve index from the current bow's
 * stability, raised to 5 by improvedStability gear when lower than 4. It also takes a scale factor
 * from the sight's zoomin. MoveToAim runs the MoveX/MoveY input through that curve and scale,
 * stops motion at the yaw and pitch limits and adds it to the rig's Euler angles. With aimViewMode
 * 1 the shoot camera also turns once the rig passes the static limits.
 */
using UnityEngine;

public class ShooterMoveControl : MonoBehaviour {

    public float stability = 2.5f;//瞄准的平滑度，值越高，
    /// <summary>
    /// Indexed by speedType, which Start can set to 5, so at least six curves must be assigned.
    /// </summary>
    public AnimationCurve[] curveAimSmooth = new AnimationCurve[6];
    private Camera shootCamera;
    private Vector3 movement;
    private GameControl gameControl;
    public int speedType;
    /// <summary>
    /// Scale on aim speed; stays 1 unless the sight's zoomin property is at least 8.
    /// </summary>
    private float zoomin = 1;

    /// <summary>
    /// Example: bow stability 3 gives speedType 2, 2.5 truncates to 1, and values below 1 clamp to
    /// 0. The joystick radius is set only when the final speedType is under 4, so improvedStability
    /// gear skips it.
    /// </summary>
    void Start () {
        gameControl = gameObject.GetComponent<GameControl>();
        shootCamera = gameControl.cameraManager.shootCamera;
        EquipData curBow = EquipDataManager.GetCurEquipData(EquipType.bow);
        speedType = (int)(EquipDataManager.GetEquipPropData(curBow, PropType.stability, 0) - 1);
        speedType = speedType >= 0 ? speedType : 0;

        if (CheckImprovedStability() && speedType < 4){
            speedType = 5;  //相当于系统默认的1.5
        }
        if (speedType < 4)
        {
            gameControl.GetGameUi().virualJoy.SetJoyRound(0.8f);
        }

        // Checked from high to low: 18 or more gives 0.45, above 12 gives 0.72, 8 to 12 gives
        // 0.88. A zoomin of exactly 12 falls in the 0.88 band because the middle test is strict.
        EquipData sightData = EquipDataManager.GetCurEquipData(EquipType.sight);
        if (EquipDataManager.GetEquipPropData(sightData, PropType.zoomin, 0) >= 18)
        {
            zoomin = 0.45f;//相当于默认3倍
        }
        else if (EquipDataManager.GetEquipPropData(sightData, PropType.zoomin, 0) > 12)
        {
            zoomin = 0.72f;//相当1.7倍，2oo预制的原来是0.75
        }
        else if (EquipDataManager.GetEquipPropData(sightData, PropType.zoomin, 0) >= 8)
        {
            zoomin = 0.88f;//相当1.22倍 【9是1.4倍】0.85
        }
    }


    protected bool CheckImprovedStability()
    {
        EquipData gearData = EquipDataManager.GetCurEquipData(EquipType.gear);
        if (gearData.chrct == EquipCharacteristic.improvedStability)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Runs on the fixed timestep, so aim speed per second follows the physics rate, not the frame
    /// rate.
    /// </summary>
    void FixedUpdate(){
        MoveUpdate();
    }

    public void MoveUpdate()
    {
        if (CheckMustBullEye()) {
            return;
        }

        if (!CheckNeedMove()) {
            return;
        }
        MoveToAim();
    }

    bool CheckMustBullEye() {
        bool isBullEye = gameControl.isBullEye;

        if (isBullEye)
        {
            return true;
        }
        return false;
    }

    bool CheckNeedMove() {
        // A missing GameControl is logged and treated as no movement instead of throwing.
        if (gameControl)
        {
            ShootStatus shootStatus = gameControl.getShootStatus();
            if (shootStatus != ShootStatus.aiming)
            {//不为瞄准则返回
                return false;
            }
        }
        else
        {
            Debug.LogError("Script ShootManager is lost, please check it!!!");
            return false;
        }
        return true;
    }

    protected void MoveToAim()
    {

        float h = GameInput.GameInputManager.GetAxis("MoveX");
        float v = GameInput.GameInputManager.GetAxis("MoveY");

        //根据平滑的速度类型得到一个偏移的走势值
        Vector2 displacements = CalDisplacementsAfterSmoothAdjust(h, v);

        if (!(displacements.x == 0 && displacements.y == 0))
        {
            Move(displacements.x, displacements.y);
        }
    }

    /// <summary>
    /// The curve maps the input's length to a speed, zoomin scales it, and the direction is kept.
    /// Example: input (0.6, 0.8) has length 1; a curve value of 2 with zoomin 0.45 gives length
    /// 0.9, so (0.54, 0.72). Zero input normalizes to zero, so no move follows.
    /// </summary>
    private Vector2 CalDisplacementsAfterSmoothAdjust(float x, float y) {
        Vector2 displacements = new Vector2(x, y);
        float adjustMagnitude = curveAimSmooth[speedType].Evaluate(displacements.magnitude) * zoomin;
        Vector2 adjustDisplacements = displacements.normalized * adjustMagnitude;
        return adjustDisplacements;
    }
    private void Move(float h, float v) {

        MoveBorderLimit(ref h, ref v);
        MoveShooter(h, v);

        if (GameConfig.aimViewMode == 1)
        {
            CameraMoveFollowBow();
        }
    }

    /// <summary>
    /// Vertical input drives pitch with its sign flipped, because a positive Euler x tilts forward
    /// and down. Horizontal input drives yaw. Values are degrees per fixed step.
    /// </summary>
    private void MoveShooter(float h, float v){
        movement.Set(-v, h, 0);
        Vector3 newMovement = gameControl.shooterManager.transform.eulerAngles;
        newMovement += movement;
        gameControl.shooterManager.transform.eulerAngles = newMovement;
    }

    /// <summary>
    /// Euler angles come back in 0..360, so 180 or more is read as the negative side: left for y,
    /// up for x. Input is zeroed only when it pushes further past a limit, so moving back inward
    /// still works. Example: y at 330 with a left limit of 340 and h &lt; 0 stops the turn.
    /// </summary>
    private void MoveBorderLimit(ref float h, ref float v){
        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftRotation && h < 0)
            {//最左瞄准限制极限
                h = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimRotation && h > 0)
            {//最右瞄准限制极限
                h = 0;
            }
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimRotation && v > 0)
            {//最上方瞄准极限
                v = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimRotation && v < 0)
            {//最下方瞄准极限
                v = 0;
            }
        }

    }

    /// <summary>
    /// On each axis the camera stays at 0 until the rig passes that side's static threshold. After
    /// that it takes the rig angle shifted by maxDownAimStaticRotation, and roll copies the rig's
    /// z. Example: rig x at 20 with that value at 15 gives camera x 5. The result is set as world
    /// angles.
    /// </summary>
    private void CameraMoveFollowBow()
    {

        Vector3 cameraEuler = new Vector3(0, 0, 0);

        if (gameControl.shooterManager.transform.eulerAngles.y >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.y <= GameConfig.maxLeftStaticRotation)
            {//最左瞄准限制极限
                cameraEuler.y = gameControl.shooterManager.transform.eulerAngles.y + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                cameraEuler.y = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.y >= GameConfig.maxRightAimStaticRotation)
            {//最右瞄准限制极限
                cameraEuler.y = gameControl.shooterManager.transform.eulerAngles.y - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                cameraEuler.y = 0;
            }
        }

        if (gameControl.shooterManager.transform.eulerAngles.x >= 180)
        {
            if (gameControl.shooterManager.transform.eulerAngles.x <= GameConfig.maxUpAimStaticRotation)
            {//最上方瞄准极限
                cameraEuler.x = gameControl.shooterManager.transform.eulerAngles.x + GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                cameraEuler.x = 0;
            }
        }
        else
        {
            if (gameControl.shooterManager.transform.eulerAngles.x >= GameConfig.maxDownAimStaticRotation)
            {//最下方瞄准极限
                cameraEuler.x = gameControl.shooterManager.transform.eulerAngles.x - GameConfig.maxDownAimStaticRotation;
            }
            else
            {
                cameraEuler.x = 0;
            }
        }

        cameraEuler.z = gameControl.shooterManager.transform.eulerAngles.z;

        shootCamera.transform.eulerAngles = cameraEuler;
    }
}

/*
 * Holds the read-only tuning values that the shot flow, camera and HUD read.
 * GameControl.ReadConfData copies the three round timings into fields that a subclass can replace.
 * The shot code in GameControl reads the shooting values directly, and ClassicUiManager uses the
 * turn and judge times as prompt durations.
 */
using UnityEngine;

// Tuning values of the game (times in seconds, angles in degrees as eulerAngles 0..360, distances in metres).
public static class GameConfig
{
    // view and camera
    public static readonly int aimViewMode = 0;                // 1: the camera follows the bow past the static limits
    public static readonly float viewOfShootCamare = 60f;
    public static readonly float aimViewOfShootCamare = 40f;
    public static readonly float maxAimView = 15f;
    public static readonly float timeCameraGoAhead = 0.5f;
    public static readonly float distGoAheadToBridle = 3f;
    public static readonly float distLastBtwCameraAndArrow = 2.5f;
    /// <summary>
    /// How long ClassicUiManager shows the YOUR TURN or RIVAL'S TURN prompt.
    /// </summary>
    public static readonly float timeTurnToPlayer = 1f;
    public static readonly Vector3 offsetCameraForStartShoot = new Vector3(0f, 0.1f, -0.6f);
    public static readonly Vector3 offsetViewAfterHitBridle = new Vector3(0f, 0f, -1.5f);
    public static readonly Vector3 ClassicStartPos = new Vector3(0f, 1.6f, -2f);
    public static readonly Vector3 ClassicViewOtherOffset = new Vector3(0f, 0.2f, -1f);
    public static readonly Vector3 distBtwSghtAndCame = new Vector3(0f, 0f, -0.3f);
    public static readonly Vector3 bowOffset = new Vector3(0.05f, -0.05f, 0.3f);

    // aiming limits (>= 180 is the left/up side)
    public static readonly float maxLeftRotation = 340f;
    /// <summary>
    /// Each limit pairs with the one on the opposite side: 340 is 20 degrees left of straight
    /// ahead, which matches 20 to the right. The Static limits are the narrower 10-degree pair.
    /// </summary>
    public static readonly float maxRightAimRotation = 20f;
    public static readonly float maxUpAimRotation = 345f;
    public static readonly float maxDownAimRotation = 15f;
    public static readonly float maxLeftStaticRotation = 350f;
    public static readonly float maxRightAimStaticRotation = 10f;
    public static readonly float maxUpAimStaticRotation = 350f;
    public static readonly float maxDownAimStaticRotation = 10f;

    // shooting
    public static readonly float drawDistance = 0.5f;
    public static readonly float timeDrawArrow = 0.5f;
    /// <summary>
    /// Used by GameControl.CalArrowImpulse. A 20 m target takes 0.5 * 2 = 1 s before the bow's
    /// strength shortens it.
    /// </summary>
    public static readonly float arrowFlyTime = 0.5f;          // flight time over 10 m
    public static readonly float maxAimTime = 15f;
    public static readonly float otherMinAimTime = 2f;
    public static readonly float otherMaxAimTime = 4f;
    /// <summary>
    /// How long the shootForecast status lasts before the flight counts as shooting.
    /// </summary>
    public static readonly float shootForestTime = 0.3f;
    public static readonly float radiusPerRing = 0.04075f;
    /// <summary>
    /// A predicted ring score at or above 9.5 counts as perfect. Such a shot gets slow motion and
    /// the close-up camera.
    /// </summary>
    public static readonly float minBullEye = 9.5f;
    /// <summary>
    /// A flying arrow counts as out only once it is this far past the target's out line
    /// (outBridleZ).
    /// </summary>
    public static readonly float outTargetBuffer = 1f;
    /// <summary>
    /// A missed arrow is destroyed this many seconds after it is judged out.
    /// </summary>
    public static readonly float timeDestoyOutArrow = 2f;
    public static readonly float bottleScale = 1f;

    // match flow
    public static readonly float timeWhenMoveCnt = 1.5f;
    public static readonly float timeAfterMoveCnt = 1f;
    public static readonly float timeWhenshowResult = 1.5f;
    public static readonly float timeBtwRound = 2f;
    public static readonly float timeWaitWhenOutBridle = 1.5f;
    public static readonly float aimTimeOutPromptTime = 1.5f;
    /// <summary>
    /// ClassicUiManager shows the round result for 2 s and the overtime result for 3 s.
    /// </summary>
    public static readonly float judgeWhoWinTime = 2f;
    public static readonly float judgeWhoWinOverTime = 3f;
    public static readonly int expMuti = 100;
    public static readonly float rushTotalTime = 45f;
    public static readonly int challengeArrowCount = 10;
    public static readonly string[] senceName = { "Meadow", "Forest", "Desert", "Snowfield", "Castle" };

    // cool-downs and limits
    public static readonly float advCdTimeForGold = 600f;
    public static readonly float refreshOnlineTime = 300f;
    public static readonly int maxStrenthRestoreThreshold = 5;
    public static readonly float strengthRestoreTime = 600f;
    public static readonly float freePrizeCD = 1800f;
    public static readonly int maxFreePrizeTimeEveryDay = 3;
    public static readonly float equipTryTime = 1800f;
    public static readonly float pushBorderInterval = 600f;
    public static readonly float challengeCd = 3600f;
    public static readonly float minMultiInterval = 60f;

    public static readonly bool isUseSDK = true;
}

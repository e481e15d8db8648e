/*
 * Base target behaviour: it places the target frame at a set distance in front of a shooter,
 * scores arrows that hit it and reports the result to GameControl. Awake runs Init, which loads
 * ring settings and finds GameControl through the SenceInit object; subclasses override Init. When
 * an arrow collides, it is first snapped to and attached to the target, then scored from its
 * distance to the centre in the x-y plane. Arrows from shooters not registered through AddShooter
 * score 0. Update slides the frame away once isLifeOver is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class BridleManager : MonoBehaviour
{
    public GameObject gameController;
    public GameObject bridleFrame;
    public GameObject movement;

    public bool isVibrating = false;
    protected GameControl gameControl;

    public int hitCount = 0;

    protected float radiusPerRing = GameConfig.radiusPerRing;
    protected float minBullEye = GameConfig.minBullEye;
    public float distBridle = 10f;

    public bool isLifeOver = false;

    /// <summary>
    /// Indices of the shooters whose arrows score on this target. AddShooter fills it and the code
    /// checks it with IndexOf, so a duplicate does not change the result.
    /// </summary>
    public ArrayList shooters;

    void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
        ReadConfData();
        shooters = new ArrayList();
        bridleFrame = transform.parent.gameObject;

        GameSenceInitor sceneInitScript = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = sceneInitScript.gameController;
        gameControl = gameController.GetComponent<GameControl>();

        isVibrating = false;
        hitCount = 0;
    }

    public void AddShooter(int shooterIdx)
    {
        shooters.Add(shooterIdx);
    }

    protected void ReadConfData()
    {
        radiusPerRing = GameConfig.radiusPerRing;
        minBullEye = GameConfig.minBullEye;
    }

    void Update()
    {
        // Once out of lives, the parent frame drifts along +x at 8 units per second, independent
        // of frame rate through deltaTime.
        if(isLifeOver)
        {
            //没命了，向右平移
            float transVelocity = 8;
            transform.parent.position = transform.parent.position + (new Vector3(transVelocity * Time.deltaTime, 0, 0));
        }
    }

    public void InitBridleDist(int index)
    {
        Vector3 bridlePos = bridleFrame.transform.position;
        this.distBridle = GameDataManager.GetGameLevData().distBridle;
        float distAdd = GameDataManager.GetGameLevData().bridleDistAdd;
        // Targets are staggered by index: with distBridle 10 and bridleDistAdd 2, target 3 sits 16
        // units beyond the shooter on z.
        bridlePos.z = gameControl.shooterManager.transform.position.z + distBridle + distAdd * index;
        bridleFrame.transform.position = bridlePos;
    }

    public void InitBridleDistCourse()
    {
        Vector3 bridlePos = bridleFrame.transform.position;
        this.distBridle = 10;
        bridlePos.z = gameControl.shooterManager.transform.position.z + distBridle;
        bridleFrame.transform.position = bridlePos;
    }

    public void ResetClassicBridleDist(int playerIndex)
    {
        GameObject shooter = gameControl.senceInitor.shooters[playerIndex];
        ShooterManager shootManager = shooter.GetComponent<ShooterManager>();
        this.distBridle = ClassicDataManager.GetCurRoundClassicData().distBridle;
        // Copies the chosen shooter's whole position, so x follows that shooter too, then forces y
        // to 0 and pushes z out by distBridle.
        Vector3 bridlePos = shootManager.transform.position;
        bridlePos.y = 0;
        bridlePos.z = bridlePos.z + distBridle;
        bridleFrame.transform.position = bridlePos;
    }

    public void ResetRushBridleDist()
    {
        Vector3 bridlePos = bridleFrame.transform.position;
        this.distBridle = RushDataManager.GetCurRushData().distBridle;
        bridlePos.z = gameControl.shooterManager.transform.position.z + distBridle;
        bridleFrame.transform.position = bridlePos;
    }

    public Vector3 GetBridleCenterPos()
    {
        return transform.position;
    }

    public int CalScore(float magnitude)
    {
        int score = 0;
        int maxScore = 10;
        // Converts distance into rings. With radiusPerRing r, a hit 2.5 r from centre gives 7.5,
        // which floors to 7 and returns 8. Reaching minBullEye returns 11, and a hit more than 10
        // r out returns 0.
        float realScore = maxScore - magnitude * (1 / radiusPerRing);//计算环数的精度小数点后一位
        if (realScore >= minBullEye)
        {
            return 11;
        }
        int sc = Mathf.FloorToInt(realScore);
        if (sc >= maxScore)
        {
            score = 10;
        }
        else if (sc >= 0)
        {
            score = sc + 1;
        }
        else
        {
            score = 0;
        }

        return score;
    }

    public float CalPrecisionScore(float magnitude)
    {
        float maxScore = 11;
        // Uses the same ring scale but starts at 11 and keeps the fraction: a hit 3.2 r out gives
        // 7.8, and anything beyond 11 r is clamped to 0.
        float realScore = maxScore - magnitude * (1 / radiusPerRing);//计算环数的精度小数点后一位
        if (realScore < 0)
        {
            realScore = 0;
        }
        return realScore;
    }

    public void OnCollisionEnter(Collision bridle)//碰撞函数
    {
        // Only objects tagged Arrow are handled; the arrow is adjusted before scoring, so the
        // score uses its snapped position.
        if (bridle.gameObject.tag.CompareTo("Arrow") == 0)
        {
            AdjustArrowWhenHitBridle(bridle.gameObject);

            gameControl.isHitBridle = true;
            int score = 0, realScore = 0;
            float magnitude = 0;
            float precisionScore = CalHitScore(ref score, ref realScore, ref magnitude, bridle.gameObject);
            bool isSelf = gameControl.IsSelf(bridle.gameObject.GetComponent<ArrowObj>().shooterIdx);
            if (isSelf)
            {
                // Daily tasks and the hit-eye statistic count only the local player's own arrows,
                // while the highlight below shows for every arrow.
                DealDailyEvent(score, realScore);
            }

            HighlightBridle(realScore);

            if (isSelf)
            {
                gameControl.SelfHitBridleProc(score, realScore, magnitude * 100, precisionScore);
            }
            else
            {
                gameControl.OtherHitBridleProc(score, realScore, magnitude * 100, precisionScore);
            }

            gameControl.HideArrowEffect(isSelf, bridle.gameObject);
            gameControl.isEnterBridle = true;
        }
    }

    void AdjustArrowWhenHitBridle(GameObject arrow)
    {
        if (gameControl.IsSelf(arrow.gameObject.GetComponent<ArrowObj>().shooterIdx))
        {
            // For the local player's arrow, the position is replaced with the hit point stored in
            // GameControl.
            arrow.gameObject.transform.position = gameControl.arrowHitTargetPositon;
        }

        //箭头下降一定距离，视觉效果效果更好
        arrow.gameObject.transform.localPosition = arrow.gameObject.transform.localPosition + new Vector3(0, 0, 0.03f);


        MusicManager.PlaySound("sound/ArrowImpactTarget");
        arrow.gameObject.GetComponent<ArrowObj>().StopRotaion();
        arrow.gameObject.GetComponent<ArrowObj>().BeginShake();


        //箭头从扇箭中列表中移除，加入到靶子组中，箭头与靶子一块摆动
        arrow.gameObject.transform.SetParent( transform );

        // Collisions are turned off and the body is put to sleep so the attached arrow cannot hit
        // this target again or drift away from it.
        Rigidbody bridleRigidbody = arrow.gameObject.GetComponent<Rigidbody>();
        bridleRigidbody.detectCollisions = false;
        bridleRigidbody.Sleep();//让刚体停止
    }

    float CalHitScore(ref int score ,ref int realScore, ref float magnitude, GameObject arrow)
    {//计算碰撞的分数

        // Distance is measured in the x-y plane only; z is dropped, so how deep the arrow sits
        // does not change the score.
        Vector3 pos = arrow.gameObject.transform.position - transform.position;
        pos.z = 0;
        magnitude = pos.magnitude;
        float precisionScore = CalPrecisionScore(magnitude);

        // At 10.5 or more the hit is a bull's eye: ring 11 for highlight and tasks, but 10 points.
        // Otherwise both values are the truncated precision, so 7.8 gives 7.
        if( precisionScore >= 10.5f)
        {
            realScore = 11;
            score = 10;
        }
        else
        {
            realScore = (int)precisionScore;
            score = realScore;
        }

        //伙伴的箭头命中盘
        if (shooters.IndexOf(arrow.gameObject.transform.GetComponent<ArrowObj>().shooterIdx) == -1)
        {
            // An arrow from a shooter not in shooters gets 0 for both values, but the precision
            // score returned is still computed from the distance.
            realScore = 0;
            score = 0;
        }

        return precisionScore;
    }

    public bool IsPlayerHitRightTarget(GameObject arrow)
    {
        if (shooters.IndexOf(arrow.gameObject.transform.GetComponent<ArrowObj>().shooterIdx) >= 0)
        {
            return true;
        }
        return false;
    }

    protected virtual void DealDailyEvent(int score, int realScore)
    {
        // 检测当日任务是否命中指定环数
        DailyData data = DailyDataManager.GetDailyDataWithType(TaskType.shootAtRing);
        if (data != null && data.conddata == score)
        {
            DailyDataManager.AddCompPercetCount(TaskType.shootAtRing, 1);
        }

        // 检测当日任务是否命中靶心
        data = DailyDataManager.GetDailyDataWithType(TaskType.hitEye);
        // The hit-eye statistic rises on every bull's eye, even when no hitEye task is active.
        if (realScore == 11)
        {
            if (data != null)
            {
                DailyDataManager.AddCompPercetCount(TaskType.hitEye, 1);
            }
            GameDataManager.SetStatData(GameStatisticsType.hitEyeCounts, GameDataManager.hitEyeCount + 1);
        }
    }

    protected virtual void HighlightBridle(int ring)
    {
        // Ring 0, which covers misses and other shooters' arrows, shows no highlight; rings 1 to
        // 11 need a child named highlight plus the ring number.
        if (ring > 0 && ring <= 11)
        {
            string highlightName = "highlight" + ring;
            GameObject highlightRing = transform.Find(highlightName).gameObject;

            StartCoroutine(ShowHighlight(highlightRing));
        }
    }

    IEnumerator ShowHighlight(GameObject obj)
    {
        // Six steps of 0.12 s toggle the ring on, off, on, off, on, off: three blinks over 0.72 s,
        // ending hidden.
        int count = 6;
        for (int i = 0; i < count; i++)
        {
            if (i % 2 == 0)
            {
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
            yield return new WaitForSeconds(0.12f);
        }
    }
}

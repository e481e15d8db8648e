/*
 * Runs a timed rush match against a computer rival. StartProc charges the fee, clears the match
 * state in RushDataManager and keeps shooting paused until BeginRush starts the clock a second
 * later. While the countdown runs, each frame adds to the elapsed time, fires the rival's arrow
 * every 5 to 8 seconds, and ends the match once GameConfig.rushTotalTime is reached. FinishGame
 * then compares both scores to pay out or reset the win streak.
 */
using UnityEngine;

// Rush: a 45 s match against a rival whose score grows from the rush AI.
public class RushControl : GameControl
{
    public bool isCutDown = false;              // the countdown runs
    private RushUiManager rushUiManager;
    private float aiShootLastTime;              // until the rival's next arrow

    public override void InitGameUi()
    {
        rushUiManager = GameObject.Find("cvsGame").GetComponent<RushUiManager>();
        gameUi = rushUiManager;
    }

    protected override void StartProc()
    {
        base.StartProc();
        isNoWind = true;
        // The fee is taken before play and a win pays back twice it, so with a fee of 100 the
        // player ends at -100 after a loss and +100 after a win.
        GameDataManager.ChangeGold(-RushDataManager.GetCurRushData().fee);
        RushDataManager.ResetGame();
        SetReturnCvs("cvsRushSelect");
        rushUiManager.ReadyForGame();
        // READY, then GO one second later.
        status = ShootStatus.pause;
        // Invoke finds BeginRush by its name, so renaming that method quietly stops the match from
        // starting.
        Invoke("BeginRush", 1f);
    }

    private void BeginRush()
    {
        isCutDown = true;
        rushUiManager.BeginRefreshLastTime();
        aiShootLastTime = Random.Range(5f, 8f);
        status = ShootStatus.nextDrawPrepare;
    }

    protected override void UpdateProc()
    {
        if (isCutDown)
        {
            CutDownProc();
        }
        base.UpdateProc();
    }

    private void CutDownProc()
    {
        // Elapsed seconds, counted up from the zero that ResetGame set.
        RushDataManager.rushLastTime += Time.deltaTime;

        aiShootLastTime -= Time.deltaTime;
        if (aiShootLastTime <= 0)
        {
            aiShootLastTime = Random.Range(5f, 8f);
            RushDataManager.RecordScore(false, RushMatchAi.GetInstance().CalAiOneShootResult());
            rushUiManager.RecordScore(false);
        }

        if (RushDataManager.rushLastTime >= GameConfig.rushTotalTime)
        {
            isCutDown = false;
            isAfterFinish = true;
            rushUiManager.ShowFinishProc();
            status = ShootStatus.finish;
        }
    }

    public override void SelfHitBridleProc(int score, int realScore, float distWithCenter = 0f, float precisionScore = 0f)
    {
        // An arrow landing after the time is up does not count.
        if (isAfterFinish)
        {
            return;
        }
        RushDataManager.RecordScore(true, score);
        rushUiManager.RecordScore(true);
        base.SelfHitBridleProc(score, realScore, distWithCenter, precisionScore);
    }

    public override void FinishGame()
    {
        RushData rushData = RushDataManager.GetCurRushData();
        // A tie takes the else branch, so it counts as a loss and clears the win streak.
        if (RushDataManager.GetScore(true) > RushDataManager.GetScore(false))
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
            GameDataManager.ChangeGold(rushData.fee * 2);
            GameDataManager.ChangeDiamond(rushData.reward);
            GameDataManager.SetStatData(GameStatisticsType.winSteak, GameDataManager.winSteakCount + 1);
            GameDataManager.SetStatData(GameStatisticsType.rushWin, GameDataManager.rushWinCount + 1);
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);
            GameDataManager.SetStatData(GameStatisticsType.winSteak, 0);
        }
        base.FinishGame();
    }
}

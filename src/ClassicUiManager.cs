using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The classic match HUD: whose turn, aim time, arrows left, both scores, rounds, round and
/// tie-break results and the final result.
/// </summary>
public class ClassicUiManager : GameUiBaseManager
{
    AimTimeManager aimTimeManager;

    protected override void AwakeProc()
    {
        base.AwakeProc();
        aimTimeManager = transform.Find("GameInfo/GameUiShow").GetComponent<AimTimeManager>();
    }

    protected override void LoadGameBorder()
    {
        GetText("txtOtherName").text = GameDataManager.otherShowUserId;
        SetRound();
    }

    /// <summary>
    /// Shows the intro; about a second later the opening turn starts.
    /// </summary>
    public void BeginClassicGame()
    {
        ResetScore();
        ShowPrompt("txtIntro", GameDataManager.showUserId + " VS " + GameDataManager.otherShowUserId, 1f);
        StartCoroutine(DoDelay(1f, () => gameControl.setShootStatus(ShootStatus.selfDrawTurn)));
    }

    public void ShowPlayerTurn()
    {
        // On the opening turn the seat decides who shoots first.
        bool isSelf = gameControl.getShootStatus() == ShootStatus.selfDrawTurn
            ? ClassicDataManager.GetCurClassicData().self == 1 : gameControl.shooterManager.isSelf;
        ShowPrompt("txtTurn", isSelf ? "YOUR TURN" : "RIVAL'S TURN", GameConfig.timeTurnToPlayer);
    }

    public void ShowNotYourTurn(Vector3 pos)
    {
        ShowPrompt("txtNotYourTurn", "NOT YOUR TURN", 1f).transform.position = pos;
    }

    // The aim bar counts down from GameConfig.maxAimTime, kept in step with the control's aimTime.
    public void StartReflushAimTime()
    {
        aimTimeManager.reset();
        aimTimeManager.isTiming = true;
    }

    public void ReflushAimTime()
    {
        aimTimeManager.duration = gameControl.aimTime;
    }

    public void EndAimTime()
    {
        aimTimeManager.isTiming = false;
    }

    /// <summary>
    /// Called as an arrow leaves the bow, before the round's count drops (once both have shot):
    /// the player has one arrow less than the count, unless the rival has shot first.
    /// </summary>
    public void RefreshClassicArrowCountUi()
    {
        bool isRivalFirst = !gameControl.shooterManager.isSelf && ((ClassicControl)gameControl).comleteCount == 1;
        GetText("txtArrowCount").text = (ClassicDataManager.arrowCount - (isRivalFirst ? 0 : 1)).ToString();
    }

    public void SetRound()
    {
        GetText("txtRound").text = ClassicDataManager.gameRound < 4 ? "ROUND " + ClassicDataManager.gameRound : "OVERTIME";
        GetText("txtArrowCount").text = ClassicDataManager.arrowCount.ToString();
        ResetDistanceShow(ClassicDataManager.GetCurRoundClassicData().distBridle);
    }

    public void ResetScore()
    {
        GetText("txtSelfScore").text = "0";
        GetText("txtOtherScore").text = "0";
    }

    public void RecordScore(bool isSelf)
    {
        GetText(isSelf ? "txtSelfScore" : "txtOtherScore").text = ClassicDataManager.GetScore(isSelf).ToString();
    }

    public void ShowRoundResult(GameResult result)
    {
        ShowPrompt("txtRoundResult", "ROUND " + ClassicDataManager.gameRound + " " + GetResultDesc(result), GameConfig.judgeWhoWinTime);
    }

    public void ShowOverTimeResult(GameResult result)
    {
        ShowPrompt("txtRoundResult", "OVERTIME " + GetResultDesc(result), GameConfig.judgeWhoWinOverTime);
    }

    public void OverTimePrepare()
    {
        StartCoroutine(OverTimeCutdown());
    }

    IEnumerator OverTimeCutdown()
    {
        Text txtOverTime = GetText("txtOverTime");
        txtOverTime.gameObject.SetActive(true);
        for (int i = 3; i > 0; i--)
        {
            txtOverTime.text = "OVERTIME " + i;
            yield return new WaitForSeconds(1f);
        }
        txtOverTime.gameObject.SetActive(false);
        ((ClassicControl)gameControl).OverTimeEndProc();
    }

    /// <summary>
    /// Shows the match result, then goes back to the menu.
    /// </summary>
    public void OverGame()
    {
        btnPauseGame.gameObject.SetActive(false);
        ShowGameResult(GetResultDesc(ClassicDataManager.gameResult));
        StartCoroutine(DoDelay(3f, BackUiLayer));
    }

    static string GetResultDesc(GameResult result)
    {
        return result == GameResult.win ? "WIN" : result == GameResult.fail ? "LOSE" : "DRAW";
    }
}

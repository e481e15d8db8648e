using UnityEngine;

// Mission levels: one shooter, the level's arrows; gift and bottle levels change their targets each arrow.
public class MissionController : GameControl
{
    public bool isCutDown = false;              // set by the camera once the level's time runs
    private GameLevData levData;

    protected override void InitGameObjAndParam()
    {
        base.InitGameObjAndParam();
        levData = GameDataManager.GetGameLevData();
        arrowCount = GameDataManager.gameMode == GameMode.challenge ? ChallengeDataManager.surplusArrowCount : levData.arrowCount;
        GameLevTargetManager.ResetTargetCounts();
        arrowCountManager = senceInitor.gameInfo.transform.Find("GameUiShow").GetComponent<ArrowCountManager>();
    }

    protected override void UpdateProc()
    {
        if (isCutDown)
        {
            cutDownTime -= Time.deltaTime;
            if (cutDownTime <= 0)
            {
                isCutDown = false;
                status = ShootStatus.finish;
            }
        }
        base.UpdateProc();
    }

    public override void DrawPrepare()
    {
        base.DrawPrepare();
        ChangeSpecialTargets();
    }

    // The indicated gift colour changes; in change mode the bottles are replaced.
    private void ChangeSpecialTargets()
    {
        if (bridleManager is GiftTargetGroup)
        {
            GetGameUi().ShowIndicateGift(((GiftTargetGroup)bridleManager).ChangeGift());
        }
        else if (bridleManager is BottleTargetGroup && SpecicalTargetsData.GetSpecialData(TargetType.bottlePlat, levData.specId).isChange != 0)
        {
            ((BottleTargetGroup)bridleManager).ChangeBottle();
        }
    }

    public override void shoot()
    {
        base.shoot();
        arrowCountManager.arrowCount = arrowCount;
        arrowCountManager.RefreshArrowCount();
    }

    public override void NextArrowPrepare()
    {
        if (IsTargetMet())
        {
            status = ShootStatus.finish;
            return;
        }
        base.NextArrowPrepare();
    }

    // Draw-prize levels: every prize taken; others: every necessary target of the level reached
    // (score targets by the level's score, gift targets by GameLevTargetManager's counts).
    private bool IsTargetMet()
    {
        if (GameDataManager.gameMode == GameMode.drawPrize)
        {
            return gameDrawPrize.IsAllHit();
        }
        for (int i = 0; i < levData.gameTargetList.Count; i++)
        {
            GameTargetData target = levData.gameTargetList[i];
            int reached = totalScore;
            if (target.type == GameTargetType.hitGift)
            {
                reached = GameLevTargetManager.targetCounts[i];
            }
            if (target.isNecessary && reached < target.passData)
            {
                return false;
            }
        }
        return true;
    }

    // A passed mission level pays its gold and the next level opens; a challenge stage goes on
    // to the next stage instead. The HUD shows pass or fail.
    public override void FinishGame()
    {
        bool isPass = IsTargetMet();
        MusicManager.PlaySoundWithEvent(isPass ? SoundEvent.finish : SoundEvent.failfinish, -1);
        if (GameDataManager.gameMode == GameMode.challenge)
        {
            ChallengeProc(isPass);
        }
        else if (isPass)
        {
            if (levData.awardType == 1)
            {
                GameDataManager.ChangeGold(levData.reward);
            }
            GameDataManager.PassLevel();
        }
        GetGameUi().ShowGameResult(isPass ? "PASS" : "FAIL");
        base.FinishGame();
    }

    // A cleared stage with arrows left leads to the next stage with them; otherwise the run ends
    // on the challenge screen.
    private void ChallengeProc(bool isPass)
    {
        if (isPass && arrowCount > 0)
        {
            ChallengeDataManager.curIndex++;
            ChallengeDataManager.surplusArrowCount = arrowCount;
            sceneAfterGame = "Loading";
        }
        else
        {
            SetReturnCvs("cvsChallenge");
        }
    }
}

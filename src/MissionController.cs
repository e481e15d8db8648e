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
        arrowCount = levData.arrowCount;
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
            ((GiftTargetGroup)bridleManager).ChangeGift();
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

    public override void NextArrowPrapre()
    {
        if (IsTargetMet())
        {
            status = ShootStatus.finish;
            return;
        }
        base.NextArrowPrapre();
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

    public override void FinishGame()
    {
        if (IsTargetMet())
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.finish, -1);
            GameDataManager.PassLevel();
        }
        else
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.failfinish, -1);
        }
        base.FinishGame();
    }
}

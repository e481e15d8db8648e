/*
 * Controls one gift on the table. GiftTargetGroup calls Init with the gift's colour, one-based
 * slot and size type, and Init sets the points and shrinks and lowers the parent object. When an
 * arrow enters the trigger, the hit is judged against the group's indicated colour, and the
 * group's counters and slot are updated. GameControl is then told the outcome, and the gift is
 * removed with a particle effect.
 */
using UnityEngine;
using DG.Tweening;

public class GiftTargets : MonoBehaviour {
    private GameControl gameControl;
    private GiftTargetGroup targetGroup;

    private GiftTargetType colorType;
    private int posInGroup = 1;
    private int score = 1;
    private int scoreType = 1;

    /// <summary>
    /// Parallel tables by size type 1 to 3: smaller gifts are worth more, so type 3 is half size,
    /// lowered 12 units and scores 9.
    /// </summary>
    float[] scale = new float[] { 1, 0.75f, 0.5f };
    float[] offsetY = new float[] { 0, 6, 12 };
    int[] scoreArray = new int[] { 3, 6, 9 };


    public void Init(GameControl gamecontrol, GiftTargetGroup group, GiftTargetType colType, int pos,
     int sctype = 1)
    {
        // Any size type outside 1 to 3 falls back to 1, which keeps the array lookups in range.
        if (sctype < 1 || sctype > scale.Length)
        {
            sctype = 1;
        }

        gameControl = gamecontrol;
        targetGroup = group;
        scoreType = sctype;
        colorType = colType;
        posInGroup = pos;
        score = scoreArray[sctype - 1];

        //设置缩放，缩放后需要调整位置
        Vector3 pos1 = transform.parent.localPosition;
        pos1.y = pos1.y - offsetY[scoreType-1];
        transform.parent.localScale = new Vector3(scale[scoreType - 1], scale[scoreType - 1], scale[scoreType - 1]);
        transform.parent.localPosition = pos1;
    }



    bool IsHitRightGift()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.gift, GameDataManager.GetGameLevData().specId);
        // With regular indication any gift counts as right; only random indication requires the
        // colour to match.
        if (targetData.indicate == IndicateType.regular)
        {
            return true;
        }

        //检查当前的颜色是不是与指示颜色一样
        if ( targetGroup.curIndicateType == (int)colorType ) {
            return true;
        }else
        {
            return false;
        }
    }

    public void OnTriggerEnter(Collider collider)//碰撞函数
    {
        if (collider.gameObject.tag.CompareTo("Arrow") == 0)
            {
            // Both outcomes remove the gift and lower its colour count; only a right hit scores
            // and counts toward the level task.
            if (IsHitRightGift())
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.classicCupCollect, -1);
                ShowHit();
                gameControl.HitGiftTargetProc(score);//通知游戏结束
                targetGroup.ReduceGiftIntColorArray(colorType);//修改targetGroup中对应颜色的值

                //在关卡礼物任务中增加计数
                GameLevTargetManager.CheckHitColorGift((int)colorType);
            }
            else
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.hitError, -1);
                ShowHit();
                targetGroup.ReduceGiftIntColorArray(colorType);
                gameControl.GetGameUi().ShowHitErrorGift();
                gameControl.HitErrorPrizeProc();

            }
            targetGroup.RemoveGiftAtPos(posInGroup);//打掉后赋值0


            }
    }

    protected void ShowHitError()
    {
        GameObject effect = transform.parent.Find("open").gameObject;
        Vector3 effectScreenPostion = effect.transform.position;
        effect.transform.SetParent(null , false);
        effect.transform.position = effectScreenPostion;
        gameControl.ShowParticle(effect);


        transform.parent.gameObject.SetActive(false);
        Destroy(transform.parent.gameObject, 1);

    }


    protected void ShowHit()
    {

        // The open effect is detached and put back at its world position so it keeps playing after
        // the parent is hidden and then destroyed one second later.
        GameObject effect = transform.parent.Find("open").gameObject;
        Vector3 effectScreenPostion = effect.transform.position;
        effect.transform.SetParent(null, false);
        effect.transform.position = effectScreenPostion;
        gameControl.ShowParticle(effect);

        transform.parent.gameObject.SetActive(false);
        Destroy(transform.parent.gameObject, 1);
    }
}

/*
 * Builds a table of bottle targets and, in change mode, swaps the bottles out in timed batches.
 * Start reads the level's bottle-plat data and either fills every row with bottles at once or
 * creates one empty row for ChangeBottle to fill later. giftsFlag holds one entry per slot column,
 * storing the bottle type 1 to 3 or 0 when empty; bottle creation, the hide coroutine and the
 * public add and remove methods all write it. ChangeBottle shrinks and destroys the current
 * bottles, then polls until every slot reads 0 before growing three new random bottles in row 0.
 * Scoring and arrow collision handling come from BridleManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class BottleTargetGroup : BridleManager {

    public int curIndicateType = 0;

    /// <summary>
    /// One entry per slot column, shared by all rows: the code writes the bottle type 1 to 3 for an
    /// occupied slot and 0 for an empty one, and GetGiftCountOnTheTable and
    /// CheckCanGeneralNewBatchBottles treat any value above 0 as occupied.
    /// </summary>
    List<int> giftsFlag;//标示 碰撞盘中障碍物在桌面上点的位置0没有碰撞区，1有碰撞区

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// Replaces the base Init without calling it, so ReadConfData is not run here and radiusPerRing
    /// and minBullEye keep their field initializer values from GameConfig. It needs a scene object
    /// named SenceInit carrying GameSenceInitor, and this object must have a parent, which becomes
    /// bridleFrame.
    /// </summary>
    protected override void Init()
    {
        giftsFlag = new List<int>();
        shooters = new System.Collections.ArrayList();
        bridleFrame = transform.parent.gameObject;

        GameSenceInitor sceneInitScript = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = sceneInitScript.gameController;
        gameControl = gameController.GetComponent<GameControl>();

        isVibrating = false;
        hitCount = 0;
    }



    /// <summary>
    /// Start runs after Awake, so gameControl and giftsFlag are ready here; isChange 0 builds a
    /// full static table, and any other value sets up the single row used by ChangeBottle.
    /// </summary>
    void Start()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.bottlePlat,GameDataManager.GetGameLevData().specId);
        if( targetData.isChange == 0 )
        {
            InitForNoChangeMode(targetData);

        }else
        {
            InitForChangeMode(targetData);
        }

    }


    /// <summary>
    /// 与InitForChangeMode的区别是不变换位置
    /// </summary>
    /// <param name="targetData"></param>
    void InitForNoChangeMode(SpecicalTargetData targetData)
    {

        // Each row is a fresh copy of the same prefab, chosen by childArray; its children are the
        // slots that each receive one bottle.
        string prefabPath = "target/bottleRow" + targetData.childArray;
        
        int giftCount = 0;
        //行
        for (int i = 0; i < targetData.rowCount; i++)
        {
            GameObject bottleRow = ResourceManager.CreateGameObj(prefabPath);
            bottleRow.transform.SetParent(transform, false);
            // Rows are spaced 28 units apart along local z, so with rowCount 3 they sit at 0, 28
            // and 56.
            bottleRow.transform.localPosition = new Vector3(0, 0, (28 * i));
            // Overwritten on every row, so the count passed to SetPrize is the slot count of the
            // last row, which matches the others since all rows use one prefab.
            giftCount = bottleRow.transform.childCount;
            // 初始化giftFlag数 组
            if (i == 0)
            {
                // giftsFlag is sized once from the first row; later rows reuse the same entries.
                for (int j = 0; j < bottleRow.transform.childCount; j++)
                {
                    giftsFlag.Add(0);
                }
            }

            //列
            for (int j = 0; j < bottleRow.transform.childCount; j++)
            {
                // Because each call writes giftsFlag at the column index, a later row overwrites
                // the flag for the same column, so the list reflects one row and not the whole
                // table.
                CreateABottle(i, j, targetData.arrayType);
            }
        }

        SetPrize(giftCount);
    }
    /// <summary>
    /// The prize draw is set up only in drawPrize mode, and it receives the slot count.
    /// </summary>
    void SetPrize(int giftCount)
    {
        if( GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameControl.gameDrawPrize.Init(giftCount, gameControl);
        }
    }


    void InitForChangeMode(SpecicalTargetData targetData)
    {

        // Creates one row at the origin with every slot flagged empty and no bottles, which lets
        // the first ChangeBottle pass its emptiness check straight away and place the first batch.
        string prefabPath = "target/bottleRow" + targetData.childArray;

        // 初始化giftFlag数 组
        GameObject bottleRow = ResourceManager.CreateGameObj(prefabPath);
        bottleRow.transform.SetParent(transform, false);
        bottleRow.transform.localPosition = new Vector3(0, 0, 0);
        for (int i = 0; i < bottleRow.transform.childCount; i++)
        {
            giftsFlag.Add(0);
        }

    }

    void CreateABottleRegular(int rowNum, int offsetNum)
    {
        // Colours cycle by column: slot 0 gets type 1, slot 1 type 2, slot 2 type 3 and slot 4
        // type 2, and every regular bottle scores 1.
        int type = (offsetNum % 3) + 1;
        int score = 1;
        GameObject gift = SpecicalTargetsData.CreateNewBottle((BottleTargetType)type);
        Transform bottleRow = transform.GetChild(rowNum);
        Transform offset = bottleRow.transform.GetChild(offsetNum);

        if (gift != null)
        {
            gift.transform.SetParent(offset, false);
            gift.transform.localPosition = new Vector3(0, 0, 0);
            gift.transform.GetComponent<BottleTarget>().Init(gameControl,this, (BottleTargetType)type, score, offsetNum);

            giftsFlag[offsetNum] = type;
        }
    }
    void CreateABottleRandom(int rowNum, int offsetNum, bool isHide = false)
    {
        // 1.取随机颜色的礼物，并填补位置
        int giftType = UnityEngine.Random.Range(1, 4);
        // Integer Random.Range excludes its upper bound, so both the type and the score type fall
        // in 1 to 3.
        int scoreType = UnityEngine.Random.Range(1, 4);



        GameObject gift = SpecicalTargetsData.CreateNewBottle((BottleTargetType)giftType);
        Transform bottleRow = transform.GetChild(rowNum);
        Transform offset = bottleRow.transform.GetChild(offsetNum);

        if (gift != null)
        {
            gift.transform.SetParent(offset, false);
            gift.transform.localPosition = new Vector3(0, 0, 0);
            gift.transform.GetComponent<BottleTarget>().Init(gameControl, this,(BottleTargetType)giftType, scoreType, offsetNum);

            giftsFlag[offsetNum] = giftType;

            if( isHide)
            {
                // A hidden bottle has zero height so that ShowBottleDelay can grow it; x and z are
                // already at full bottleScale.
                gift.transform.localScale = new Vector3(GameConfig.bottleScale,0,GameConfig.bottleScale);
            }
        }
    }

    void CreateABottle(int rowNum, int offsetNum, TargetArrayType arrayType)
    {

        if (arrayType == TargetArrayType.random)
        {
            CreateABottleRandom(rowNum, offsetNum);
        }
        else
        {
            CreateABottleRegular(rowNum, offsetNum);
        }

    }



    /// <summary>
    /// Starts the swap. The hide coroutines and the batch coroutine run side by side; the batch
    /// waits 0.2 s and then keeps retrying until every hide has cleared its slot.
    /// </summary>
    public void ChangeBottle()
    {
        HideAndRemoveBottles();
        StartCoroutine( GeneralBatchBottleRandom(0.2f));
    }

    void HideAndRemoveBottles()
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                StartCoroutine(HideBottleDelay(0f, i));
            }
        }
    }

    IEnumerator GeneralBatchBottleRandom(float delay)
    {
        yield return new WaitForSeconds(delay);

        // If any slot is still occupied, the hide animations have not finished, so the check is
        // retried every 0.05 s instead of creating bottles on top of the old ones.
        if( CheckCanGeneralNewBatchBottles())
        {
			List<int> randList = new List<int>();
			//随机选择三个位置
			while (randList.Count < 3)
			{
				// Picks three distinct slot indices; the row must have at least three slots for
				// this loop to finish.
				int pos = UnityEngine.Random.Range(0, giftsFlag.Count);
				if (randList.IndexOf(pos) < 0)
				{
					randList.Add(pos);
				}
			}
			//生成新的礼物
			for (int i = 0; i < randList.Count; i++)
			{
				// Bottles are always placed in the first row and created hidden, then grown by
				// ShowBatchBottle.
				CreateABottleRandom(0, randList[i], true);
			}
			// This runs right after the batch is placed, and the table was empty before, so only
			// the three new bottles are grown.
			ShowBatchBottle(0);
		}else
        {
            StartCoroutine(GeneralBatchBottleRandom(0.05f));
        }

    }

    void ShowBatchBottle(float delay)
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                StartCoroutine(ShowBottleDelay(delay,i));
            }
        }
    }

    bool CheckCanGeneralNewBatchBottles()
    {
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if ( giftsFlag[i] > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Grows the bottle in row 0 at slot pos from zero to full height over 0.2 s, one step per
    /// frame.
    /// </summary>
    IEnumerator ShowBottleDelay(float delay , int pos)
    {
        yield return new WaitForSeconds(delay);


        Transform bottleRow = this.transform.GetChild(0);
        // The bottle is taken as the first child of the slot.
        GameObject bottle = bottleRow.GetChild(pos).GetChild(0).gameObject;

        float lastShowTime = 0;
        float showTime = 0.2f;

        bool isShowOver = false;

        while( !isShowOver)
        {
            lastShowTime += Time.deltaTime;
            // Clamps the elapsed time so the last frame lands exactly on full height instead of
            // overshooting.
            if( lastShowTime > showTime)
            {
                isShowOver = true;
                lastShowTime = showTime;
            }

            // Example: 0.1 s into the 0.2 s animation the ratio is 0.5, so the height is half of
            // bottleScale.
            Vector3 scale = new Vector3(GameConfig.bottleScale, GameConfig.bottleScale * Mathf.Lerp(0f, 1, lastShowTime / showTime), GameConfig.bottleScale);
            bottle.transform.localScale = scale;
            yield return null;
        }
    }
    IEnumerator HideBottleDelay(float delay, int pos)
    {
        yield return new WaitForSeconds(delay);

        Transform bottleRow = this.transform.GetChild(0);
        GameObject bottle = bottleRow.GetChild(pos).GetChild(0).gameObject;

        Debug.LogWarning("HideBottleDelay pos=" + pos);

        float lastShowTime = 0;
        float showTime = 0.2f;

        bool isShowOver = false;

        while (!isShowOver)
        {
            lastShowTime += Time.deltaTime;
            if (lastShowTime > showTime)
            {
                isShowOver = true;
                lastShowTime = showTime;
            }

            // Mirror of the grow step: height goes from bottleScale down to 0, so at 0.05 s it is
            // three quarters of bottleScale.
            Vector3 scale = new Vector3(GameConfig.bottleScale,  Mathf.Lerp(GameConfig.bottleScale,0f, lastShowTime / showTime), GameConfig.bottleScale);
            bottle.transform.localScale = scale;
            yield return null;
        }

        // The slot is cleared only after the bottle is destroyed, which is what
        // CheckCanGeneralNewBatchBottles waits on.
        Destroy(bottle);
        RemoveGiftAtPos(pos);
    }


    /// <summary>
    /// pos is the zero-based slot index; type must be above 0 for the slot to count as occupied.
    /// </summary>
    public void AddGiftAtPos(int pos, int type)
    {
        giftsFlag[pos ] = type;
    }

    public void RemoveGiftAtPos(int pos)
    {
        giftsFlag[pos ] = 0;
    }

    /// <summary>
    /// Counts slots holding a bottle type; because flags are kept per column, this is the number of
    /// occupied columns.
    /// </summary>
    public int GetGiftCountOnTheTable()
    {
        int count = 0;
        for (int i = 0; i < giftsFlag.Count; i++)
        {
            if (giftsFlag[i] > 0)
            {
                count += 1;
            }
        }
        return count;
    }

}

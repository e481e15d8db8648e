/*
 * Runs the gift-target table: Start lays out rows of coloured gifts from the level's gift data,
 * and each GiftTargets child reports back when it is hit. Two arrays are kept in step. giftsFlag
 * holds the colour in each of nine slots, with 0 for an empty slot, and giftLeft counts the
 * remaining gifts for each colour 1 to 3. ChangeGift uses giftLeft to choose the next indicated
 * colour, either by cycling or from a random start. When supply is enabled, a self-rescheduling
 * coroutine drops a new random gift into a free slot of the first row.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;


public class GiftTargetGroup : BridleManager {

    public int prizeCount;
    
    private int isSupple;//是否不断供给新的礼物
    private float suppleSpeed;

    public int curIndicateType = 0;

    /// <summary>
    /// Indexed by colour minus 1, so GiftTargetType values used here must be 1 to 3; counts every
    /// gift created across all rows.
    /// </summary>
    int[] giftLeft = new int[3];//3种颜色的礼物还有多少个
    /// <summary>
    /// Indexed by zero-based slot; the code stores the gift's colour value there, and 0 for an
    /// empty slot.
    /// </summary>
    int[] giftsFlag = new int[9];//态标示 礼物在桌面上点的位置0没有礼物，1有风物
	
    void Awake () {
        Init();
	}

    protected override void Init()
    {
        shooters = new System.Collections.ArrayList();
        bridleFrame = transform.parent.gameObject;

        GameSenceInitor sceneInitScript = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameController = sceneInitScript.gameController;
        gameControl = gameController.GetComponent<GameControl>();

        isVibrating = false;
        hitCount = 0;
        prizeCount = 0;
    }

    void Start()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.gift,GameDataManager.GetGameLevData().specId);

        isSupple = targetData.isSupple;
        suppleSpeed = targetData.suppleSpeed;

		//行
		for (int i = 0; i < targetData.rowCount; i++)
		{
			GameObject giftRow = ResourceManager.CreateGameObj("target/giftRow");
			giftRow.transform.SetParent(transform, false);
			// Rows sit 75 units apart on local z.
			giftRow.transform.localPosition = new Vector3(0, 0, (75 * i));

			//列
			for (int j = 0; j < targetData.color.Count; j++)
			{
				// Slot positions handed to gifts are one-based, matching the giftOffset child
				// names and RemoveGiftAtPos.
				int idx = j + 1;
				//偏移位置
				string offsetName = "giftOffset" + (j + 1);
				GameObject offset = giftRow.transform.Find(offsetName).gameObject;
				GameObject gift = SpecicalTargetsData.CreateNewGift((GiftTargetType)targetData.color[j]);

				if (gift != null)
				{
					gift.transform.SetParent(offset.transform, false);
					gift.transform.localPosition = new Vector3(0, 0, 0);

					gift.transform.Find("gift").GetComponent<GiftTargets>().Init(gameControl, this, (GiftTargetType)targetData.color[j],
						idx, targetData.scale[j]);
					AddGiftIntColorArray((GiftTargetType)targetData.color[j]);
					// giftsFlag is indexed by column only, so every row writes the same entries
					// and the last row's gifts decide them.
					giftsFlag[j] = targetData.color[j];
				}
				else
				{
					giftsFlag[j] = 0;
				}
			}
		}

        // Only a value of exactly 1 starts the timed supply loop, with the first check after 5 s.
        if( isSupple == 1)
        {
            StartCoroutine(CheckSuppleDelay(5));
        }

        // The prize draw receives the number of colour columns, not the total number of gifts
        // across rows.
        SetPrize(targetData.color.Count);
    }

    void SetPrize(int giftCount)
    {
        if( GameDataManager.gameMode == GameMode.drawPrize)
        {
            gameControl.gameDrawPrize.Init(giftCount, gameControl);
        }
    }

    public void AddGiftIntColorArray(GiftTargetType type)
    {
        giftLeft[(int)type-1]++;
    }

    public void ReduceGiftIntColorArray(GiftTargetType type)
    {
        // The count never drops below zero, even when the same colour is reported more often than
        // gifts were added.
        if (giftLeft[(int)type - 1] > 0)
        {
            giftLeft[(int)type - 1]--;
        }
    }

    /// <summary>
    ///决定下一个接收吹箭颜色，并更新gameUi 
    /// </summary>
    public GiftTargetType ChangeGift()
    {
        SpecicalTargetData targetData = SpecicalTargetsData.GetSpecialData(TargetType.gift,GameDataManager.GetGameLevData().specId);

        if (targetData.indicate == IndicateType.regular)
        {
            GeneralNextIndicateRegular();
        }else
        {
            GeneralNextIndicateRandom();
        }

        return (GiftTargetType)curIndicateType;
    }

    /// <summary>
    /// Tries the next three colours after the current one, wrapping from 3 to 1, and takes the
    /// first with gifts left. With current 2 and only colour 1 left, it checks 3, then 1, and picks
    /// 1. The current colour is tried last; if no colour has gifts, curIndicateType stays as it
    /// was. From the initial 0, the first colour tried is 1.
    /// </summary>
    void GeneralNextIndicateRegular()
    {
        int i = 0;
        int idx = curIndicateType;
        for (; i < 3; i++)
        {
            idx++;
            if (idx > 3)
            {
                idx = 1;
            }

            //有礼物
            if (giftLeft[idx - 1] > 0)
            {
                break;
            }
        }

        if (i < 3)
        {
            curIndicateType = idx;
        }
    }

    void GeneralNextIndicateRandom()
    {
        // Same search, but it starts at a random colour 1 to 3 and tests that colour itself before
        // stepping forward.
        int first = UnityEngine.Random.Range(1, 4);
        int idx = first;

        int i = 0;
        for (; i < 3; i++)
        {
            //有礼物
            if (giftLeft[idx - 1] > 0)
            {
                break;
            }
            idx++;
            if (idx > 3)
            {
                idx = 1;
            }
        }

        if (i < 3)
        {
            curIndicateType = idx;
        }
    }


    bool IsThisPosHasGift(int pos)
    {
        // pos is one-based; a value outside 1 to 9 is reported as holding a gift.
        if( pos < 1 || pos > giftsFlag.Length)
        {
            return true;
        }

        if (giftsFlag[pos - 1] == 0)
        {
            return false;
        }

        return true;
    }

    public void AddGiftAtPos(int pos, int type)
    {
        giftsFlag[pos ] = type;
    }

    public void RemoveGiftAtPos(int pos)
    {
        // pos is one-based, as GiftTargets passes it in.
        giftsFlag[pos - 1] = 0;
    }

    public int GetGiftCountOnTheTable()
    {
        int count = 0;
        for (int i = 0; i < giftsFlag.Length; i++)
        {
            if (giftsFlag[i] > 0)
            {
                count += 1;
            }
        }
        return count;
    }

    IEnumerator CheckSuppleDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // The loop stops for good once the game is finished; while paused it only rechecks every
        // second and adds no gift.
        if( !gameControl.isAfterFinish )
        {
            float nextSupple = 0;
            if ( gameControl.getShootStatus() == ShootStatus.pause)
            {
                nextSupple = 1;
                StartCoroutine(CheckSuppleDelay(nextSupple));
            }
            else
            {
                // Float Random.Range includes both ends, so with suppleSpeed 3 the next check
                // comes 2.2 to 3.8 s later; each pass schedules exactly one successor.
                nextSupple = UnityEngine.Random.Range(suppleSpeed - 0.8f, suppleSpeed + 0.8f);
                StartCoroutine(SuppleNewGiftDelay(0));
                StartCoroutine(CheckSuppleDelay(nextSupple));
            }

        }
    }

    public void CheckSupple()
    {
        if (isSupple > 0)
        {
            // A one-off delayed gift, separate from the timed loop, with a spread of 0.5 s either
            // side of suppleSpeed.
            float operaTime = UnityEngine.Random.Range(suppleSpeed - 0.5f, suppleSpeed + 0.5f);
            StartCoroutine(SuppleNewGiftDelay(operaTime));
        }
    }

    IEnumerator SuppleNewGiftDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        SuppleNewGift();
    }


    void SuppleNewGift()
    {
        // 1.检查是否有空余的位置。使用随机方式来找一个位置
        List<int> posList = new List<int>();

        // Collects every empty slot index; when the table is full, nothing is added this time.
        for (int i = 0; i < giftsFlag.Length; i++)
        {
            if (giftsFlag[i] == 0)
            {
                posList.Add(i);
            }
        }
        if (posList.Count <= 0)
        {
            return;
        }
        int rand = UnityEngine.Random.Range(0, posList.Count);
        int pos = posList[rand];

        // 2.取随机颜色的礼物，并填补位置
        int giftType = UnityEngine.Random.Range(1, 4);
        // Colour and size type are each 1 to 3 because the integer upper bound is exclusive.
        int scale = UnityEngine.Random.Range(1, 4);

        GameObject giftRow = transform.GetChild(0).gameObject;//暂时第一个物体就是靶子
        //偏移位置
        string offsetName = "giftOffset" + (pos + 1);
        // New gifts always go into the first row, under the one-based giftOffset child for this
        // slot.
        GameObject offset = giftRow.transform.Find(offsetName).gameObject;
        GameObject gift = SpecicalTargetsData.CreateNewGift((GiftTargetType)giftType);

        if (gift != null)
        {
            gift.transform.SetParent(offset.transform, false);
            gift.transform.localPosition = new Vector3(0, 0, 0);

            // Position pos+1 is passed so that the gift's later RemoveGiftAtPos call clears index
            // pos.
            gift.transform.Find("gift").GetComponent<GiftTargets>().Init(gameControl,this, (GiftTargetType)giftType,
                pos+1, scale);
            AddGiftIntColorArray((GiftTargetType)giftType);
            giftsFlag[pos] = giftType;
        }
        else
        {
            giftsFlag[pos] = 0;
        }
    }

}

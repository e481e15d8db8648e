/*
 * Builds and drives the Rush mode level picker: each RushData entry from RushDataManager becomes a
 * ClassicItem card under imgContent showing fee, doubled award, reward, map sprite, hidden rule
 * text, scene name and a particle effect. Clicking the slider's current card records it as current
 * and last level, sends the player to the coin shop when gold is below the fee, and otherwise
 * starts matching once the level requirement passes. On first enable a player who has not seen the
 * Rush guide gets GuidRush with Escape disabled, and ScrollToItemDelay returns the slider to the
 * last played level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RushSelectUi : ClassicSelectUI
{
    /// <summary>
    /// isInit separates the first enable, which runs the full StartProc, from later ones, which
    /// only run OnEnableProc.
    /// </summary>
    private void OnEnable()
    {
        if (!isInit)
        {
            StartProc();
            isInit = true;
            // An isGuidRush of 0 starts the guide, and isBanBack then makes UpdateProc ignore
            // Escape so the guide cannot be backed out of.
            if (GameDataManager.isGuidRush == 0)
            {
                GuidRush();
                isBanBack = true;
            }
        }
        else
        {
            OnEnableProc();
        }
    }

    private void OnDisable()
    {
        UIBaseManager.OnDisableProc();
    }

    private void Update()
    {
        UpdateProc();
    }
    /// <summary>
    /// Handles only Escape: while isBanBack is set the key does nothing, otherwise it goes to
    /// UIBaseManager.EscapeProc.
    /// </summary>
    protected override void UpdateProc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isBanBack)
            {
                return;
            }
            UIBaseManager.EscapeProc();
        }
    }
    protected override void LoadItems()
    {
        // Clears previously built cards before rebuilding. Unity's Destroy takes effect at the end
        // of the frame, so childCount stays fixed while this loop runs and every child is visited.
        if (imgContent.transform.childCount > 0)
        {
            for (int delIndex = 0; delIndex < imgContent.transform.childCount; delIndex++)
            {
                GameObject.Destroy(imgContent.transform.GetChild(delIndex).gameObject);
            }
        }
        List<RushData> listData = RushDataManager.GetRushDatas();
        // Rush levels are numbered from 1, so list position i becomes level i + 1; with 3 entries
        // the cards are levels 1, 2 and 3.
        for (int i = 0; i < listData.Count; i++)
        {
            LoadItem(i + 1);
        }
    }

    /// <summary>
    /// Builds one card for a 1-based level index. The award shown is twice the fee, so a fee of 50
    /// shows 100, while txtDimond shows the separate reward value.
    /// </summary>
    protected override void LoadItem(int index)
    {
        RushData rushModeData = RushDataManager.GetRushData(index);
        GameObject item = ResourceManager.CreateGameObjFullPath(
        ResourceManager.pathUiPref + "ClassicItem");
        item.transform.SetParent(imgContent.transform, false);
        item.GetComponent<ClassicSoloItem>().SetSelectUi(this);

        Text txtFee = item.transform.Find("palMap").Find("txtFee").GetComponent<Text>();
        txtFee.text = rushModeData.fee.ToString();
        Text txtAward = item.transform.Find("palMap").Find("txtAward").GetComponent<Text>();
        txtAward.text = (rushModeData.fee * 2).ToString();
        Text txtDimond = item.transform.Find("palMap").Find("txtDimond").GetComponent<Text>();
        txtDimond.text = rushModeData.reward.ToString();
        string mapPath = UIBaseManager.GetUiSpritePath("classicselect/");
        GameObject palMap = item.transform.Find("palMap").gameObject;
        Image imgMapBG = item.transform.Find("palMap").Find("imgMapBG").GetComponent<Image>();
        // The sprite path is the classicselect sprite folder plus the level's mapPath, loaded
        // through Resources.
        mapPath += rushModeData.mapPath;
        imgMapBG.overrideSprite = Resources.Load(mapPath, typeof(Sprite)) as Sprite;

        GameObject palRule = item.transform.Find("palRule").gameObject;
        Text txtRule = palRule.transform.Find("Text").GetComponent<Text>();
        txtRule.text = "The player who scores more than their rival in 45 seconds wins the game";

        Text txtFeeDesc = palRule.transform.Find("txtFeeDesc").GetComponent<Text>();
        txtFeeDesc.text = "no rental fee";
        // The rule panel starts hidden, so only palMap shows on the card.
        palRule.SetActive(false);
        // Not every card has an imgName node. When it does, scene is 1-based, so scene 1 reads
        // senceName[0].
        if (item.transform.Find("palMap").Find("imgName") != null)
        {
            Text txtName = item.transform.Find("palMap").Find("imgName").Find("txtName").GetComponent<Text>();
            txtName.text = GameConfig.senceName[rushModeData.scene - 1];
        }
        // The particle asset name ends with the level index, so each level loads its own effect;
        // it is parented to palMap, placed at partiOffset and kept in particleList.
        string particlePath = ResourceManager.pathParticlePref + "multimode/tx_dzcj_guangxiao" + index;
        GameObject particle = ResourceManager.CreateGameObjFullPath(particlePath);
        particle.transform.SetParent(palMap.transform, false);
        particle.transform.localPosition = rushModeData.partiOffset;
        particleList.Add(particle);
    }
    /// <summary>
    /// Clicks are ignored while isClickingShow is set; while the rules are showing (isRulling) a
    /// click acts as the back button.
    /// </summary>
    public override void ClickItemBtn()
    {
        if (isClickingShow)
        {
            return;
        }
        if (isRulling)
        {
            ClickBackBtn();
        }
        else
        {
            int curIndex = sliderControl.index;
            RushData rushModeData = RushDataManager.GetRushData(curIndex);
            // Current and last level are stored before the gold check, so they are updated even
            // when the click ends in the coin shop.
            RushDataManager.curLevel = curIndex;
            RushDataManager.SetLastGameLev();
            // Too little gold, e.g. 80 against a fee of 100, opens the coin shop instead of
            // matching.
            if (GameDataManager.gold < rushModeData.fee)
            {
                topUiManager.ClickCoinShop();
                return;
            }
            if (IsPlayerMeetTheLevRequest(curIndex))
            {
                MatchGame();
            }
        }
    }
    /// <summary>
    /// The play order is generated before the match canvas is pushed.
    /// </summary>
    public override void MatchGame()
    {
        RushDataManager.GeneralPlayOrder();
        UIBaseManager.PushAndGotoCvs("cvsRushMatch", true, false);
    }


    public override void ClickRankings()
    {
        GameSDKManager.s_instance.ShowGoogleLB(1);
    }
    protected override IEnumerator ScrollToItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // A lastGameLev of 0 means no level has been recorded yet, so the slider falls back to
        // level 1.
        int toIndex = RushDataManager.lastGameLev;
        if (toIndex == 0)
        {
            toIndex = 1;
        }
        sliderControl.ScrollToItem(toIndex, true);
    }
    /// <summary>
    /// Levels 1 and 2 are always open; higher levels pass only when
    /// UIBaseManager.CheckMeetEquipLimit accepts their threshold.
    /// </summary>
    protected override bool IsPlayerMeetTheLevRequest(int lev)
    {
        if (lev <= 2)
        {
            return true;
        }
        RushData curData = RushDataManager.GetRushData(lev);
        int grade = curData.threshold;
        return UIBaseManager.CheckMeetEquipLimit(grade, this);
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level select screen of the classic match: one card per level in a sliding list. RushSelectUi
/// reuses it for rush levels.
/// </summary>
public class ClassicSelectUI : MonoBehaviour
{
    public GameMode gameMode = GameMode.classicsolo;
    public GameObject imgContent;
    public SliderControl sliderControl;
    public TopUiManager topUiManager;

    protected bool isInit;
    protected bool isBanBack;           // Escape is ignored while set (the guide is up)
    protected bool isClickingShow;      // a level was chosen and the match is loading
    protected bool isRulling;           // the current card's rule panel is open
    protected List<GameObject> particleList = new List<GameObject>();

    private void OnEnable()
    {
        if (!isInit)
        {
            StartProc();
            isInit = true;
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
    /// First open: the cards are made and the list slides to the last level played.
    /// </summary>
    protected void StartProc()
    {
        UIBaseManager.UiInit(null);
        GameDataManager.gameMode = gameMode;
        LoadItems();
        StartCoroutine(ScrollToItemDelay(0.1f));
    }

    protected void OnEnableProc()
    {
        UIBaseManager.UiInit(null);
        GameDataManager.gameMode = gameMode;
        isClickingShow = false;
        StartCoroutine(ScrollToItemDelay(0.1f));
    }

    /// <summary>
    /// The guide stays up until the player taps; then Escape works again and it is not shown again.
    /// </summary>
    protected void GuidRush()
    {
        StartCoroutine(GuidProc(transform.Find("palGuide").gameObject));
    }

    IEnumerator GuidProc(GameObject palGuide)
    {
        palGuide.SetActive(true);
        do
        {
            yield return null;
        }
        while (!Input.GetMouseButtonDown(0) && !(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began));
        palGuide.SetActive(false);
        isBanBack = false;
        GameDataManager.isGuidRush = 1;
    }

    protected virtual void UpdateProc()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isBanBack)
        {
            ClickBackBtn();
        }
    }

    protected void ClickBackBtn()
    {
        UIBaseManager.BackAndHideCvs(true);
    }

    protected virtual void LoadItems()
    {
        for (int i = 0; i < imgContent.transform.childCount; i++)
        {
            Destroy(imgContent.transform.GetChild(i).gameObject);
        }
        for (int i = 1; i <= ClassicDataManager.GetClassicSoloCount(); i++)
        {
            LoadItem(i);
        }
    }

    protected virtual void LoadItem(int index)
    {
        ClassicSoloData data = ClassicDataManager.GetClassicData(index);
        GameObject item = ResourceManager.CreateGameObjFullPath(ResourceManager.pathUiPref + "ClassicItem");
        item.transform.SetParent(imgContent.transform, false);
        item.GetComponent<ClassicSoloItem>().SetSelectUi(this);
        Transform palMap = item.transform.Find("palMap");
        palMap.Find("txtFee").GetComponent<Text>().text = data.fee.ToString();
        // The winner gets about twice the fee.
        palMap.Find("txtAward").GetComponent<Text>().text = (data.fee * 2).ToString();
        palMap.Find("txtDimond").GetComponent<Text>().text = data.reward.ToString();
        palMap.Find("imgMapBG").GetComponent<Image>().overrideSprite =
            Resources.Load(UIBaseManager.GetUiSpritePath("classicselect/") + data.mapPath, typeof(Sprite)) as Sprite;
        palMap.Find("imgName/txtName").GetComponent<Text>().text = GameConfig.senceName[data.scene - 1];
        Transform palRule = item.transform.Find("palRule");
        palRule.Find("Text").GetComponent<Text>().text = "Three rounds of arrows: the higher score takes the round, two rounds win the game";
        palRule.gameObject.SetActive(false);
        GameObject particle = ResourceManager.CreateGameObjFullPath(ResourceManager.pathParticlePref + "classic/tx_dzcj_guangxiao" + index);
        particle.transform.SetParent(palMap, false);
        particle.transform.localPosition = data.partiOffset;
    }

    public virtual void ClickItemBtn()
    {
        if (isClickingShow)
        {
            return;
        }
        int curIndex = sliderControl.index;
        if (GameDataManager.gold < ClassicDataManager.GetClassicData(curIndex).fee)
        {
            topUiManager.ClickCoinShop();
            return;
        }
        if (IsPlayerMeetTheLevRequest(curIndex))
        {
            isClickingShow = true;
            MatchGame();
        }
    }

    /// <summary>
    /// Pays the fee of the chosen level and loads the match.
    /// </summary>
    public virtual void MatchGame()
    {
        ClassicDataManager.curLevel = sliderControl.index;
        GameDataManager.ChangeGold(-ClassicDataManager.GetCurClassicData().fee);
        ClassicMatchAi.GetInstance().MatchOppent();
        SceneOperator.GotoScene("Loading");
    }

    public virtual void ClickRankings()
    {
        GameSDKManager.s_instance.ShowGoogleLB(0);
    }

    protected virtual IEnumerator ScrollToItemDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        sliderControl.ScrollToItem(ClassicDataManager.curLevel, true);
    }

    /// <summary>
    /// From level 3 the worn bow must reach the level's grade.
    /// </summary>
    protected virtual bool IsPlayerMeetTheLevRequest(int lev)
    {
        return lev <= 2 || UIBaseManager.CheckMeetEquipLimit(ClassicDataManager.GetClassicData(lev).threshold, this);
    }
}

/*
 * Runs the in-game HUD for Rush mode: two player panels with names, heads, countries and scores, a
 * countdown clock, READY/GO and finish animations, and the pause panel. Awake resolves scene
 * references (the RushControl behind SenceInit, cvsGame, palPause) and Start fills the panels, so
 * StartProc relies on the palPause found in AwakeProc. The current RushData's self value decides
 * which of btmPlayer1 and btmPlayer2 belongs to the player, both when loading and when scoring.
 * ReadyForGame starts the intro chain, BeginRefreshLastTime starts a clock loop that runs while
 * RushControl.isCutDown stays set, and BackUiLayer returns to the Rush select screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
public class RushUiManager : GameUiBaseManager
{
    public Image btmPlayer1;
    public Image btmPlayer2;
    public Image palGameResult;
    public Image imgTimeOutFade;
    public Camera shootCamera;
    public Image imgReady;
    public Image imgTime;
    public Image palFinishProm;
    public ExcetingUi excetingUi;

    /// <summary>
    /// Set once the final-seconds sound has played, so RefreshLastTime plays it only once for this
    /// manager.
    /// </summary>
    private bool isCutdown;
    private void Awake()
    {
        AwakeProc();
    }

    private void Start()
    {
        StartProc();
    }

    /// <summary>
    /// Escape toggles pause, playing the border fly-in sound when pausing and the fly-out sound
    /// when resuming.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPause)
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyIn, -1);
                pauseGame();
            }
            else
            {
                MusicManager.PlaySoundWithEvent(SoundEvent.borderFlyOut, -1);
                ResumeGame();
            }
        }
    }
    protected override void AwakeProc()
    {
        UIBaseManager.UiInit(null);
        isGameUiClick = false;
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        // gameControl is stored as the base type; RefreshLastTime casts it back to RushControl to
        // read isCutDown.
        gameControl = gameSenceInitor.gameController.GetComponent<RushControl>();

        // Basic info setting
        sizeScreen.x = Screen.width;
        sizeScreen.y = Screen.height;

        // Mask background color
        Color maskColor = panelMask.color;
        // The mask starts fully transparent; pauseGame darkens it and ResumeGame lightens it
        // again.
        maskColor.a = 0;
        panelMask.color = maskColor;

        // We get the gameui control
        cvsGame = GameObject.Find("cvsGame");
        // palPause must be found here because StartProc, which runs later, stores its starting
        // position for ResumeGame.
        palPause = cvsGame.transform.Find("palPause").gameObject;
    }
    /// <summary>
    /// Runs the READY/GO chain and the slide-in side by side; RushProm waits 1 second, then moves
    /// excetingUi and imgTime to their local origin over 1 second.
    /// </summary>
    public void ReadyForGame()
    {
        StartCoroutine(PlayGameReady());
        StartCoroutine(RushProm(1));
    }
    protected IEnumerator RushProm(float delay)
    {
        yield return new WaitForSeconds(delay);
        excetingUi.transform.DOLocalMove(new Vector3(0, 0, 0), 1);
        imgTime.transform.DOLocalMove(new Vector3(0, 0, 0), 1);
    }
    /// <summary>
    /// Waits one frame, then shows READY: the text grows from 0.1 to full scale in 0.3 seconds and
    /// fades out over 0.7, a one-second sequence, while PlayGameGo starts its own one-second wait.
    /// </summary>
    private IEnumerator PlayGameReady()
    {
        yield return null;
        MusicManager.PlaySoundWithEvent(SoundEvent.ready, -1);
        imgReady.gameObject.SetActive(true);
        Text txtReady = imgReady.transform.Find("txtReady").GetComponent<Text>();
        txtReady.text = "READY";
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        txtReady.color = new Color(1, 1, 1, 1);
        Tween twScale = txtReady.rectTransform.DOScale(1, 0.3f);
        twScale.SetEase(Ease.OutBack);
        twScale.SetAutoKill();
        Tween twFadeOut = txtReady.DOFade(0, 0.7f);
        twFadeOut.SetEase(Ease.InExpo);
        twFadeOut.SetAutoKill();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(twScale);
        sequence.Append(twFadeOut);
        StartCoroutine(PlayGameGo(1));
    }
    /// <summary>
    /// Shows GO! about one second after READY. Scale and colour are reset because the READY fade
    /// left the text at alpha 0; the same grow-then-fade plays, and OverGameReady hides imgReady
    /// one second later, about two seconds after the chain began.
    /// </summary>
    private IEnumerator PlayGameGo(float delay)
    {
        yield return new WaitForSeconds(delay);
        MusicManager.PlaySoundWithEvent(SoundEvent.go, -1);
        imgReady.gameObject.SetActive(true);
        Text txtReady = imgReady.transform.Find("txtReady").GetComponent<Text>();
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        txtReady.color = new Color(1, 1, 1, 1);
        txtReady.text = "GO!";
        txtReady.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Tween twScale = txtReady.rectTransform.DOScale(1, 0.3f);
        twScale.SetEase(Ease.OutBack);
        twScale.SetAutoKill();
        Tween twFadeOut = txtReady.DOFade(0, 0.7f);
        twFadeOut.SetEase(Ease.InExpo);
        twFadeOut.SetAutoKill();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(twScale);
        sequence.Append(twFadeOut);
        StartCoroutine(OverGameReady(1));
    }
    private IEnumerator OverGameReady(float delay)
    {
        yield return new WaitForSeconds(delay);
        imgReady.gameObject.SetActive(false);
    }
    /// <summary>
    /// Captures initPausePos before any pause moves the panel, since ResumeGame sends palPause back
    /// to that height.
    /// </summary>
    protected override void StartProc()
    {
        LoadSelfHead();
        LoadGameBorder();
        ResetScore();
        CheckIsTryEquip();
        isPause = false;
        initPausePos = palPause.GetComponent<RectTransform>().localPosition;
    }
    protected override void LoadGameBorder()
    {
        Image imgSelfDt;
        Image imgRivalDt;
        // A self of 1 puts the player on btmPlayer1 and the rival on btmPlayer2; any other value
        // swaps them.
        if (RushDataManager.GetCurRushData().self == 1)
        {
            imgSelfDt = btmPlayer1;
            imgRivalDt = btmPlayer2;
        }
        else
        {
            imgSelfDt = btmPlayer2;
            imgRivalDt = btmPlayer1;
        }

        Text txtSelfName = imgSelfDt.transform.Find("txtgName").GetComponent<Text>();
        Image imgSelfHead = imgSelfDt.transform.Find("imgHead").GetComponent<Image>();
        Image imgSelfCountry = imgSelfDt.transform.Find("imgCountry").GetComponent<Image>();

        SetSelfNameAndHead(txtSelfName, imgSelfHead, imgSelfCountry);
        Text txtRivalName = imgRivalDt.transform.Find("txtgName").GetComponent<Text>();
        Image imgRivalHead = imgRivalDt.transform.Find("imgHead").GetComponent<Image>();
        Image imgRivalCountry = imgRivalDt.transform.Find("imgCountry").GetComponent<Image>();
        SetOppentNameAndHead(txtRivalName, imgRivalHead, imgRivalCountry);
        Text txtCutdown = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
        // The clock starts at the whole-second part of rushTotalTime, e.g. a total of 45 shows 45.
        txtCutdown.text = ((int)GameConfig.rushTotalTime).ToString();
        ResetDistanceShow(RushDataManager.GetCurRushData().distBridle);
    }
    protected override GameObject GetGameDataBorder()
    {
        return palGameResult.gameObject;
    }
    /// <summary>
    /// The flag always comes from CountryManager.selectIndex. With a Google login, name and head
    /// come from selfGGPLB; otherwise only the name is set, from showUserId, and the head image is
    /// left unchanged.
    /// </summary>
    private void SetSelfNameAndHead(Text txtName, Image imgHead, Image imgSelfCountry)
    {
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgSelfCountry);
        if (GameSDKManager.s_instance.isGoogleLogin)
        {
            txtName.text = GameSDKManager.s_instance.selfGGPLB.name;
            UIBaseManager.RefreshHeadImage(imgHead, TextureIndex.selfHead,
            GameSDKManager.s_instance.selfGGPLB.headUri, this);
        }
        else
        {
            txtName.text = GameDataManager.showUserId;
        }
    }
    /// <summary>
    /// The rival's flag comes from RushMatchAi. The first GGPLBList entry supplies name and head
    /// only when the player is logged in and an opponent was found; otherwise the name falls back
    /// to otherShowUserId.
    /// </summary>
    private void SetOppentNameAndHead(Text txtName, Image imgHead, Image imgCountry)
    {
        UIBaseManager.RefreshCountrySprite(RushMatchAi.GetInstance().countryIndex, ref imgCountry);
        if (GameSDKManager.s_instance.isGoogleLogin && GameSDKManager.s_instance.isFindOpponent)
        {
            txtName.text = GameSDKManager.s_instance.GGPLBList[0].name;
            UIBaseManager.RefreshHeadImage(imgHead, TextureIndex.oppentHead,
            GameSDKManager.s_instance.GGPLBList[0].headUri, this);
        }
        else
        {
            txtName.text = GameDataManager.otherShowUserId;
        }
    }
    public virtual void ResetScore()
    {
        Text txtPlayer1 = btmPlayer1.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();
        txtPlayer1.text = "0";
        Text txtPlayer2 = btmPlayer2.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();
        txtPlayer2.text = "0";

    }
    /// <summary>
    /// Pausing darkens the mask, hides the pause button and centres palPause; ResumeGame undoes
    /// each step, moving the panel back to the stored y.
    /// </summary>
    protected override void pauseGame()
    {
        DarkBackgroud(panelMask);
        btnPauseGame.gameObject.SetActive(false);
        MoveToCenter(palPause);
        isPause = true;
    }
    protected override void ResumeGame()
    {
        LightBackgroud(panelMask);
        isPause = false;
        btnPauseGame.gameObject.SetActive(true);
        MoveToTop(palPause, initPausePos.y);
    }
    public void ShowFinishProc()
    {
        StartCoroutine(ShowFinish());
    }
    /// <summary>
    /// The panel fades to full opacity over 0.5 seconds; 0.2 seconds in, imgFinish appears at 1.8
    /// times its size and shrinks to normal over 0.3 seconds.
    /// </summary>
    private IEnumerator ShowFinish()
    {
        Image imgFinish = palFinishProm.transform.Find("imgFinish").GetComponent<Image>();
        imgFinish.gameObject.SetActive(false);
        palFinishProm.gameObject.SetActive(true);
        Tween twFadeIn = palFinishProm.DOFade(1, 0.5f);
        twFadeIn.SetEase(Ease.InQuad);
        twFadeIn.SetAutoKill();
        yield return new WaitForSeconds(0.2f);
        imgFinish.gameObject.SetActive(true);
        imgFinish.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
        Tween twScale = imgFinish.rectTransform.DOScale(new Vector3(1, 1, 1), 0.3f);
        twScale.SetEase(Ease.InQuad);
        twScale.SetAutoKill();
    }
    /// <summary>
    /// Picks the panel from isSelf and the self side: with self 1 the player's score goes to
    /// btmPlayer1 and the rival's to btmPlayer2, and with any other value the reverse. The text
    /// shows RushDataManager.GetScore for the same side.
    /// </summary>
    public virtual void RecordScore(bool isSelf)
    {

        int curSelf = RushDataManager.GetCurRushData().self;
        Image imgPlayer;
        if (isSelf)
        {
            if (curSelf == 1)
            {
                imgPlayer = btmPlayer1;
            }
            else
            {
                imgPlayer = btmPlayer2;
            }
        }
        else
        {
            if (curSelf == 1)
            {
                imgPlayer = btmPlayer2;
            }
            else
            {
                imgPlayer = btmPlayer1;
            }
        }
        Text txtScore = imgPlayer.transform.Find("btmNormRoud").Find("txtScore").GetComponent<Text>();
        txtScore.text = RushDataManager.GetScore(isSelf).ToString();
    }
    /// <summary>
    /// Starts the countdown refresh. The first update comes after 0.2 seconds, and RefreshLastTime
    /// schedules the later ones itself.
    /// </summary>
    public void BeginRefreshLastTime()
    {
        Invoke("RefreshLastTime", 0.2f);
    }
    private void RefreshLastTime()
    {
        // Seconds left are rushTotalTime minus rushLastTime, floored and clamped at 0; e.g. 45
        // minus 20.3 gives 24.
        int lastSecond = Mathf.FloorToInt(GameConfig.rushTotalTime - RushDataManager.rushLastTime);
        if (lastSecond < 0)
        {
            lastSecond = 0;
        }
        Text txtCutdown = imgTime.transform.Find("txtCutdown").GetComponent<Text>();
        txtCutdown.text = lastSecond.ToString();
        // Three colour bands: at least half the total keeps the first colour, 8 or more seconds
        // the second, and below 8 the third. With a total of 45, 24 seconds left falls in the
        // first band, 14 in the second and 6 in the third.
        if (lastSecond >= GameConfig.rushTotalTime / 2)
        {
            txtCutdown.color = new Color((float)0x25 / 255, (float)0xe0 / 255, (float)0xed / 255);
        }
        else if (lastSecond >= 8)
        {
            txtCutdown.color = new Color((float)0xe9 / 255, (float)0xcc / 255, (float)0x00 / 255);
        }
        else
        {
            // isTimeCritical is kept on the game controller, so the warning flash starts once
            // however many ticks land in the last band.
            if (!gameControl.isTimeCritical)
            {
                gameControl.isTimeCritical = true;
                AimTimeCritica();
            }
            txtCutdown.color = new Color((float)0xEB / 255, (float)0x2F / 255, (float)0x0A / 255);
            // The countdown sound plays once, on the first tick with 2 or fewer seconds left.
            if (lastSecond <= 2 && !isCutdown)
            {
                isCutdown = true;
                MusicManager.PlaySoundWithEvent(SoundEvent.cutdown, -1);
            }
        }
        // The loop reschedules itself every 0.2 seconds only while RushControl.isCutDown is set;
        // once it is cleared, the clock stops updating.
        if (((RushControl)gameControl).isCutDown)
        {
            Invoke("RefreshLastTime", 0.2f);
        }
    }
    /// <summary>
    /// Flashes imgTimeOutFade: a 0.375-second fade in and a 0.375-second fade out make a
    /// 0.75-second pulse, looped 10 times for 7.5 seconds, ending at alpha 0.
    /// </summary>
    public void AimTimeCritica()
    {
        imgTimeOutFade.gameObject.SetActive(true);
        Tween twFadeIn = imgTimeOutFade.DOFade(1, 0.375f);
        twFadeIn.SetEase(Ease.OutQuad);
        Tween twFadeOut = imgTimeOutFade.DOFade(0, 0.375f);
        twFadeOut.SetEase(Ease.OutQuad);
        Sequence sequence = DOTween.Sequence();
        sequence.Append(twFadeIn);
        sequence.Append(twFadeOut);
        sequence.SetLoops(10);
        sequence.SetAutoKill();
    }
    /// <summary>
    /// Leaving resets the winSteak statistic to 0, switches to background music 0, logs the level
    /// through UmengTrack with the current level's umengID, and sets the return canvas to
    /// cvsRushSelect before the shoot status becomes gameOver.
    /// </summary>
    public override void BackUiLayer()
    {
        GameSDKManager.s_instance.HideBanner();
        GameDataManager.SetStatData(GameStatisticsType.winSteak, 0);
        MusicManager.StopMusic();
        MusicManager.PlayBGM(0);

        UmengTrack.Track(UmengTrack.TRACK_ID.Level, 3, RushDataManager.GetCurRushData().umengID, string.Empty, 0, 0);
        gameControl.SetReturnCvs("cvsRushSelect");
        gameControl.setShootStatus(ShootStatus.gameOver);
    }
}

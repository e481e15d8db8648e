/*
 * Runs the shared HUD of a match. Awake and Start only call the virtual AwakeProc and StartProc,
 * so subclasses extend setup by overriding them and calling the base. AwakeProc must run first
 * because it caches the scene's GameSenceInitor, its GameControl, the pause panel and the joystick
 * that later methods use. Escape toggles between pauseGame and ResumeGame, which stop and restart
 * time through Time.timeScale and set isPause and isGameUiClick together. Prompts and floating
 * points are text children hidden again by a DoDelay coroutine, while panels and masks slide or
 * fade with DOTween.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Base of the in-match HUDs: pause panel, background mask, the player's own info, trial
/// equipment mark, distance, floating points and prompts. Child objects are found by name.
/// </summary>
public class GameUiBaseManager : MonoBehaviour
{
    public bool isPause;
    public bool isGameUiClick;          // game input is ignored while set
    public Image panelMask;
    public Button btnPauseGame;
    public VirtualJoystick virualJoy;

    protected GameSenceInitor gameSenceInitor;
    protected GameControl gameControl;
    protected Vector2 sizeScreen;
    protected GameObject cvsGame;
    protected GameObject palPause;
    protected Vector3 initPausePos;

    private void Awake()
    {
        AwakeProc();
    }

    private void Start()
    {
        StartProc();
    }

    private void Update()
    {
        // Escape flips the state recorded in isPause, so the same key both pauses and resumes.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPause)
            {
                ResumeGame();
            }
            else
            {
                pauseGame();
            }
        }
    }

    protected virtual void AwakeProc()
    {
        isGameUiClick = false;
        // Needs an object named SenceInit in the scene; GameControl is reached through the
        // initor's gameController rather than searched for.
        gameSenceInitor = GameObject.Find("SenceInit").GetComponent<GameSenceInitor>();
        gameControl = gameSenceInitor.gameController.GetComponent<GameControl>();
        sizeScreen = new Vector2(Screen.width, Screen.height);
        // The HUD is its own canvas.
        cvsGame = gameObject;
        palPause = transform.Find("palPause").gameObject;
        // The joystick is looked up by name here, replacing whatever was assigned to the public
        // field.
        virualJoy = transform.Find("virualJoy").GetComponent<VirtualJoystick>();
    }

    protected virtual void StartProc()
    {
        LoadSelfHead();
        // LoadGameBorder is virtual, so a subclass override decides what the border shows in place
        // of the level's target distance.
        LoadGameBorder();
        CheckIsTryEquip();
        isPause = false;
    }

    /// <summary>
    /// Time stops and the pause panel shows; game input is held until ResumeGame.
    /// </summary>
    protected virtual void pauseGame()
    {
        isPause = true;
        isGameUiClick = true;
        // Time.timeScale is global, so anything on scaled time, including the WaitForSeconds in
        // DoDelay, halts until ResumeGame sets it back to 1.
        Time.timeScale = 0;
        btnPauseGame.gameObject.SetActive(false);
        palPause.SetActive(true);
    }

    protected virtual void ResumeGame()
    {
        isPause = false;
        isGameUiClick = false;
        Time.timeScale = 1;
        btnPauseGame.gameObject.SetActive(true);
        palPause.SetActive(false);
    }

    protected virtual void LoadGameBorder()
    {
        ResetDistanceShow(GameDataManager.GetGameLevData().distBridle);
    }

    /// <summary>
    /// ShowGameResult finds its panel through this method, so an override can send the result to
    /// another panel.
    /// </summary>
    protected virtual GameObject GetGameDataBorder()
    {
        return transform.Find("palGameResult").gameObject;
    }

    /// <summary>
    /// Leaves the match for the menu, which opens UIBaseManager.returnCvsName.
    /// </summary>
    public virtual void BackUiLayer()
    {
        // Time.timeScale outlives the scene, so leaving a paused match without this would open a
        // frozen menu.
        Time.timeScale = 1;
        SceneOperator.GotoScene("Menu");
    }

    protected void LoadSelfHead()
    {
        Transform palSelf = transform.Find("palSelfInfo");
        Image imgCountry = palSelf.Find("imgCountry").GetComponent<Image>();
        UIBaseManager.RefreshCountrySprite(CountryManager.selectIndex, ref imgCountry);
        Text txtName = palSelf.Find("txtgName").GetComponent<Text>();
        txtName.text = GameDataManager.showUserId;
        if (GameSDKManager.s_instance.isGoogleLogin)
        {
            txtName.text = GameSDKManager.s_instance.selfGGPLB.name;
            UIBaseManager.RefreshHeadImage(palSelf.Find("imgHead").GetComponent<Image>(), TextureIndex.selfHead,
                GameSDKManager.s_instance.selfGGPLB.headUri, this);
        }
    }

    /// <summary>
    /// The trial mark shows while an item is worn for one game only.
    /// </summary>
    protected void CheckIsTryEquip()
    {
        transform.Find("imgTryEquip").gameObject.SetActive(EquipDataManager.isTryOnce);
    }

    protected void ResetDistanceShow(float distance)
    {
        // The cast truncates, so a distance of 12.7 shows as "12m".
        GetText("txtDistance").text = (int)distance + "m";
    }

    protected void DarkBackgroud(Image imgMask)
    {
        imgMask.gameObject.SetActive(true);
        imgMask.DOFade(0.7f, 0.3f);
    }

    protected void LightBackgroud(Image imgMask)
    {
        imgMask.DOFade(0, 0.3f);
    }

    protected void MoveToCenter(GameObject panel)
    {
        panel.SetActive(true);
        panel.transform.DOLocalMove(Vector3.zero, 0.3f).SetEase(Ease.OutBack);
    }

    protected void MoveToTop(GameObject panel, float y)
    {
        panel.transform.DOLocalMove(new Vector3(panel.transform.localPosition.x, y, 0), 0.3f).SetEase(Ease.InQuad);
    }

    // The gift colour the player must hit now.
    public void ShowIndicateGift(GiftTargetType type)
    {
        GetText("txtIndicate").text = "HIT " + type.ToString().ToUpper();
    }

    // The result panel with the game's result ("WIN", "PASS", ...).
    public void ShowGameResult(string result)
    {
        GameObject palGameResult = GetGameDataBorder();
        palGameResult.SetActive(true);
        palGameResult.transform.Find("txtResult").GetComponent<Text>().text = result;
    }

    public void ShowHitErrorGift()
    {
        ShowPrompt("txtHitError", "WRONG COLOR!", 1f);
    }

    /// <summary>
    /// The points float up and fade out; -1 is a miss.
    /// </summary>
    public void showPoint(int point, bool isAddition)
    {
        // A point of -1 shows "MISS"; a point of 5 shows "+5" with isAddition and "5" without.
        Text txtPoint = ShowPrompt("txtPoint", point == -1 ? "MISS" : (isAddition ? "+" : "") + point, 1f);
        // The text is reset to full alpha and the centre first, because the previous call left it
        // faded out and 100 units up.
        Color color = txtPoint.color;
        color.a = 1;
        txtPoint.color = color;
        txtPoint.transform.localPosition = Vector3.zero;
        txtPoint.transform.DOLocalMove(new Vector3(0, 100, 0), 1f);
        txtPoint.DOFade(0, 1f).SetEase(Ease.InQuad);
    }

    protected Text GetText(string path)
    {
        return transform.Find(path).GetComponent<Text>();
    }

    protected Text ShowPrompt(string path, string msg, float time)
    {
        Text txt = GetText(path);
        txt.text = msg;
        txt.gameObject.SetActive(true);
        // The text is hidden after time seconds of scaled time, so a prompt shown during a pause
        // stays until play resumes.
        StartCoroutine(DoDelay(time, () => txt.gameObject.SetActive(false)));
        return txt;
    }

    protected IEnumerator DoDelay(float delay, System.Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}

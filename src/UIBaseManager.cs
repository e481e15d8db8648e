using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shared menu UI: the canvas stack under "UIRoot", borders (panels) shown on the current canvas,
/// button feedback, sprite lookups and small show/fly animations.
/// </summary>
public class UIBaseManager
{
    public static string returnCvsName = string.Empty;  // menu canvas to open when the menu loads next
    public static bool isBottomBan;                     // the bottom bar is blocked while settings are open

    const string uiSpritePath = "ui/";
    const float borderShowTime = 0.3f;
    const float moveUpTime = 1f;
    static readonly Vector3 btnPressScale = new Vector3(0.9f, 0.9f, 1f);

    static GameObject curCvs;
    static Stack<GameObject> cvsStack = new Stack<GameObject>();
    static List<GameObject> borders = new List<GameObject>();
    static Dictionary<GameObject, Vector3> borderRestPositions = new Dictionary<GameObject, Vector3>();

    static GameObject FindCvs(string name)
    {
        return GameObject.Find("UIRoot").transform.Find(name).gameObject;
    }

    /// <summary>
    /// Shows the main menu; a canvas requested by the last game (returnCvsName) opens on top of it.
    /// </summary>
    public static void OpenMainMenu()
    {
        cvsStack.Clear();
        borders.Clear();
        isBottomBan = false;
        curCvs = FindCvs("cvsMain");
        curCvs.SetActive(true);
        if (!string.IsNullOrEmpty(returnCvsName))
        {
            PushAndGotoCvs(returnCvsName, true, false);
            returnCvsName = string.Empty;
        }
    }

    /// <summary>
    /// The main menu's mission button: the player's next mission level loads.
    /// </summary>
    public static void GotoMission()
    {
        GameDataManager.gameMode = GameMode.mission;
        SceneOperator.GotoScene("Loading");
    }

    public static void PushAndGotoCvs(string cvsName, bool isHideCur, bool isPlaySound)
    {
        PlayClick(isPlaySound);
        cvsStack.Push(curCvs);
        if (isHideCur)
        {
            curCvs.SetActive(false);
        }
        curCvs = FindCvs(cvsName);
        curCvs.SetActive(true);
    }

    public static void BackAndHideCvs(bool isPlaySound)
    {
        PlayClick(isPlaySound);
        curCvs.SetActive(false);
        curCvs = cvsStack.Pop();
        curCvs.SetActive(true);
    }

    static void PlayClick(bool isPlaySound)
    {
        if (isPlaySound)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn, -1);
        }
    }

    /// <summary>
    /// Escape: closes the top border if one is up, otherwise goes back a canvas.
    /// </summary>
    public static void EscapeProc()
    {
        if (borders.Count > 0)
        {
            PopBorder();
        }
        else
        {
            BackAndHideCvs(false);
        }
    }

    /// <summary>
    /// A screen opens: it starts with no border up and the bottom bar free.
    /// </summary>
    public static void UiInit(object param = null)
    {
        borders.Clear();
        isBottomBan = false;
    }

    /// <summary>
    /// A screen closes: its borders leave the stack (they are hidden with it).
    /// </summary>
    public static void OnDisableProc()
    {
        borders.Clear();
    }

    /// <summary>
    /// Shows a border of the current canvas (searched among all its children, active or not), made
    /// from the UI prefab of that name when the canvas has none.
    /// </summary>
    public static void PushBorder(string name, BorderShowMode mode, object param)
    {
        Transform tf = FindChild(curCvs.transform, name);
        ShowBorder(tf != null ? tf.gameObject : NewUiObj(name, curCvs.transform), mode);
    }

    public static void PushNewBorder(string name, Transform parent, BorderShowMode mode, object param)
    {
        ShowBorder(NewUiObj(name, parent), mode);
    }

    static void ShowBorder(GameObject border, BorderShowMode mode)
    {
        border.SetActive(true);
        borders.Add(border);
        Transform tf = border.transform;
        switch (mode)
        {
            case BorderShowMode.flyFromTop:
                // The first showing's position is the resting place, also when shown again mid-flight.
                if (!borderRestPositions.ContainsKey(border))
                {
                    borderRestPositions[border] = tf.localPosition;
                }
                Vector3 pos = borderRestPositions[border];
                tf.localPosition = pos + new Vector3(0, Screen.height, 0);
                tf.DOLocalMove(pos, borderShowTime).SetEase(Ease.OutQuad);
                break;
            case BorderShowMode.scaleUp:
                tf.localScale = new Vector3(0.5f, 0.5f, 1f);
                tf.DOScale(1f, borderShowTime).SetEase(Ease.OutBack);
                break;
        }
    }

    public static void PopBorder()
    {
        TakeTopBorder().SetActive(false);
    }

    public static void PopRemoveBorder()
    {
        Object.Destroy(TakeTopBorder());
    }

    static GameObject TakeTopBorder()
    {
        GameObject border = borders[borders.Count - 1];
        borders.RemoveAt(borders.Count - 1);
        return border;
    }

    static Transform FindChild(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Transform found = child.name == name ? child : FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static GameObject NewUiObj(string name, Transform parent)
    {
        GameObject obj = ResourceManager.CreateUiObj(name);
        obj.name = name;
        obj.transform.SetParent(parent, false);
        return obj;
    }

    // Button feedback: a tweened press scale, an instant one, and a sprite swap.
    public static void MakeBtnScale(Button btn, bool isDown)
    {
        btn.transform.DOScale(isDown ? btnPressScale : Vector3.one, 0.1f);
    }

    public static void ChangeBtnStatusScale(Button btn, bool isDown)
    {
        btn.transform.localScale = isDown ? btnPressScale : Vector3.one;
    }

    /// <summary>
    /// Swaps the button's sprite for the one at spritePath (the original stays as its sprite); the
    /// text and sound slots are empty at every call.
    /// </summary>
    public static void ChangeBtnStatus(Button btn, string text, string spritePath, string soundPath)
    {
        btn.GetComponent<Image>().overrideSprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
    }

    public static string GetUiSpritePath(string name)
    {
        return uiSpritePath + name;
    }

    static Sprite LoadUiSprite(string name)
    {
        return Resources.Load(GetUiSpritePath(name), typeof(Sprite)) as Sprite;
    }

    public static void SetAwardTypeSprite(AwardType type, ref Image img)
    {
        img.sprite = LoadUiSprite("award/" + type);
    }

    public static void SetCurrencyImage(Image img, CurrencyType type)
    {
        img.sprite = LoadUiSprite("currency/" + type);
    }

    public static void RefreshCountrySprite(int index, ref Image img)
    {
        img.sprite = LoadUiSprite("country/" + index);
    }

    /// <summary>
    /// Shows the default head, then the picture at url once it has downloaded (the default stays on
    /// failure or with no url).
    /// </summary>
    public static void RefreshHeadImage(Image img, TextureIndex index, string url, MonoBehaviour mono)
    {
        img.sprite = LoadUiSprite("head/" + index);
        if (!string.IsNullOrEmpty(url))
        {
            mono.StartCoroutine(LoadHeadImage(img, url));
        }
    }

    static IEnumerator LoadHeadImage(Image img, string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D tex = www.texture;
            img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
    }

    // Particles draw over UI panels, so screens hide the current canvas's particles under a border.
    public static void HideParticles(bool isAll, int index)
    {
        SetParticlesActive(false);
    }

    public static void ShowParticles(bool isAll, int index)
    {
        SetParticlesActive(true);
    }

    static void SetParticlesActive(bool isActive)
    {
        foreach (ParticleSystem particle in curCvs.GetComponentsInChildren<ParticleSystem>(true))
        {
            particle.gameObject.SetActive(isActive);
        }
    }

    public static void FadeIn(GameObject obj, float time, Ease ease)
    {
        Image img = obj.GetComponent<Image>();
        Color color = img.color;
        color.a = 0f;
        img.color = color;
        img.DOFade(1f, time).SetEase(ease);
    }

    public static void ShowAndScaleDown(GameObject obj, float time)
    {
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(2f, 2f, 1f);
        obj.transform.DOScale(1f, time);
    }

    public static IEnumerator FlyOutItemToRightDelay(float delay, GameObject item)
    {
        yield return new WaitForSeconds(delay);
        Vector3 pos = item.transform.localPosition;
        pos.x = Screen.width;
        item.transform.DOLocalMove(pos, 0.2f).SetEase(Ease.InQuad);
    }

    public static IEnumerator FlyInItemFromLeftDelay(float delay, GameObject item)
    {
        return FlyInItemDelay(delay, item, -Screen.width);
    }

    public static IEnumerator FlyInItemFromRightDelay(float delay, GameObject item)
    {
        return FlyInItemDelay(delay, item, Screen.width);
    }

    /// <summary>
    /// After the delay the item jumps to fromX and slides back to x = 0.
    /// </summary>
    static IEnumerator FlyInItemDelay(float delay, GameObject item, float fromX)
    {
        yield return new WaitForSeconds(delay);
        Vector3 pos = item.transform.localPosition;
        pos.x = fromX;
        item.transform.localPosition = pos;
        pos.x = 0f;
        item.transform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// A copy of src flies from src's place to target (both under target's parent), then is removed
    /// when isDestroy.
    /// </summary>
    public static void CloneFlyToTargetObj(GameObject src, GameObject target, MonoBehaviour mono, float time, bool isDestroy)
    {
        GameObject clone = Object.Instantiate(src);
        clone.transform.SetParent(target.transform.parent, false);
        clone.transform.position = src.transform.position;
        clone.transform.DOLocalMove(target.transform.localPosition, time).SetEase(Ease.InQuad);
        if (isDestroy)
        {
            Object.Destroy(clone, time);
        }
    }

    /// <summary>
    /// Floating image/text from the UI prefab name: placed at pos under parent, it rises by offsetY
    /// (and fades out when isFade). The caller removes it.
    /// </summary>
    public static Image ImageArrMoveUp(string name, Transform parent, float offsetY, bool isFade, Vector3 pos)
    {
        Image img = NewMoveUpObj(name, parent, offsetY, pos).GetComponent<Image>();
        if (isFade)
        {
            img.DOFade(0f, moveUpTime);
        }
        return img;
    }

    public static Text TextArrMoveUp(string name, Transform parent, float offsetY, string text, bool isFade, Vector3 pos)
    {
        Text txt = NewMoveUpObj(name, parent, offsetY, pos).GetComponent<Text>();
        txt.text = text;
        if (isFade)
        {
            txt.DOFade(0f, moveUpTime);
        }
        return txt;
    }

    static GameObject NewMoveUpObj(string name, Transform parent, float offsetY, Vector3 pos)
    {
        GameObject obj = NewUiObj(name, parent);
        obj.transform.localPosition = pos;
        obj.transform.DOLocalMove(pos + new Vector3(0, offsetY, 0), moveUpTime);
        return obj;
    }

    /// <summary>
    /// Refreshes the top bar after the award icon has flown there: gold, else diamonds (the bar
    /// shows no other award).
    /// </summary>
    public static IEnumerator RefreshCurrencyDelay(TopUiManager topUiManager, float delay, AwardType type)
    {
        yield return new WaitForSeconds(delay);
        if (type == AwardType.gold)
        {
            topUiManager.ReflushGold();
        }
        else
        {
            topUiManager.ReflushDiamond();
        }
    }

    /// <summary>
    /// A level's grade is the star total the worn equipment (one item per type) must reach; when it
    /// falls short a prompt floats up on the screen and false is returned.
    /// </summary>
    public static bool CheckMeetEquipLimit(int grade, MonoBehaviour mono)
    {
        int stars = 0;
        for (int i = 1; i <= EquipDataManager.equipTypeCount; i++)
        {
            stars += EquipDataManager.GetCurEquipData((EquipType)i).star;
        }
        if (stars >= grade)
        {
            return true;
        }
        Text txtPrompt = TextArrMoveUp("txtPrompt", mono.transform, 50, "Equipment stars " + stars + "/" + grade, true, Vector3.zero);
        Object.Destroy(txtPrompt.gameObject, 1.5f);
        return false;
    }
}

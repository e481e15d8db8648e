using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top bar: gold and diamond counts and the buttons that open their shops.
/// </summary>
public class TopUiManager : MonoBehaviour
{
    public Text txtGold;
    public Text txtDiamond;
    public Image imgGold;
    public Image imgDiamond;

    void OnEnable()
    {
        ReflushGold();
        ReflushDiamond();
    }

    public void ReflushGold()
    {
        txtGold.text = GameDataManager.gold.ToString();
    }

    public void ReflushDiamond()
    {
        txtDiamond.text = GameDataManager.diamond.ToString();
    }

    public void ChangeGold(int gold)
    {
        GameDataManager.ChangeGold(gold);
        ReflushGold();
    }

    // The shops open over the current screen, which keeps running (e.g. the offer's buy lock).
    public void ClickCoinShop()
    {
        UIBaseManager.PushAndGotoCvs("cvsCoinShop", false, false);
    }

    public void ClickDiamondShop()
    {
        UIBaseManager.PushAndGotoCvs("cvsDiamondShop", false, false);
    }

    /// <summary>
    /// The bar's icon that awards of this type fly to; other types have none.
    /// </summary>
    public GameObject GetConsumablesImage(AwardType type)
    {
        switch (type)
        {
            case AwardType.gold:
                return imgGold.gameObject;
            case AwardType.diamond:
                return imgDiamond.gameObject;
            default:
                return null;
        }
    }
}

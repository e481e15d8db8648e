using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the equipment offer panels: the recommended item of a type, its icon and properties,
/// shown as a border of the current canvas.
/// </summary>
public abstract class EquipPush : MonoBehaviour
{
    public GameObject palMask;
    public Canvas cvsUI;
    public GameObject callBackLayer;    // the screen told about a purchase
    public LayerIndex layerIndex;
    protected EquipType equipType;
    protected EquipData equipData;

    // Each offer panel decides what it offers, how it shows it and its price.
    public abstract bool CheckPush();

    protected abstract void PushEquip(EquipType type);

    protected abstract void LoadButton();

    protected void LoadEquipInfo(EquipType type)
    {
        equipData = EquipDataManager.GetRecommendEquip(type);
        Transform palInfo = transform.Find("palEquipInfo");
        palInfo.Find("imgEquip").GetComponent<Image>().overrideSprite =
            Resources.Load(UIBaseManager.GetUiSpritePath("equip/") + equipData.fileName[0], typeof(Sprite)) as Sprite;
        palInfo.Find("txtStar").GetComponent<Text>().text = equipData.star.ToString();
        for (int i = 0; i < equipData.levelDataList.Count; i++)
        {
            PropType propType = (PropType)equipData.levelDataList[i].propType;
            palInfo.Find("txtProp" + (i + 1)).GetComponent<Text>().text = EquipDataManager.GetPropName((int)propType) + " " +
                EquipDataManager.GetPropDataDesc(propType, EquipDataManager.GetEquipPropData(equipData, propType));
        }
        palInfo.Find("txtChrct").GetComponent<Text>().text = EquipDataManager.GetChrctDesc(equipData);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment shop list: the items of a type in the shop order, marking owned and worn items.
/// It opens on the bows, with the bow offer when its throttle allows; after a purchase the list
/// of the bought item's type is rebuilt.
/// </summary>
public class EquipShopUiManager : MonoBehaviour
{
    public GameObject equipContent;
    public BuyEquipPush buyEquipPush;

    void OnEnable()
    {
        LoadEquipItems(EquipType.bow);
        if (CDManager.CanPushEquip() && buyEquipPush.CheckPush())
        {
            CDManager.RefreshPushEquipType();
        }
    }

    public void BuyEquipCallback(EquipData equipData)
    {
        LoadEquipItems(equipData.type);
    }

    void LoadEquipItems(EquipType type)
    {
        for (int i = 0; i < equipContent.transform.childCount; i++)
        {
            Destroy(equipContent.transform.GetChild(i).gameObject);
        }
        List<int> grp = EquipDataManager.GetEquipGrpShow(type);
        int curId = EquipDataManager.GetCurEquipId(type);
        foreach (int id in grp)
        {
            GameObject item = ResourceManager.CreateUiObj("equipItem");
            item.name = "equip" + id;
            item.transform.SetParent(equipContent.transform, false);
            item.transform.Find("imgOwned").gameObject.SetActive(EquipDataManager.IsOwnedEquip(id));
            item.transform.Find("imgInUse").gameObject.SetActive(id == curId);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equipment shop list. After a purchase the list of the bought item's type is rebuilt in the
/// shop order, marking owned and worn items.
/// </summary>
public class EquipShopUiManager : MonoBehaviour
{
    public GameObject equipContent;

    public void BuyEquipCallback(EquipData equipData)
    {
        for (int i = 0; i < equipContent.transform.childCount; i++)
        {
            Destroy(equipContent.transform.GetChild(i).gameObject);
        }
        List<int> grp = EquipDataManager.GetEquipGrpShow(equipData.type);
        int curId = EquipDataManager.GetCurEquipId(equipData.type);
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

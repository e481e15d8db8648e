/*
 * Offers the recommended bow as a discounted purchase popup. CheckPush asks CDManager whether to
 * show it, and PushEquip fills the panel, marks the recommendation invalid and pushes the popup.
 * ClickBtnBuy charges 60% of the list price in the item's currency. A successful charge grants and
 * equips the item, notifies an equipment shop caller and swaps the popup for a success panel. A
 * failed charge opens the shop for that currency.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuyEquipPush : EquipPush {
	public Button btnBuy;
	public TopUiManager topUiManager;
	bool isBuy;

	public override bool CheckPush(){
		if (CDManager.IsNeedPushBuyEquip ( EquipType.bow)) {
			PushEquip (EquipType.bow);
			UIBaseManager.HideParticles (true, -1);
			return true;
		}
		return false;
	}
	protected override void PushEquip(EquipType type){
		equipType = type;
		LoadEquipInfo (equipType);
		LoadButton ();
		if (palMask != null) {
			palMask.SetActive (true);
		}
		EquipDataManager.ChangeRecommandStatus (equipType, EquipRecomStatus.invalid);
		UIBaseManager.PushBorder ("palPushBuyEquip",BorderShowMode.scaleUp,null);
		EquipData equipRecom = EquipDataManager.GetRecommendEquip (type);
		UmengTrack.Track (UmengTrack.TRACK_ID.tryEquip, 0, "explore", equipRecom.umengID, 0f, 0f);
	}
	protected override void LoadButton(){
		GameObject imgGold = btnBuy.transform.Find ("imgGold").gameObject;
		GameObject txtPrice = btnBuy.transform.Find ("txtPrice").gameObject;
		EquipData equipRecom = EquipDataManager.GetRecommendEquip (equipType);
		UIBaseManager.SetCurrencyImage (imgGold.GetComponent<Image> (), equipRecom.currency);
		// The integer math rounds down: a price of 100 shows 60, and a price of 7 shows 4 (21 /
		// 5).
		int p = equipRecom.price * 3 / 5;
		txtPrice.GetComponent<Text> ().text = p.ToString ();
		GameObject txtOrigPrice = btnBuy.transform.Find ("txOritPrice").gameObject;
		txtOrigPrice.GetComponent<Text> ().text = equipRecom.price.ToString ();
	}
	public void ClickBtnBuyBegin(){
		UIBaseManager.MakeBtnScale (btnBuy, true);
	}
	public void ClickBtnBuyCancel(){
		UIBaseManager.MakeBtnScale (btnBuy, false);
	}

	public void ClickBtnBuy(){
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		// isBuy blocks repeat taps for 2 seconds, whether or not the charge succeeds.
		if (isBuy) {
			return;
		}
		isBuy = true;
		StartCoroutine (ResetBuyFlagDelay (2));
		EquipData equipRecom = EquipDataManager.GetRecommendEquip (equipType);
		bool enough = false;
		// Both currencies charge the 60% price that LoadButton displays.
		int p = equipRecom.price * 3 / 5;
		if (equipRecom.currency == CurrencyType.gold) {
			// The result of the currency change is used as the enough flag, and when it is false
			// nothing is granted.
			enough = GameDataManager.ChangeGold ( -p);
		} else {
			enough = GameDataManager.ChangeDiamond (-p);
		}
		if (enough) {
			MusicManager.PlaySound ("sound/GetEquip");
			if (topUiManager != null) {
				if (equipRecom.currency == CurrencyType.gold) {
					topUiManager.GetComponent<TopUiManager> ().ReflushGold ();
				} else {
					topUiManager.GetComponent<TopUiManager> ().ReflushDiamond ();
				}
			}
			// The tracked amount is the full list price, while the charge is the 60% price.
			UmengTrack.Track (UmengTrack.TRACK_ID.BuyItem, 1, equipRecom.umengID, string.Empty, equipRecom.price, 0f);
			if (palMask != null) {
				palMask.SetActive (false);
			}

			// The item is granted before SetCurEquipId selects it as the current equipment.
			EquipDataManager.ObtainEquip (equipRecom.id);
			EquipDataManager.RefreshGrpAfterBuy (equipRecom);
			EquipDataManager.SetCurEquipId (equipType, equipRecom.id, true);
			LayerCallbackWhenBuy ();
			UmengTrack.Track (UmengTrack.TRACK_ID.tryEquip, 0, "buy", equipRecom.umengID, 0f, 0f);
			// The purchase popup is popped before the success panel is pushed under cvsUI.
			UIBaseManager.PopBorder ();
			UIBaseManager.ShowParticles (true, -1);
			UIBaseManager.PushNewBorder ("palCompleteSuccess", cvsUI.transform,BorderShowMode.scaleUp, null);
		} else {
			if (topUiManager != null) {
				if (equipRecom.currency == CurrencyType.gold) {
					topUiManager.ClickCoinShop ();
				} else {
					topUiManager.ClickDiamondShop ();
				}
			}
		}

	}
	/// <summary>
	/// Only the equipShop layer gets a callback, and a null callBackLayer or any other layer does
	/// nothing.
	/// </summary>
	protected void LayerCallbackWhenBuy(){
		if (callBackLayer == null) {
			return;
		}
		switch (layerIndex) {
		case LayerIndex.equipShop:
			callBackLayer.GetComponent<EquipShopUiManager> ().BuyEquipCallback (equipData);
			break;
		}
	}
	IEnumerator ResetBuyFlagDelay(float delay){
		yield return new WaitForSeconds (delay);
		isBuy = false;
	}
}

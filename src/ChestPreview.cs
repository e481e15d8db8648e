/*
 * Popup that previews one chest's contents. If the chest has already been claimed, only the empty
 * text is shown. Otherwise up to two award slots show each award's icon and amount. The OK button
 * grows while pressed and shrinks when released, and clicking it closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestPreview : MonoBehaviour {

	public Button btnOk;

	public void ClickBtnOk()
	{
		UIBaseManager.PopRemoveBorder ();
	}


	public void ClickBtnOkBegan()
	{
		UIBaseManager.MakeBtnScale (btnOk, true);
	}

	public void ClickBtnOkCancel()
	{
		UIBaseManager.MakeBtnScale (btnOk, false);
	}

	public void SetPreview(ChestData chestData)
	{
		GameObject txtEmpty = transform.Find ("txtEmpty").gameObject;
		GameObject palAward = transform.Find ("palAward").gameObject;

		// The bitmap starts at 0 while chest ids start at 1, hence id - 1.
		bool isReceived = ChestDataManager.GetChestReceiveBitMap (chestData.id - 1);
		if (isReceived) {
			txtEmpty.SetActive (true);
			palAward.SetActive (false);
		} else {
			txtEmpty.SetActive (false);
			palAward.SetActive (true);

			// The layout has two award slots. All are hidden first; e.g. a chest with one award
			// shows only award1.
			int count = 2;
			GameObject[] geAwards = new GameObject[count];
			for (int i = 0; i < count; i++) {
				string name = "award" + (i+1);
				geAwards [i] = palAward.transform.Find (name).gameObject;
				geAwards [i].SetActive (false);
			}

			// Only the slots the chest's awards use are shown again.
			if (chestData.awtype.Count < count) {
				count = chestData.awtype.Count;
			}
			for (int i = 0; i < count; i++) {
				geAwards [i].SetActive (true);
				Image imgAward = geAwards [i].transform.Find ("imgAward").GetComponent<Image>();
				UIBaseManager.SetAwardTypeSprite (chestData.awtype [i], ref imgAward);

				Text txtAward = geAwards [i].transform.Find ("txtAward").GetComponent<Text> ();
				txtAward.text = chestData.award [i].ToString ();
			}
		}
	}

}

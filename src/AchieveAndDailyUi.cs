/*
 * Runs a two-tab panel that switches between the daily list and the achievement list, with uiId
 * naming the active tab (0 daily, 1 achieve). Enabling the panel resets it to the daily tab and
 * reloads that list. Disabling it clears the active list's rows first and then hands off to the
 * shared UI manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveAndDailyUi : MonoBehaviour {
	public AchieveUi achieveUi;
	public DailyUi dailyUi;
	public Button btnAchieve;
	public Button btnDaily;
	int uiId;//0--daily 1--achieve
	public Image palMask;
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			palMask.gameObject.SetActive(false);
			UIBaseManager.EscapeProc();
		}

	}
	void OnEnable(){
		InitUi ();
	}
	void OnDisable(){
		ClearItemCount();
		UIBaseManager.OnDisableProc();
	}
	void InitUi(){
		UIBaseManager.UiInit(null);
		// Every time the panel opens it starts on the daily tab, whichever tab was shown when it
		// was last closed.
		uiId = 0;
		GameSDKManager.s_instance.HideBanner ();
		ShowBtnSelect ();
		ReloadUi ();
		// Both lists refresh their receivable badges here, including the list that is hidden.
		achieveUi.RefreshCanReceiveCount ();
		dailyUi.RefreshCanReceiveCount ();
	}
	void ClearItemCount(){
		if (uiId == 0) {
			dailyUi.ClearItemContents();
		} else {
			achieveUi.ClearItemContents();
		}
	}
	public void ReloadUi(){
		if (uiId == 0) {
			achieveUi.HideSelf();
			dailyUi.gameObject.SetActive (true);
			dailyUi.ReLoad ();
		} else {
			dailyUi.HideSelf();
			achieveUi.gameObject.SetActive(true);
			achieveUi.Reload ();
		}
	}
	public void ClickBtnDaily(){
		if (uiId == 0) {
			return;
		}
		// The rows of the tab being left are cleared while uiId still names it, so this call must
		// come before uiId changes.
		ClearItemCount ();
		uiId = 0;
		ShowBtnSelect();
		ReloadUi ();
	}
	public void ClickBtnAchieve(){
		if (uiId == 1) {
			return;
		}
		ClearItemCount ();
		uiId = 1;
		ShowBtnSelect();
		ReloadUi ();
	}
	/// <summary>
	/// The selected tab button gets alpha 1 and the other gets alpha 0, and their RGB values are
	/// kept.
	/// </summary>
	void ShowBtnSelect(){
		if (uiId == 0) {
			Color color = btnDaily.GetComponent<Image> ().color;
			color.a = 1f;
			btnDaily.GetComponent<Image> ().color = color;
			color = btnAchieve.GetComponent<Image> ().color;
			color.a = 0f;
			btnAchieve.GetComponent<Image> ().color = color;
		} else {
			Color color = btnAchieve.GetComponent<Image> ().color;
			color.a = 1f;
			btnAchieve.GetComponent<Image> ().color = color;
			color = btnDaily.GetComponent<Image> ().color;
			color.a = 0f;
			btnDaily.GetComponent<Image> ().color = color;
		}

	}
}

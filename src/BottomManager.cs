/*
 * Runs the bottom menu bar. On each enable it looks up optional buttons by child name, and it
 * fills count badges for claimable rewards and gifts. It also opens canvases and opens or closes
 * the settings panel. The settings toggles flip the music and sound flags and swap the button
 * sprite to match. UIBaseManager.isBottomBan serves as the settings-open flag, so opening and
 * closing each take effect once until the other runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class BottomManager : MonoBehaviour {

	/// <summary>
	/// These buttons are found by name in InitUi and stay null when this bar has no child of that
	/// name.
	/// </summary>
	Button btnRecharge;
	Button btnOffline;
	private Button btnGiftBox;
	private Button btnPerson;
	public GameObject palMask;
	public Button btnMusicInSet;
	public Button btnSoundInSet;

	void OnEnable(){
		InitUi ();
	}
	void InitUi(){
		Transform tfRecharge = this.transform.Find ("btnRecharge");
		if (tfRecharge != null) {
			btnRecharge = tfRecharge.GetComponent<Button>();
		}

		Transform tfOffline = this.transform.Find ("btnOnline");
		if (tfOffline != null) {
			btnOffline = tfOffline.GetComponent<Button>();
		}
		Transform tfGiftBox = this.transform.Find ("btnGiftBox");
		if (tfGiftBox != null) {
			btnGiftBox = tfGiftBox.GetComponent<Button>();
			// A badge is refreshed only when its button was found, because both refresh methods
			// dereference that button.
			RefreshGiftData ();
		}
		Transform tfPerson = this.transform.Find ("btnPerson");
		if (tfPerson != null) {
			btnPerson = tfPerson.GetComponent<Button>();
			RefreshReceiveData ();
		}
		SetBtnMask (btnMusicInSet, MusicManager.isMusicEnable);
		SetBtnMask (btnSoundInSet, MusicManager.isSoundEnable);
	}
	/// <summary>
	/// Merges the daily and achievement claimable counts into one badge; for example, 2 daily plus
	/// 1 achievement shows 3. CheckComplete runs first so the daily statuses are current. AchieveUi
	/// calls this after each claim, and it needs btnPerson to be set.
	/// </summary>
	public void RefreshReceiveData(){
		DailyDataManager.CheckComplete ();
		int count = DailyDataManager.GetCanReceiveCount ();
		count += AchievementDataManager.GetCanReceiveCount ();
		GameObject imgReceive = btnPerson.transform.Find ("imgReceive").gameObject;
		if (count > 0) {
			imgReceive.SetActive (true);
			imgReceive.transform.Find ("txtCount").GetComponent<Text> ().text = count.ToString ();
		} else {
			imgReceive.SetActive (false);
		}			
	}
	public void RefreshGiftData()	{
		GameObject imgReceive = btnGiftBox.transform.Find ("imgReceive").gameObject;
		int count = GiftDataManager.GetReceiveGiftCount ();
		if (count > 0) {
			imgReceive.SetActive (true);
			imgReceive.transform.Find ("txtCount").GetComponent<Text> ().text = count.ToString ();
		} else {
			imgReceive.SetActive (false);
		}	
	}
	public void ClickBtnEquipShop(){
		UIBaseManager.PushAndGotoCvs ("cvsEquipShop",true, false);
	}
	public void ClickGiftBoxEnd(){
		UIBaseManager.PushAndGotoCvs ("cvsGift",true, false);
	}
	public void ClickBtnRechageBegan(){
		UIBaseManager.ChangeBtnStatusScale (btnRecharge, true);
	}
	public void ClickBtnRechageCancel(){
		UIBaseManager.ChangeBtnStatusScale (btnRecharge, false);
	}
	public void ClickBtnOfflineBegan(){
		// Pressing and cancelling swap the offline button between two wifi sprites.
		UIBaseManager.ChangeBtnStatus (btnOffline, string.Empty,UIBaseManager.GetUiSpritePath("mainmenu/ne_ty_wifi1"),string.Empty);		
	}
	public void ClickOfflineCancel(){
		UIBaseManager.ChangeBtnStatus (btnOffline, string.Empty,UIBaseManager.GetUiSpritePath("mainmenu/ne_ty_wifi3"),string.Empty);			
	}
	public void ClickBtnGiftBoxBegan(){
		UIBaseManager.ChangeBtnStatusScale (btnGiftBox, true);
	}
	public void ClickGiftBoxCancel(){
		UIBaseManager.ChangeBtnStatusScale (btnGiftBox, false);
	}
	public void ClickBackBtn(){
		UIBaseManager.BackAndHideCvs (false);
	}
	public void ClickBtnSetting(){
		// A second open is ignored until ClickCloseSetting clears the flag.
		if (UIBaseManager.isBottomBan) {
			return;
		}
		UIBaseManager.isBottomBan = true;
		UIBaseManager.HideParticles (true, -1);
		palMask.SetActive (true);
		UIBaseManager.PushBorder ("palSetting", BorderShowMode.flyFromTop, null);
	}
	public void ClickCloseSetting(){
		if (!UIBaseManager.isBottomBan) {
			return;
		}
		UIBaseManager.isBottomBan = false;
		UIBaseManager.ShowParticles (true, -1);
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		palMask.SetActive (false);
		UIBaseManager.PopBorder ();
	}

	public void ClickBtnSoundInSet(){
		// The setting is toggled before the click sound, so the sound plays under the new setting.
		MusicManager.ChangeSoundEnable ();
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		SetBtnMask (btnSoundInSet, MusicManager.isSoundEnable);
	}
	public void ClickBtnMusicInSet(){
		MusicManager.ChangeMusicEnable ();
		MusicManager.PlaySoundWithEvent (SoundEvent.clickBtn, -1);
		SetBtnMask (btnMusicInSet, MusicManager.isMusicEnable);
	}
	/// <summary>
	/// shezhi_2 marks the setting as on and shezhi_1 marks it as off. Using overrideSprite leaves
	/// the button's base sprite unchanged.
	/// </summary>
	public void SetBtnMask(Button button,bool isOn){
		string spritePath;
		if (isOn) {
			spritePath = UIBaseManager.GetUiSpritePath("public/shezhi_2");
		} else {
			spritePath = UIBaseManager.GetUiSpritePath("public/shezhi_1");
		}
		button.GetComponent<Image>().overrideSprite = Resources.Load ( spritePath ,typeof(Sprite)) as Sprite;
	}
	public void ClickBtnFaceBook(){
		Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
	}
	public void ClickBtnPersonBegan(){
		UIBaseManager.ChangeBtnStatusScale (btnPerson, true);

	}
	public void ClickBtnPersonCancel(){
		UIBaseManager.ChangeBtnStatusScale (btnPerson, false);
	}
	public void ClickBtnPersonEnd(){
		UIBaseManager.PushAndGotoCvs ("cvsArchieve",true,false);
	}
}

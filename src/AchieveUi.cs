/*
 * Builds, animates and pays out the achievement list. Reload resets the type order, destroys the
 * old rows, creates one row per type on the next frame and flies the rows in from the right. A
 * claim first shows the row as received, then pays the rewards and advances stored progress. After
 * that it either plays the complete stamp or slides the row out and redraws it with the current
 * level data. A row's child index is also its position in the order, so rows must stay in the
 * order LoadItemsDelay created them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
public class AchieveUi : MonoBehaviour {
	public GameObject achieveContent;
	public TopUiManager topUiManager;
	public ViewAdvForDouble viewAdvForDouble;

	public Image imgReceive;
	public BottomManager bottomManager;
	public void Reload(){
		// The order is reset before any row is built because each row index is mapped to a type
		// through GetTypeInOrder.
		AchievementDataManager.ResetDailyShowOrder ();
		LoadItems ();
		StartCoroutine (ItemFlyOutDelay (0f));
	}
	IEnumerator ItemFlyOutDelay(float delay) {
		yield return new WaitForSeconds (delay);
		ItemsFlyInOneByOne ();
	}
	public void ClearItemContents() {
		// The child count is read once. Destroy is deferred to the end of the frame, so the
		// children keep their indices while this loop runs.
		int childCount = achieveContent.transform.childCount;
		for (int i = 0; i < childCount; i++) {
			GameObject.Destroy (achieveContent.transform.GetChild(i).gameObject);
		}
	}
	void LoadItems(){
		ClearItemContents ();
		StartCoroutine (LoadItemsDelay());
	}
	IEnumerator LoadItemsDelay(){
		// Waiting one frame lets the destroyed rows leave the hierarchy, so new rows start at
		// child 0 and GetChild(index) matches each row's index.
		yield return null;
		int count = AchievementDataManager.achieveTypeCount;
		for (int i = 0; i < count; i++) {
			LoadItem (i);
		}
	}
	/// <summary>
	/// Creates the row for position index, links it back to this list for claim taps, and fills it
	/// from the type's current level data.
	/// </summary>
	void LoadItem(int index){
		AchievementType type = AchievementDataManager.GetTypeInOrder (index);
		GameObject obj = ResourceManager.CreateUiObj("achieveItem");
		obj.transform.SetParent (achieveContent.transform,false);
		obj.GetComponent<AchieveItem> ().achieveUi = this;
		obj.GetComponent<AchieveItem> ().index = index;
		AchievementData data = AchievementDataManager.GetCurLevData (type);
		GameObject itemShow = obj.transform.Find ("achieveItemShow").gameObject;
		SetItemShow (data,itemShow);
	}
	/// <summary>
	/// Fills a row's text, award slots, progress and status widgets. It is used both when the row
	/// is created and when the row is redrawn after a claim.
	/// </summary>
	void SetItemShow(AchievementData data,GameObject itemShow){
        Text txtAchieve = itemShow.transform.Find("txtDesc").GetComponent<Text>();        
        txtAchieve.text =  DescManager.ParseDescString(data.desc,data.passdata,data.conddata);
		Image btmReceived = itemShow.transform.Find ("btmReceived").GetComponent<Image> ();
		Image btmCompleted = itemShow.transform.Find ("btmCompleted").GetComponent<Image> ();
		Button btnReceive = itemShow.transform.Find ("btnReceive").GetComponent<Button> ();
		Image imgCompleted = itemShow.transform.Find ("imgComplete").GetComponent<Image> ();
		SetAwardInfo (itemShow,data);

		GameObject percent = itemShow.transform.Find ("percent").gameObject;
		Slider sldPercent = percent.transform.Find ("sldPercent").GetComponent<Slider> ();
		int percentData = AchievementDataManager.GetAchievePercentData (data.achiev);
		// Floor here only turns the ints into floats so the division is not integer division; for
		// example, progress 30 with a pass value of 100 gives 0.3.
		sldPercent.value = Mathf.Floor(percentData)/Mathf.Floor(data.passdata);
		Text txtPercent = percent.transform.Find ("txtPercent").GetComponent<Text> ();
		// winTotalGold shows only the raw count, and every other type shows progress over target,
		// such as 30/100.
		if (data.achiev == AchievementType.winTotalGold) {
			txtPercent.text = percentData.ToString ();
		} else {
			txtPercent.text = percentData.ToString () + "/" + data.passdata;
		}


		// completed shows only btnReceive, notComplete shows only btmCompleted, and any other
		// status gets the complete image and the received bottom.
		AchieveStatus status = AchievementDataManager.GetAchieveStatus (data.achiev);
		if (status == AchieveStatus.completed) {
			btnReceive.gameObject.SetActive (true);
			imgCompleted.gameObject.SetActive (false);
			btmReceived.gameObject.SetActive (false);
			btmCompleted.gameObject.SetActive (false);
		} else if (status == AchieveStatus.notComplete) {
			btnReceive.gameObject.SetActive (false);
			imgCompleted.gameObject.SetActive (false);
			btmReceived.gameObject.SetActive (false);
			btmCompleted.gameObject.SetActive (true);
		}else{
			btnReceive.gameObject.SetActive (false);
			btmCompleted.gameObject.SetActive (false);
			imgCompleted.gameObject.SetActive (true);
			btmReceived.gameObject.SetActive (true);
			// Alpha is set to full so that btmReceived is opaque here, where it is shown without
			// the fade that ClickBtnReceive plays.
			Color c = btmReceived.color;
			c.a = 1f;
			btmReceived.color = c;
		}

	}
	void SetAwardInfo(GameObject parent,AchievementData data){
		// Award slots are found by name award1 and award2 and hidden, then the used ones shown;
		// extra award types beyond two are ignored.
		int awCount = 2;//最多两个奖励类型.
		GameObject[] awObjs = new GameObject[awCount];
		for (int i = 0; i < awCount; i++) {
			string aw = "award" + (i + 1);
			awObjs [i] = parent.transform.Find (aw).gameObject;
			awObjs [i].SetActive (false);
		}
		// With a single award type, awCount drops to 1 and award2 stays hidden.
		if (data.awtype.Count < awCount) {
			awCount = data.awtype.Count;
		}
		for (int i = 0; i < awCount;i++) {
			awObjs [i].SetActive (true);
			Image awType = awObjs [i].transform.Find ("imgAward").GetComponent<Image> ();
			UIBaseManager.SetAwardTypeSprite (data.awtype [i], ref awType);
			Text txtAward = awObjs [i].transform.Find ("txtAward").GetComponent<Text> ();
			txtAward.text = data.award [i].ToString ();
		}
	}
	/// <summary>
	/// The row switches to received at once and its button is hidden. The rewards are paid from the
	/// data read before ReceiveProc, so they belong to the level that was just claimed.
	/// </summary>
	public void ClickBtnReceive(int index){
		AchievementType type = AchievementDataManager.GetTypeInOrder (index);
		AchievementData data = AchievementDataManager.GetCurLevData (type);
		// This lookup depends on child order matching the index that LoadItem gave the row.
		GameObject item = achieveContent.transform.GetChild(index).gameObject;
		GameObject itemShow = item.transform.Find ("achieveItemShow").gameObject;
		Image btmReceived = itemShow.transform.Find ("btmReceived").GetComponent<Image>();
		btmReceived.gameObject.SetActive (true);
		Button btnReceive = itemShow.transform.Find ("btnReceive").GetComponent<Button> ();
		btnReceive.gameObject.SetActive (false);
		UIBaseManager.FadeIn (btmReceived.gameObject , 0.3f,Ease.InQuad);


		ShowAward(data,itemShow);
		AchievementDataManager.ReceiveProc (type);
		bottomManager.RefreshReceiveData ();
		// The status after ReceiveProc picks the animation. received plays the complete stamp, and
		// any other status slides the row out and redraws it.
		AchieveStatus status = AchievementDataManager.GetAchieveStatus (type);
		if (status == AchieveStatus.received) {
			StartCoroutine (ShowCompleteDelay (0.3f, itemShow));
		}else{
			StartCoroutine (ShowRefreshNewItemDelay (0.3f, index));
		}
		RefreshCanReceiveCount ();
		// When the roll passes, the award types and amounts are handed to the double-reward ad
		// offer.
		if (IsShowVedio (data)) {
			viewAdvForDouble.CheckHasAdv (data.awtype, data.award, SDKEventType.viewAdvForDoubleArchieve, null);
		}
	}
	/// <summary>
	/// Each of up to two award slots gets its own random roll, so a reward with two qualifying
	/// slots has two chances. Diamonds of 5 or more pass when Range(0,2) is 0, which is 1 in 2.
	/// Diamonds from 2 to 4, and gold of 2000 or more, pass when Range(0,5) is below 2, which is 2
	/// in 5. For example, 1 diamond plus 2000 gold gets only the gold roll.
	/// </summary>
	bool IsShowVedio(AchievementData data){
		int awCount = 2;//最多两个奖励类型.
		if (data.awtype.Count < awCount) {
			awCount = data.awtype.Count;
		}
		for (int i = 0; i < awCount;i++) {
			if (data.awtype [i] == AwardType.diamond) {
				if (data.award [i] >= 5) {
					int r = Random.Range (0, 2);
					if (r < 1) {
						return true;
					}
				} else if (data.award [i] >= 2) {
					int r = Random.Range (0, 5);
					if (r < 2) {
						return true;
					}
				}
			}
			if (data.awtype [i] == AwardType.gold) {
				if (data.award [i] >= 2000) {
					int r = Random.Range (0, 5);
					if (r < 2) {
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Credits each award to the player's balance and logs gold and diamond awards with the
	/// tracking call. The top-bar refresh is scheduled after 0.8 s, the same length as the icon
	/// fly.
	/// </summary>
	void ShowAward(AchievementData data,GameObject itemShow){
		int awCount = 2;//最多两个奖励类型.
		if (data.awtype.Count < awCount) {
			awCount = data.awtype.Count;
		}
		for (int i = 0; i < awCount;i++) {
			GameObject consumObj;
			float delay = 0f;
			if (data.awtype [i] == AwardType.gold) {
				GameDataManager.ChangeGold (data.award [i]);
				UmengTrack.Track (UmengTrack.TRACK_ID.Bonus, 4, string.Empty, string.Empty, data.award [i], 0f);

			} else if (data.awtype [i] == AwardType.diamond) {
				GameDataManager.ChangeDiamond (data.award [i]);
				UmengTrack.Track (UmengTrack.TRACK_ID.BonusItem, 4, "diamond", string.Empty, data.award [i], 1f);

			} else if (data.awtype [i] == AwardType.strength) {
				GameDataManager.ChangeStrenth (data.award [i]);
			} else {//consumables
				consumObj = null;
			}
			// Every award type gets a top-bar icon lookup, and only a non-null target gets a clone
			// of the row's award icon flown to it.
			consumObj = topUiManager.GetConsumablesImage (data.awtype [i]);
            StartCoroutine(UIBaseManager.RefreshCurrencyDelay(topUiManager, 0.8f, data.awtype[i]));
			if (consumObj != null) {
				string awName = "award" + (i + 1).ToString ();
				Image imgAward = itemShow.transform.Find (awName).Find ("imgAward").GetComponent<Image> ();
				StartCoroutine(AwardDelay (delay, imgAward.gameObject, consumObj));
			}
		}
	}
	IEnumerator AwardDelay(float delay,GameObject srcObj,GameObject targetObj){
		yield return new WaitForSeconds (delay);
		UIBaseManager.CloneFlyToTargetObj (srcObj, targetObj, this, 0.8f,true);
	}
	IEnumerator ShowCompleteDelay(float delay,GameObject itemShow){
		yield return new WaitForSeconds (delay);
		Image imgComplete = itemShow.transform.Find ("imgComplete").GetComponent<Image>();
		UIBaseManager.ShowAndScaleDown (imgComplete.gameObject, 0.2f);
	}
	/// <summary>
	/// Clears the row's claim lock and redraws the row from the current level data for its type.
	/// </summary>
	void RefreshItem(int index){
		AchievementType type = AchievementDataManager.GetTypeInOrder (index);
		AchievementData data = AchievementDataManager.GetCurLevData (type);
		GameObject item = achieveContent.transform.GetChild(index).gameObject;
		Image itemShow = item.transform.Find ("achieveItemShow").GetComponent<Image>();
		item.GetComponent<AchieveItem> ().isReceiving = false;
		SetItemShow(data,itemShow.gameObject);
	}
	/// <summary>
	/// After the outer 0.3 s wait, the row flies out at 0.1 s, is redrawn at 0.3 s and flies back
	/// in at 0.4 s. This puts the redraw between the fly-out and the fly-in.
	/// </summary>
	IEnumerator ShowRefreshNewItemDelay(float delay,int index){
		
		yield return new WaitForSeconds (delay);
		GameObject item = achieveContent.transform.GetChild(index).gameObject;
		Image itemShow = item.transform.Find ("achieveItemShow").GetComponent<Image>();
		StartCoroutine (UIBaseManager.FlyOutItemToRightDelay (0.1f, itemShow.gameObject));
		StartCoroutine (RefreshItemDelay (0.3f, index));
		StartCoroutine (UIBaseManager.FlyInItemFromLeftDelay (0.4f, itemShow.gameObject));
	}
	IEnumerator RefreshItemDelay(float delay,int index){
		yield return new WaitForSeconds (delay);
		RefreshItem (index);
	}
	void ItemsFlyInOneByOne(){
		int maxCount = achieveContent.transform.childCount;
		for (int i = 0; i < maxCount; i++) {
			// Rows are staggered by 0.15 s each, so the fourth row (i = 3) starts at 0.45 s.
			float delay = 0.15f * i;
			GameObject itemShow = achieveContent.transform.GetChild (i).Find ("achieveItemShow").gameObject;
			StartCoroutine (UIBaseManager.FlyInItemFromRightDelay (delay, itemShow));
		}
	}
	public void HideSelf(){
		this.gameObject.SetActive (false);
	}
	/// <summary>
	/// The badge is hidden when nothing can be claimed, and otherwise shows the count.
	/// </summary>
	public void RefreshCanReceiveCount(){
		int count = AchievementDataManager.GetCanReceiveCount ();
		if (count == 0) {
			imgReceive.gameObject.SetActive (false);
		}else{
			imgReceive.gameObject.SetActive (true);
			Text txtCount = imgReceive.transform.Find ("txtCount").GetComponent<Text> ();
			txtCount.text = count.ToString ();
		}
	}
}

/*
 * Drives the challenge-mode screen: it loads a leaderboard, shows it, and lets the player spend a
 * ticket to start a challenge. Start shows the waiting panel and asks GameSDKManager to load the
 * board, logging in first if needed. While isLoading is true, Update spins the loading icon.
 * LoadSucCallback or LoadFailCallback then clears the mask and flag, and on success LoadRankItems
 * fills the top three podium slots and lists the rest below them. ClickBtnPlay spends a ticket,
 * shows a floating "-1", and after 1.5 seconds switches to the Loading scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ChallengeRankingManager : MonoBehaviour {

	/// <summary>
	/// Parent of the list rows; LoadRankItems clears its children and adds one row per leaderboard
	/// entry from the fourth onward.
	/// </summary>
	public GameObject content;
	public GameObject RankingItemModel;

	/// <summary>
	/// While true, Update spins the loading icon every frame; both load callbacks set it to false.
	/// </summary>
	public bool isLoading = true;

	public Image palMedalsPodium;
	public Image palTopRank;

	public Text txtMyRank;

	public Text imgNoRank;
	public Image palWaitingForRank;
	public Image palMask;

	public Button btnPlay;
	public Text txtNoRank;

	public TopUiManager topUiManager;
	public Canvas cvsGame;
	public GameObject palGotoMission;
	/// <summary>
	/// Set once a ticket is spent so further taps on play return at once until the scene changes.
	/// </summary>
	public bool isPrepareGame = false;

	public Image palRank;

	// Use this for initialization
	void Start () {
		UIBaseManager.UiInit();
		isLoading = true;
		isPrepareGame = false;

		palMask.gameObject.SetActive(true);
		txtNoRank.gameObject.SetActive(false);
		btnPlay.interactable = false;

		// With no tickets the screen stops here: no board is requested, so the mask stays on and
		// play stays disabled.
		if (GameDataManager.ticket == 0)
		{
			palGotoMission.SetActive(true);
			palWaitingForRank.gameObject.SetActive(false);
			return;
		}

		palGotoMission.SetActive(false);
		palWaitingForRank.gameObject.SetActive(true);


		// Loads the board straight away when already logged in; otherwise the other call is given
		// the top bar too, which it uses along with this screen.
		if (GameSDKManager.s_instance.isGoogleLogin) {
			GameSDKManager.s_instance.BeginLoadGGPLBProc (this, 0);
		} else {
			GameSDKManager.s_instance.BeginLoginLoadGGPLBProc (topUiManager, this);
		}
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			UIBaseManager.EscapeProc();
		}


		if (isLoading) {
			WaitingForLoadingRank ();
		}
	}

	//show rank list
	public void LoadRankItems ()
	{
		SetMedalsPodium ();
		for (int i = 0; i < content.transform.childCount; i++)
		{
			GameObject obj = content.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(obj);
		}
	
		int count = GameSDKManager.s_instance.GetGGPLBList().Count;
		// Starts at 3 because entries 0 to 2 are on the podium; with 10 entries, rows are made for
		// indices 3 to 9 and labelled ranks 4 to 10.
		for (int i = 3; i < count; i++)
		{
			GameObject item = Instantiate(RankingItemModel);
			item.transform.SetParent(content.transform, false);
			SetItemContent (item, i);
		}		

		GameSDKManager.s_instance.selfGGPLB.rank = GameSDKManager.s_instance.GetSelfRank();
		UnityEngine.Debug.Log ("your rank is" + GameSDKManager.s_instance.selfGGPLB.rank);
		// A rank of 0 or less counts as unknown and is shown as "????"; no gold or rise is handled
		// then.
		if (GameSDKManager.s_instance.selfGGPLB.rank > 0) {
			int awardgold = ChallengeDataManager.CheckRewardGold (GameSDKManager.s_instance.selfGGPLB.rank);
			if (awardgold > 0) {
				// Gold comes only for a rank better than the saved best, which is saved below.
				topUiManager.ChangeGold (awardgold);
				palRank.transform.Find ("txtAwardGold").GetComponent<Text> ().text = "+" + awardgold;
			}

			txtMyRank.text = "Your rank:" + GameSDKManager.s_instance.selfGGPLB.rank;
			// The rise panel appears only when the rank beats the saved best or no best is saved
			// yet (0 or less); e.g. best 12, now 7 shows a rise of 5.
			if (GameSDKManager.s_instance.selfGGPLB.rank < ChallengeDataManager.GetGoogleHistRank() 
				|| ChallengeDataManager.GetGoogleHistRank () <= 0) {
				palRank.gameObject.SetActive (true);
				if (ChallengeDataManager.GetGoogleHistRank () <= 0) {
					palRank.transform.Find ("txtRiseData").GetComponent<Text> ().text = string.Empty;
				} else {
					int risedata = ChallengeDataManager.GetGoogleHistRank () - GameSDKManager.s_instance.selfGGPLB.rank;
					palRank.transform.Find ("txtRiseData").GetComponent<Text> ().text = risedata.ToString();
				}

				// Saved only in this branch, so the stored best is only replaced by a better rank
				// or set when none is stored.
				ChallengeDataManager.SaveGoogleHistRank (GameSDKManager.s_instance.selfGGPLB.rank);
			}
		} else {
			txtMyRank.text = "Your rank:????";
		}

	}

	private void SetItemContent(GameObject item,int index)
	{
		LoadItemFrmGGP (item, index);
	}


	private void LoadItemFrmGGP (GameObject item,int index)
	{
		GooglePlayScoreInfo info = GameSDKManager.s_instance.GetGGPLBList () [index];
		// The rank label is the list position plus one, not a value read from the entry.
		item.transform.Find("txtRank").GetComponent<Text>().text = ((index+1)).ToString();
		item.transform.Find("txtName").GetComponent<Text>().text = info.name.ToString();
		item.transform.Find("txtResult").GetComponent<Text>().text = info.score.ToString();
	}

	/// <summary>
	/// Same row layout as LoadItemFrmGGP, but the entry is read at index-1 and an avatar download
	/// is also started for the row.
	/// </summary>
	private void LoadItemFrmFB (GameObject item,int index)
	{
		FacebookUserInfo info = (FacebookUserInfo)GameSDKManager.s_instance.GetFacebookRankList () [index-1];
		item.transform.Find("txtRank").GetComponent<Text>().text = ((index+1)).ToString();
		item.transform.Find("txtName").GetComponent<Text>().text = info.name.ToString();
		item.transform.Find("txtResult").GetComponent<Text>().text = info.score.ToString();

		string uri = info.imageSource;
		Image headImg = item.transform.Find("imgHead").GetComponent<Image>();
		DownloadPicture (uri, headImg);
	}
		
	private void SetMedalsPodium ()
	{
		LoadMedalsPodiumFrmGGP ();
	}

	private void LoadMedalsPodiumFrmFB()
	{
		int count = GameSDKManager.s_instance.GetFacebookRankList ().Count;
		if (count == 0) {
			txtNoRank.gameObject.SetActive (true);
		}

		int toploop = 3;
		// Caps the podium at the number of entries: with 2 entries only slots 1 and 2 are filled,
		// and with 0 the loop does not run and only the no-rank text shows.
		if (count < 3) {
			toploop = count;
		}

		for (int i = 1; i <= toploop; i++)
		{
			FacebookUserInfo info = GameSDKManager.s_instance.GetFacebookRankList () [i-1] as FacebookUserInfo;
			string titleName = "txtName"+ i;
			palMedalsPodium.gameObject.transform.Find(titleName).GetComponent<Text>().text = info.name;
			string titleHead = "imgHead"+ i;
			string uri = info.imageSource;
			Image headImg = palMedalsPodium.gameObject.transform.Find(titleHead).GetComponent<Image>();
			DownloadPicture (uri,headImg);
			string titleResult = "txtResult"+ i;
			palMedalsPodium.gameObject.transform.Find(titleResult).GetComponent<Text>().text = info.score.ToString();
		}
	}

	private void LoadMedalsPodiumFrmGGP()
	{
		int count = GameSDKManager.s_instance.GetGGPLBList ().Count;
		if (count == 0) {
			txtNoRank.gameObject.SetActive (true);
		}

		int toploop = 3;
		if (count < 3) {
			toploop = count;
		}

		for (int i = 1; i <= toploop; i++)
		{
			GooglePlayScoreInfo info = GameSDKManager.s_instance.GetGGPLBList () [i - 1];
			string titleName = "txtName"+ i;
			palMedalsPodium.gameObject.transform.Find(titleName).GetComponent<Text>().text = info.name;
			string titleHead = "imgHead" + i;
			string uri = info.headUri;
			Image headImg = palMedalsPodium.gameObject.transform.Find (titleHead).GetComponent<Image> ();
			DownloadPicture (uri, headImg);
			string titleResult = "txtResult"+ i;
			palMedalsPodium.gameObject.transform.Find(titleResult).GetComponent<Text>().text = info.score.ToString();
		}
	}

	public void ClickBtnPlay ()
	{
		if (isPrepareGame) {
			return;
		}

		GameDataManager.gameMode = GameMode.challenge;
		// Setup runs only when ChangeTicket reports success; otherwise a "Not Enough" prompt is
		// shown and no scene change follows.
		if (GameDataManager.ChangeTicket (-1)) {
			isPrepareGame = true;
			ChallengeDataManager.ResetChallengeData ();
			AIChallegeDataManager.InitAiData ();
			// Refreshes the top bar half a second later, before the 1.5-second move to the Loading
			// scene.
			Invoke ("ReflushTicket", 0.5f);
			showCastTicket ();
		} else {
			showNoneTicket ();
		}
	}

	public void ReflushTicket() {
		topUiManager.ReflushDiamond ();
	}

	public void ClickBtnGoogleRank ()
	{
		if (GameConfig.isUseSDK) {
			GameSDKManager.s_instance.ShowGoogleLB (0);
		}
	}


	public void LoadRanklist()
	{
	}

	public void InitRankList ()
	{
	}

	public void ClickLoadRanklist()
	{
		GameSDKManager.s_instance.BeginGetFBRankProc (this);
	}

	public void DownloadPicture(string url,Image headImage)
	{
		StartCoroutine (GETTexture (url,headImage));
	}

	/// <summary>
	/// Yielding the WWW object suspends the coroutine until the download ends. On an error or a
	/// null texture it only logs, so the image keeps its old sprite.
	/// </summary>
	IEnumerator GETTexture (string picURL,Image headImage)
	{
		WWW wwwTexture = new WWW(picURL);
		yield return wwwTexture;   // must waiting for download
		if (wwwTexture.error != null) {
			UnityEngine.Debug.Log("error :" + wwwTexture.error);
		} else {
			Texture2D headTexture = wwwTexture.texture;
			// headImage can become null while the download runs, for example when LoadRankItems
			// destroys the row it belongs to. Unity compares destroyed objects as equal to null.
			if (headTexture == null || headImage == null)
			{
				UnityEngine.Debug.Log("error : load head image failed");
			} else {
				// The sprite covers the whole texture with its pivot at the centre.
				headImage.sprite = Sprite.Create(headTexture,new Rect(0,0,headTexture.width,headTexture.height),new Vector2(0.5f,0.5f));
			}
		}
	}	

	public void ClickBackBtn()
	{
	}

	public void ClickEquipShopBtn()
	{
	}

	/// <summary>
	/// Called from Update each frame while loading. It turns imgLoding around the centre of
	/// imgLoadingBtm by 360 degrees per second about the negative z axis, which is one full turn
	/// per second.
	/// </summary>
	public void WaitingForLoadingRank ()
	{
		//旋转图标
		GameObject loadingBtm = palWaitingForRank.transform.Find("imgLoadingBtm").gameObject;
		GameObject loading = loadingBtm.transform.Find ("imgLoding").gameObject;
		loading.transform.RotateAround (loadingBtm.transform.position,Vector3.forward * -1, 360 * Time.deltaTime);

	}

	/// <summary>
	/// The flags and panels are cleared before the rows are built, so the spinner stops even if
	/// building the list fails.
	/// </summary>
	public void LoadSucCallback()
	{
		palMask.gameObject.SetActive(false);
		isLoading = false;
		palWaitingForRank.gameObject.SetActive(false);
		btnPlay.interactable = true;
		LoadRankItems ();
	}

	/// <summary>
	/// The waiting panel stays visible with its spinner hidden and the prompt replaced, and play
	/// stays disabled, so the only way on is to leave the screen.
	/// </summary>
	public void LoadFailCallback()
	{
		palMask.gameObject.SetActive(false);
		isLoading = false;
		Image loadingBtm = palWaitingForRank.transform.Find("imgLoadingBtm").GetComponent<Image>();
		loadingBtm.gameObject.SetActive(false);
		Text txtPrompt = palWaitingForRank.transform.Find ("txtPrompt").GetComponent<Text> ();
		txtPrompt.text = "Loading Rankings Failed, Please back and enjoy other mode.";
		btnPlay.interactable = false;
 	}







	public void showAwardGoldt(Vector3 initPos)
	{
		StartCoroutine (showAwardGoldProcess (initPos));
	}

	/// <summary>
	/// Waits one frame, then shows the floating ticket image and removes it after 1.5 seconds.
	/// </summary>
	IEnumerator showAwardGoldProcess(Vector3 initPos)
	{
		yield return null;

		Image btmTicket = UIBaseManager.ImageArrMoveUp ("btmTicket", transform, 50, true, new Vector3 (0, 0, 0));

		//remove img
		StartCoroutine (RemoveGmoDelay(btmTicket.gameObject, 1.5f));
	}

	public void showCastTicket()
	{
		StartCoroutine (ShowCastTicketProcess ());
	}

	IEnumerator ShowCastTicketProcess()
	{
		yield return null;

		Text txtTicket = UIBaseManager.TextArrMoveUp ("txtCastTicket",  cvsGame.transform, -50, "-1", false, new Vector3 (0, 0, 0));
		StartCoroutine (RemoveGmoAndGotoLoadingDelay (txtTicket.gameObject, 1.5f,true));
	}

	public void showNoneTicket()
	{
		StartCoroutine (ShowNoneTicketProcess ());
	}

	IEnumerator ShowNoneTicketProcess()
	{
		yield return null;

		Text txtTicket = UIBaseManager.TextArrMoveUp ("txtCastTicket",  palTopRank.transform, -75, "Not Enough", false, new Vector3 (0, 0, 0));
		StartCoroutine (RemoveGmoAndGotoLoadingDelay (txtTicket.gameObject, 1.5f, false));
	}

	/// <summary>
	/// The gameObject parameter hides the component's own gameObject, so only the passed floating
	/// text is destroyed and not this screen. With isGoGame true, the scene then changes to
	/// Loading.
	/// </summary>
	IEnumerator RemoveGmoAndGotoLoadingDelay(GameObject gameObject, float delaytime, bool isGoGame = true)
	{
		yield return new WaitForSeconds(delaytime);
		Destroy (gameObject);
		if (isGoGame) 
		{
			SceneOperator.GotoScene("Loading");
		}
	}

	IEnumerator RemoveGmoDelay(GameObject gameObject, float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		Destroy (gameObject);
	}
}

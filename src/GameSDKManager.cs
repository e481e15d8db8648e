using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

/// <summary>
/// One leaderboard entry: the player's id as name, the score and its 1-based rank.
/// </summary>
public class GooglePlayScoreInfo
{
    public string name = string.Empty;
    public int score;
    public string headUri = string.Empty;
    public int rank;
}

public class FacebookUserInfo
{
    public string name = string.Empty;
    public int score;
    public string imageSource = string.Empty;
}

/// <summary>
/// The game's side of sign-in, leaderboards, sharing and ads, kept across scenes. Sign-in and the
/// boards go through UnityEngine.Social; there is no Facebook service, so its requests fail.
/// </summary>
public class GameSDKManager : MonoBehaviour
{
    public static GameSDKManager s_instance;

    // Board 0: classic win gold (also the challenge ranking); board 1: rush.
    static readonly string[] leaderboardIds = { "leaderboard_classic_gold", "leaderboard_rush" };
    const string storeUrl = "https://play.google.com/store/apps/details?id=com.example.archery";
    const string shareText = "Come and shoot arrows with me! ";

    public bool isGoogleLogin;
    public GooglePlayScoreInfo selfGGPLB = new GooglePlayScoreInfo();
    public List<GooglePlayScoreInfo> GGPLBList = new List<GooglePlayScoreInfo>();

    /// <summary>
    /// True when the board's first entry, the one shown as the rival, is someone other than the player.
    /// </summary>
    public bool isFindOpponent
    {
        get { return GGPLBList.Count > 0 && GGPLBList[0].name != selfGGPLB.name; }
    }

    void Awake()
    {
        s_instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Login(Action<bool> callback)
    {
        if (isGoogleLogin)
        {
            callback(true);
            return;
        }
        Social.localUser.Authenticate(success => {
            isGoogleLogin = success;
            selfGGPLB.name = Social.localUser.userName;
            callback(success);
        });
    }

    public void BeginLoginLoadGGPLBProc(TopUiManager topUiManager, ChallengeRankingManager crm)
    {
        Login(success => {
            if (success)
            {
                BeginLoadGGPLBProc(crm, 0);
            }
            else
            {
                crm.LoadFailCallback();
            }
        });
    }

    public void BeginLoadGGPLBProc(ChallengeRankingManager crm, int index)
    {
        Social.LoadScores(leaderboardIds[index], scores => {
            GGPLBList.Clear();
            foreach (IScore score in scores)
            {
                GooglePlayScoreInfo info = new GooglePlayScoreInfo();
                info.name = score.userID;
                info.score = (int)score.value;
                info.rank = score.rank;
                GGPLBList.Add(info);
                if (info.name == Social.localUser.userName)
                {
                    selfGGPLB = info;
                }
            }
            crm.LoadSucCallback();
        });
    }

    public List<GooglePlayScoreInfo> GetGGPLBList()
    {
        return GGPLBList;
    }

    /// <summary>
    /// 1-based place of the signed-in player on the loaded board, 0 when absent.
    /// </summary>
    public int GetSelfRank()
    {
        return GGPLBList.FindIndex(info => info.name == Social.localUser.userName) + 1;
    }

    public void BeginSubmitGGPScoreProc(int score, int index)
    {
        Login(login => Social.ReportScore(score, leaderboardIds[index], success => Debug.Log("report score " + score + ": " + success)));
    }

    /// <summary>
    /// The platform's leaderboard screen has no board choice, so both boards open the same UI after
    /// sign-in.
    /// </summary>
    public void ShowGoogleLB(int index)
    {
        Login(success => {
            if (success)
            {
                Social.ShowLeaderboardUI();
            }
        });
    }

    public ArrayList GetFacebookRankList()
    {
        return new ArrayList();
    }

    public void BeginGetFBRankProc(ChallengeRankingManager crm)
    {
        crm.LoadFailCallback();
    }

    public void GoogleLike()
    {
        Application.OpenURL(storeUrl);
    }

    public void GoogleShare()
    {
        Application.OpenURL("mailto:?body=" + Uri.EscapeDataString(shareText + storeUrl));
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide();
    }
}

/*
 * Shows the arrows left and, in challenge mode, the round label. Start takes the count from level
 * data. In challenge mode it instead uses the config value on the first challenge level and the
 * carried-over surplus after it. Other code changes arrowCount and then calls the refresh methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowCountManager : MonoBehaviour {

    public int arrowCount;
    public int curRoundArrowCount;
    public Text text; 
    public Text txtRoundArrowCount;

	// Use this for initialization
	void Start () {
        GameLevData levData = GameDataManager.GetGameLevData();
        arrowCount = levData.arrowCount;
        curRoundArrowCount = 1;
        if (GameDataManager.gameMode == GameMode.challenge)
        {
            if (ChallengeDataManager.curIndex != 0)
            {
                arrowCount = ChallengeDataManager.surplusArrowCount;                
            }
            else
            {
                arrowCount = GameConfig.challengeArrowCount;
            }
            RefreshRoundArrowCount();
        }
        RefreshArrowCount();
	}

    public void RefreshArrowCount()
    {
        int curArrowCount = arrowCount; 
        if (GameDataManager.gameMode == GameMode.challenge)
        {
            text.text = curArrowCount.ToString();
        }
        else
        {
            // Outside challenge mode the label reads arrows left over the level total, e.g. 3 left
            // of 10 shows 3/10.
            text.text = curArrowCount + "/" + GameDataManager.GetGameLevData().arrowCount;
        }
        
    }

    public void RefreshRoundArrowCount()
    {
        if(GameDataManager.gameMode == GameMode.challenge)
            txtRoundArrowCount.text = "round " + curRoundArrowCount;
    }
}

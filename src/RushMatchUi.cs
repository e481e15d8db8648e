using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rush matchmaking canvas: shows the pairing drawn for the match a moment, then loads it.
/// </summary>
public class RushMatchUi : MonoBehaviour
{
    void OnEnable()
    {
        // The names RushUiManager's SetSelfNameAndHead and SetOppentNameAndHead show in the match.
        GameSDKManager sdk = GameSDKManager.s_instance;
        transform.Find("txtSelfName").GetComponent<Text>().text = sdk.isGoogleLogin ? sdk.selfGGPLB.name : GameDataManager.showUserId;
        transform.Find("txtOtherName").GetComponent<Text>().text = sdk.isGoogleLogin && sdk.isFindOpponent
            ? sdk.GGPLBList[0].name : GameDataManager.otherShowUserId;
        StartCoroutine(LoadMatchDelay(2f));
    }

    IEnumerator LoadMatchDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneOperator.GotoScene("Loading");
    }
}

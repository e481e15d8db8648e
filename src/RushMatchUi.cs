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
        transform.Find("txtSelfName").GetComponent<Text>().text = GameDataManager.showUserId;
        transform.Find("txtOtherName").GetComponent<Text>().text = GameDataManager.otherShowUserId;
        StartCoroutine(LoadMatchDelay(2f));
    }

    IEnumerator LoadMatchDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneOperator.GotoScene("Loading");
    }
}

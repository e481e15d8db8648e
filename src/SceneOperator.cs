using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes. "Loading" is shown for a frame, then the game scene of the current mode loads;
/// an object kept across the load carries that second step.
/// </summary>
public class SceneOperator : MonoBehaviour
{
    public static void GotoScene(string name)
    {
        SceneManager.LoadScene(name);
        if (name == "Loading")
        {
            GameObject obj = new GameObject("SceneOperator");
            DontDestroyOnLoad(obj);
            obj.AddComponent<SceneOperator>();
        }
    }

    static string GetGameScene()
    {
        switch (GameDataManager.gameMode)
        {
            case GameMode.classicsolo:
                return "Classic";
            case GameMode.rush:
                return "Rush";
            default:
                return "Mission";
        }
    }

    void Start()
    {
        StartCoroutine(LoadGameSceneDelay());
    }

    IEnumerator LoadGameSceneDelay()
    {
        yield return null;
        SceneManager.LoadScene(GetGameScene());
        Destroy(gameObject);
    }
}

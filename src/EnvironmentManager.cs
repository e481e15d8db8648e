using UnityEngine;

// The wind, drawn for each turn between the current round's (or level's) limits.
public class EnvironmentManager : MonoBehaviour
{
    public float windForce = 0;
    private float minWind = 0;
    private float maxWind = 0;

    public void AwakeProc()
    {
        ResetWindParam(0);
        resetWindForce(false);
    }

    // roundOffset: which classic round, counted from the current one.
    public void ResetWindParam(int roundOffset)
    {
        if (GameDataManager.gameMode == GameMode.classicsolo)
        {
            ClassicRoundData roundData = ClassicDataManager.GetCurClassicData().roundDatas[ClassicDataManager.gameRound - 1 + roundOffset];
            minWind = roundData.minWind;
            maxWind = roundData.maxWind;
        }
        else if (GameDataManager.gameMode != GameMode.rush)
        {
            GameLevData levData = GameDataManager.GetGameLevData();
            minWind = levData.minWind;
            maxWind = levData.maxWind;
        }
    }

    public void resetWindForce(bool noWind)
    {
        windForce = noWind ? 0 : Random.Range(minWind, maxWind);
    }
}

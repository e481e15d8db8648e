using UnityEngine;

/// <summary>
/// The rush match AI: level from the rush level, a country and a name for the opponent.
/// </summary>
public class RushMatchAi
{
    static RushMatchAi instance;
    public static readonly string[] oppentNames = { "Robin", "Tell", "Diana", "Hawkeye", "Artemis", "Legolas" };

    public int countryIndex;
    public bool isSameOppent;

    public static RushMatchAi GetInstance()
    {
        if (instance == null)
        {
            instance = new RushMatchAi();
        }
        return instance;
    }

    public int GetAiLev()
    {
        return RushDataManager.curLevel * 2;
    }

    /// <summary>A new opponent unless the last match was lost.</summary>
    public void MatchOppent(bool isLastLost)
    {
        isSameOppent = isLastLost;
        if (!isLastLost)
        {
            countryIndex = Random.Range(0, CountryManager.countryCount);
            GameDataManager.otherShowUserId = oppentNames[Random.Range(0, oppentNames.Length)];
        }
    }

    /// <summary>Ring score 0..10 of one AI arrow, around 6 + 0.35 per AI level.</summary>
    public int CalAiOneShootResult()
    {
        float rings = 6f + GetAiLev() * 0.35f + Random.Range(-2f, 2f);
        return Mathf.FloorToInt(rings);
    }
}

using UnityEngine;

/// <summary>
/// The classic match AI. Its level follows the classic level and the player's results; during a
/// match it watches the player's shooting, and after the match it sets up the next opponent.
/// </summary>
public class ClassicMatchAi
{
    static ClassicMatchAi instance;

    public bool isSameOppent;               // true after a lost match: a rematch with the same opponent
    int levAdjust;                          // -3..3, up after player wins, down after losses
    AiBehavior behavior = AiBehavior.normal;
    int arrowCount;                         // the player's arrows this match (shots and time-outs)
    float evaluateSum;                      // the player's weighted precision this match
    string oppentName;                      // kept for a rematch

    public static ClassicMatchAi GetInstance()
    {
        if (instance == null)
        {
            instance = new ClassicMatchAi();
        }
        return instance;
    }

    /// <summary>1 (weak) to 10 (strong).</summary>
    public int GetAiLev()
    {
        return Mathf.Clamp(ClassicDataManager.curLevel * 2 + levAdjust, 1, 10);
    }

    public AiBehavior GetAiBehavior()
    {
        return behavior;
    }

    public void AddArrowCount()
    {
        arrowCount++;
    }

    public void RecordEvaluate(float precisionScore, float windForce, float distBridle, float other)
    {
        evaluateSum += precisionScore * (1f + Mathf.Abs(windForce) * 0.05f + distBridle * 0.005f);
    }

    /// <summary>The player's average precision per arrow this match (misses count 0), or -1 before any.</summary>
    float GetPlayerForm()
    {
        return arrowCount == 0 ? -1f : evaluateSum / arrowCount;
    }

    /// <summary>
    /// Rings 0..11 (11 = centre): around 6 + 0.45 per AI level, drawn halfway towards the
    /// player's form in this match.
    /// </summary>
    float CalAiResult(float spread)
    {
        float mean = 6f + GetAiLev() * 0.45f;
        float form = GetPlayerForm();
        if (form >= 0)
        {
            mean = (mean + form) / 2f;
        }
        return Mathf.Clamp(mean + Random.Range(-spread, spread), 0f, 11f);
    }

    public float CalAiOneShootResult()
    {
        return CalAiResult(1.5f);
    }

    // The tie-break arrow: the AI concentrates, so its spread is smaller.
    public float CalAiTieBreakShootResult()
    {
        return CalAiResult(0.75f);
    }

    /// <summary>A new opponent's name unless this is a rematch.</summary>
    public void MatchOppent()
    {
        if (!isSameOppent || oppentName == null)
        {
            oppentName = RushMatchAi.oppentNames[Random.Range(0, RushMatchAi.oppentNames.Length)];
        }
        GameDataManager.otherShowUserId = oppentName;
    }

    /// <summary>
    /// Called at the end of a match. The next opponent is stronger after a win and weaker after a
    /// loss; its behaviour depends on its level and on how well the player shot.
    /// </summary>
    public void BalanceEvaluate(bool isWin)
    {
        isSameOppent = !isWin;
        levAdjust = Mathf.Clamp(levAdjust + (isWin ? 1 : -1), -3, 3);
        float form = GetPlayerForm();
        int aiLev = GetAiLev();
        if (aiLev <= 3)
        {
            behavior = AiBehavior.loseGiveUp;
        }
        else if (form >= 9f)
        {
            behavior = AiBehavior.winWithProvocationAhead;
        }
        else if (aiLev >= 8)
        {
            behavior = AiBehavior.winWithProvocation;
        }
        else
        {
            behavior = AiBehavior.normal;
        }
        arrowCount = 0;
        evaluateSum = 0;
    }
}

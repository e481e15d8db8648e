using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine, an empty save folder of its own and the host's scenes.
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "archery-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.DataPath = saveDir;
        Host.UserName = "Tester";
        Host.Reset();
        Host.Seed(1);
        Scenes.Register();
        Host.Logged += log.Add;
    }

    // The game's start: the Menu scene with its start object.
    protected void StartGame()
    {
        SceneOperator.GotoScene("Menu");
        Host.Step();
    }

    // A second run of the program on the same save folder.
    protected void Restart()
    {
        Host.Reset();
        StartGame();
    }

    // Today's three daily tasks (ids in daily.json), none done or claimed yet.
    protected static void TodaysTasks(params int[] ids)
    {
        PlayerPrefsX.SetIntList("dailyTasks", new List<int>(ids));
        PlayerPrefsX.SetIntList("dailyProgress", new List<int> { 0, 0, 0 });
        PlayerPrefsX.SetIntList("dailyReceived", new List<int> { 0, 0, 0 });
        PlayerPrefs.SetString("dailyDate", DateTime.Now.ToString());
    }

    // A score on the challenge board, reported by a signed-in user.
    protected static void Report(string user, int score)
    {
        Host.UserName = user;
        Social.localUser.Authenticate(ok => { });
        GameSDKManager.s_instance.BeginSubmitGGPScoreProc(score, 0);
    }

    protected static ChallengeRankingManager OpenChallenge()
    {
        UIBaseManager.PushAndGotoCvs("cvsChallenge", true, false);
        Host.Step();
        return Comp<ChallengeRankingManager>("UIRoot/cvsChallenge");
    }

    protected static T Comp<T>(string path) where T : Component
    {
        return Host.Find(path).GetComponent<T>();
    }

    protected static string TextOf(string path)
    {
        return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    public void Dispose()
    {
        Host.Logged -= log.Add;
        Host.Reset();
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
    }
}

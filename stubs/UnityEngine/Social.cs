// Part of the Unity engine stand-in: UnityEngine.Social with a local user (named by Host.UserName) and
// a local leaderboard (each user's best score per board in <Host.DataPath>/leaderboards.json),
// and the UnityEngine.SocialPlatforms interfaces it hands out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SocialPlatforms;
using UnityHost;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's IUserProfile also has id, isFriend, state and image.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }
    }

    /// <summary>
    /// Unity's ILocalUser also exposes authenticated, friends and underage; here authenticated sits
    /// only on the private class.
    /// </summary>
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }

    /// <summary>
    /// Unity's IScore also has leaderboardID, date, formattedValue and ReportScore; only these
    /// three are kept.
    /// </summary>
    public interface IScore
    {
        long value { get; set; }
        string userID { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string userName { get; set; }
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                userName = Host.UserName;
                authenticated = !string.IsNullOrEmpty(userName);
                Debug.Log(authenticated ? "[social] signed in as " + userName : "[social] sign-in failed");
                callback(authenticated);
            }
        }

        class Score : IScore
        {
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }
        }

        static readonly LocalUser user = new LocalUser { userName = "" };

        public static ILocalUser localUser => user;

        // Clears the sign-in (Host.Reset).
        internal static void SignOut() { user.authenticated = false; user.userName = ""; }

        static string FilePath => Path.Combine(Host.DataPath, "leaderboards.json");

        // board id -> user name -> best score
        static Dictionary<string, Dictionary<string, long>> LoadBoards() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, long>>>(File.ReadAllText(FilePath))
            : new Dictionary<string, Dictionary<string, long>>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated) { callback(false); return; }
            var boards = LoadBoards();
            if (!boards.TryGetValue(board, out var scores)) boards[board] = scores = new Dictionary<string, long>();
            if (!scores.TryGetValue(user.userName, out long best) || score > best)
            {
                scores[user.userName] = score;
                Directory.CreateDirectory(Host.DataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(boards, new JsonSerializerOptions { WriteIndented = true }));
            }
            callback(true);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            LoadBoards().TryGetValue(leaderboardID, out var scores);
            var sorted = (scores ?? new Dictionary<string, long>()).OrderByDescending(e => e.Value).ThenBy(e => e.Key, StringComparer.Ordinal);
            callback(sorted.Select((e, i) => (IScore)new Score { userID = e.Key, value = e.Value, rank = i + 1 }).ToArray());
        }

        public static void ShowLeaderboardUI() { Debug.Log("[social] leaderboard"); }
    }
}

// Plain stand-in for the Unity engine: the Social API on the engine's local platform, which keeps
// reported scores in memory for the local user.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        internal const string LocalUser = "Local User";
        internal static readonly List<KeyValuePair<string, long>> reported = new List<KeyValuePair<string, long>>();

        /// <summary>
        /// Every report is accepted and kept, whatever the board name, without checking that a user
        /// has signed in, unlike Unity's local platform, which refuses reports until the local user
        /// has authenticated.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reported.Add(new KeyValuePair<string, long>(board, score));
            callback(true);
        }

        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

        private class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public bool loading { get { return false; } }
            public IScore[] scores { get; private set; } = new IScore[0];

            // Best first; ranks count from 1.
            public void LoadScores(Action<bool> callback)
            {
                scores = reported.Where(r => r.Key == id).Select(r => r.Value).OrderByDescending(v => v)
                    .Select((v, i) => (IScore)new Score { value = v, rank = i + 1 }).ToArray();
                callback(true);
            }
        }

        private class Score : IScore
        {
            public string userID { get { return LocalUser; } }
            public long value { get; set; }
            public string formattedValue { get { return value.ToString(); } }
            public int rank { get; set; }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILeaderboard
    {
        string id { get; set; }
        bool loading { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        string formattedValue { get; }
        int rank { get; }
    }
}

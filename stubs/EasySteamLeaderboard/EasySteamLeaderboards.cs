// Replacement for the EasySteamLeaderboard plugin and Steam's leaderboard service, in memory. An upload sets
// the signed-in user's score on a board, creating the board, and replaces the old score; entries rank by
// score, highest first; a board with no scores does not exist. Callbacks run before the call returns.
using System;
using System.Collections.Generic;
using System.Linq;
using Steamworks;

namespace EasySteamLeaderboard
{
    public class ESL_LeaderboardEntry
    {
        public string PlayerName;
        public int GlobalRank;
        public string Score;
    }

    public class ESL_LeaderboardResult
    {
        public ESL_ResultCode resultCode;
        public List<ESL_LeaderboardEntry> GlobalEntries = new List<ESL_LeaderboardEntry>();
        // the signed-in user's own entry, null when the user has no score
        public ESL_LeaderboardEntry LocalEntry;
    }

    public class EasySteamLeaderboards
    {
        static EasySteamLeaderboards instance;
        // board name to each player's score
        internal static readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();

        public static EasySteamLeaderboards Instance
        {
            get { return instance ?? (instance = new EasySteamLeaderboards()); }
        }

        // the entries ranked rangeStart to rangeEnd
        public void GetLeaderboard(string leaderboardName, Action<ESL_LeaderboardResult> callback, int rangeStart, int rangeEnd)
        {
            var result = new ESL_LeaderboardResult { resultCode = ESL_ResultCode.DoesNotExist };
            if (boards.TryGetValue(leaderboardName, out Dictionary<string, int> scores) && scores.Count > 0)
            {
                List<ESL_LeaderboardEntry> ranked = scores.OrderByDescending(s => s.Value).ThenBy(s => s.Key, StringComparer.Ordinal)
                    .Select((s, i) => new ESL_LeaderboardEntry { PlayerName = s.Key, GlobalRank = i + 1, Score = s.Value.ToString() }).ToList();
                result.resultCode = ESL_ResultCode.Success;
                result.GlobalEntries = ranked.FindAll(e => e.GlobalRank >= rangeStart && e.GlobalRank <= rangeEnd);
                result.LocalEntry = ranked.Find(e => e.PlayerName == SteamFriends.GetPersonaName());
            }
            callback(result);
        }

        public void UploadScoreToLeaderboard(string leaderboardName, int score, Action<ESL_LeaderboardResult> callback)
        {
            if (!boards.ContainsKey(leaderboardName))
                boards[leaderboardName] = new Dictionary<string, int>();
            boards[leaderboardName][SteamFriends.GetPersonaName()] = score;
            callback(new ESL_LeaderboardResult { resultCode = ESL_ResultCode.Success });
        }
    }
}

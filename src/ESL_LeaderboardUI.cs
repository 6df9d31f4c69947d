/*
 * The leaderboard screen. When it opens it shows the Global filter; while enabled it listens to
 * ESL_LeaderboardFilterSelector. On a filter it fetches its board and fills its rows in rank order,
 * Global from rank 1 and AroundUser centred on the user's own rank, and puts the user's own entry in
 * myScoreEntry.
 */
using UnityEngine;
using EasySteamLeaderboard;

public class ESL_LeaderboardUI : MonoBehaviour
{
    public enum LeaderboardFilter { Global, AroundUser }

    public string leaderboardName = "Ranked";
    public ESL_LeaderboardEntryUI[] entries;
    public ESL_LeaderboardEntryUI myScoreEntry;

    void OnEnable()
    {
        ESL_LeaderboardFilterSelector.onFilterSelected += OnFilterSelected;
        OnFilterSelected(LeaderboardFilter.Global);
    }

    void OnDisable()
    {
        ESL_LeaderboardFilterSelector.onFilterSelected -= OnFilterSelected;
    }

    void OnFilterSelected(LeaderboardFilter filter)
    {
        int start = 1;
        if (filter == LeaderboardFilter.AroundUser)
        {
            EasySteamLeaderboards.Instance.GetLeaderboard(leaderboardName, (result) =>
            {
                if (result.LocalEntry != null && result.LocalEntry.GlobalRank > entries.Length / 2)
                    start = result.LocalEntry.GlobalRank - entries.Length / 2;
            }, 1, 1);
        }
        EasySteamLeaderboards.Instance.GetLeaderboard(leaderboardName, Fill, start, start + entries.Length - 1);
    }

    void Fill(ESL_LeaderboardResult result)
    {
        for (int i = 0; i < entries.Length; i++)
            entries[i].Initialize(i < result.GlobalEntries.Count ? result.GlobalEntries[i] : null);

        if (result.LocalEntry != null)
            myScoreEntry.Initialize(result.LocalEntry.PlayerName, result.LocalEntry.GlobalRank, result.LocalEntry.Score);
        else
            myScoreEntry.Reset();
    }
}

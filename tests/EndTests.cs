/*
 * Covers the end of a match: the end triggers that pick the winner, the delayed game-over screen
 * and its buttons, the win or loss value in changescore, disconnecting, the ranked score upload,
 * and the leaderboard rows and screens. Leaderboard data comes from EasySteamLeaderboards.boards,
 * which the tests fill directly. The helpers Screen, Row and Board build the screen, a row and a
 * board of p1 to pN.
 */
using EasySteamLeaderboard;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EndTests : Scene
{
    /// <summary>
    /// Fills all ten score texts and the esc object on a new GAMEOVER before its first step.
    /// </summary>
    GAMEOVER Screen(GameObject ui)
    {
        GAMEOVER g = ui.AddComponent<GAMEOVER>();
        g.ss1 = Text(); g.ss2 = Text(); g.st1 = Text(); g.st2 = Text(); g.sh1 = Text();
        g.sh2 = Text(); g.sa1 = Text(); g.sa2 = Text(); g.SJ1 = Text(); g.SJ2 = Text();
        g.escUI = Obj("esc");
        return g;
    }

    [Theory]
    [InlineData("player2target", 2)]
    [InlineData("player1target", 1)]
    public void ATargetInTheOtherSidesEndTriggerWinsAndTheScreenShows12sLater(string tag, int winner)
    {
        GameObject ui = Off("gameoverUI");
        GAMEOVER screen = Screen(ui);
        Text whowon = Text();
        GameObject end1 = Obj("end1", at: new Vector3(0, 0, 5)), end2 = Obj("end2", at: new Vector3(0, 0, 95));
        startgameoverscreen s1 = end1.AddComponent<startgameoverscreen>();
        Startgameoverscreenplayer2 s2 = end2.AddComponent<Startgameoverscreenplayer2>();
        s1.gameoverUI = s2.gameoverUI = ui;
        s1.whowon = s2.whowon = whowon;
        // A player2target entering end1 makes side 2 the winner and shows s1's RED WINS; a
        // player1target entering end2 shows BLUE WINS.
        s1.teamWhowon = "RED WINS";
        s2.teamWhowon = "BLUE WINS";
        s1.fireworks2 = s2.fireworks2 = Prefab("fireworks");
        Obj("hud", "playerUI");
        bm.ImOnTeam = 1;
        bm.Scoretank2 = 4;
        // The same unit enters both ends; only the end for its tag reacts, as the fireworks at
        // that end's position show.
        BoxCollider unit = Obj("unit", tag).AddComponent<BoxCollider>();
        Host.Step();
        end1.SendMessage("OnTriggerEnter", unit);
        end2.SendMessage("OnTriggerEnter", unit);
        Assert.Equal(winner, bm.whoWonTheGame);
        Assert.Equal((winner == 2 ? end1 : end2).transform.position, GameObject.FindGameObjectWithTag("fireworks").transform.position);
        // The screen is still off at 11.9 s and on by 12.2 s.
        Host.Run(11.9f);
        Assert.False(ui.activeSelf);
        Host.Run(0.3f);
        Assert.True(ui.activeSelf);
        Assert.Equal(winner == 2 ? "RED WINS" : "BLUE WINS", whowon.text);
        Host.Step();
        // With ImOnTeam 1, side 1 winning gives changescore 1 and losing gives 5.
        Assert.Equal(winner == 1 ? 1 : 5, bm.changescore);
        // Game over freezes time, sets Gameover, removes the playerUI object, shows Scoretank2's 4
        // in st2 and, with no connections, logs that no one is connected.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, bm.Gameover);
        Assert.Equal(0, Count("playerUI"));
        Assert.Equal("4", screen.st2.text);
        Assert.Contains("No one is connected", logs);
    }

    [Theory]
    [InlineData(2, 4, 1)]
    [InlineData(1, 2, 5)]
    public void WinnerAndTeamGiveChangescore1ForAWinAnd5ForALoss(int winner, int team, int changescore)
    {
        Screen(Obj("gameover"));
        bm.whoWonTheGame = winner;
        bm.ImOnTeam = team;
        Host.Step();
        Assert.Equal(changescore, bm.changescore);
    }

    [Fact]
    public void GameOverClosesASingleConnectionAndOnlyLogsSeveral()
    {
        // A lone connection is closed and logged; with two, both stay open and only the warning is
        // logged.
        Host.Connect("127.0.0.1", 7777);
        Screen(Obj("gameover"));
        Host.Step();
        Assert.Empty(Network.connections);
        Assert.Contains("Disconnecting: 127.0.0.1:7777", logs);
        Host.Connect("127.0.0.1", 7777);
        Host.Connect("127.0.0.1", 7778);
        Screen(Obj("gameover"));
        Host.Step();
        Assert.Equal(2, Network.connections.Length);
        Assert.Contains("Too many connections. Are we running a server?", logs);
    }

    [Fact]
    public void GameOverButtonsLoadTheMenuQuitAndResume()
    {
        GAMEOVER g = Screen(Obj("gameover"));
        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        g.ExitGame();
        Application.quitting -= onQuit;
        g.Resume();
        Assert.True(quit);
        Assert.False(g.escUI.activeSelf);
        g.mainmenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnlyARankedMatchUploadsTheShownScorePlus5ForAWinAnd3LessForALoss()
    {
        string me = Steamworks.SteamFriends.GetPersonaName();
        EasySteamLeaderboards.boards["Ranked"] = new System.Collections.Generic.Dictionary<string, int> { [me] = 10 };
        GameObject panel = Off("myrank");
        ESL_LeaderboardUI myRank = panel.AddComponent<ESL_LeaderboardUI>();
        myRank.entries = new ESL_LeaderboardEntryUI[0];
        myRank.myScoreEntry = Row();
        // Only the first updateMyScore player is local; two uploads over two ranked matches mean
        // one upload per match.
        Player(Color.blue).AddComponent<updateMyScore>();
        Player(Color.red, local: false).AddComponent<updateMyScore>();
        // Match 0 has no rankPlayer objects, so 10 stays; from match 1 two exist and the match is
        // ranked: a win (1) gives 10 + 5 = 15, then a loss (5) gives 15 − 3 = 12.
        int[] changescores = { 1, 1, 5 }, onTheBoard = { 10, 15, 12 };
        for (int match = 0; match < 3; match++)
        {
            if (match == 1)
            {
                Obj("me", "rankPlayer");
                Obj("other", "rankPlayer");
            }
            // The panel is open for a step before the result arrives and closed after, once per
            // match.
            panel.SetActive(true);
            Host.Step();
            bm.changescore = changescores[match];
            Host.Step();
            panel.SetActive(false);
            Assert.Equal(onTheBoard[match], EasySteamLeaderboards.boards["Ranked"][me]);
            // changescore is back at 2 after every match, uploaded or not.
            Assert.Equal(2, bm.changescore);
        }
        Assert.Equal(2, logs.FindAll(l => l == "uploaded score to steam").Count);
    }

    ESL_LeaderboardEntryUI Row()
    {
        ESL_LeaderboardEntryUI row = Obj("row").AddComponent<ESL_LeaderboardEntryUI>();
        row.RankText = Text();
        row.PlayerNameText = Text();
        row.ScoreText = Text();
        return row;
    }

    [Fact]
    public void LeaderboardRowShowsAnEntryOrDashesAndItsScorePlusCurrentscoreBecomesMyhighscore()
    {
        ESL_LeaderboardEntryUI row = Row();
        getmyscore grab = Obj("score").AddComponent<getmyscore>();
        grab.grabscore = row.ScoreText;
        // The entry's 120 plus 5 gives myhighscore 125, while getmyscore reads 120 from the same
        // score text.
        row.Initialize(new ESL_LeaderboardEntry { PlayerName = "ann", GlobalRank = 3, Score = "120" });
        Host.Step();
        Assert.Equal(new[] { "3", "ann", "120" }, new[] { row.RankText.text, row.PlayerNameText.text, row.ScoreText.text });
        Assert.Equal(125, bm.myhighscore);
        Assert.Equal(120, grab.mm);
        // A null entry puts dashes in all three texts and myhighscore falls to 5.
        row.Initialize(null);
        Host.Step();
        Assert.Equal(new[] { "-", "-", "-" }, new[] { row.RankText.text, row.PlayerNameText.text, row.ScoreText.text });
        Assert.Equal(5, bm.myhighscore);
    }

    /// <summary>
    /// Each pN scores 1000 − 2N, so p1 has 998, p20 has 960 and p25 has 950.
    /// </summary>
    static void Board(int players)
    {
        var scores = new System.Collections.Generic.Dictionary<string, int>();
        for (int i = 1; i <= players; i++)
            scores["p" + i] = 1000 - 2 * i;
        EasySteamLeaderboards.boards["Ranked"] = scores;
    }

    [Fact]
    public void LeaderboardScreenListsRanks1To20OrLogsThatItFailed()
    {
        findleaderrboard screen = Obj("screen").AddComponent<findleaderrboard>();
        screen.rank = Text();
        screen.name = Text();
        screen.scores = Text();
        // Before any board exists, the screen logs that fetching failed.
        Host.Step();
        Assert.Contains("Failed fetching info", logs);
        Board(25);
        // A copy made after Board(25) is a new screen for the 25-entry board; it lists only ranks
        // 1 to 20, ending on p20's 960.
        screen = Object.Instantiate(screen.gameObject, Vector3.zero, Quaternion.identity).GetComponent<findleaderrboard>();
        Host.Step();
        Assert.StartsWith("#1\n#2\n", screen.rank.text);
        Assert.EndsWith("#20\n", screen.rank.text);
        Assert.StartsWith("p1\np2\n", screen.name.text);
        Assert.EndsWith("960\n", screen.scores.text);
        screen.mainmenu();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheScreenOpensOnRankOneAndFilterButtonsFillTheRowsFromRankOneOrAroundTheUser()
    {
        Board(20);
        // The user's 979 falls between p10's 980 and p11's 978, so the user ranks 11.
        EasySteamLeaderboards.boards["Ranked"][Steamworks.SteamFriends.GetPersonaName()] = 979;
        GameObject screen = Off("board");
        ESL_LeaderboardUI board = screen.AddComponent<ESL_LeaderboardUI>();
        board.entries = new[] { Row(), Row(), Row() };
        board.myScoreEntry = Row();
        ESL_LeaderboardFilterSelector global = Obj("global").AddComponent<ESL_LeaderboardFilterSelector>();
        ESL_LeaderboardFilterSelector around = Obj("around").AddComponent<ESL_LeaderboardFilterSelector>();
        around.filterType = ESL_LeaderboardUI.LeaderboardFilter.AroundUser;
        // The rows are filled as soon as the screen is activated, on the global filter, without a
        // step.
        screen.SetActive(true);
        Assert.Equal(new[] { "1", "2", "3" }, System.Array.ConvertAll(board.entries, e => e.RankText.text));
        Assert.Equal("11", board.myScoreEntry.RankText.text);
        Assert.Equal("979", board.myScoreEntry.ScoreText.text);
        // AroundUser centres the three rows on rank 11.
        around.OnFilterSelected();
        Assert.Equal(new[] { "10", "11", "12" }, System.Array.ConvertAll(board.entries, e => e.RankText.text));
        // A two-player board without the user leaves the third row and the user's row as dashes.
        Board(2);
        global.OnFilterSelected();
        Assert.Equal(new[] { "1", "2", "-" }, System.Array.ConvertAll(board.entries, e => e.RankText.text));
        Assert.Equal("-", board.myScoreEntry.RankText.text);
        // With the board disabled, selecting a filter leaves the rows as they were, even though
        // the board now has five entries.
        board.enabled = false;
        Board(5);
        global.OnFilterSelected();
        Assert.Equal("-", board.entries[2].RankText.text);
    }
}

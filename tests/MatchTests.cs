/*
 * Checks the match economy and settings: income once the match begins, side 2's difficulty bonus,
 * generators, ranked detection, and the difficulty and AI switches.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class MatchTests : Scene
{
    [Fact]
    public void IncomeStartsWithThePlayersControlsAndPaysSideTwoMoreAtHigherDifficulty()
    {
        bm.aidifficulty = 2;
        Controls(Player(Color.blue));
        // 3.1 s gives three ticks: side 1 gains 25 each, and side 2 gains 25 plus 50 at difficulty
        // 2.
        Host.Run(3.1f);
        Assert.Equal(1, bm.begingame);
        Assert.Equal(3000 + 3 * 25, bm.player1Cash);
        Assert.Equal(3000 + 3 * (25 + 50), bm.player2Cash);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 10)]
    [InlineData(3, 100)]
    public void SideTwosBonusFollowsTheDifficulty(float difficulty, int bonus)
    {
        // Taken with the test above, difficulties 0, 1, 2 and 3 add 0, 10, 50 and 100 to side 2's
        // 25.
        bm.aidifficulty = difficulty;
        bm.begingame = 1;
        Host.Run(1.1f);
        Assert.Equal(3025 + bonus, bm.player2Cash);
    }

    [Fact]
    public void NoIncomeBeforeTheMatchBegins()
    {
        Host.Run(2.1f);
        Assert.Equal(3000, bm.player1Cash);
        Assert.Equal(3000, bm.player2Cash);
    }

    [Fact]
    public void GeneratorsPayTheirOwnSideEachSecond()
    {
        Obj("gen1").AddComponent<makeMoney>();
        makeMoney gen2 = Obj("gen2").AddComponent<makeMoney>();
        gen2.whatPlayer = true;
        gen2.moneyimake = 30;
        // A default generator pays side 1 10 a second; gen2 pays side 2 its 30.
        Host.Run(2.1f);
        Assert.Equal(3020, bm.player1Cash);
        Assert.Equal(3060, bm.player2Cash);
    }

    [Fact]
    public void MatchTurnsRankedWithTwoRankedPlayers()
    {
        Obj("a", "rankPlayer");
        Host.Step();
        Assert.False(bm.ranked);
        // One rankPlayer is not enough; the second makes the match ranked.
        Obj("b", "rankPlayer");
        Host.Step();
        Assert.True(bm.ranked);
    }

    [Fact]
    public void MapchangeStepsTheDifficultyAndAichangeSwitchesTheAi()
    {
        bm.yup = Text();
        string[] names = { "Medium", "Hard", "Insane", "Easy" };
        for (int i = 0; i < 4; i++)
        {
            // Each call steps the difficulty, wrapping from 3 to 0.
            bm.mapchange();
            Host.Step();
            Assert.Equal(names[i], bm.yup.text);
            Assert.Equal((i + 1) % 4, bm.aidifficulty);
        }
        bm.aichange();
        Host.Step();
        Assert.True(bm.AIon);
        bm.aichange();
        Host.Run(0.04f);
        Assert.False(bm.AIon);
        // a client's choice, sent to the server
        bm.Cmdmap(2);
        bm.Cmdai(1);
        Host.Step();
        Assert.Equal("Hard", bm.yup.text);
        Assert.True(bm.AIon);
    }
}

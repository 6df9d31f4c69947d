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
        Host.Run(3.1f);
        Assert.Equal(1, bm.begingame);
        Assert.Equal(3000 + 3 * 25, bm.player1Cash);
        Assert.Equal(3000 + 3 * (25 + 50), bm.player2Cash);
    }
}

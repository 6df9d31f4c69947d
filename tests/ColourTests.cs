/*
 * Checks how a player's colour sets its player number, side tag, start position and team count,
 * how a lobby colour reaches the spawned player, and the features that follow from the side: the
 * gun upgrade animation, the start markers and the local-only UI.
 */
using EngineHost;
using Prototype.NetworkLobby;
using UnityEngine;
using Xunit;

public class ColourTests : Scene
{
    [Fact]
    public void LobbyColourPaintsThePlayerWhoseColourMakesItPlayerOneOfSideOne()
    {
        GameObject manager = Obj("LobbyManager");
        LobbyManager lobby = manager.AddComponent<LobbyManager>();
        manager.AddComponent<PlayerColorHook>();
        GameObject lobbyPlayer = Obj("lobbyplayer");
        lobbyPlayer.AddComponent<LobbyPlayer>().playerColor = Color.blue;
        // The player starts white; the lobby player's blue must replace it.
        GameObject p = Player(Color.white);
        playercolorChange paint = p.AddComponent<playercolorChange>();
        Renderer[] parts = new Renderer[11];
        for (int i = 0; i < 11; i++)
            parts[i] = Part(p, "mesh" + i).gameObject.AddComponent<MeshRenderer>();
        paint.mycolor = parts[0]; paint.mycolor2 = parts[1]; paint.mycolor3 = parts[2]; paint.mycolor4 = parts[3];
        paint.mycolor5 = parts[4]; paint.mycolor6 = parts[5]; paint.mycolor7 = parts[6]; paint.mycolor8 = parts[7];
        paint.mycolor9 = parts[8]; paint.mycolor10 = parts[9]; paint.mycolor11 = parts[10];
        // Loading the player copies blue to all eleven renderers, and blue makes it player 1,
        // tagged player1target, at x = 1.
        Assert.True(lobby.OnLobbyServerSceneLoadedForPlayer(lobbyPlayer, p));
        Host.Step();
        Assert.All(parts, r => Assert.Equal(Color.blue, r.material.color));
        whatcolorami w = p.GetComponent<whatcolorami>();
        Assert.Equal(1, w.Iamplayer);
        Assert.Equal("player1target", p.tag);
        Assert.Equal(1, bm.team1);
        Assert.Equal(new Vector3(1, 0, 0), p.transform.position);
        // A move after that stays put, so the start position is applied once, not on every step.
        p.transform.position = Vector3.zero;
        Host.Step();
        Assert.Equal(Vector3.zero, p.transform.position);
    }

    [Fact]
    public void RedCyanAndYellowArePlayersTwoThreeAndFour()
    {
        // Red, cyan and yellow give players 2, 3 and 4; cyan joins side 1 while yellow, player 4,
        // goes to side 2 at x = 4.
        GameObject red = Player(Color.red), cyan = Player(Color.cyan), yellow = Player(Color.yellow);
        Host.Step();
        Assert.Equal(new[] { 2, 3, 4 }, new[] { red.GetComponent<whatcolorami>().Iamplayer, cyan.GetComponent<whatcolorami>().Iamplayer, yellow.GetComponent<whatcolorami>().Iamplayer });
        Assert.Equal(new[] { "player2target", "player1target", "player2target" }, new[] { red.tag, cyan.tag, yellow.tag });
        Assert.Equal(new Vector3(4, 0, 0), yellow.transform.position);
        Assert.Equal(1, bm.team2);
    }

    [Fact]
    public void GunUpgradePlaysOnceItsSideBoughtIt()
    {
        GameObject p = Player(Color.red);
        Animator anim = p.AddComponent<Animator>();
        p.AddComponent<gunupgrade>();
        // Only side 1's upgrade flag is set first; the red player, side 2, starts the animation
        // once upgrademaingun2 is set.
        bm.upgrademaingun = 1;
        Host.Step();
        Assert.False(anim.GetCurrentAnimatorStateInfo(0).IsName("upgradegun"));
        bm.upgrademaingun2 = 1;
        Host.Step();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("upgradegun"));
    }

    [Fact]
    public void TheOtherSidesStartMarkerGoesAfter5s()
    {
        GameObject marker1 = Obj("p1start");
        marker1.AddComponent<player1start>();
        GameObject marker2 = Obj("p2start");
        marker2.AddComponent<player2start>();
        // A yellow player, side 2, removes side 1's marker after 5 s and leaves its own.
        Movement(Player(Color.yellow));
        Host.Run(4.9f);
        // A destroyed object compares as false, which these asserts rely on.
        Assert.True(marker1);
        Host.Run(0.2f);
        Assert.False(marker1);
        Assert.True(marker2);
    }

    [Fact]
    public void UIOnlyForMeLeavesAPlayerThatIsNotLocalAndHidesItsUi()
    {
        UIOnlyForMe mine = Player(Color.blue).AddComponent<UIOnlyForMe>();
        UIOnlyForMe other = Player(Color.red, local: false).AddComponent<UIOnlyForMe>();
        foreach (UIOnlyForMe u in new[] { mine, other })
        {
            u.cashUI = Obj("cash");
            u.hpUI = Obj("hp");
            u.runUI = Obj("run");
        }
        GameObject[] ui = { mine.cashUI, mine.hpUI, mine.runUI, other.cashUI, other.hpUI, other.runUI };
        Host.Step();
        // The local player keeps its component and UI; the other one loses the component and its
        // three UI objects are turned off.
        Assert.True(mine);
        Assert.False(other);
        Assert.Equal(new[] { true, true, true, false, false, false }, System.Array.ConvertAll(ui, g => g.activeSelf));
    }
}

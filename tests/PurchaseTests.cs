/*
 * Checks the buy methods of playercontrols and the R key against the cash and queue counters on
 * Buildmanager. The side a purchase charges follows the player's colour: blue and cyan buy for
 * side one, red and yellow for side two, and each side starts with 3000. Refused purchases must
 * leave both cash and counters as they were.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class PurchaseTests : Scene
{
    [Fact]
    public void HudBuysQueueEachUnitOnSideOneAndTakeItsCost()
    {
        playercontrols pc = Controls(Player(Color.blue));
        bm.player1Cash = 30000;
        Host.Step();
        pc.buytank();
        pc.buyScout();
        pc.buyAnnihilator();
        pc.buychopper();
        pc.buynuke();
        pc.buyrocketammo();
        pc.buyjet();
        pc.buymaingunupgrade();
        pc.buyupgradeFireRate();
        pc.buyJUGGER();
        // Each buy adds one to its counter, except rocket ammo, which adds ten.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 10, 1, 1, 1, 1 }, new[] { bm.tankamount, bm.scoutamount, bm.annihilatoramount,
            bm.chopperamount, bm.nukeamount, bm.rocketammo, bm.jetamount, bm.upgrademaingun, bm.upgradefireRate, bm.juggeramount });
        // The costs, in call order: tank 200, scout 50, annihilator 1500, chopper 400, nuke 10000,
        // rockets 100, jet 1200, main-gun upgrade 2000, fire-rate upgrade 1100 and juggernaut
        // 5000, leaving 8450 of 30000.
        Assert.Equal(30000 - 200 - 50 - 1500 - 400 - 10000 - 100 - 1200 - 2000 - 1100 - 5000, bm.player1Cash);
        Assert.Equal(3000, bm.player2Cash);
    }

    [Fact]
    public void PlayersTwoAndFourBuyFromSideTwo()
    {
        playercontrols pc = Controls(Player(Color.yellow));
        Host.Step();
        pc.buytank();
        pc.buyrocketammo();
        Assert.Equal(1, bm.tankamount2);
        Assert.Equal(10, bm.rocketammo2);
        // A tank and ten rockets cost side two 200 + 100.
        Assert.Equal(3000 - 300, bm.player2Cash);
        Assert.Equal(0, bm.tankamount);
    }

    [Fact]
    public void NothingChangesWhenTheSideCannotPayAndAnUpgradeIsBoughtOnce()
    {
        playercontrols pc = Controls(Player(Color.cyan));
        bm.player1Cash = 199;
        Host.Step();
        pc.buytank();
        Assert.Equal(0, bm.tankamount);
        // 199 is one short of a tank, so neither the count nor the cash moves; with 5000 the
        // second main-gun upgrade is refused, leaving 3000.
        Assert.Equal(199, bm.player1Cash);
        bm.player1Cash = 5000;
        pc.buymaingunupgrade();
        pc.buymaingunupgrade();
        Assert.Equal(3000, bm.player1Cash);
    }

    [Fact]
    public void RKeyBuysRocketsForTheLocalPlayersSideOnly()
    {
        Controls(Player(Color.blue));
        // The red remote player also has controls, but R buys only for the local blue player's
        // side: ten rockets for 100.
        Controls(Player(Color.red, local: false));
        Host.Step();
        Host.Key(KeyCode.R, true);
        Host.Step();
        Assert.Equal(10, bm.rocketammo);
        Assert.Equal(2900, bm.player1Cash);
        Assert.Equal(0, bm.rocketammo2);
        Assert.Equal(3000, bm.player2Cash);
    }

    [Fact]
    public void HudShowsTheSidesCashAndQueue()
    {
        playercontrols pc = Controls(Player(Color.red));
        bm.tankamount2 = 2;
        bm.scoutamount2 = 3;
        pc.cashUI.SetActive(false);
        Host.Run(0.04f);
        // cashUI is switched off first; the HUD update turns it back on and writes side two's cash
        // and queue.
        Assert.Equal("$3000", pc.cashtext.text);
        Assert.Equal("2", pc.tankAmountText.text);
        Assert.Equal("3", pc.scoutAmountText.text);
        Assert.True(pc.cashUI.activeSelf);
    }
}

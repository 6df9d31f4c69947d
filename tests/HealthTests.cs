/*
 * Exercises unit and player health: damage, the flash and glass indicators, regeneration, healing,
 * death and respawn, the death payout to the other side, the health bar and the base blocks that
 * kill.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class HealthTests : Scene
{
    [Fact]
    public void LocalPlayerFlashesOnAHitShowsItsGlassAndRegainsHealthAfter8s()
    {
        GameObject p = Player(Color.blue);
        enemytankstats e = Health(p);
        Host.Step();
        // From 200, a hit of 110 leaves 90, which shows the first two glass pieces.
        e.takeDamage(110);
        Host.Step();
        Assert.Equal(90, e.health);
        Assert.True(e.DamageUI.activeSelf);
        Assert.Equal(new[] { true, true, false, false }, new[] { e.glassUI1.activeSelf, e.glassUI2.activeSelf, e.glassUI3.activeSelf, e.glassUI4.activeSelf });
        Host.Run(0.1f);
        Assert.False(e.DamageUI.activeSelf);
        // Health holds at 90 until 8 s; by 8.1 s it has started to rise, and the range allows for
        // how many regeneration ticks landed.
        Host.Run(7.8f);
        Assert.Equal(90, e.health);
        Host.Run(0.2f);
        Assert.InRange(e.health, 95, 101);
        // A further 60 takes it to between 35 and 41 and shows the fourth glass piece.
        e.takeDamage(60);
        Host.Step();
        Assert.True(e.glassUI4.activeSelf);
    }

    [Fact]
    public void HealStationHealsOneAStepUpTo200AndPlaysItsParticles()
    {
        GameObject p = Player(Color.red);
        enemytankstats e = Health(p);
        healStation station = Obj("station", "healStation").AddComponent<healStation>();
        station.green = station.gameObject.AddComponent<ParticleSystem>();
        BoxCollider area = station.gameObject.AddComponent<BoxCollider>();
        Host.Step();
        // At 197, steps of one reach 200 within 0.1 s and stop there.
        e.health = 197;
        // The station receives the enter and the player the stay, each with the other's collider.
        station.SendMessage("OnTriggerEnter", p.AddComponent<BoxCollider>());
        Host.Run(0.1f, physics: () => p.SendMessage("OnTriggerStay", area));
        Assert.Equal(200, e.health);
        Assert.True(station.green.isPlaying);
    }

    [Theory]
    [InlineData("player1target")]
    [InlineData("player2target")]
    public void UnitAtZeroExplodesGoesAndPaysTheOtherSide(string tag)
    {
        bm.explosionPrefab = Prefab("boom");
        enemytankstats unit = Target(tag, new Vector3(3, 0, 3));
        unit.destroyOnDeath = true;
        unit.MyDeathCash = 150;
        Host.Step();
        // 200 damage kills it; side 1's target pays side 2 its 150, and side 2's target pays side
        // 1.
        unit.takeDamage(200);
        Host.Step();
        Assert.False(unit);
        Assert.True(Count("boom") > 0);
        Assert.Equal(tag == "player1target" ? new[] { 3000, 3150 } : new[] { 3150, 3000 }, new[] { bm.player1Cash, bm.player2Cash });
    }

    [Theory]
    [InlineData(0, 2)]
    [InlineData(1, 1)]
    [InlineData(2, 3)]
    [InlineData(3, 4)]
    public void PlayerAtZeroLeavesItsDeathGoesToItsStartWith200AndPaysTheOtherSide(int colour, int player)
    {
        // By index the colours give players 2, 1, 3 and 4; odd players are side 1, and their death
        // pays side 2 500.
        Color[] colours = { Color.red, Color.blue, Color.cyan, Color.yellow };
        GameObject p = Player(colours[colour]);
        enemytankstats e = Health(p);
        e.death = Prefab("death");
        Host.Step();
        p.transform.position = new Vector3(50, 0, 50);
        // No step follows: death resets health to 200, moves the player to x equal to its number
        // and spawns one death object at once.
        e.takeDamage(250);
        Assert.Equal(200, e.health);
        Assert.Equal(new Vector3(player, 0, 0), p.transform.position);
        Assert.Equal(1, Count("death"));
        Assert.Equal(player % 2 == 1 ? new[] { 3000, 3500 } : new[] { 3500, 3000 }, new[] { bm.player1Cash, bm.player2Cash });
    }

    [Fact]
    public void HealthBarFollowsTheHealth()
    {
        GameObject p = Player(Color.blue);
        enemytankstats e = Health(p);
        hpbarupdate bar = p.AddComponent<hpbarupdate>();
        bar.healthBar = Obj("bar").AddComponent<RectTransform>();
        bar.healthBar.sizeDelta = new Vector2(200, 12);
        Host.Step();
        // The bar's width follows health one to one here: 200 − 30 = 170.
        e.takeDamage(30);
        Host.Step();
        Assert.Equal(new Vector2(170, 12), bar.healthBar.sizeDelta);
    }

    [Fact]
    public void WhatTouchesTheOtherSidesBaseBlockDies()
    {
        bm.explosionPrefab = Prefab("boom");
        enemytankstats tank = Target("player1target", Vector3.zero);
        tank.destroyOnDeath = true;
        tank.gameObject.AddComponent<killplayer>();
        enemytankstats tank2 = Target("player2target", Vector3.zero);
        tank2.destroyOnDeath = true;
        tank2.gameObject.AddComponent<killplayer>().player = true;
        BoxCollider own = Obj("p1base", "p1baseblock").AddComponent<BoxCollider>();
        BoxCollider other = Obj("p2base", "p2baseblock").AddComponent<BoxCollider>();
        GameObject red = Player(Color.red);
        enemytankstats redHealth = Health(red);
        Controls(red);
        Host.Run(0.04f);
        // Each unit first touches its own side's base block and survives; touching the other
        // side's block below destroys both tanks.
        foreach (GameObject g in new[] { tank.gameObject, tank2.gameObject, red })
        {
            g.SendMessage("OnTriggerEnter", g == tank.gameObject ? own : other);
            Host.Step();
        }
        Assert.True(tank);
        Assert.True(tank2);
        tank.SendMessage("OnTriggerEnter", other);
        tank2.SendMessage("OnTriggerEnter", own);
        red.SendMessage("OnTriggerEnter", own);
        Host.Step();
        Assert.False(tank);
        Assert.False(tank2);
        // Side 1 ends 500 above its starting 3000 after these contacts.
        Assert.Equal(3000 + 500 + 0, bm.player1Cash);
    }
}

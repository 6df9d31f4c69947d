/*
 * Runs CarSpawner, set up by Spawner, against the queue counters and cash on Buildmanager. Queued
 * units appear at their side's start point with a spawn flash and raise the matching score
 * counter. When ainumeber is 1 the AI spends side two's cash and its bank. Host.Seed fixes the
 * random choices, so the AI buys the same units on every run.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class SpawnTests : Scene
{
    [Fact]
    public void QueuedTankIsSpawnedAtItsStartWithTheFlashAndCounted()
    {
        Spawner();
        bm.tankamount = 1;
        // The first tank comes out between 1.9 and 2.1 s, at p1tankstart (0, 0, 10), with one
        // flash, with Scoretank1 raised and with the queue emptied.
        Host.Run(1.9f);
        Assert.Equal(0, Count("tank1"));
        Host.Run(0.2f);
        Assert.Equal(1, Count("tank1"));
        Assert.Equal(new Vector3(0, 0, 10), GameObject.FindGameObjectWithTag("tank1").transform.position);
        Assert.Equal(1, Count("flash"));
        Assert.Equal(1, bm.Scoretank1);
        Assert.Equal(0, bm.tankamount);
    }

    [Fact]
    public void EachSidesQueueSpawnsEveryKindAtItsStartSpacedByItsTimer()
    {
        Spawner();
        bm.scoutamount = bm.annihilatoramount = bm.chopperamount = bm.jetamount = bm.juggeramount = 1;
        bm.scoutamount2 = bm.annihilatoramount2 = bm.chopperamount2 = bm.jetamount2 = bm.juggeramount2 = bm.tankamount2 = 1;
        Host.Run(2.1f);
        // one unit a side so far: the annihilators go first and hold the timers for 8 s
        Assert.Equal(1, Count("anni1"));
        Assert.Equal(1, Count("anni2"));
        Assert.Equal(0, Count("scout1") + Count("scout2"));
        // Thirty more seconds let every queued kind on both sides come out once: chopper2 at its
        // start at z 90, the jets at the airports, and jugger2 at the CarSpawner tank start.
        Host.Run(30f);
        foreach (string unit in new[] { "scout1", "chopper1", "jet1", "jugger1", "scout2", "chopper2", "jet2", "jugger2", "tank2" })
            Assert.Equal(1, Count(unit));
        Assert.Equal(new Vector3(0, 5, 90), GameObject.FindGameObjectWithTag("chopper2").transform.position);
        Assert.Equal(new Vector3(20, 0, 10), GameObject.FindGameObjectWithTag("jet1").transform.position);
        Assert.Equal(new Vector3(20, 0, 90), GameObject.FindGameObjectWithTag("jet2").transform.position);
        Assert.Equal(new Vector3(0, 0, 90), GameObject.FindGameObjectWithTag("jugger2").transform.position);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }, new[] { bm.Scorescout1, bm.Scoreanni1, bm.Scorechopper1, bm.Scorejet1,
            bm.Scorescout2, bm.Scoreanni2, bm.Scorechopper2, bm.Scorejet2, bm.Scoretank2 });
        Assert.Equal(0, bm.juggeramount + bm.juggeramount2 + bm.tankamount2 + bm.jetamount);
    }

    [Fact]
    public void QueuedNukeFiresAtOnceFromItsSidesStart()
    {
        Spawner();
        bm.nukeamount = 1;
        bm.nukeamount2 = 1;
        // Nukes wait for no timer: one frame is enough.
        Host.Step();
        Assert.Equal(new Vector3(0, 9, 10), GameObject.FindGameObjectWithTag("nuke1").transform.position);
        Assert.Equal(new Vector3(0, 9, 90), GameObject.FindGameObjectWithTag("nuke2").transform.position);
        Assert.Equal(0, bm.nukeamount + bm.nukeamount2);
    }

    [Fact]
    public void AiBuysSideTwosUnitsFromItsCash()
    {
        Spawner();
        bm.AIon = true;
        bm.ainumeber = 1;
        bm.player2Cash = 100000;
        // With the seed fixed, the cash must drop by exactly the side-two prices of what was
        // built: scout 50, tank 200, annihilator 1500, chopper 400, turret 500, jet 1200,
        // juggernaut 5000.
        Host.Seed(7);
        Host.Run(60f);
        int spent = 50 * Count("scout2") + 200 * Count("tank2") + 1500 * Count("anni2") + 400 * Count("chopper2")
            + 500 * Count("turret2") + 1200 * Count("jet2") + 5000 * Count("jugger2");
        Assert.True(Count("scout2") + Count("tank2") + Count("turret2") + Count("jet2") > 4);
        Assert.Equal(100000 - spent, bm.player2Cash);
        Assert.Equal(Count("scout2"), bm.Scorescout2);
        Assert.Equal(Count("tank2"), bm.Scoretank2);
        Assert.Equal(new Vector3(5, 0, 80), GameObject.FindGameObjectWithTag("turret2").transform.position);
    }

    [Fact]
    public void AiSpendsNothingItCannotPayOrWhileOff()
    {
        Spawner();
        // 50 is below every price, so nothing is bought; with ainumeber 0 even 100000 stays
        // untouched, and the absence of any flash shows that nothing spawned.
        bm.player2Cash = 50;
        bm.ainumeber = 1;
        Host.Run(10f);
        Assert.Equal(50, bm.player2Cash);
        bm.ainumeber = 0;
        bm.player2Cash = 100000;
        Host.Run(10f);
        Assert.Equal(100000, bm.player2Cash);
        Assert.Equal(0, Count("flash"));
    }

    [Fact]
    public void AiWithoutATurretBlockBuildsNoTurretAndPaysForNone()
    {
        Spawner();
        // With the block gone, the AI must neither build a turret nor be charged for one.
        Object.Destroy(GameObject.FindGameObjectWithTag("turretblock2"));
        bm.ainumeber = 1;
        bm.player2Cash = 100000;
        Host.Seed(7);
        Host.Run(30f);
        Assert.Equal(0, Count("turret2"));
        Assert.Equal(100000 - 50 * Count("scout2") - 200 * Count("tank2") - 1500 * Count("anni2") - 400 * Count("chopper2")
            - 1200 * Count("jet2") - 5000 * Count("jugger2"), bm.player2Cash);
    }

    [Fact]
    public void AiBanksEachSecondAfterTenAndFiresANukeOnceTheBankPassesTheCost()
    {
        CarSpawner cs = Spawner();
        bm.ainumeber = 1;
        bm.player2Cash = 0;
        // Cash is 0, so only the bank can pay: it stays at 4990 for the first 10 s, then grows
        // each second, and within four more seconds fires one nuke2 and is left between 0 and 100.
        cs.AIBANK = 4990;
        Host.Seed(1);
        Host.Run(9.9f);
        Assert.Equal(4990, cs.AIBANK);
        Host.Run(4f);
        Assert.Equal(1, Count("nuke2"));
        Assert.InRange(cs.AIBANK, 0, 100);
    }
}

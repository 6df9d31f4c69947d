/*
 * Checks shooting for the local and remote player rigs. Shots, rockets and upgrades are spawned
 * from prefabs tagged with their own names and counted, damage is read off an enemytankstats
 * target, and hit messages are read from the captured log. Blue and cyan fire at targets tagged
 * player2target and red at player1target. Remote players' commands are called directly on the
 * host.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
    [Fact]
    public void LeftButtonFiresAtFirerateTellingWhatTheRayHitsAndDamagingIt()
    {
        Shooter(Player(Color.blue));
        enemytankstats enemy = Target("player2target", new Vector3(1, 0, 10));
        enemy.gameObject.AddComponent<hitbyray>();
        Host.Step();
        Host.Mouse(0, true);
        Host.Run(1f);
        // Since one 20-damage shot leaves 180, targets start at 200, so one second of holding the
        // left button gives three shots of 10 each, with a muzzle and an impact for every shot.
        Assert.Equal(3, Count("shot"));
        Assert.Equal(3, Count("muzzle"));
        Assert.Equal(3, Count("impact"));
        Assert.Equal(170, enemy.health);
        Assert.Equal(3, logs.FindAll(l => l == "left hit by a Ray").Count);
        // The impact sits where the ray meets the target's 2-unit box: the front face at z 9 for a
        // target at z 10.
        Assert.Equal(new Vector3(1, 0, 9), GameObject.FindGameObjectWithTag("impact").transform.position);
    }

    [Fact]
    public void RightButtonFiresARocketWhileTheSideHasRockets()
    {
        Shooter(Player(Color.red));
        enemytankstats enemy = Target("player1target", new Vector3(2, 0, 10));
        enemy.gameObject.AddComponent<hitbyrayright>();
        // Red buys from side two, so its rockets come from rocketammo2; one rocket uses it up and
        // the text shows the 0 left.
        bm.rocketammo2 = 1;
        Host.Step();
        Host.Mouse(1, true);
        Host.Run(1f);
        Assert.Equal(1, Count("rocket"));
        Assert.Equal(150, enemy.health);
        Assert.Equal(0, bm.rocketammo2);
        Assert.Equal("0", GameObject.FindObjectOfType<playershoot>().ammoamount.text);
        Assert.Contains("right hit by a Ray", logs);
    }

    [Fact]
    public void SidesUpgradesGiveTheUpgradedShotDamage20AndFirerate5()
    {
        playershoot s = Shooter(Player(Color.cyan));
        bm.upgrademaingun = 1;
        bm.upgradefireRate = 1;
        // Both upgrades are set before the first frames; 0.9 s of firing then gives five upgraded
        // shots and none of the plain kind.
        Host.Run(0.04f);
        Host.Mouse(0, true);
        Host.Run(0.9f);
        Assert.Equal(5, Count("shotup"));
        Assert.Equal(0, Count("shot"));
        Assert.Equal(20, s.damage);
    }

    [Fact]
    public void RemotePlayersUpgradedShotDealsDamage20OnTheServer()
    {
        GameObject p = Player(Color.cyan, local: false);
        playershoot s = p.AddComponent<playershoot>();
        // The remote player gets only a barrel, and CmdFire1upgrade is called straight; with the
        // main-gun upgrade on it takes 20, leaving 180.
        s.gunbarel = Part(p);
        bm.upgrademaingun = 1;
        enemytankstats enemy = Target("player2target", new Vector3(3, 0, 10));
        Host.Run(0.04f);
        s.CmdFire1upgrade();
        Assert.Equal(180, enemy.health);
    }

    [Fact]
    public void NoShotWithTheBuildOrEscapeMenuOpenOrTheMapCamera()
    {
        Shooter(Player(Color.blue));
        testmovement m = GameObject.FindObjectOfType<testmovement>();
        Host.Mouse(0, true);
        m.BuildUI.SetActive(true);
        Host.Run(0.5f);
        m.BuildUI.SetActive(false);
        m.escUI.SetActive(true);
        Host.Run(0.5f);
        m.escUI.SetActive(false);
        // The third half second is with the map camera switched on by onoff; across all three no
        // shot appears.
        m.onoff();
        Host.Run(0.5f);
        Assert.Equal(0, Count("shot"));
    }

    [Fact]
    public void OlderRigFiresThroughItsCommandsWithItsLaserSound()
    {
        GameObject p = Player(Color.blue);
        playercameraswitch rig = Rig(p);
        AudioSource sound = p.GetComponent<AudioSource>();
        rig.gunshot1refrence = Prefab("shot");
        rig.impactEffectRefrence = Prefab("impact");
        bm.playerMuzzlePrefab = Prefab("muzzle");
        bm.LaserShot = new AudioClip();
        enemytankstats enemy = Target("player2target", new Vector3(0, 0, 10));
        Host.Step();
        // The body is pointed at the target before fire is called; one shot takes 20 and the laser
        // clip plays at 0.7.
        rig.body.transform.LookAt(enemy.transform);
        rig.fire();
        Assert.Equal(1, Count("shot"));
        Assert.Equal(1, Count("muzzle"));
        Assert.Equal(1, Count("impact"));
        Assert.Equal(180, enemy.health);
        Assert.Equal((bm.LaserShot, 0.7f), sound.oneShots[0]);
    }

    [Fact]
    public void OlderRigOfARemotePlayerStaysOnTheServerForItsShots()
    {
        GameObject p = Player(Color.red, local: false);
        Rig(p);
        enemytankstats enemy = Target("player1target", new Vector3(2, 0, 10));
        Host.Run(0.04f);
        // The rig is fetched again after frames have run, to show that it was not removed from the
        // remote player.
        playercameraswitch rig = p.GetComponent<playercameraswitch>();
        Assert.True(rig);
        rig.CmdFire();
        Assert.Equal(180, enemy.health);
    }
}

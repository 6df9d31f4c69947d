/*
 * Tests that drive ground units, helicopters, jets, nukes, turrets and tank turrets through
 * simulated time and check where they move, what they aim at, what they damage and which objects
 * and sounds they spawn. Each test builds its own waypoint sets and tagged targets with the
 * inherited scene helpers, adds the component under test, and then calls Host.Run. Consecutive
 * Host.Run calls in one test continue the same scene, so the expected numbers count time across
 * all of them. Targets that are never hit are expected to keep 200 health.
 */
using EngineHost;
using UnityEngine;
using Xunit;

public class UnitTests : Scene
{
    [Fact]
    public void GroundUnitFollowsItsLaneFacingEachPointAndHoldsAtTheLast()
    {
        Points<waypoints>(new Vector3(0, 0, 4), new Vector3(4, 0, 4));
        // PathImOn 1 with random2 at 100 is expected to put the tank on the waypoints lane, the
        // only lane built here.
        bm.random2 = 100;
        Vehicles v = Obj("tank").AddComponent<Vehicles>();
        v.PathImOn = 1;
        Host.Run(1f);
        // At 2 units a second, the tank is halfway to (0,0,4) after 1 s and still faces +z, which
        // is yaw 0.
        Assert.Equal(2f, v.transform.position.z, 1);
        Assert.Equal(0f, v.transform.rotation.eulerAngles.y, 0);
        Host.Run(2f);
        // It reaches (0,0,4) at 2 s, so by 3 s it has turned toward (4,0,4), a yaw near 90.
        Assert.InRange(v.transform.rotation.eulerAngles.y, 80f, 90f);
        Host.Run(3f);
        // The 4-unit last leg takes 2 s, so by 6 s it stands at the last point and has stayed
        // there.
        Assert.True(Vector3.Distance(v.transform.position, new Vector3(4, 0, 4)) < 0.1f);
    }

    [Theory]
    [InlineData(1, 250, 0)]
    [InlineData(1, 251, 1)]
    [InlineData(1, 500, 2)]
    [InlineData(1, 750, 3)]
    [InlineData(2, 0, 4)]
    [InlineData(2, 499, 5)]
    [InlineData(2, 749, 6)]
    [InlineData(2, 999, 7)]
    public void UnitTakesOneOfItsPathsFourLanesByRandom2(int path, int random, int lane)
    {
        // Each lane's first point is 50 units out at its own 45° step, so 1 s of travel shows
        // which lane was taken.
        Vector3[] first = new Vector3[8];
        for (int i = 0; i < 8; i++)
            first[i] = Quaternion.Euler(0, i * 45, 0) * new Vector3(0, 0, 50);
        Points<waypoints>(first[0]);
        Points<Waypoints2>(first[1]);
        Points<Waypoints3>(first[2]);
        // Lane 3 is Waypoints7 and lane 4 is waypoints4, so lane indices do not follow the numbers
        // in the class names.
        Points<Waypoints7>(first[3]);
        Points<waypoints4>(first[4]);
        Points<Waypoints5>(first[5]);
        Points<Waypoints6>(first[6]);
        Points<Waypoints8>(first[7]);
        bm.random2 = random;
        Vehicles v = Obj("unit").AddComponent<Vehicles>();
        v.PathImOn = path;
        Host.Run(1f);
        // For example, path 1 with 251 expects lane 1, Waypoints2 at 45°. Its point (35.36, 0,
        // 35.36) scales to about (1.41, 0, 1.41) after 1 s, while 250 still gives lane 0.
        Assert.True(Vector3.Distance(v.transform.position, first[lane].normalized * 2) < 0.05f);
    }

    [Fact]
    public void HelicopterLoopsItsMarkersAndHoversWhileItHasATarget()
    {
        Points<marker1>(new Vector3(0, 5, 0), new Vector3(0, 5, 10), new Vector3(10, 5, 10));
        GameObject heli = Obj("heli", at: new Vector3(0, 5, -10));
        heli.AddComponent<helicopterShooting>();
        flightpath f = heli.AddComponent<flightpath>();
        f.PathImOn = 1;
        f.speed = 10;
        // At speed 10, each 10-unit leg takes 1 s: from the start to (0,5,0), then to (0,5,10),
        // then to (10,5,10) by 3 s.
        Host.Run(3f);
        // past the last point it heads for the second: the first is only visited at the start
        Assert.True(Vector3.Distance(heli.transform.position, new Vector3(10, 5, 10)) < 1.6f);
        Assert.Equal(1, f.wavepointindex);
        Host.Run(1f);
        // One more second covers the leg back to (0,5,10), and the index moves on to 2.
        Assert.Equal(2, f.wavepointindex);
        Obj("enemy", "Enemy", new Vector3(0, 5, 10));
        Host.Run(0.6f);
        Vector3 held = heli.transform.position;
        Host.Run(1f);
        // Once an enemy is in view, the position sampled after 0.6 s must not change at all over
        // the next second.
        Assert.Equal(held, heli.transform.position);
    }

    [Fact]
    public void HelicopterShootsTheNearestEnemyInRangeThatItsRayMeets()
    {
        GameObject heli = Obj("heli");
        helicopterShooting h = heli.AddComponent<helicopterShooting>();
        AudioSource sound = heli.AddComponent<AudioSource>();
        h.shot1 = Prefab("shot");
        h.impactEffect = Prefab("impact");
        h.LaserShot = new AudioClip();
        h.firepoint = Part(heli);
        h.firepoint2 = Part(heli);
        // The near enemy is about 14.1 away and the far one 15; the third, at 30, is never
        // expected as a target.
        enemytankstats near = Target("Enemy", new Vector3(10, 0, 10));
        enemytankstats far = Target("Enemy", new Vector3(-15, 0, 0));
        Target("Enemy", new Vector3(0, 0, 30));
        Host.Run(0.5f);
        Assert.Equal(near.transform, h.target);
        Assert.Equal(180, near.health);
        Assert.Equal(200, far.health);
        // Each of the two firepoints spawns one shot, and 20 damage leaves the near enemy at 180,
        // with one impact counted.
        Assert.Equal(2, Count("shot"));
        Assert.Equal(1, Count("impact"));
        Assert.Equal((h.LaserShot, 0.7f), sound.oneShots[0]);
        Object.Destroy(near.gameObject);
        Host.Run(0.6f);
        Assert.Equal(far.transform, h.target);
        // A range of 10 is less than the 15 to the far enemy, so the target must clear.
        h.Range = 10;
        Host.Run(0.5f);
        Assert.Null(h.target);
    }

    [Fact]
    public void HelicopterHoldsFireAtWhatIsNotItsEnemy()
    {
        GameObject heli = Obj("heli");
        helicopterShooting h = heli.AddComponent<helicopterShooting>();
        h.shot1 = Prefab("shot");
        Target("Enemy", new Vector3(0, 0, 15));
        // The friend at 5 lies on the line from the helicopter to the enemy at 15, so the ray
        // meets the friend first and no shot is spawned.
        enemytankstats friend = Target("player1target", new Vector3(0, 0, 5));
        Host.Run(1f);
        Assert.Equal(200, friend.health);
        Assert.Equal(0, Count("shot"));
    }

    [Fact]
    public void JetTakesOffHuntsFiresBothRocketsFliesHomeAndReloads()
    {
        Points<landingNode>(new Vector3(0, 0, 10), new Vector3(0, 0, 20));
        Points<LandingNode2>(new Vector3(0, 0, -60), new Vector3(0, 0, -70));
        Points<landingnode4>(new Vector3(50, 0, 0));
        enemytankstats enemy = Target("Enemy", new Vector3(15, 0, 25));
        GameObject jet = Obj("jet");
        AudioSource sound = jet.AddComponent<AudioSource>();
        jetFlightpath j = jet.AddComponent<jetFlightpath>();
        j.PathImOn = 1;
        j.partToRotate = Part(jet);
        j.firepoint = j.firepoint2 = Part(jet);
        j.shot1 = Prefab("rocket");
        j.impactEffect = Prefab("impact");
        j.LaserShot = new AudioClip();
        // Takeoff is read as a phase. After 3.5 s it is 2, and the jet is still on the x = 0 line
        // of landingNode.
        Host.Run(3.5f);
        Assert.Equal(2, j.Takeoff);
        Assert.Equal(0f, jet.transform.position.x, 2);
        Host.Run(1f);
        // Two rockets and one impact take the enemy from 200 to 100, and the phase moves to 4.
        Assert.Equal(100, enemy.health);
        Assert.Equal(2, Count("rocket"));
        Assert.Equal(1, Count("impact"));
        Assert.Contains((j.LaserShot, 0.7f), sound.oneShots);
        Assert.Equal(4, j.Takeoff);
        Host.Run(10f);
        Assert.Equal(0, j.Takeoff);
        // Ten seconds later it has flown along LandingNode2 and stopped within 1 unit of its last
        // point, (0,0,-70), in phase 0.
        Assert.True(Vector3.Distance(jet.transform.position, new Vector3(0, 0, -70)) < 1f);
        Host.Run(5.1f);
        // About 5 s on the ground brings back one rocket.
        Assert.Equal(1, j.ammo);
        Host.Run(15f);
        // A further 15 s later it is airborne again in phase 2.
        Assert.Equal(2, j.Takeoff);
    }

    [Fact]
    public void JetWithNoEnemyInRangeFliesOnToItsFallbackPointWithOneFlyingSound()
    {
        Points<landingNode>(new Vector3(0, 0, 10), new Vector3(0, 0, 20));
        Points<landingnode4>(new Vector3(50, 0, 0));
        GameObject jet = Obj("jet");
        AudioSource sound = jet.AddComponent<AudioSource>();
        jetFlightpath j = jet.AddComponent<jetFlightpath>();
        j.PathImOn = 1;
        j.partToRotate = Part(jet);
        j.flyingSound = new AudioClip();
        Host.Run(5f);
        // With no enemy in range, the phase is 3 instead of 2.
        Assert.Equal(3, j.Takeoff);
        Vector3 at = jet.transform.position;
        Host.Run(1f);
        Assert.Equal(new Vector3(50, 0, 0), j.target.position);
        Assert.True(Vector3.Distance(at, jet.transform.position) > 10f);
        // The flying sound is expected exactly once, at volume 0.1, not once per frame.
        Assert.Equal(new[] { (j.flyingSound, 0.1f) }, sound.oneShots);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void NukeFliesItsPathFasterAfterFourSecondsAndBlowsUpAtTheLastPoint(int path)
    {
        Points<nukewaypoints>(new Vector3(0, 0, 4), new Vector3(0, 0, 40));
        Points<nukewaypoints2>(new Vector3(0, 0, -4), new Vector3(0, 0, -40));
        launchnuke n = Obj("nuke").AddComponent<launchnuke>();
        n.PathImOn = path;
        n.nukeboom = Prefab("boom");
        // Path 2 mirrors path 1 along -z, so side flips the sign of every expected z.
        float side = path == 1 ? 1 : -1;
        Host.Run(1f);
        Assert.Equal(2f * side, n.transform.position.z, 1);
        Host.Run(3.5f);
        // From z 8 at 4 s to z 15.5 at 4.5 s means 15 units a second once the first 4 s at 2 units
        // a second are over.
        Assert.Equal(15.5f * side, n.transform.position.z, 1);
        Host.Run(2f);
        // The 24.5 units left to 40 take about 1.6 s, so by 6.5 s the nuke object is gone and a
        // boom stands within 0.5 of the last point.
        Assert.False(n);
        Assert.True(Vector3.Distance(GameObject.FindGameObjectWithTag("boom").transform.position, new Vector3(0, 0, 40 * side)) < 0.5f);
    }

    [Fact]
    public void NukeBoomHurtsEachPlayerTargetThatEntersIt()
    {
        nukehitdamage boom = Obj("boom").AddComponent<nukehitdamage>();
        boom.damage = 50;
        enemytankstats[] hit = { Target("player1target", Vector3.zero), Target("player2target", Vector3.zero), Target("Enemy", Vector3.zero) };
        foreach (enemytankstats e in hit)
            boom.SendMessage("OnTriggerEnter", e.GetComponent<BoxCollider>());
        // Each player target loses the 50 damage, while the Enemy keeps 200.
        Assert.Equal(new[] { 150, 150, 200 }, new[] { hit[0].health, hit[1].health, hit[2].health });
    }

    [Fact]
    public void TurretTurnsToTheNearestEnemyAndShootsWithShotFlashSoundAndAnImpactEvery2s()
    {
        bm.turretshot = Prefab("tshot");
        bm.muzzPrefab = Prefab("muzz");
        GameObject tur = Obj("turret");
        AudioSource sound = tur.AddComponent<AudioSource>();
        turretinfo t = tur.AddComponent<turretinfo>();
        t.amITurret = true;
        t.partToRotate = Part(tur);
        t.firepoint = Part(tur);
        t.impactEffect = Prefab("impact");
        t.LaserShot = new AudioClip();
        enemytankstats enemy = Target("Enemy", new Vector3(10, 0, 10));
        Target("Enemy", new Vector3(-12, 0, 12));
        // The enemy at (10,0,10) is 14.1 away, nearer than the one at (-12,0,12), which is 17.0
        // away.
        Host.Run(2.5f);
        Assert.Equal(enemy.transform, t.target);
        // Yaw 45 is atan2(10, 10), the bearing to the chosen enemy.
        Assert.Equal(45f, t.partToRotate.rotation.eulerAngles.y, 0);
        Assert.Equal(3, Count("tshot"));
        Assert.Equal(3, Count("muzz"));
        Assert.Equal(3, sound.oneShots.Count);
        // Three shots in 2.5 s, each with a flash and a sound, at 20 each take the enemy from 200
        // to 140, yet one impact is counted.
        Assert.Equal(140, enemy.health);
        Assert.Equal(1, Count("impact"));
        // A range of 10 leaves the target at 14.1 out of reach, so the target clears.
        t.Range = 10;
        Host.Run(0.5f);
        Assert.Null(t.target);
    }

    [Fact]
    public void ScoutsAndTanksFireTheirOwnShotAndAnFFUnitDrawsItsLaserInsteadOfTheSound()
    {
        bm.scoutshot = Prefab("sshot");
        bm.tankshot = Prefab("tshot");
        bm.muzzPrefab = Prefab("muzz");
        enemytankstats enemy = Target("Enemy", new Vector3(0, 0, 10));
        turretinfo[] units = new turretinfo[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject u = Obj("unit", at: new Vector3(i - 1, 0, 0));
            u.AddComponent<AudioSource>();
            units[i] = u.AddComponent<turretinfo>();
            units[i].partToRotate = units[i].firepoint = Part(u);
            units[i].impactEffect = Prefab("impact");
        }
        units[0].amIscout = true;
        units[1].amITank = true;
        units[2].amIFF = true;
        units[2].lineRenderer = units[2].gameObject.AddComponent<LineRenderer>();
        units[2].laserpositionOffset = Vector3.up;
        Host.Run(0.5f);
        Assert.Equal(1, Count("sshot"));
        Assert.Equal(1, Count("tshot"));
        // All three units fire at the same enemy, for 60 damage in total.
        Assert.Equal(140, enemy.health);
        Assert.True(units[2].lineRenderer.enabled);
        // The laser ends at the enemy's position, (0,0,10), plus laserpositionOffset.
        Assert.Equal(new Vector3(0, 1, 10), units[2].lineRenderer.GetPosition(1));
        Assert.Equal(1, Count("impact"));
        // The FF unit plays no one-shot sound.
        Assert.Empty(units[2].GetComponent<AudioSource>().oneShots);
    }

    // a tank's turret that fires the returned bullet prefab
    static GameObject TankTurret(string bullet)
    {
        // The turret's rotating part and firepoint are the same part; callers add the bullet
        // behaviour to the returned prefab.
        GameObject tank = Obj("tank");
        tankturret t = tank.AddComponent<tankturret>();
        t.partToRotate = t.firepoint = Part(tank);
        return t.bulletprefab = Prefab(bullet);
    }

    [Fact]
    public void TankTurretFiresBulletsThatSeekDamageAndGo()
    {
        TankTurret("bullet").AddComponent<TurretBullet>().impactEffect = Prefab("impact");
        enemytankstats target = Target("turret", new Vector3(0, 0, 5));
        Host.Run(1.2f);
        // One hit in 1.2 s costs 20 health, and one bullet is still alive.
        Assert.Equal(180, target.health);
        Assert.Equal(1, Count("impact"));
        Assert.Equal(1, Count("bullet"));
        Object.Destroy(target.gameObject);
        Host.Run(0.1f);
        // Within 0.1 s of its target being destroyed, the live bullet is gone.
        Assert.Equal(0, Count("bullet"));
    }

    [Fact]
    public void TankTurretShellsHurtAPlayerTurretInRangeUntilItGoes()
    {
        TankTurret("shell").AddComponent<tankbullet>().impactEffect = Prefab("impact");
        GameObject turret = Obj("turret", "turret", new Vector3(0, 0, 2));
        playerturretstats stats = turret.AddComponent<playerturretstats>();
        stats.health = 50;
        Host.Run(1.5f);
        // The shells take 40 health in 1.5 s.
        Assert.Equal(10, stats.health);
        turret.transform.position = new Vector3(0, 0, 40);
        Host.Run(2f);
        // With the turret moved out to 40, no shell remains after 2 s.
        Assert.Equal(0, Count("shell"));
        turret.transform.position = new Vector3(0, 0, 2);
        Host.Run(1f);
        // Back at 2, the last 10 health goes within 1 s and the turret object is destroyed.
        Assert.False(turret);
    }
}

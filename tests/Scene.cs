// The scene helper: each test starts from an empty scene in host mode, with no Buildmanager left over,
// and builds the objects that its job needs, as the Inspector would set them.
using System;
using System.Collections.Generic;
using System.Reflection;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for every test class: the constructor gives each test a fresh host, Buildmanager and log
/// list, and Dispose fails the test if the host recorded any errors. The helpers below build
/// objects wired the way the scripts expect them.
/// </summary>
public abstract class Scene : IDisposable
{
    /// <summary>
    /// The Buildmanager made for this test; tests read and write its public counters directly.
    /// </summary>
    protected Buildmanager bm;

    /// <summary>
    /// The text of every log message, in order, from after the host has started; PlayerTests look
    /// in it for hit messages.
    /// </summary>
    protected readonly List<string> logs = new List<string>();

    void Log(string condition, string stackTrace, LogType type) { logs.Add(condition); }

    protected Scene()
    {
        // Order matters: the host is reset and the static instances and leaderboards are cleared
        // before starting, so nothing from an earlier test carries over.
        Host.Reset();
        Buildmanager.instance = null;
        getmyscore.instance = null;
        EasySteamLeaderboard.EasySteamLeaderboards.boards.Clear();
        Host.StartHost();
        // Subscribing after StartHost leaves start-up messages out of logs.
        Application.logMessageReceived += Log;
        bm = Obj("Buildmanager").AddComponent<Buildmanager>();
    }

    // no script threw during the test's frames
    public void Dispose()
    {
        // The handler is removed before the assert, so a failing test still detaches it from the
        // static event.
        Application.logMessageReceived -= Log;
        Assert.Empty(Host.Errors);
    }

    // a private field that the Inspector sets ([SerializeField])
    protected static void Set(object target, string field, object value)
    {
        // Only non-public instance fields declared on the runtime type are found; a wrong name
        // makes GetField return null and the call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static GameObject Off(string name)
    {
        // Made inactive right after creation, so scripts added to it do not start until it is
        // switched on, which IconPreview's test relies on.
        GameObject g = Obj(name);
        g.SetActive(false);
        return g;
    }

    protected static GameObject Obj(string name, string tag = "Untagged", Vector3 at = default(Vector3), Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        // The position is set before parenting, and SetParent keeps the world position, so at is a
        // world position.
        g.transform.position = at;
        if (parent != null)
            g.transform.SetParent(parent);
        return g;
    }

    // a prefab tagged with its name, so that its clones can be counted
    protected static GameObject Prefab(string tag)
    {
        GameObject p = Host.Prefab(tag);
        // Clones take the prefab's tag, which is how Count finds them.
        p.tag = tag;
        return p;
    }

    /// <summary>
    /// FindGameObjectsWithTag returns active objects only, so hidden ones are not counted.
    /// </summary>
    protected static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    protected static Text Text() { return Obj("text").AddComponent<Text>(); }

    // a player of the given lobby colour, the local one unless said otherwise
    protected static GameObject Player(Color color, bool local = true)
    {
        GameObject p = Obj("player");
        // The material colour is the lobby colour the tests use to pick a side; the four start
        // points sit at x 1 to 4.
        p.AddComponent<MeshRenderer>().material.color = color;
        whatcolorami w = p.AddComponent<whatcolorami>();
        w.start1 = Obj("start1", at: new Vector3(1, 0, 0));
        w.start2 = Obj("start2", at: new Vector3(2, 0, 0));
        w.start3 = Obj("start3", at: new Vector3(3, 0, 0));
        w.start4 = Obj("start4", at: new Vector3(4, 0, 0));
        // Only a local player is handed to the host; remote ones merely exist in the scene.
        if (local)
            Host.SetLocalPlayer(p);
        return p;
    }

    // playercontrols with its HUD
    protected static playercontrols Controls(GameObject player)
    {
        // Every HUD field is filled, with cashUI and the turret cost object left active.
        playercontrols pc = player.AddComponent<playercontrols>();
        pc.tankAmountText = Text();
        pc.scoutAmountText = Text();
        pc.cashtext = Text();
        pc.cashUI = Obj("cashUI");
        pc.turretcosttextUI = Obj("turretcost");
        return pc;
    }

    // CarSpawner with every unit's prefab and start point, as the match scene holds it
    protected CarSpawner Spawner()
    {
        // Each spawn prefab is tagged with its own name so that SpawnTests can count every kind
        // per side.
        bm.player1TankPrefab = Prefab("tank1");
        bm.Player2TankPrefab = Prefab("tank2");
        bm.player1ScoutPrefab = Prefab("scout1");
        bm.player2ScoutPrefab = Prefab("scout2");
        bm.chopper1 = Prefab("chopper1");
        bm.chopper2 = Prefab("chopper2");
        bm.nuke1 = Prefab("nuke1");
        bm.nuke2 = Prefab("nuke2");
        bm.jet1 = Prefab("jet1");
        bm.jet2 = Prefab("jet2");
        bm.juggernaut = Prefab("jugger1");
        bm.juggernaut2 = Prefab("jugger2");
        bm.turret2 = Prefab("turret2");
        // Side one starts at z 10 and side two at z 90; choppers sit 5 up and nukes 9 up.
        bm.player1StartPostank = Obj("p1tankstart", at: new Vector3(0, 0, 10)).transform;
        bm.player1StartPoschopper = Obj("p1chopperstart", at: new Vector3(0, 5, 10)).transform;
        bm.player2StartPoschopper = Obj("p2chopperstart", at: new Vector3(0, 5, 90)).transform;
        bm.player1StartNuke = Obj("p1nukestart", at: new Vector3(0, 9, 10)).transform;
        bm.player2StartNuke = Obj("p2nukestart", at: new Vector3(0, 9, 90)).transform;
        // The turret block is known only by its tag, turretblock2, and side two's turret is
        // expected at its position (5, 0, 80).
        Obj("block2", "turretblock2", new Vector3(5, 0, 80));
        CarSpawner cs = Obj("CarSpawner").AddComponent<CarSpawner>();
        // The side-two tank start, the annihilator prefabs, the flash and the airports are set on
        // CarSpawner rather than on Buildmanager.
        cs.Startposition = Obj("p2tankstart", at: new Vector3(0, 0, 90)).transform;
        cs.annihilatorplayer1 = Prefab("anni1");
        cs.Player2annihilator = Prefab("anni2");
        cs.SpawnFlash = Prefab("flash");
        cs.airport1 = Obj("airport1", at: new Vector3(20, 0, 10)).transform;
        cs.airport2 = Obj("airport2", at: new Vector3(20, 0, 90)).transform;
        return cs;
    }

    // a path object whose children are its points, in order
    protected static void Points<T>(params Vector3[] at) where T : Component
    {
        // The points become children in creation order, and the component is added last so it
        // finds them all when it starts.
        GameObject g = Obj(typeof(T).Name);
        foreach (Vector3 p in at)
            Obj("point", at: p, parent: g.transform);
        g.AddComponent<T>();
    }

    // something that can be hit and hurt
    protected static enemytankstats Target(string tag, Vector3 at)
    {
        GameObject t = Obj("target", tag, at);
        // A 2-unit box, so rays stop at a face one unit in front of the centre.
        t.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        return t.AddComponent<enemytankstats>();
    }

    // a unit's part, a child of it
    protected static Transform Part(GameObject unit, string name = "part")
    {
        // Placed at the unit's position and parented to it, so it moves with the unit.
        return Obj(name, at: unit.transform.position, parent: unit.transform).transform;
    }

    // enemytankstats with the local player's hit effects and its team starts
    protected static enemytankstats Health(GameObject player)
    {
        enemytankstats e = player.AddComponent<enemytankstats>();
        e.DamageUI = Off("damage");
        e.glassUI1 = Off("glass1");
        e.glassUI2 = Off("glass2");
        e.glassUI3 = Off("glass3");
        e.glassUI4 = Off("glass4");
        whatcolorami w = player.GetComponent<whatcolorami>();
        // The same start objects as whatcolorami's, so both scripts agree on where each colour
        // starts.
        e.start1 = w.start1;
        e.start2 = w.start2;
        e.start3 = w.start3;
        e.start4 = w.start4;
        return e;
    }

    // the player's movement and cameras, with its HUD
    protected static testmovement Movement(GameObject player)
    {
        Obj("camera", "MainCamera").AddComponent<Camera>();
        player.AddComponent<Rigidbody>();
        Health(player);
        testmovement m = player.AddComponent<testmovement>();
        // cameraHeight and cameraDistance are private serialized fields set by reflection; the map
        // view lands 2 above and 5 behind mapcam.
        Set(m, "cameraHeight", 2f);
        Set(m, "cameraDistance", 5f);
        m.playercam = Part(player, "playercam");
        m.body = Part(player, "body").gameObject;
        m.legsRotate = Part(player, "legs");
        m.mapcam = Obj("mapcam", at: new Vector3(0, 50, 0)).transform;
        // Menus and HUD panels start hidden, since tests check that they are shown.
        m.BuildUI = Off("build");
        m.escUI = Off("esc");
        m.hpbar = Obj("hpbar").AddComponent<Image>();
        m.RunBar = Obj("runbar").AddComponent<Image>();
        m.hpUI = Off("hpUI");
        m.runUI = Off("runUI");
        m.rocketammoUI = Off("rocketUI");
        m.suitUI = Off("suit");
        return m;
    }

    // playershoot on a moving player, with its shots and effects
    protected playershoot Shooter(GameObject player)
    {
        testmovement m = Movement(player);
        // The muzzle prefab is set on Buildmanager, not on playershoot.
        bm.playerMuzzlePrefab = Prefab("muzzle");
        playershoot s = player.AddComponent<playershoot>();
        s.BuildUI = m.BuildUI;
        s.escUI = m.escUI;
        // One child serves as both barrels.
        s.gunbarel = s.gunbarel3 = Part(player, "gun");
        s.gunshot1refrence = Prefab("shot");
        s.shot1upgrade = Prefab("shotup");
        s.impactEffectRefrence = Prefab("impact");
        s.rocketshot1 = Prefab("rocket");
        s.ammoamount = Text();
        return s;
    }

    // the older player rig
    protected static playercameraswitch Rig(GameObject player)
    {
        Obj("camera", "MainCamera").AddComponent<Camera>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        playercameraswitch rig = player.AddComponent<playercameraswitch>();
        // One child is both the camera and the barrel of the older rig.
        rig.playercam = rig.gunbarel = Part(player);
        rig.body = Part(player, "body").gameObject;
        return rig;
    }
}

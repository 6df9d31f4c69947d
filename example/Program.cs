// The start: plays one match on the stand-in engine. It does the engine's part only: builds the match from
// the project's classes, as its scene would hold them, and steps frames; the scripts do the rest.
using System;
using System.Collections.Generic;
using EasySteamLeaderboard;
using EngineHost;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Makes a live scene object at (x, 0, z). Every object in this match sits on the y = 0 plane,
    /// with side 1 starting near z 5 and side 2 near z 95. Without a parent the object stays at the
    /// scene root.
    /// </summary>
    static GameObject Obj(string name, string tag = "Untagged", float x = 0, float z = 0, Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        if (parent != null)
            g.transform.SetParent(parent);
        return g;
    }

    /// <summary>
    /// An inactive object, for a UI panel that scripts switch on later. Host.Step sends it no
    /// messages until then, and the frame loop below ends as soon as gameoverUI becomes active.
    /// </summary>
    static GameObject Off(string name)
    {
        GameObject g = Obj(name);
        g.SetActive(false);
        return g;
    }

    static Text Text(string name) { return Obj(name).AddComponent<Text>(); }

    /// <summary>
    /// Makes a prefab asset rather than a scene object, so only the clones that scripts instantiate
    /// from it take part. The BoxCollider matters: the physics lambda in Main passes a unit's
    /// BoxCollider as the OnTriggerEnter argument.
    /// </summary>
    static GameObject Plain(string name)
    {
        GameObject p = Host.Prefab(name);
        p.AddComponent<BoxCollider>();
        return p;
    }

    // a ground unit that drives its side's lanes
    static GameObject Unit(string name, int side, float speed)
    {
        // The tag marks the unit's side. The physics lambda checks only objects tagged
        // player1target or player2target against the end triggers, and Units counts them per side.
        GameObject p = Plain(name);
        p.tag = side == 1 ? "player1target" : "player2target";
        Vehicles v = p.AddComponent<Vehicles>();
        v.PathImOn = side;
        v.speed = speed;
        p.AddComponent<enemytankstats>().destroyOnDeath = true;
        return p;
    }

    /// <summary>
    /// Builds one waypoint lane: an object named after T whose children are the points in the order
    /// given. Each point is at (x, 0, z) except the last, which moves to x 0 so every lane ends on
    /// the centre line. Example: Lane&lt;waypoints&gt;(-30, {20, 60, 100}) gives (-30, 20), (-30,
    /// 60), (0, 100). The last point is found by value, so an earlier z equal to the last one would
    /// also land on x 0.
    /// </summary>
    static void Lane<T>(float x, float[] zs) where T : Component
    {
        GameObject lane = Obj(typeof(T).Name);
        foreach (float z in zs)
            Obj("point", x: z == zs[zs.Length - 1] ? 0 : x, z: z, parent: lane.transform);
        // The component is attached only after every point is already a child.
        lane.AddComponent<T>();
    }

    /// <summary>
    /// Counts live objects with the tag; prefab assets are kept out of the scene, so they are not
    /// counted.
    /// </summary>
    static int Units(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    static void Main()
    {
        // The order matters. Reset clears any earlier scene, time and input. StartHost turns on
        // NetworkServer.active. Seed(7) makes UnityEngine.Random repeat the same draws on every
        // run.
        Host.Reset();
        Host.StartHost();
        Host.Seed(7);

        Buildmanager bm = Obj("Buildmanager").AddComponent<Buildmanager>();
        bm.ainumeber = 1;
        // Side 1's tanks appear at p1start near z 5, while side 2's chopper and nuke points sit
        // near z 95, at the opposite end.
        bm.player1TankPrefab = Unit("tank", 1, 2f);
        bm.Player2TankPrefab = Unit("tank", 2, 2f);
        bm.player1ScoutPrefab = Unit("scout", 1, 3f);
        bm.player2ScoutPrefab = Unit("scout", 2, 3f);
        bm.chopper2 = Plain("chopper");
        bm.jet2 = Plain("jet");
        bm.juggernaut2 = Unit("juggernaut", 2, 1f);
        bm.turret2 = Plain("turret");
        bm.turret2.tag = "turret";
        bm.player1StartPostank = Obj("p1start", z: 5).transform;
        bm.player2StartPoschopper = Obj("p2chopper", z: 95).transform;
        bm.player2StartNuke = Obj("p2nuke", z: 95).transform;

        // Eight lanes. The first four climb to z 100 and the last four descend to z 0, one of each
        // per x column at -30, -10, 10 and 30, and all of them meet x 0 at their last point.
        Lane<waypoints>(-30, new float[] { 20, 60, 100 });
        Lane<Waypoints2>(-10, new float[] { 20, 60, 100 });
        Lane<Waypoints3>(10, new float[] { 20, 60, 100 });
        Lane<Waypoints7>(30, new float[] { 20, 60, 100 });
        Lane<waypoints4>(-30, new float[] { 80, 40, 0 });
        Lane<Waypoints5>(-10, new float[] { 80, 40, 0 });
        Lane<Waypoints6>(10, new float[] { 80, 40, 0 });
        Lane<Waypoints8>(30, new float[] { 80, 40, 0 });

        // Main keeps no reference to this object, so it can be reached only through its tag or
        // name.
        Obj("turretblock2", "turretblock2", 20, 90);
        CarSpawner spawner = Obj("CarSpawner").AddComponent<CarSpawner>();
        spawner.Startposition = Obj("p2start", z: 95).transform;
        spawner.Player2annihilator = Unit("annihilator", 2, 1.5f);
        spawner.airport2 = Obj("airport2", x: 40, z: 95).transform;

        // the game-over screen and the two end triggers
        GameObject gameoverUI = Off("gameoverUI");
        GAMEOVER gameover = gameoverUI.AddComponent<GAMEOVER>();
        // Ten score texts, wired in pairs with side 1 first and side 2 second. The summary at the
        // end labels ss as scouts, st as tanks, sh as choppers, sa as annihilators and SJ as jets.
        Text[] scores = new Text[10];
        for (int i = 0; i < 10; i++)
            scores[i] = Text("score" + i);
        gameover.ss1 = scores[0]; gameover.ss2 = scores[1]; gameover.st1 = scores[2]; gameover.st2 = scores[3];
        gameover.sh1 = scores[4]; gameover.sh2 = scores[5]; gameover.sa1 = scores[6]; gameover.sa2 = scores[7];
        gameover.SJ1 = scores[8]; gameover.SJ2 = scores[9];
        Text whowon = Text("whowon");
        GameObject fireworks = Host.Prefab("fireworks");
        // End triggers at z 0 and z 100, which the physics lambda matches by distance. Both share
        // one game-over panel, winner text and fireworks, and differ only in their message. BLUE
        // TEAM WINS sits at z 100, the far end from where side 1 starts.
        startgameoverscreen end1 = Obj("end1", z: 0).AddComponent<startgameoverscreen>();
        end1.gameoverUI = gameoverUI;
        end1.whowon = whowon;
        end1.teamWhowon = "RED TEAM WINS";
        end1.fireworks2 = fireworks;
        Startgameoverscreenplayer2 end2 = Obj("end2", z: 100).AddComponent<Startgameoverscreenplayer2>();
        end2.gameoverUI = gameoverUI;
        end2.whowon = whowon;
        end2.teamWhowon = "BLUE TEAM WINS";
        end2.fireworks2 = fireworks;

        // the local player, with its HUD
        Obj("Main Camera", "MainCamera").AddComponent<Camera>();
        GameObject player = Obj("player");
        player.AddComponent<MeshRenderer>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        // Four start markers, two near each end (z 2 and z 98).
        whatcolorami colour = player.AddComponent<whatcolorami>();
        colour.start1 = Obj("start1", x: -5, z: 2);
        colour.start2 = Obj("start2", x: -5, z: 98);
        colour.start3 = Obj("start3", x: 5, z: 2);
        colour.start4 = Obj("start4", x: 5, z: 98);
        playercolorChange paint = player.AddComponent<playercolorChange>();
        // Eleven child renderers, one for each of playercolorChange's eleven colour slots.
        Renderer[] parts = new Renderer[11];
        for (int i = 0; i < 11; i++)
            parts[i] = Obj("mesh" + i, parent: player.transform).AddComponent<MeshRenderer>();
        paint.mycolor = parts[0]; paint.mycolor2 = parts[1]; paint.mycolor3 = parts[2]; paint.mycolor4 = parts[3];
        paint.mycolor5 = parts[4]; paint.mycolor6 = parts[5]; paint.mycolor7 = parts[6]; paint.mycolor8 = parts[7];
        paint.mycolor9 = parts[8]; paint.mycolor10 = parts[9]; paint.mycolor11 = parts[10];
        enemytankstats health = player.AddComponent<enemytankstats>();
        health.DamageUI = Off("damage");
        health.glassUI1 = Off("glass1");
        health.glassUI2 = Off("glass2");
        health.glassUI3 = Off("glass3");
        health.glassUI4 = Off("glass4");
        playercontrols controls = player.AddComponent<playercontrols>();
        controls.tankAmountText = Text("tanks");
        controls.scoutAmountText = Text("scouts");
        controls.cashtext = Text("cash");
        controls.cashUI = Obj("cashUI", "playerUI");
        controls.turretcosttextUI = Off("turretcost");
        testmovement movement = player.AddComponent<testmovement>();
        // cameraHeight and cameraDistance are not public, so they are set by reflection. If either
        // field is renamed, GetField returns null and SetValue throws NullReferenceException.
        typeof(testmovement).GetField("cameraHeight", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(movement, 2f);
        typeof(testmovement).GetField("cameraDistance", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(movement, 5f);
        movement.playercam = Obj("playercam", parent: player.transform).transform;
        movement.body = Obj("body", parent: player.transform);
        movement.legsRotate = Obj("legs", parent: player.transform).transform;
        movement.mapcam = Obj("mapcam").transform;
        movement.BuildUI = Off("buildUI");
        movement.escUI = Off("escUI");
        movement.hpbar = Obj("hpbar").AddComponent<Image>();
        movement.RunBar = Obj("runbar").AddComponent<Image>();
        movement.hpUI = Off("hpUI");
        movement.runUI = Off("runUI");
        movement.rocketammoUI = Off("rocketUI");
        movement.suitUI = Off("suitUI");
        player.AddComponent<updateMyScore>();
        // Called after every component is on the player. It adds a NetworkIdentity marked as local
        // if the player has none, then spawns the player through NetworkServer.
        Host.SetLocalPlayer(player);
        // A HUD button wired to playercontrols.buytank; the loop clicks it one second in.
        Button buytank = Obj("buytank").AddComponent<Button>();
        buytank.onClick.AddListener(controls.buytank);

        // the lobby hands the colour chosen there to the player
        GameObject lobby = Obj("LobbyManager");
        LobbyManager manager = lobby.AddComponent<LobbyManager>();
        // The hook goes on the LobbyManager's own object, because
        // OnLobbyServerSceneLoadedForPlayer looks it up there with GetComponent and skips the
        // hand-off if it is missing.
        lobby.AddComponent<PlayerColorHook>();
        GameObject lobbyPlayer = Obj("LobbyPlayer");
        lobbyPlayer.AddComponent<LobbyPlayer>().playerColor = Color.blue;
        // Called directly, as the lobby would call it once the game scene loads, so the blue
        // chosen here reaches the player before the first frame.
        manager.OnLobbyServerSceneLoadedForPlayer(lobbyPlayer, player);

        Console.WriteLine("Match on the stand-in engine: host mode, AI on, the local player is blue (side 1)");
        // Holds the (unit, end) pairs that have already fired. This way a unit sends
        // OnTriggerEnter to an end once, on entry, and not on every frame it stays within range.
        var entered = new HashSet<(object, object)>();
        // Host.Step runs this after rigidbodies move and before Update. A unit of either side
        // within 2 units of either end's position counts as entering it.
        Action physics = () =>
        {
            foreach (MonoBehaviour end in new MonoBehaviour[] { end1, end2 })
                foreach (string tag in new[] { "player1target", "player2target" })
                    foreach (GameObject unit in GameObject.FindGameObjectsWithTag(tag))
                        if (Vector3.Distance(unit.transform.position, end.transform.position) < 2f && entered.Add((unit, end)))
                            end.SendMessage("OnTriggerEnter", unit.GetComponent<BoxCollider>());
        };
        // 0.02 s per frame gives 50 frames per game second, which is why n / 50 prints seconds and
        // n % 50 marks each whole second.
        const float frame = 0.02f;
        int winner = 0;
        // Runs at most 150 / 0.02 = 7500 frames, which is 150 s of game time, and ends early once
        // the game-over panel is active.
        for (int n = 1; n <= 150 / frame && !gameoverUI.activeSelf; n++)
        {
            Host.Step(frame, physics);
            // Frame 50 is 1 s into the match.
            if (n == 50)
            {
                buytank.onClick.Invoke();
                Console.WriteLine("      the player clicks the HUD's buy tank: side 1 pays $" + controls.tankCost + ", tanks queued " + bm.tankamount);
            }
            if (n % 50 == 0)
                Console.WriteLine(string.Format("{0,4}s  side 1: ${1,-5} queued tanks {2}, on the field {3}  |  side 2 (AI): ${4,-5} sent scouts {5} tanks {6} annihilators {7} choppers {8} jets {9}, turrets {10}",
                    n / 50, bm.player1Cash, bm.tankamount, Units("player1target") - 1, bm.player2Cash,
                    bm.Scorescout2, bm.Scoretank2, bm.Scoreanni2, bm.Scorechopper2, bm.Scorejet2, Units("turret")));
            // winner starts at 0, so this prints the first time whoWonTheGame holds a non-zero
            // side, and again only if that value changes.
            if (bm.whoWonTheGame != winner)
            {
                winner = bm.whoWonTheGame;
                Console.WriteLine("      a unit of side " + winner + " reached the other side's end: fireworks, and the game-over screen in 12 s");
            }
        }
        // One more frame after the panel turns on. Host.Step starts and updates only active
        // behaviours, so this gives the ones on the game-over screen their first Start and Update
        // before its texts are read.
        Host.Step(frame, physics);
        // If the panel is still inactive, the 150 s ran out without any unit reaching an end.
        if (!gameoverUI.activeSelf)
        {
            Console.WriteLine("No side reached the other's end.");
            return;
        }
        Console.WriteLine("Game over: " + whowon.text);
        Console.WriteLine("  units sent, side 1 - side 2: tanks " + gameover.st1.text + "-" + gameover.st2.text + ", scouts " + gameover.ss1.text + "-" + gameover.ss2.text
            + ", choppers " + gameover.sh1.text + "-" + gameover.sh2.text + ", annihilators " + gameover.sa1.text + "-" + gameover.sa2.text + ", jets " + gameover.SJ1.text + "-" + gameover.SJ2.text);
        EasySteamLeaderboards.Instance.GetLeaderboard("Ranked", (result) =>
        {
            Console.WriteLine("  ranked match: " + bm.ranked + "; the \"Ranked\" board holds " + (result.LocalEntry != null
                ? result.LocalEntry.PlayerName + " " + result.LocalEntry.Score : "no score"));
        }, 1, 1);
    }
}

/*
 * Drives the turret, generator, door and house builders by sending their trigger, mouse and key
 * messages by hand, then checks what each one spawns, where, at what cost and when it may build
 * again. Each test puts the prefabs a builder copies on bm, places tagged colliders, and
 * alternates SendMessage with Host.Step or Host.Run. A physics callback repeats a stay message for
 * as long as a contact is meant to last. Positions are checked as the block or spot position plus
 * the builder's positionOffset, and time limits by running just short of them and then just past.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BuildTests : Scene
{
    /// <summary>
    /// Returns the collider rather than the object because the trigger messages take a Collider;
    /// the tests choose the reaction through the tag.
    /// </summary>
    static BoxCollider Block(string tag, Vector3 at) { return Obj("block", tag, at).AddComponent<BoxCollider>(); }

    // a neutral turret spot: its two triggers and its door
    static GameObject Spot(string name, Vector3 at)
    {
        // Only the box collider's enabled flag is read later, to decide whether the stay message
        // keeps coming.
        GameObject g = Obj(name, at: at);
        g.AddComponent<BoxCollider>();
        g.AddComponent<SphereCollider>();
        g.AddComponent<Animator>();
        return g;
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void PlayerOnItsSidesTurretBlockSeesTheCostAndBuildsItsTurretWithE(int side)
    {
        // Blue gives side 1 and red side 2; the block tag below differs per side, turretblockbase1
        // against turretblock2.
        GameObject p = Player(side == 1 ? Color.blue : Color.red);
        playercontrols pc = Controls(p);
        p.AddComponent<AudioSource>();
        // The turret is expected at the block plus this offset: (5,0,5) + (0,1,0) = (5,1,5).
        pc.positionOffset = Vector3.up;
        bm.turret1 = Prefab("turret1");
        bm.turret2 = Prefab("turret2");
        BoxCollider block = Block(side == 1 ? "turretblockbase1" : "turretblock2", new Vector3(5, 0, 5));
        // Used as the physics callback, so the stay message is sent during each run the way a held
        // contact would be.
        System.Action stay = () => p.SendMessage("OnTriggerStay", block);
        Host.Run(0.04f, physics: stay);
        Assert.True(pc.turretcosttextUI.activeSelf);
        // Across both runs only one build and one one-shot sound are expected, although the stay
        // keeps arriving while E is held.
        Host.Key(KeyCode.E, true);
        Host.Run(0.04f, physics: stay);
        GameObject turret = GameObject.FindGameObjectWithTag("turret" + side);
        Assert.Equal(new Vector3(5, 1, 5), turret.transform.position);
        // Side 2's turret faces the other way, yaw 180 against 0, compared to one decimal place.
        Assert.Equal(side == 1 ? 0f : 180f, turret.transform.rotation.eulerAngles.y, 1);
        // From the starting 3000 the build leaves 2500, a cost of 500.
        Assert.Equal(2500, side == 1 ? bm.player1Cash : bm.player2Cash);
        Assert.Single(p.GetComponent<AudioSource>().oneShots);
        // Both sides drop to 100, under that 500, so one more stay hides the cost text.
        bm.player1Cash = bm.player2Cash = 100;
        Host.Step(physics: stay);
        Assert.False(pc.turretcosttextUI.activeSelf);
    }

    [Fact]
    public void TurretBaseDoorOpensForATurretThenIsBrokenFor60sAndReadyAgain()
    {
        GameObject door = Obj("door");
        door.AddComponent<BoxCollider>();
        Animator anim = door.AddComponent<Animator>();
        turretBaseDoors doors = door.AddComponent<turretBaseDoors>();
        doors.button = Obj("button").AddComponent<MeshRenderer>();
        BoxCollider turret = Obj("turret", "turretTag").AddComponent<BoxCollider>();
        // One step lets the door tag itself turretblockbase1 before any contact.
        Host.Step();
        Assert.Equal("turretblockbase1", door.tag);
        // Half a second of turret contact opens the door, clears its tag and turns the button
        // green.
        Host.Run(0.5f, physics: () => door.SendMessage("OnTriggerStay", turret));
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("open"));
        Assert.Equal("Untagged", door.tag);
        Assert.Equal(Color.green, doors.button.material.color);
        // A step without contact closes it and turns the button red.
        Host.Step();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("close"));
        Assert.Equal(Color.red, doors.button.material.color);
        // The tag is still cleared 59.9 s after closing; 0.2 s more passes 60 s and brings back
        // the grey button and the block tag.
        Host.Run(59.9f);
        Assert.Equal("Untagged", door.tag);
        Host.Run(0.2f);
        Assert.Equal(Color.grey, doors.button.material.color);
        Assert.Equal("turretblockbase1", door.tag);
    }

    [Fact]
    public void NeutralBuildersBuildOncePerContactThenWait5s()
    {
        bm.turret1 = Prefab("turret1");
        bm.turret2 = Prefab("turret2");
        bm.generator1 = Prefab("gen1");
        bm.generator2 = Prefab("gen2");
        GameObject builder = Obj("builder");
        // One object carries four builders, each offset up by one, so a contact with both blocks
        // can reach all four.
        builder.AddComponent<IWantToSpawnTurret>().positionOffset = Vector3.up;
        builder.AddComponent<iwanttobuildturretplayer2>().positionOffset = Vector3.up;
        builder.AddComponent<IWantToSpawnCash>().positionOffset = Vector3.up;
        builder.AddComponent<IWANTTOSPAWNCASH2>().positionOffset = Vector3.up;
        // The neutblock leads to turrets at (3,1,0) and the neutcashblock to generators at
        // (6,1,0), as the position asserts below show.
        BoxCollider neut = Block("neutblock", new Vector3(3, 0, 0)), cash = Block("neutcashblock", new Vector3(6, 0, 0));
        System.Action touch = () => { builder.SendMessage("OnTriggerEnter", neut); builder.SendMessage("OnTriggerEnter", cash); };
        touch();
        Host.Step();
        // A second contact one step after the first must not build again: the counts stay at one
        // each through 4.8 s.
        touch();
        Host.Run(4.8f);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Count("turret1"), Count("turret2"), Count("gen1"), Count("gen2") });
        Assert.Equal(new Vector3(3, 1, 0), GameObject.FindGameObjectWithTag("turret2").transform.position);
        Assert.Equal(new Vector3(6, 1, 0), GameObject.FindGameObjectWithTag("gen1").transform.position);
        // 0.3 s more passes 5 s since the first contact, so the next touch builds a second of
        // each.
        Host.Run(0.3f);
        touch();
        Host.Step();
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Count("turret1"), Count("turret2"), Count("gen1"), Count("gen2") });
    }

    [Fact]
    public void NeutralDoorsOpenForAPlayerWithoutTheirBlockTagAndCloseWithIt()
    {
        GameObject door = Obj("door", "neutblock"), spot = Obj("spot", "neutcashblock");
        foreach (GameObject g in new[] { door, spot })
        {
            g.AddComponent<BoxCollider>();
            g.AddComponent<Animator>();
        }
        door.AddComponent<neturalDoorOnOff>();
        spot.AddComponent<neutcashspot>();
        // The player is tagged player2target and carries neither block tag, which is enough to
        // open both.
        BoxCollider player = Target("player2target", Vector3.zero).GetComponent<BoxCollider>();
        // 0.1 s of enter messages clears both tags and opens the door.
        Host.Run(0.1f, physics: () => { door.SendMessage("OnTriggerEnter", player); spot.SendMessage("OnTriggerEnter", player); });
        Assert.Equal(new[] { "Untagged", "Untagged" }, new[] { door.tag, spot.tag });
        Assert.True(door.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("open"));
        // One step without them restores both tags and closes the spot.
        Host.Step();
        Assert.Equal(new[] { "neutblock", "neutcashblock" }, new[] { door.tag, spot.tag });
        Assert.True(spot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("close"));
    }

    [Fact]
    public void NeutralTurretsBuildASidesTurretForItsTankAndByTheirButtons()
    {
        bm.turret1 = Prefab("turret1");
        bm.turret2 = Prefab("turret2");
        BoxCollider tank1 = Block("player1tank", Vector3.zero), tank2 = Block("player2tank", Vector3.zero);
        GameObject a = Spot("a", new Vector3(10, 0, 0)), b = Spot("b", new Vector3(20, 0, 0));
        a.AddComponent<neutralTurret>().positionOffset = Vector3.up;
        b.AddComponent<neutralbuildturrrrrret>();
        Host.Step();
        // Within one physics step each spot gets a stay from both tanks and both button messages,
        // t1 and t2; one turret each gives two per side per spot, four in all.
        Host.Step(physics: () =>
        {
            foreach (GameObject g in new[] { a, b })
            {
                g.SendMessage("OnTriggerStay", tank1);
                g.SendMessage("OnTriggerStay", tank2);
                g.SendMessage("t1");
                g.SendMessage("t2");
            }
        });
        Assert.Equal(4, Count("turret1"));
        Assert.Equal(4, Count("turret2"));
        // The turret1 found is expected at spot a plus its offset, (10,0,0) + (0,1,0).
        Assert.Equal(new Vector3(10, 1, 0), GameObject.FindGameObjectWithTag("turret1").transform.position);
        Assert.True(a.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("open"));
    }

    [Fact]
    public void NeutralTurretsBuildOnceForAStayingTankAndCloseAfterASecond()
    {
        bm.turret1 = Prefab("turret1");
        bm.turret2 = Prefab("turret2");
        BoxCollider tank1 = Block("player1tank", Vector3.zero), tank2 = Block("player2tank", Vector3.zero);
        GameObject a = Spot("a", Vector3.zero), b = Spot("b", Vector3.zero);
        a.AddComponent<neutralTurret>();
        b.AddComponent<neutralbuildturrrrrret>();
        Host.Step();
        // the engine sends the stay message while the spot's trigger is on
        Host.Run(0.9f, physics: () =>
        {
            if (a.GetComponent<BoxCollider>().enabled)
                a.SendMessage("OnTriggerStay", tank1);
            if (b.GetComponent<BoxCollider>().enabled)
                b.SendMessage("OnTriggerStay", tank2);
        });
        // 0.9 s of stay yields one turret per side, not one per physics step.
        Assert.Equal(new[] { 1, 1 }, new[] { Count("turret1"), Count("turret2") });
        // The extra 0.2 s takes the run past one second, when spot b is expected to be closing.
        Host.Run(0.2f);
        Assert.True(b.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("close"));
    }

    [Fact]
    public void TurretBuilderBuildsSideOnesAtTheTankAndSideTwosByItsButton()
    {
        bm.turret1 = Prefab("turret1");
        bm.turret2 = Prefab("turret2");
        GameObject g = Obj("builder", at: new Vector3(9, 0, 0));
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animator>();
        neutralturretbuilder nb = g.AddComponent<neutralturretbuilder>();
        nb.turretp1 = bm.turret1;
        nb.turretp2 = bm.turret2;
        Host.Step();
        BoxCollider tank = Block("player1tank", new Vector3(4, 0, 4));
        // A player1tank entering builds turret1 at the tank's (4,0,4) with no offset; the collider
        // tagged turret entering next adds nothing, as the count of one shows.
        g.SendMessage("OnTriggerEnter", tank);
        g.SendMessage("OnTriggerEnter", Block("turret", Vector3.zero));
        Host.Step();
        GameObject first = GameObject.FindGameObjectWithTag("turret1");
        Assert.Equal(1, Count("turret1"));
        Assert.Equal(new Vector3(4, 0, 4), first.transform.position);
        // later builds still copy the prefab, though the first turret is gone
        Object.Destroy(first);
        // Object.Destroy takes effect at the end of the frame, so a step is needed before the next
        // count.
        Host.Step();
        // Entering again builds a fresh turret1, keeping the count at one, and t2 called directly
        // puts turret2 at the builder's own (9,0,0).
        g.SendMessage("OnTriggerEnter", tank);
        nb.t2();
        Assert.Equal(1, Count("turret1"));
        Assert.Equal(new Vector3(9, 0, 0), GameObject.FindGameObjectWithTag("turret2").transform.position);
    }

    [Fact]
    public void TankBuildsOnceOnATurretBlockItEntersAndTurretspawnWhereItStands()
    {
        GameObject tank = Obj("tank");
        tankgrabturret grab = tank.AddComponent<tankgrabturret>();
        grab.turret = Prefab("turret1");
        BoxCollider block = Block("turretblock", new Vector3(7, 0, 7));
        // An enter followed by 0.1 s of stay builds once, at the block's own (7,0,7).
        tank.SendMessage("OnTriggerEnter", block);
        Host.Run(0.1f, physics: () => tank.SendMessage("OnTriggerStay", block));
        Assert.Equal(1, Count("turret1"));
        Assert.Equal(new Vector3(7, 0, 7), GameObject.FindGameObjectWithTag("turret1").transform.position);
        turretspawn spawn = Obj("spawn", at: new Vector3(2, 0, 2)).AddComponent<turretspawn>();
        spawn.turret = Prefab("turret2");
        spawn.CmdSpawnturret();
        Assert.Equal(new Vector3(2, 0, 2), GameObject.FindGameObjectWithTag("turret2").transform.position);
        // a second build copies the prefab, though the first is gone
        Object.Destroy(GameObject.FindGameObjectWithTag("turret1"));
        Object.Destroy(GameObject.FindGameObjectWithTag("turret2"));
        // The step lets both destroys land, so the counts of one below are the second builds
        // alone.
        Host.Step();
        tank.SendMessage("OnTriggerEnter", block);
        spawn.CmdSpawnturret();
        Assert.Equal(new[] { 1, 1 }, new[] { Count("turret1"), Count("turret2") });
    }

    [Fact]
    public void NodeClickBuildsTheSelectedBuildingOnceAndHoverOnlyTintsUnlessOverTheUi()
    {
        Obj("events").AddComponent<EventSystem>();
        bm.housePrefab = Prefab("house");
        Button buyHouse = Obj("buyhouse").AddComponent<Button>();
        // The button's click goes through shop.PurchaseHouse, which selects the house the nodes
        // then build.
        buyHouse.onClick.AddListener(Obj("shop").AddComponent<shop>().PurchaseHouse);
        GameObject[] nodes = { Obj("node", at: new Vector3(4, 0, 4)), Obj("node", at: new Vector3(8, 0, 4)) };
        foreach (GameObject n in nodes)
        {
            n.AddComponent<MeshRenderer>().material.color = Color.grey;
            node nd = n.AddComponent<node>();
            nd.hovercolor = Color.yellow;
            nd.positionOffset = Vector3.up;
        }
        Host.Step();
        // Before a purchase, hover leaves the node grey and a click builds nothing.
        nodes[0].SendMessage("OnMouseEnter");
        nodes[0].SendMessage("OnMouseDown");
        Assert.Equal(Color.grey, nodes[0].GetComponent<Renderer>().material.color);
        buyHouse.onClick.Invoke();
        // With the pointer over the UI, hover and click are ignored even with a house selected.
        Host.PointerOverUI(true);
        nodes[0].SendMessage("OnMouseEnter");
        nodes[0].SendMessage("OnMouseDown");
        Assert.Equal(Color.grey, nodes[0].GetComponent<Renderer>().material.color);
        Host.PointerOverUI(false);
        // Off the UI, hover tints yellow; the house count confirms that no click so far built
        // anything.
        nodes[0].SendMessage("OnMouseEnter");
        Assert.Equal(Color.yellow, nodes[0].GetComponent<Renderer>().material.color);
        Assert.Equal(0, Count("house"));
        nodes[0].SendMessage("OnMouseExit");
        Assert.Equal(Color.grey, nodes[0].GetComponent<Renderer>().material.color);
        // Each node is clicked once and the first once more: the selection survives a build, both
        // nodes get a house at their position plus one up, and the repeat click on an occupied
        // node only logs.
        foreach (GameObject n in nodes)
            n.SendMessage("OnMouseDown");
        nodes[0].SendMessage("OnMouseDown");
        Assert.Equal(new[] { new Vector3(4, 1, 4), new Vector3(8, 1, 4) }, System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("house"), h => h.transform.position));
        Assert.Contains("cant build here", logs);
    }
}

// The scene helper: each test starts from an empty scene in host mode, with no Buildmanager left over,
// and builds the objects that its job needs, as the Inspector would set them.
using System;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    protected Buildmanager bm;

    protected Scene()
    {
        Host.Reset();
        Buildmanager.instance = null;
        getmyscore.instance = null;
        EasySteamLeaderboard.EasySteamLeaderboards.boards.Clear();
        Host.StartHost();
        bm = Obj("Buildmanager").AddComponent<Buildmanager>();
    }

    // no script threw during the test's frames
    public void Dispose() { Assert.Empty(Host.Errors); }

    protected static GameObject Obj(string name, string tag = "Untagged", Vector3 at = default(Vector3), Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = at;
        if (parent != null)
            g.transform.SetParent(parent);
        return g;
    }

    protected static Text Text() { return Obj("text").AddComponent<Text>(); }

    // a player of the given lobby colour, the local one unless said otherwise
    protected static GameObject Player(Color color, bool local = true)
    {
        GameObject p = Obj("player");
        p.AddComponent<MeshRenderer>().material.color = color;
        whatcolorami w = p.AddComponent<whatcolorami>();
        w.start1 = Obj("start1", at: new Vector3(1, 0, 0));
        w.start2 = Obj("start2", at: new Vector3(2, 0, 0));
        w.start3 = Obj("start3", at: new Vector3(3, 0, 0));
        w.start4 = Obj("start4", at: new Vector3(4, 0, 0));
        if (local)
            Host.SetLocalPlayer(p);
        return p;
    }

    // playercontrols with its HUD
    protected static playercontrols Controls(GameObject player)
    {
        playercontrols pc = player.AddComponent<playercontrols>();
        pc.tankAmountText = Text();
        pc.scoutAmountText = Text();
        pc.cashtext = Text();
        pc.cashUI = Obj("cashUI");
        pc.turretcosttextUI = Obj("turretcost");
        return pc;
    }
}

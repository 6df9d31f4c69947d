/*
 * Runs a neutral build pad that briefly opens when a turret or a player tank stays inside its box
 * or sphere trigger. A player1tank or player2tank contact also spawns that side's turret through a
 * server command. Contact disables both colliders and sets onOff to 1, and Update plays open and
 * calls open() to set onOff to 2 and timer to 1. The timer counts down in Update, and FixedUpdate
 * restores the colliders at zero so Update can play close.
 */
using UnityEngine;
using UnityEngine.Networking.Types;
using UnityEngine.Networking;

public class neutralbuildturrrrrret : NetworkBehaviour
{

    Buildmanager buildmanager;
    public GameObject turretp1;
    public GameObject turretp2;
    public Animator door;
    public float onOff;
    public float timer = 1f;
    public Collider boxx, sphere;


    public Vector3 positionOffset;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
        door = GetComponent<Animator>();
        boxx = GetComponent<BoxCollider>();
        sphere = GetComponent<SphereCollider>();
    }



    public void Update()
    {
        // The prefabs are reread from Buildmanager every frame, so a spawn clones the current
        // selection.
        turretp1 = buildmanager.turret1;
        turretp2 = buildmanager.turret2;


        if (onOff == 2f)
        {
            timer -= Time.deltaTime;
        }

        if (boxx.enabled == false && onOff == 1f)
        {
            door.Play("open");

            open();
        }

        if (boxx.enabled == true && onOff == 2f)
        {
            door.Play("close");
        }
    }



    void OnTriggerStay(Collider other)
    {
        if (other.tag == "turret")
        {
            onOff = 1f;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
        }

        if (other.tag == "player1tank")
        {
            onOff = 1f;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            Cmdpl1turret();
        }

        if (other.tag == "player2tank")
        {
            onOff = 1f;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<SphereCollider>().enabled = false;
            Cmdpl2turret();
        }


    }




    /// <summary>
    /// With timer starting at 1, the colliders return after about one second; a tank still inside
    /// then triggers another spawn.
    /// </summary>
    public void FixedUpdate()
    {
        if (timer <= 0)
        {
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<SphereCollider>().enabled = true;
        }
    }

    public void open()
    {
        onOff = 2f;
        timer = 1f;
    }

    public void t1()
    {
        Cmdpl1turret();
    }

    public void t2()
    {
        Cmdpl2turret();
    }

    [Command]
    public void Cmdpl1turret()
    {
        turretp1 = Instantiate(turretp1, transform.position + positionOffset, transform.rotation);
        NetworkServer.Spawn(turretp1);
    }

    [Command]
    public void Cmdpl2turret()
    {
        turretp2 = Instantiate(turretp2, transform.position + positionOffset, transform.rotation);
        NetworkServer.Spawn(turretp2);
    }











}

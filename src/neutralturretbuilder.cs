/*
 * Runs a builder pad that opens on contact and spawns player turrets over the network.
 * OnTriggerEnter disables the box collider and sets onOff to 1 for the turret and tank tags. A
 * player1tank also records its transform in me and immediately spawns turretp1 there; a
 * player2tank only opens the pad. Update plays open and calls open() to set onOff to 2 and restart
 * the one-second timer. It plays close once FixedUpdate has re-enabled the collider after timer
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class neutralturretbuilder : NetworkBehaviour
{


    
 
    Buildmanager buildmanager;
    public GameObject turretp1;
    public GameObject turretp2;
    public Animator door;
    public float onOff;
    public float timer = 1f;
    public int whichturret;
    public Collider boxx;
    public Vector3 positionOffset;
    GameObject currentturret;
    public Transform me;




    public void Start()
    {
        door = GetComponent<Animator>();
        boxx = GetComponent<BoxCollider>();


    }


    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }



    public void Update()
    {

     if (onOff == 2f)
        {
            timer -= Time.deltaTime;
        }
        if (boxx.enabled == false && onOff == 1f)
        {
            door.Play("open");
            open();
           
        }

        // Setting whichturret to 2 spawns one player-2 turret on the next frame; resetting it to 0
        // keeps the spawn from repeating.
        if (whichturret ==2)
        {
            Cmdpl2turret();
            whichturret = 0;
        }
      
        if (boxx.enabled == true && onOff == 2f)
        {
            door.Play("close");
        }
      



    }



    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "turret")
        {
            Debug.Log("yessssssssssssssssssssss");
            onOff = 1f;
            GetComponent<BoxCollider>().enabled = false;
          
        }

        if (other.tag == "player1tank")
        {  
            me = other.transform;
            onOff = 1f;
            Cmdpl1turret();
            Debug.Log("yessssssssssssssssssssssTANK");
            GetComponent<BoxCollider>().enabled = false;
            
        }

        if (other.tag == "player2tank")
        {
            onOff = 1f;
            GetComponent<BoxCollider>().enabled = false;
        }


    }



    public void FixedUpdate()
    {
        if (timer <= 0)
            GetComponent<BoxCollider>().enabled = true;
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
        // me must be set, either by a player1tank contact or in the inspector, before this runs;
        // the turret appears at that tank's position plus positionOffset.
        GameObject turret = Instantiate(turretp1, me.position + positionOffset, me.rotation);
        NetworkServer.Spawn(turret);
    }


    [Command]
    public void Cmdpl2turret()
    {
        GameObject turret = Instantiate(turretp2, transform.position + positionOffset, transform.rotation);
        NetworkServer.Spawn(turret);
    }







}

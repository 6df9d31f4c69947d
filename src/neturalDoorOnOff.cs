/*
 * Opens a neutral door when an object tagged player1target or player2target enters its box
 * trigger, and closes it once the collider comes back. The contact disables the collider and sets
 * onOff to 1. Update then plays open, untags the door and calls open(), which moves onOff to 2.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class neturalDoorOnOff : NetworkBehaviour
{
    Buildmanager buildmanager;
    public Animator door;
    public bool staying;
    public float onOff; 
    public Vector3 positionOffset;
    public Collider boxx;
    public bool buildonoff;
    GameObject currentturret;
    public float timer = 1f;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start()
    {
        door = GetComponent<Animator>();
        boxx = GetComponent<BoxCollider>();
    }


    public void Update()
    {
        
        if (onOff == 2f)
        {
            timer -= Time.deltaTime;
        }
        if (boxx.enabled == false && onOff ==1f )
        {
            door.Play("open");
            gameObject.tag = "Untagged";
            open();
        }

        if (boxx.enabled == true && onOff == 2f)
        {
            door.Play("close");
            gameObject.tag = "neutblock";
        }
      


    }



    void OnTriggerEnter(Collider other)
    {
        if (other.tag== "player1target")
        {
            GetComponent<BoxCollider>().enabled = false;
            onOff = 1f;
        }

        if (other.tag == "player2target")
        {
            GetComponent<BoxCollider>().enabled = false;
            onOff = 1f;
        }
    }

    /// <summary>
    /// Re-enables the collider on every physics step, so the next Update sees it on with onOff at
    /// 2, plays close and restores the neutblock tag.
    /// </summary>
    public void FixedUpdate()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
   
    public void open()
    {
        onOff = 2f;
        timer = 1f;

    }



}

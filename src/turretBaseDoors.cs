/*
 * Runs a turret-base door as a cycle held in onOff. A collider tagged turretTag inside the trigger
 * opens the door and untags the base. Once the box collider is enabled again, the door closes, a
 * red button shows and a 60 second lockout starts. When the lockout ends, the button turns grey,
 * the base is re-tagged and onOff returns to 0.
 */
using UnityEngine;
using UnityEngine.Networking;

public class turretBaseDoors : NetworkBehaviour {

    Buildmanager buildmanager;
    public Animator door;
    public bool staying;
    public GameObject turret;
    public Vector3 positionOffset;
    public Collider boxx;
    public bool buildonoff;
    GameObject currentturret;
    public GameObject floattext;
    /// <summary>
    /// Starts at 4, so the first Update tags the base and moves to the idle state 0.
    /// </summary>
    public float onOff = 4;
    public float timer = 1;
    public float shutdown;
    public Renderer button;
    public Color con = Color.green;
    public Color coff = Color.grey;
    public Color cbroken = Color.red;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start () {
        
        door = GetComponent<Animator>();
        boxx = GetComponent<BoxCollider>();
    }

	public void Update () {
        shutdown -= Time.deltaTime;
        if (onOff == 2)
        {
            timer -= Time.deltaTime;
        }
        // Closing waits until the box collider is enabled again, which FixedUpdate does every
        // physics step.
        if (boxx.enabled == false && onOff == 1)
        {
            
            door.Play("open");
            this.gameObject.tag = "Untagged";
            open();
            button.material.color = con;
        }
        if (boxx.enabled == true && onOff == 2)
        {
            door.Play("close");
            shutdown = 60;
            button.material.color = cbroken;
            onOff = 3;
        }
        if (onOff == 4)
        {
            this.gameObject.tag = "turretblockbase1";
            onOff = 0;
        }
        
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "turretTag")
        {
            GetComponent<BoxCollider>().enabled = false;
            onOff = 1;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        GetComponent<BoxCollider>().enabled = false;
    }
    public void FixedUpdate()
    {
        GetComponent<BoxCollider>().enabled = true;
        if (shutdown <= 0 && onOff == 3)
        {
            onOff = 4;
            button.material.color = coff;
        }
    }

    public void open()
    {
        onOff = 2;
        timer = 1;
    }
}

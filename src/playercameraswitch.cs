/*
 * Drives the local player. Start disables the script on remote copies and caches components and
 * the main camera. Update turns input into a look angle and a move direction, toggles the build
 * menu and the map view, and fires at a capped rate; FixedUpdate applies velocity and places the
 * camera. Firing runs server commands that spawn effects for all clients and apply raycast damage.
 */
using UnityEngine;
using UnityEngine.Networking;



public class playercameraswitch : NetworkBehaviour {




    public float bulletspeed = 30.0f;


    /// <summary>
    /// Shots per second; 15 leaves about 0.067 seconds between shots.
    /// </summary>
    public float firerate = 15.0f;
    public float range = 20.0f;
    public int damage = 20;

    private Buildmanager buildmanager;


    bool CameraUsed = true;
    public float walkspeed = 100.0f;

    public float minimumX = -60F;
    public float maximumX = 60F;

    public float minimumY = -360F;
    public float maximumY = -360F;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float speed = 4f;
    /// <summary>
    /// Speed while Left Shift is held; releasing Shift sets 300, not the starting 100.
    /// </summary>
    public float run = 500.0f;

    bool cameraonoff = true;

    public float Rotationofmouse = 10.0f;
    public float sensitivity2 = 5.0f;
    public float smoothing = 2.0f;



    [Header("My wepons")]
    public GameObject bullet;

    public GameObject shot1; 
  
    public GameObject gunshot1refrence;

    public GameObject muzzleflash;

    public GameObject impactEffect;
    public GameObject impactEffectRefrence;
    public Transform gunbarel;
    /// <summary>
    /// Game time before which another shot is refused; Update pushes it forward after each shot.
    /// </summary>
    public float nextTimeToFire = 0f;

    public AudioClip LaserShot;
    private AudioSource audioSource;

    public GameObject hpbar;
    public int hp = 0;

    private void Awake()
    {
        // Update dereferences this every frame, so the singleton must exist by the time Awake
        // runs.
        buildmanager = Buildmanager.instance;
    }



    public Transform mapcam;
    public Transform playercam;
    public Vector3 camerasetup;
    public Rigidbody rb;

    private Vector3 moveDirection;

    private float rotationX;
    private float rotationY;

    public GameObject body;

    public GameObject BuildUI;
    public bool buildmenuOnOff = false;
    public Camera firstPersonCamera;

    public Camera overheadCamera;
    private float cameraHeight = 5.0f;
    private float cameraDistance = 6.0f;

    private Rigidbody localRigidbody;     
    private Transform mainCamera;        
    private Transform mainCamera2;        
    private Vector3 cameraOffset;       
    private Vector2 mouseLook;           
    private Vector2 smoothV;

    public GameObject character;




    /// <summary>
    /// Called on the owning client but run on the server, so spawned objects reach every client and
    /// damage is applied there.
    /// </summary>
    [Command]

    public void CmdFire()
    {
        if (shot1 != null)
        {
            var shot = Instantiate(shot1, gunbarel.position, gunbarel.rotation);
            NetworkServer.Spawn(shot);
        }
        RaycastHit hit;
        // The ray follows body's forward, which MoveCamera matches to the camera, so it goes where
        // the player looks.
        if (Physics.Raycast(body.transform.position, body.transform.forward, out hit, range))
        {
            enemytankstats target = hit.transform.GetComponent<enemytankstats>();
            if (target != null)
            {
                target.takeDamage(damage);
            }
            if (impactEffect != null)
            {
                var impact = Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                NetworkServer.Spawn(impact);
            }

        }

    }



    [Command]
    public void Cmdmuzzleflash()
    {
        if (muzzleflash != null)
        {
            var mz = Instantiate(muzzleflash, gunbarel.position, gunbarel.rotation);
            NetworkServer.Spawn(mz);
        }
        
    }



    

	void Update () {
        
        // These are reassigned every frame, so inspector values for these prefab and sound fields
        // are overwritten.
        shot1 = gunshot1refrence;
        LaserShot = buildmanager.LaserShot;

        impactEffect = impactEffectRefrence;


        muzzleflash = buildmanager.playerMuzzlePrefab;

        bullet = buildmanager.playerbulletPrefab;

        // moveDirection is only recomputed here, so it keeps its last value while the build menu
        // or the map view is on.
        if (CameraUsed == true && buildmenuOnOff == false)
        {

            Cursor.lockState = CursorLockMode.Locked;
            float horz = Input.GetAxisRaw("Horizontal");
            float vert = Input.GetAxisRaw("Vertical");

            // Normalizing keeps diagonal input at length 1 instead of about 1.41.
            moveDirection = (horz * transform.right + vert * transform.forward).normalized;


            //camera movement
            rotationY += Input.GetAxis("Mouse X") * sensitivityY;
            rotationX += Input.GetAxis("Mouse Y") * sensitivityX;

            // Pitch is clamped and yaw is not: 55 plus a mouse step of 7.5 gives 62.5, which is
            // held at 60.
            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);

            transform.localEulerAngles = new Vector3(0f, rotationY, 0);
            mainCamera.localEulerAngles = new Vector3(-rotationX, rotationY, 0);

        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }


        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            walkspeed = run;
        }
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            walkspeed = 300;
        }

        //turn on off camera 
        if(Input.GetKeyDown("m"))
        {
            onoff();
        }


        //build menu on/off ctivate camera movement
        if(Input.GetKeyDown("b"))
        {
            buildonoff();
        }






        // Needs the button held, the cooldown passed, the build menu closed and the follow camera
        // on.
        if (Input.GetMouseButton(0) && Time.time >= nextTimeToFire && buildmenuOnOff == false && CameraUsed == true)
        {
            nextTimeToFire = Time.time + 1f / firerate;
            fire();
        }


        // Editor aid: draws a 500-unit blue line along the camera's forward in the Scene view.
        Vector3 fwd = mainCamera.TransformDirection(Vector3.forward) * 500;
        Debug.DrawRay(transform.position, fwd, Color.blue);

    }

    void FixedUpdate()
    {

        Moveme();



        //checks if the camera moves third person or birdeye view 
        if (CameraUsed)
        {
            MoveCamera();
        }

        if (!CameraUsed)
        {
            MapCamera();
        }   

    }

    void Start()
    {
        // Stops remote copies from reading this machine's input and moving the shared main camera.
        if (!isLocalPlayer)
        {
            enabled = false;
            return;
        }
        rb = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        character = gameObject;


        localRigidbody = GetComponent<Rigidbody>();


        // In the camera's local space: 5 up and 6 back from its anchor.
        cameraOffset = new Vector3(0, cameraHeight, -cameraDistance);
        mainCamera = Camera.main.transform;

        MoveCamera();
        overheadCamera = Camera.main;
    }



    public void Moveme()
    {
        //movement of the plyaer adds gravity 
        Vector3 gravity = new Vector3(0, rb.velocity.y, 0);
        // With walkspeed 300 and a 0.02 second step this gives 6 units per second; the saved
        // vertical speed is added back so gravity still acts.
        rb.velocity = moveDirection * walkspeed * Time.deltaTime;
        rb.velocity += gravity;
    }

    public void buildonoff()
    {
        //build menu on off sets gui on or off 
        if (buildmenuOnOff == false)
        {
            BuildUI.SetActive(true);
            buildmenuOnOff = true;
        }
        else if (buildmenuOnOff == true)
        {
            BuildUI.SetActive(false);
            buildmenuOnOff = false;
        }


    }


    public void onoff()
    {
        //turns camera movement on or off
        if (cameraonoff == false)
        {
            CameraUsed = true;
            cameraonoff = true;
        }
        else if(cameraonoff == true)
        {
            CameraUsed = false;
            cameraonoff = false;
        }
    }

    private void MoveCamera()
    {
        mainCamera.position = playercam.position;
        body.transform.rotation = mainCamera.transform.rotation;
        // Translate uses the camera's local axes, then LookAt turns it back to the anchor, so it
        // views from above and behind.
        mainCamera.Translate(cameraOffset);
        mainCamera.LookAt(playercam);
    }

    private void MapCamera()
    {
        mainCamera.position = mapcam.position;
        mainCamera.rotation = mapcam.rotation;
        mainCamera.Translate(cameraOffset);
        mainCamera.LookAt(mapcam);
    }



    public void fire()
    {
        CmdFire();
        Cmdmuzzleflash();
        // The sound plays only on the firing client, at 70 percent volume.
        audioSource.PlayOneShot(LaserShot, 0.7F);
    }



}

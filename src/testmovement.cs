/*
 * Controls the local player: mouse look, rigidbody walking and sprinting, legs turning with
 * strafing, health and stamina bars, and switching between a follow camera and a map camera. Start
 * strips the component from each non-local copy. Update handles look, menu keys and legs.
 * FixedUpdate reads movement input, runs the stamina timers, refreshes the bars and positions the
 * camera. Movement and cursor locking pause while the build or escape menu is open, or once
 * Buildmanager reports the game over.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class testmovement : NetworkBehaviour
{
    Buildmanager buildmanager;
    [Header("Camera controls")]
    public GameObject character;
    Rigidbody localRigidbody;
    Transform mainCamera;
    Transform mainCamera2;
    Vector3 cameraOffset;
    [SerializeField] float cameraHeight;
    [SerializeField] float cameraDistance;
    public bool Cameraforplayer = true;
    public bool cameraonoff = true;
    public Transform playercam;
    public GameObject body;
    public Camera camera;
    [Header("buildmenu and Map")]
    public GameObject BuildUI;
    public bool buildmenuOnOff;
    public Transform mapcam;
    public GameObject escUI;
    public GameObject GameoverUI;
    public int run;
    public float runtimer;
    public Image RunBar;
    Vector3 moveDirection;

    [Header("HP")]
    public float myhp;
    public Image hpbar;
    public GameObject hpUI;
    public GameObject runUI;
    public GameObject rocketammoUI;
    public GameObject suitUI;
    public GameObject gameendedUI;
    [Header("Movement speeds")]
    public float walkspeed = 400f;
    private float startrunt = 5f;
    public float rechargeRun = 5f;
    [Header("Rotation speeds")]
    public float minimumX = -60f;
    public float maximumX = 60f;
    public float minimumY = -360f;
    public float maximumY = -360f;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    private float rotationX;
    private float rotationY;
    public float minX = -90f;
    public float maxX = 90f;
    public Transform legsRotate;
    private float legsRot;
    public float newhp = 200f;

    [Header("scoreboard")]
    public int currentscore;

    public Text gettext;
    public int team;

    void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start()
    {
        if (!isLocalPlayer)
        {
            Destroy(this);
            return;
        }
        character = this.gameObject;
        localRigidbody = GetComponent<Rigidbody>();
        // The offset is applied in camera space: up by cameraHeight and back by cameraDistance,
        // placing the camera above and behind the anchor.
        cameraOffset = new Vector3(0, cameraHeight, -cameraDistance);
        mainCamera = Camera.main.transform;
        MoveCamera();
        runUI.SetActive(true);
        hpUI.SetActive(true);
        rocketammoUI.SetActive(true);

        runtimer = startrunt;

    }
    public void Update()
    {

        // The team is copied to Buildmanager every frame, so ImOnTeam follows this player.
        team = GetComponent<whatcolorami>().Iamplayer;

        buildmanager.ImOnTeam = team;

        if (Cameraforplayer == true && !BuildUI.activeSelf && !escUI.activeSelf && buildmanager.Gameover == 0)
        {
            Cursor.lockState = CursorLockMode.Locked;
            suitUI.SetActive(true);
            sensitivityX = buildmanager.mouseSensitivity;
            sensitivityY = buildmanager.mouseSensitivity;
            // Horizontal mouse movement drives yaw and vertical movement drives pitch. Pitch is
            // clamped to -60..60 and negated on the camera, so pushing the mouse up looks up.
            rotationY += Input.GetAxis("Mouse X") * sensitivityY;
            rotationX += Input.GetAxis("Mouse Y") * sensitivityX;

            rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
            transform.localEulerAngles = new Vector3(0, rotationY, 0);
            mainCamera.transform.localEulerAngles = new Vector3(-rotationX, rotationY, 0);

            Moveme();
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            BuildUI.SetActive(!BuildUI.activeSelf);
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            onoff();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            escUI.SetActive(true);
        }

        float yaw = transform.rotation.eulerAngles.y;
        // legsRot moves one degree per frame while A or D is held and returns one degree per frame
        // toward zero when released. For example, 30 frames of D give 30, then 30 more frames
        // settle it back.
        if (Input.GetKey(KeyCode.A))
        {
            legsRot -= 1f;
        }
        if (Input.GetKey(KeyCode.D))
        {
            legsRot += 1f;
        }

        if (legsRot < 0 && !Input.GetKey(KeyCode.A))
        {
            legsRot += 1f;
        }
        if (legsRot > 0 && !Input.GetKey(KeyCode.D))
        {
            legsRot -= 1f;
        }
        legsRot = Mathf.Clamp(legsRot, minX, maxX);
        // The legs ease toward the body yaw plus that offset, which is capped at ±90.
        legsRotate.transform.rotation = Quaternion.Slerp(legsRotate.transform.rotation, Quaternion.Euler(0, yaw + legsRot, 0), 2 * Time.deltaTime);



        currentscore = buildmanager.myhighscore;

    }
    void FixedUpdate()
    {
        if (Cameraforplayer == true && !BuildUI.activeSelf && !escUI.activeSelf && buildmanager.Gameover == 0)
        {
            Cursor.lockState = CursorLockMode.Locked;
            float horizontalmove = Input.GetAxisRaw("Horizontal");
            float verticalmove = Input.GetAxisRaw("Vertical");

            // Normalizing keeps diagonal input, such as (1, 1), from moving faster than a single
            // axis.
            moveDirection = (horizontalmove * transform.right + verticalmove * transform.forward).normalized;
            Moveme();
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }

        myhp = GetComponent<enemytankstats>().myhealth;

        // maxhealth is read statically from enemytankstats, so the bar scale is shared across
        // objects.
        hpbar.fillAmount = myhp / enemytankstats.maxhealth;
        RunBar.fillAmount = runtimer / startrunt;

        // Holding Shift with run at 0 sets speed 600 and drains runtimer from 5, resetting
        // rechargeRun to 5 meanwhile. Once runtimer reaches 0, run becomes 1 and blocks sprinting
        // until rechargeRun counts down to 0. runtimer refills at one unit per second only while
        // Shift is up and rechargeRun has reached 0.
        if (Input.GetKey(KeyCode.LeftShift) && run == 0)
        {
            walkspeed = 600f;
            if (runtimer > 0)
            {
                runtimer -= Time.deltaTime;
                rechargeRun = 5f;
            }
        }
        else
        {
            walkspeed = 400f;
            if (runtimer < startrunt && rechargeRun <= 0)
            {
                runtimer += Time.deltaTime;
            }
        }
        if (run == 0 && rechargeRun > 0)
        {
            rechargeRun -= Time.deltaTime;
        }
        if (runtimer <= 0)
        {
            run = 1;
        }
        if (run == 1)
        {
            rechargeRun -= Time.deltaTime;
        }
        if (rechargeRun <= 0)
        {
            run = 0;
        }


        if (Cameraforplayer == true)
        {
            MoveCamera();
        }
        if (Cameraforplayer == false)
        {
            MapCamera();
        }
    }
    public void Moveme()
    {
        // Keeping the current vertical velocity stops the horizontal move from overwriting gravity
        // and falling.
        Vector3 gravity = new Vector3(0, localRigidbody.velocity.y, 0);
        // Multiplying by deltaTime makes walkspeed a per-step factor: 400 at a 0.02 s fixed step
        // gives 8 units per second.
        localRigidbody.velocity = moveDirection * walkspeed * Time.deltaTime;
        localRigidbody.velocity += gravity;
    }
    private void MoveCamera()
    {
        mainCamera.position = playercam.position;
        // The body takes the camera's full rotation, pitch included, before the camera is pushed
        // back by the offset.
        body.transform.rotation = mainCamera.transform.rotation;
        mainCamera.Translate(cameraOffset);
        mainCamera.LookAt(playercam);
    }
    private void MapCamera()
    {
        suitUI.SetActive(false);
        mainCamera.position = mapcam.position;
        mainCamera.rotation = mapcam.rotation;
        mainCamera.Translate(cameraOffset);
        mainCamera.LookAt(mapcam);

    }

    public void onoff()
    {
        // The early returns stop the second check from undoing the first toggle.
        if (cameraonoff == false)
        {
            Cameraforplayer = true;
            cameraonoff = true;
            return;
        }
        if (cameraonoff == true)
        {
            Cameraforplayer = false;
            cameraonoff = false;
            return;
        }
    }
}

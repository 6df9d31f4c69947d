/*
 * Flies a networked jet through a cycle driven by Takeoff. At 0 it sits and reloads, at 2 it
 * follows an outbound waypoint chain, at 3 it steers toward the nearest enemy-tagged object, and
 * at 4 it follows a return chain back to 0. PathImOn picks the chains: landingNode and
 * LandingNode2 for 1, landingnode3 and landingnode4 for 2. UpdateTarget retargets twice a second,
 * Update steers, moves and fires by raycast, and shoot applies damage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
public class jetFlightpath : NetworkBehaviour {

    Buildmanager buildmanager;
    public float speed = 12f;
    public float rotatespeed = 5f;
    public Transform target;
    public Vector3 targetpos;
    public float PathImOn;
    public int random;
    public int route;
    public float turn = 3;
	public Transform spotted;
    [Header("Rockets/reload")]
    public int ammo = 4;
    public float reloadTimer = 5f;

    [Header("Takeoff")]
    public int Takeoff;
    public int wavepointindex = 0;

    public int wavepointindex2 = 0;


    [Header("SHOOTING***********************************")]
    [Header("Attributes")]
    public float Range = 1000f;

    public float FireRange=30f;
    public float firRate = 1f;
    private float fireCountdown;
    public int damage = 100;

    public float turnspeed = 10f;

    public GameObject impactEffect;
    public GameObject shot1;

    [Header("true = team 1 false = team 2")]
    public bool PlayerIAm = true;
    public string enemyTag = "Enemy";
    public Transform partToRotate;
    public Transform firepoint;
    public Transform firepoint2;

    public AudioClip LaserShot;
    public AudioSource audioSource;
    public AudioClip flyingSound;
    public bool flyingSoundeffect;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    // Use this for initialization
    public void Start()
    {
        speed = 5f;
        if (PathImOn == 1)
        {
            target = landingNode.points[0];
        }
        if (PathImOn == 2)
        {
            target = landingnode3.points[0];
        }

        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        audioSource = GetComponent<AudioSource>();
    }


    /// <summary>
    /// Picks the nearest object tagged enemyTag by straight-line distance. If there are none, or
    /// the nearest lies beyond Range, target becomes null, and Update then replaces it with the
    /// first landingnode4 point.
    /// </summary>
    void UpdateTarget()//pick player tank as enemy
    {
        if (Takeoff == 3)
        {

            GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
            float shortestDistance = Mathf.Infinity;
            GameObject nearestEnemy = null;

            foreach (GameObject enemy in enemies)
            {
                float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
                if (distanceToEnemy < shortestDistance)
                {
                    shortestDistance = distanceToEnemy;
                    nearestEnemy = enemy;
                }
            }
            if (nearestEnemy != null && shortestDistance <= Range)
            {
                target = nearestEnemy.transform;
            }
            else
                target = null;
        }

    }
    void Update()
    {
        // At Takeoff 3 a missing target falls back to a fixed point so the jet keeps moving. In
        // any other state a null target skips the whole frame, including reloading and firing.
        if (target == null && Takeoff == 3)
            target = landingnode4.points[0];
        if (target == null)
            return;
        Vector3 dir = target.position - transform.position;
        Quaternion lookRotation = Quaternion.LookRotation(dir);
        // Eases the turret toward the target by deltaTime times turnspeed each frame, and drops
        // roll so the turret only pitches and yaws.
        Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, lookRotation, Time.deltaTime * turnspeed).eulerAngles;
        partToRotate.rotation = Quaternion.Euler(rotation.x, rotation.y, 0f);
        if (Takeoff >= 2)
        {
            fly();
        }
        else
        {
            audioSource.Stop();
            flyingSoundeffect = false;
        }
        if (Takeoff >= 2)
            transform.Translate(Vector3.forward * speed * Time.deltaTime);

        if (Takeoff == 0)
        {
            reloadTimer -= Time.deltaTime;
        }

        // This check is not tied to a state, but reloadTimer only falls at Takeoff 0. So from 0
        // ammo the jet gains one rocket every five seconds and launches after about 20 seconds.
        if (reloadTimer <= 0)
        {
            ammo++;
            reloadTimer = 5f;
        }


        if (ammo >= 4 && Takeoff == 0)
        {


            waypointchangelaunch();

        }
        // The hit branch below sets ammo to 0, so the frame after a successful shot the jet
        // switches to its return chain.
        if (ammo <= 0 && Takeoff == 3)
        {

            waypointchangeback();

        }

        if (Takeoff == 2)
        {
            speed = 5f;
            if (Vector3.Distance(transform.position, target.position) <= 1f)
            {
                GetNextWaypoint();
            }

            Vector3 dir3 = target.position - transform.position;
            Quaternion lookRotation3 = Quaternion.LookRotation(dir3);
            Vector3 rotation3 = Quaternion.Lerp(transform.rotation, lookRotation3, Time.deltaTime * turn).eulerAngles;
            transform.rotation = Quaternion.Euler(rotation3.x, rotation3.y, rotation3.z);
        }
        if (Takeoff == 4)
        {
            speed = 12;
            // On the way back, turn grows by one per second up to about 20, tightening the turns;
            // GetNextWaypointReturn sets it straight to 20 at each waypoint.
            if (turn <= 20)
                turn += Time.deltaTime;
            if (Vector3.Distance(transform.position, target.position) <= 1f)
            {
                GetNextWaypointReturn();
            }
            Vector3 dir4 = target.position - transform.position;
            Quaternion lookRotation4 = Quaternion.LookRotation(dir4);
            Vector3 rotation4 = Quaternion.Lerp(transform.rotation, lookRotation4, Time.deltaTime * turn).eulerAngles;
            transform.rotation = Quaternion.Euler(rotation4.x, rotation4.y, rotation4.z);
        }
        // While hunting only yaw is kept, so the jet stays level whatever the height of its
        // target.
        if (Takeoff == 3)
        {
            speed = 15f;
            Vector3 dir5 = target.position - transform.position;
            Quaternion lookRotation5 = Quaternion.LookRotation(dir5);
            Vector3 rotation5 = Quaternion.Lerp(transform.rotation, lookRotation5, Time.deltaTime * turn).eulerAngles;
            transform.rotation = Quaternion.Euler(0f, rotation5.y, 0f);
        }

        // Fires only when the ray along partToRotate, within FireRange, hits an object that has
        // enemytankstats and carries enemyTag. The countdown is reset only when the ray hits
        // something, so with nothing in range the check repeats every frame.
        if (fireCountdown <= 0f)
        {
            RaycastHit hit;
            if (Physics.Raycast(partToRotate.transform.position, partToRotate.transform.forward, out hit, FireRange))
            {
                enemytankstats e = hit.transform.GetComponent<enemytankstats>();

                if (e != null)
                {
                    if (hit.transform.tag == enemyTag)
                    {
                        Debug.Log("hit");
                        shoot();
                        ammo = 0;
                        target = landingnode4.points[0];
                    }
                    else
                        e = null;
                }

                fireCountdown = 1f / firRate;
            }
        }
        fireCountdown -= Time.deltaTime;


        Vector3 fwd = partToRotate.transform.TransformDirection(Vector3.forward) * 50;
        Debug.DrawRay(transform.position, fwd, Color.green);

    }
    /// <summary>
    /// At the last outbound point the state becomes 3 and the index resets to 0, but the increment
    /// below still runs. With four points, index 3 switches to hunting and aims at point 1 until
    /// UpdateTarget replaces the target.
    /// </summary>
    void GetNextWaypoint()
    {
        if (PathImOn == 1 && Takeoff == 2)
        {
            if (wavepointindex >= landingNode.points.Length - 1)
            {
                Takeoff = 3;
                wavepointindex = 0;
                turn = 0.7f;
            }
            wavepointindex++;
            target = landingNode.points[wavepointindex];
        }
        if (PathImOn == 2 && Takeoff == 2)
        {
            if (wavepointindex >= landingnode3.points.Length - 1)
            {
                Takeoff = 3;
                wavepointindex = 0;
                turn = 0.7f;
            }
            wavepointindex++;
            target = landingnode3.points[wavepointindex];
        }
    }
    /// <summary>
    /// Follows the same pattern as GetNextWaypoint: at the last return point Takeoff drops to 0 and
    /// the index ends at 1, so the grounded jet aims at point 1 while it reloads.
    /// </summary>
    void GetNextWaypointReturn()
    {
        if (PathImOn == 1 && Takeoff == 4)
        {
            if (wavepointindex2 >= LandingNode2.points.Length - 1)
            {
                Takeoff = 0;
                wavepointindex2 = 0;
            }
            turn = 20;
            wavepointindex2++;
            target = LandingNode2.points[wavepointindex2];
        }
        if (PathImOn == 2 && Takeoff == 4)
        {
            if (wavepointindex2 >= landingnode4.points.Length - 1)
            {
                Takeoff = 0;
                wavepointindex2 = 0;
            }
            turn = 20;
            wavepointindex2++;
            target = landingnode4.points[wavepointindex2];
        }
    }

    void waypointchangelaunch()
    {
        wavepointindex = 0;
        if (PathImOn == 1)
        {
            target = landingNode.points[0];
            Takeoff = 2;
        }
        if (PathImOn == 2)
        {
            target = landingnode3.points[0];
            Takeoff = 2;
        }
    }
    void waypointchangeback()
    {
        wavepointindex2 = 0;
        if (PathImOn == 1)
        {
            target = LandingNode2.points[0];
            Takeoff = 4;
        }
        if (PathImOn == 2)
        {
            target = landingnode4.points[0];
            Takeoff = 4;
        }
    }
    void fly()
    {

        audioSource = GetComponent<AudioSource>();

        if (!flyingSoundeffect)
            audioSource.PlayOneShot(flyingSound, 0.1f);
        flyingSoundeffect = true;
    }
    /// <summary>
    /// Spawns shot1 at both firepoints, then repeats the raycast to apply damage and to place
    /// impactEffect facing out along the hit surface's normal; the laser sound plays only on a hit.
    /// </summary>
    void shoot()
    {
        Instantiate(shot1, firepoint.position, firepoint.rotation);
        Instantiate(shot1, firepoint2.position, firepoint2.rotation);
        RaycastHit hit;
        if (Physics.Raycast(partToRotate.transform.position, partToRotate.transform.forward, out hit, FireRange))
        {
            enemytankstats e = hit.transform.GetComponent<enemytankstats>();

            if (e != null)
            {
                e.takeDamage(damage);
            }



            Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
           
            

            audioSource = GetComponent<AudioSource>();
            audioSource.PlayOneShot(LaserShot, 0.7f);
        }
    }
}

/*
 * Aims and fires at the nearest object carrying enemyTag. Twice per second UpdateTarget picks the
 * closest tagged object within Range. Update turns partToRotate toward it and calls shoot once the
 * fire countdown has run out and a ray along the barrel meets an enemy. shoot spawns the role's
 * projectile and muzzle effect, applies damage to what the ray hits and plays a sound; the amIFF
 * role also draws a laser line. Effect prefabs are refreshed from Buildmanager each frame that has
 * a target.
 */
using UnityEngine;
using UnityEngine.Networking;

public class turretinfo : MonoBehaviour {

    Buildmanager buildmanager;
    public Transform target;
    private float fireCountdown = 0f;
    [Header("Attributes")]
    public float Range = 20f;
    public float firRate = 1f;
    public GameObject TurretBullet;
    public GameObject impactEffect;
    [Header("true = team 1 false = team 2")]
    public bool PlayerIAm = true;
    public string enemyTag = "Enemy";
    public float turnspeed = 5f;
    public float impact = 2f;
    public float bulletspeed = 30f;
    public int damage = 20;

    //Laser Bool
    [Header ("Laser")]
    public bool laserOnOff = false;
    public LineRenderer lineRenderer;
    public Vector3 laserpositionOffset;
    
    public AudioClip LaserShot;
    private AudioSource audioSource;

    public Transform partToRotate;
    public GameObject bulletprefab;
    public GameObject muzzprefab;
    public Transform firepoint;
    public bool amITank = false;
    public GameObject tankshot1;
    public bool amITurret = false;
    public GameObject turretshot1;
    public bool amIscout = false;
    public GameObject scoutshot1;
    public bool amIFF = false;
    public GameObject FFshot1;
    
    

    private void Awake()
    {
        buildmanager = Buildmanager.instance;
    }

    void Start() {

        // The tag search runs every 0.5 s, so target can lag up to half a second behind enemy
        // movement.
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        audioSource = GetComponent<AudioSource>();
    }
    void UpdateTarget()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestdistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in enemies)
        {
            float distancetoenemy = Vector3.Distance(transform.position, enemy.transform.position);
            // Strict less-than keeps the first of equally distant enemies.
            if (distancetoenemy < shortestdistance)
            {
                shortestdistance = distancetoenemy;
                nearestEnemy = enemy;
            }

            
        }
        
        // Only the nearest enemy is checked against Range, so an enemy just outside range clears
        // target.
        if (nearestEnemy != null && shortestdistance <= Range)
        {
            target = nearestEnemy.transform;
        }
        else {
            target = null;
        }
    }
    void Update()
    {
        if (target == null)
        {
            return;
        }

        // impact drains only while a target exists, limiting impact effects in shoot to one per 2
        // seconds.
        impact -= Time.deltaTime;
        muzzprefab = buildmanager.muzzPrefab;
        scoutshot1 = buildmanager.scoutshot;
        tankshot1 = buildmanager.tankshot;
        turretshot1 = buildmanager.turretshot;
        Vector3 dir = target.position - transform.position;
        Quaternion lookRotation = Quaternion.LookRotation(dir);
        Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, lookRotation, Time.deltaTime * turnspeed).eulerAngles;
        // Roll is zeroed so the rotating part stays upright while it yaws and pitches.
        partToRotate.rotation = Quaternion.Euler(rotation.x, rotation.y, 0);
        RaycastHit Hitter;

        if (fireCountdown <= 0 )
        {
            // The turret fires only when the barrel itself points at something in range. Without a
            // hit the countdown keeps dropping, so the shot goes on the first hit.
            if (Physics.Raycast(partToRotate.transform.position, partToRotate.transform.forward, out Hitter, Range))
            {
                    
                    enemytankstats enemyStats = Hitter.transform.GetComponent<enemytankstats>();
                    if (enemyStats != null) {
                        if(Hitter.transform.tag == enemyTag) {
                            shoot();
                            if (enemyStats != null && amIFF == true)
                            {
                            if (lineRenderer.enabled == false)
                            {
                                lineRenderer.enabled = true;
                            }
                            laser();
                            }
                        }
                    else {
                            enemyStats = null;
                        }
                    }
                    // Hides the laser when the ray meets something without enemytankstats or with
                    // another tag, since enemyStats is cleared in that case.
                    if (enemyStats == null && amIFF == true && lineRenderer.enabled == true)
                    {
                        lineRenderer.enabled = false;
                    }
                    // Converts shots per second into a delay: firRate 2 gives 0.5 s between shots.
                    fireCountdown = 1 / firRate;

            }

        }
        fireCountdown -= Time.deltaTime;
        // Draws a line along the barrel in the Scene view to show the aim.
        Vector3 forward = partToRotate.TransformDirection(Vector3.forward) * 500;
        Debug.DrawRay(transform.position, forward, Color.green);
    }
    void laser()
    {
        if (amIFF == true)
        {
            lineRenderer.SetPosition(0, firepoint.position);
            lineRenderer.SetPosition(1, target.position + laserpositionOffset);

            Instantiate(impactEffect, target.position + laserpositionOffset, target.rotation);
        }
    }

    void shoot()
    {
        // The role flags are independent, so enabling more than one spawns several shots.
        if (amIscout == true) {
            Instantiate(scoutshot1, firepoint.position, firepoint.rotation);
        }
        if (amITank == true)
        {
            Instantiate(tankshot1, firepoint.position, firepoint.rotation);
        }
        if (amITurret == true)
        {
             Instantiate(turretshot1, partToRotate.position, partToRotate.rotation);
        }
        RaycastHit hit;
        // Damage comes from this ray hit, cast along the same barrel as the check in Update.
        if (Physics.Raycast(partToRotate.transform.position, partToRotate.transform.forward, out hit, Range)) {

            enemytankstats enemyStats = hit.transform.GetComponent<enemytankstats>();
            if(enemyStats != null)
            {
                enemyStats.takeDamage(damage);
            }
            if (impact <= 0)
            {
                Instantiate(impactEffect, hit.point, Quaternion.LookRotation(hit.normal));
                impact = 2f;
            }
        }
        Instantiate(muzzprefab, firepoint.position, firepoint.rotation);
        // Only non-laser roles play the shot clip, at 0.7 volume.
        if (amIFF == false) {
            audioSource = GetComponent<AudioSource>();
            audioSource.PlayOneShot(LaserShot, 0.7f);

        }

    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, Range);
    }
}

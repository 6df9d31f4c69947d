/*
 * Turns a helicopter toward the nearest object tagged enemyTag within Range and fires at it.
 * UpdateTarget sets target every half second, and Update rotates toward it each frame. Once the
 * cooldown runs out, Update raycasts forward. Only a hit on an enemytankstats object carrying
 * enemyTag calls shoot, which spawns two shots, deals damage, places an impact effect and plays
 * the laser sound.
 */
using UnityEngine;

public class helicopterShooting : MonoBehaviour
{
    Buildmanager buildmanager;
    [Header("Attributes")]
    public float Range = 20f;
    public float firRate = 1f;
    public int damage = 20;
    public float turnspeed = 10f;
    public Transform target;
    /// <summary>
    /// Seconds left before the next shot check. It is reset to 1 / firRate, so firRate 2 gives 0.5
    /// s.
    /// </summary>
    private float fireCountdown = 0f;
    public GameObject impactEffect;
    public GameObject shot1;
    public AudioClip LaserShot;
    AudioSource audioSource;


    [Header("true = team 1 false = team 2")]
    public bool PlayerIAm = true;

    public string enemyTag = "Enemy";
    public Transform firepoint;
    public Transform firepoint2;
    void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    void Start()
    {
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        audioSource = GetComponent<AudioSource>();
        
     
        
    }
    void UpdateTarget()
    {
        
            
        
        // A linear scan keeps the closest tagged object. If there is none, or the closest is
        // beyond Range, target becomes null and Update does nothing. With enemies at 15 and 25 and
        // Range 20, it picks the one at 15.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestDistance = Mathf.Infinity;
        GameObject NearestEnemy = null;
      
            foreach (GameObject enemy in enemies)
            {
                float distancetoenemy = Vector3.Distance(transform.position, enemy.transform.position);
                if (distancetoenemy < shortestDistance)
                {
                    shortestDistance = distancetoenemy;
                    NearestEnemy = enemy;

                }

            }
            if (NearestEnemy != null && shortestDistance <= Range)
            {
                target = NearestEnemy.transform;

            }
            else
            {
                target = null;
            }
        
        
    }
    // Update is called once per frame
    void Update()
    {
        if (target == null)
            return;

        Vector3 dir = target.position - transform.position;
        Quaternion lookRotation = Quaternion.LookRotation(dir);
        // Lerping by deltaTime * turnspeed eases toward the target, closing about a sixth of the
        // gap per frame at 60 fps with turnspeed 10. Roll is then zeroed.
        Vector3 rotation = Quaternion.Lerp(transform.rotation, lookRotation, Time.deltaTime * turnspeed).eulerAngles;
        transform.rotation = Quaternion.Euler(rotation.x, rotation.y, 0f);

        RaycastHit hit;
        // The cooldown resets when the ray hits anything within Range, enemy or not. With no hit,
        // the check repeats next frame.
        if(fireCountdown <= 0f)
        {
            if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
            {
               

                enemytankstats Enemytankstats = hit.transform.GetComponent<enemytankstats>();
                if (Enemytankstats != null)

                {
                    if (hit.transform.tag == enemyTag)
                    {
                        Debug.Log("hit");
                        shoot();
                    }
                    else
                    {
                        Enemytankstats = null;
                    }
                }

                fireCountdown = 1f / firRate;
            }
        }
        fireCountdown -= Time.deltaTime;
        Vector3 forward = transform.TransformDirection(Vector3.forward) * 500;
        Debug.DrawRay(transform.position, forward, Color.green);
    }

    void shoot()
    {
        
        
        Instantiate(shot1, firepoint.position, firepoint.rotation);
        Instantiate(shot1, firepoint2.position, firepoint2.rotation);
        RaycastHit hit;



        // shoot casts its own ray, so damage and the impact effect go to whatever that ray hits.
        // The sound plays only on a hit.
        if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
        {
            enemytankstats Enemytankstats = hit.transform.GetComponent<enemytankstats>();
            
            if(Enemytankstats != null)
            {
                Enemytankstats.takeDamage(damage);
            }

            Instantiate(impactEffect,hit.point,Quaternion.LookRotation(hit.normal));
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

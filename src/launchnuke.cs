/*
 * Moves a missile along one of two waypoint paths. At the last waypoint the server spawns nukeboom
 * over the network and the missile destroys itself. PathImOn, synced from the server, selects
 * nukewaypoints (1) or nukewaypoints2 (2) in Start; any other value leaves target unset. Update
 * moves toward and faces the current waypoint, and GetNextWaypoint advances the index.
 */
using UnityEngine;
using UnityEngine.Networking;

public class launchnuke : NetworkBehaviour
{
    Buildmanager buildmanager;

    public Transform spotted;
    private Transform target;

    public float speed = 2f;
    public float incresespeed = 4f;
    public float rotatespeed = 5f;
    [SyncVar]
    public float PathImOn;
    [SyncVar]
    public int random;
    private int wavepointindex = 0;
    public GameObject nukeboom;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
    }
    
    void Start()
    {
        if (PathImOn == 1)
        {
         target = nukewaypoints.points[0];
        }
        if(PathImOn == 2)
        {
         target = nukewaypoints2.points[0];
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // incresespeed works as a delay. With the default 4, the missile moves at speed 2 for four
        // seconds and at 15 from then on.
        incresespeed -= Time.deltaTime;
        if (incresespeed <= 0)
        {

            speed = 15f;
        }

        Vector3 dir = target.position - transform.position;
        transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);
        if (Vector3.Distance(transform.position, target.position) <= 0.4f)
        {
            GetNextWaypoint();
        }
        
        Vector3 targetDir = target.position - transform.position;
        Quaternion targetRot = Quaternion.LookRotation(targetDir); 
        transform.rotation = targetRot;
    }
    void GetNextWaypoint()
    {
        if (PathImOn == 1)
        {
            // The last waypoint (index Length - 1) triggers the explosion; with 4 points, the
            // missile explodes on reaching points[3]. The return stops the index from running past
            // the array.
            if (wavepointindex >= nukewaypoints.points.Length - 1)
            {
                if (isServer)
                {
                    nukeboom = Instantiate(nukeboom, transform.position, transform.rotation);
                    NetworkServer.Spawn(nukeboom);
                }
                Destroy(gameObject);
                return;
            }


            wavepointindex++;
            target = nukewaypoints.points[wavepointindex];
        }
        if (PathImOn == 2)
        {
            
            if (wavepointindex >= nukewaypoints2.points.Length - 1)
            {
                if (isServer)
                {
                    nukeboom = Instantiate(nukeboom, transform.position, transform.rotation);
                    NetworkServer.Spawn(nukeboom);
                }
                Destroy(gameObject);
                return;
            }


            wavepointindex++;
            target = nukewaypoints2.points[wavepointindex];
        }



    }
   
 
}

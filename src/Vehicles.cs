/*
 * Drives a unit along one of eight waypoint routes held in static arrays. PathImOn picks a group
 * of four routes, and the synchronized random value picks one route within that group, first in
 * Start and again at each waypoint step. Update moves toward the current target at constant speed,
 * advances when within 0.4 units, and turns smoothly to face the target. Awake reads random from
 * Buildmanager, so that value must be set before the unit is created.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Vehicles : NetworkBehaviour {

    Buildmanager buildmanager;
    public float turn = 10f;
    public float speed = 2f;
    public float rotatespeed = 10f;
    [SyncVar]
    public int random;
    public float PathImOn;
    private Transform target;
    private int wavepointindex = 0;

    public void Awake()
    {
        buildmanager = Buildmanager.instance;
        random = buildmanager.random2;
    }


    void Start()
    {
        // Only the values 1 and 2 select a route group. The waypoint arrays must already be filled
        // by their Awake calls.
        if (PathImOn == 1)
        {
            if (random <= 250)
            {
                target = waypoints.points[0];
            }
            if (random > 250 && random < 500)
            {
                target = Waypoints2.points[0];
            }
            if (random >= 500 && random < 750)
            {
                target = Waypoints3.points[0];
            }
            if (random >= 750)
            {
                target = Waypoints7.points[0];
            }
        }
        if (PathImOn == 2)
        {
            if (random <= 250)
            {
                target = waypoints4.points[0];
            }
            if (random > 250 && random < 500)
            {
                target = Waypoints5.points[0];
            }
            if (random >= 500 && random < 750)
            {
                target = Waypoints6.points[0];
            }
            if (random >= 750)
            {
                target = Waypoints8.points[0];
            }
        }
    }

    void Update()
    {
        Vector3 dir = target.position - transform.position;
        // Normalizing keeps the pace at speed units per second, whatever the distance to the
        // target.
        transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

        // At the last waypoint GetNextWaypoint returns without a change, so the unit keeps closing
        // on that final point.
        if (Vector3.Distance(transform.position, target.position) <= 0.4f)
        {
            GetNextWaypoint();
        }

        Vector3 dir2 = target.position - transform.position;
        Quaternion targetrotaion = Quaternion.LookRotation(dir2);

        // Lerp with Time.deltaTime * turn eases the heading. With turn 10 and 0.02 s frames, it
        // closes a fifth of the remaining angle each frame.
        Vector3 rot = Quaternion.Lerp(transform.rotation, targetrotaion, Time.deltaTime * turn).eulerAngles;
        this.transform.rotation = Quaternion.Euler(rot.x, rot.y, rot.z);

    }

    void GetNextWaypoint()
    {
        if (PathImOn == 1)
        {
            if (random <= 250)
            {
                // The return leaves the whole method and keeps the index on the final point. Only
                // one band matches, because random does not change here.
                if (wavepointindex >= waypoints.points.Length - 1)
                {
                    return;
                }
                wavepointindex++;
                target = waypoints.points[wavepointindex];
            }
            if (random > 250 && random < 500)
            {
                if (wavepointindex >= Waypoints2.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints2.points[wavepointindex];
            }
            if (random >= 500 && random < 750)
            {
                if (wavepointindex >= Waypoints3.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints3.points[wavepointindex];
            }
            if (random >= 750)
            {
                if (wavepointindex >= Waypoints7.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints7.points[wavepointindex];
            }

        }
        if (PathImOn == 2)
        {
            if (random <= 250)
            {
                if (wavepointindex >= waypoints4.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = waypoints4.points[wavepointindex];
            }
            if (random > 250 && random < 500)
            {
                if (wavepointindex >= Waypoints5.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints5.points[wavepointindex];
            }
            if (random >= 500 && random < 750)
            {
                if (wavepointindex >= Waypoints6.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints6.points[wavepointindex];
            }
            if (random >= 750)
            {
                if (wavepointindex >= Waypoints8.points.Length - 1)
                {
                    return;

                }
                wavepointindex++;
                target = Waypoints8.points[wavepointindex];
            }
        }

    }
}

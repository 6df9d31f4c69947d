/*
 * Flies an aircraft around one of two waypoint loops, marker1 or marker2, chosen by PathImOn (1 or
 * 2). Start aims it at the first point of that loop. Each Update moves it toward the current point
 * at speed and snaps its rotation to face that point. Once within 0.5 units, GetNextWaypoint picks
 * the next point. Movement stops entirely while the attached helicopterShooting has a target.
 */
using UnityEngine.Networking;
using UnityEngine;

public class flightpath : NetworkBehaviour
{

	private Buildmanager buildmanager;

	public int random;
	public int route;

	public float speed = 2f;
	public float rotatespeed = 5f;

	private Transform target;
	public int wavepointindex;

	public float PathImOn;

	public Transform spotted;

	public void Awake()
	{

		this.buildmanager = Buildmanager.instance;

		route = buildmanager.random1;

	}

	void Start()
	{

			if (PathImOn == 1)
        {
			target = marker1.points[0];
        }

			if (PathImOn == 2)
        {
			target = marker2.points[0];
        }
	}

	void Update()
	{



		route = buildmanager.random1;


		spotted = GetComponent<helicopterShooting>().target;


		// With a spotted target the aircraft hovers in place, leaving aiming to
		// helicopterShooting.
		if (spotted == null)
        {
		Vector3 dir = target.position - transform.position;
		transform.Translate(dir.normalized * speed * Time.deltaTime, Space.World);

		if (Vector3.Distance(transform.position, target.position) <= 0.5f)
		{
			GetNextWaypoint();
		}

		Vector3 targetDir = target.position - transform.position;

		Quaternion lookRotation = Quaternion.LookRotation(targetDir);

		transform.rotation = lookRotation;

		}
        else
        {
				return;
        }

	}

	void GetNextWaypoint()
	{

			if (PathImOn == 1)
        {


			// Wraps at the last point: with 4 points, index 3 resets to 0 and is then incremented
			// to 1, so point 0 is only visited at the start.
			if (wavepointindex >= marker1.points.Length - 1)
		{
			wavepointindex = 0;
		}

		wavepointindex++;
		target = marker1.points[wavepointindex];
	}

			if (PathImOn == 2)
        {


			if (wavepointindex >= marker2.points.Length - 1)
		{
			wavepointindex = 0;
		}

		wavepointindex++;
		target = marker2.points[wavepointindex];
	}
	}

	}

/*
 * Stores this object's children, in hierarchy order, in the static points array that Vehicles
 * follows as a route.
 */
using UnityEngine;

public class waypoints4 : MonoBehaviour {
    public static Transform[] points;

    private void Awake()
    {
        points = new Transform[transform.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i);
        }
    }
    void Update()
    {

    }
}

/*
 * On Awake, copies this object's children into a static array in hierarchy order; jetFlightpath
 * follows them as the path 1 outbound route.
 */
using UnityEngine;

public class landingNode : MonoBehaviour {

    public static Transform[] points;

    void Awake ()
    {
        points = new Transform[transform.childCount];
        for(int i=0; i < points.Length; i++)
        {
            points[i] = transform.GetChild(i);
        }
    }
    void Update()
    {

    }
}

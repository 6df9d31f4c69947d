using UnityEngine;

public class hitbyray : MonoBehaviour {
    public Collider left;
    // Use this for initialization
    void Start () {
	
	}

    public void HitByRay()
    {
        Debug.Log("left hit by a Ray");
        
    }

    // Update is called once per frame
    void Update () {
	
	}
}

using UnityEngine;

public class hitbyrayright : MonoBehaviour {
    public Collider right;
    // Use this for initialization
    void Start () {
	
	}

    public void HitByRay()
    {
        Debug.Log("right hit by a Ray");
        
    }

    // Update is called once per frame
    void Update () {
	
	}
}

using UnityEngine;

public class destroyme : MonoBehaviour {

	// Use this for initialization
	public void Start () {
        Destroy(gameObject, 12f);
	}

}

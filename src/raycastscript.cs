using UnityEngine;

public class raycastscript : MonoBehaviour {

	public GameObject clickMarker;
	public int layerMask;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey("m"))
		{
		}


	}
}

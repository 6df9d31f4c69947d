/*
 * Pans an overhead camera across world X and Z with WASD or when the mouse is within
 * panborderthickness pixels of a screen edge. The scroll wheel changes its height, clamped to the
 * range minY to maxY, and Escape toggles all of this on and off.
 */
using UnityEngine;

public class cameracontroller : MonoBehaviour {
	bool dontmove = true;
	public float panspeed = 30f;
	public float panborderthickness = 10f;
	public float scrollspeed = 5f;

	public float minY = 10f;
	public float maxY = 30f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The toggle runs before the early return, so Escape can unfreeze the camera.
            dontmove = !dontmove;
        }
        //if camera is off the camera cannot move
        if(dontmove == false)
        {
            return;
        }

		if(Input.GetKeyDown("u"))
		{
			// Disabling this component stops Update entirely, so Escape cannot turn it back on.
			GetComponent<cameracontroller>().enabled = false;
		}
		//WASD moves camera
		if(Input.GetKey("w") || Input.mousePosition.y >= Screen.height - panborderthickness)
		{
			transform.Translate(Vector3.forward * panspeed * Time.deltaTime, Space.World);
		}

		if(Input.GetKey("s") || Input.mousePosition.y <= panborderthickness)
		{
			transform.Translate(Vector3.back * panspeed * Time.deltaTime, Space.World);
		}
		if(Input.GetKey("d") || Input.mousePosition.x >= Screen.width - panborderthickness)
		{
			transform.Translate(Vector3.right * panspeed * Time.deltaTime, Space.World);
		}
		if(Input.GetKey("a") || Input.mousePosition.x <= panborderthickness)
		{
			transform.Translate(Vector3.left * panspeed * Time.deltaTime, Space.World);
		}
        // Zooming in and out with mouse
		float scroll = Input.GetAxis("Mouse ScrollWheel");

		Vector3 pos = transform.position;

		// Scrolling up lowers the camera: a scroll of 0.1 at speed 5 and delta 0.02 moves it down
		// 0.1×200×5×0.02 = 2 units.
		pos.y -= scroll * 200f * scrollspeed * Time.deltaTime;
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		transform.position = pos;
	}
}

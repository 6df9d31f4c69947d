using UnityEngine.Networking;
using UnityEngine;

public class CamLook : NetworkBehaviour {
	private Buildmanager buildmanager;
	private Vector2 mouseLook;
	private Vector2 smoothV;
	public GameObject character;
	public float sensitivity = 5.0f;
	public float smoothing = 2.0f;
	bool camon = true;
	bool camon2 = true;

	void Awake()
	{
		buildmanager = Buildmanager.instance;
		character = transform.parent.gameObject;
	}

	// Use this for initialization
	void Start()
	{

		character = this.gameObject;
		buildmanager = Buildmanager.instance;
	}

	// Update is called once per frame
	void Update()
	{
		if (!isLocalPlayer)
		{
			return;
		}
		//turns off mouse camera script turned off when console is up
		if (Input.GetKeyDown("b"))
		{
			buildmanager.resume++;
		}

		if (buildmanager.resume == 1)
		{
			camon = false;
		}
		if (buildmanager.resume == 2)
		{
			camon = true;
			buildmanager.resume = 0;
		}
		if(buildmanager.mapview)
		{
			camon2 = false;
		}
		if (!buildmanager.mapview)
		{
			camon2 = true;
		}
		if (camon == true && camon2 == true)
		{
		}
	}
}

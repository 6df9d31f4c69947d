/*
 * When this object enters a trigger tagged turretblock, it remembers that block and asks the
 * server to spawn the turret prefab there for all clients, offset by positionOffset and using the
 * block's rotation.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class tankgrabturret : NetworkBehaviour {
	Buildmanager buildmanager;

	public Transform meh;
	public bool Bdown;

	public Vector3 positionOffset;

	public GameObject turret;

	public void Awake () {
		buildmanager = Buildmanager.instance;
	}

	// Use this for initialization
	public void Start () {


		if (!isLocalPlayer) {
			return;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other ) {
		if (other.tag == "turretblock"){
			meh = other.transform;
			CmdSpawnturret ();

		}

	}
		
	[Command]
	public void CmdSpawnturret(){
		GameObject spawned = Instantiate (turret, meh.position + positionOffset, meh.rotation);
		NetworkServer.Spawn (spawned);
		Bdown = false;
	}
}

/*
 * Handles a networked player's two weapons. On the owning client, FixedUpdate reads the mouse and
 * rate-limits shots. It picks a fire command from the team's upgrade level on the shared build
 * manager. Each command runs on the server. It spawns the projectile and muzzle flash for all
 * clients, casts a ray from the barrel to find a hit, damages any enemytankstats there and spawns
 * an impact effect. The same loop keeps the ammo text, damage and fire rate in step with the
 * team's upgrades.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class playershoot : NetworkBehaviour {

	Buildmanager buildmanager;

	/// <summary>
	/// Player number from whatcolorami, refreshed every Update. It selects which team's upgrade and
	/// ammo counters on the build manager are used.
	/// </summary>
	int player;

	[Header("Wepon controller")]
	public GameObject shot1;
	public GameObject shot1upgrade;
	public GameObject gunshot1refrence;
	public GameObject muzzleflash;
	public GameObject impactEffect;
	public GameObject impactEffectRefrence;
	public Transform gunbarel;
	public Transform gunbarel2;
	public float bulletspeed = 30f;
	public float firerate = 3f;
	public float range = 20f;
	public int damage = 10;
	/// <summary>
	/// Earliest Time.time for the next main-gun shot; starting at 0 lets the first click fire at
	/// once.
	/// </summary>
	float nextTimeToFire = 0;
	public AudioClip LaserShot;
	public AudioClip LaserShot2;
	public AudioClip rocketShot;
	AudioSource audioSource;
	public GameObject body;

	[Header("second wepon")]
	public GameObject rocketshot1;
	public Transform gunbarel3;
	public GameObject rocketmuzzleflash;
	public GameObject rocketimpactEffect;
	public int rocketammo;
	public float rocketspeed = 30f;
	public float rocketfirerate = 5f;
	float nextTimeToFire2 = 0;
	public int damage2 = 50;
	public Text ammoamount;

	[Header("Money amounts")]
	public int cash;
	public Text cashtext;
	public int turrectCost = 500;
	public int tankCost = 200;
	public int ScoutCost = 50;

	[Header("Tank spawn")]
	public int tankamount;
	public Text tankAmountText;
	public int scoutamount;
	public Text scoutAmountText;
	public float tanktimer = 2f;


	public GameObject BuildUI;
	public GameObject escUI;
	public GameObject optionsUI;
	Transform mainCamera;
	bool camera4player = true;
	bool buildmode;

	void Awake(){

		buildmanager = Buildmanager.instance;
		shot1 = gunshot1refrence;
		LaserShot = buildmanager.LaserShot;
		impactEffect = impactEffectRefrence;
		muzzleflash = buildmanager.playerMuzzlePrefab;
		audioSource = GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start () {
		shot1 = gunshot1refrence;
		LaserShot = buildmanager.LaserShot;
		impactEffect = impactEffectRefrence;
		muzzleflash = buildmanager.playerMuzzlePrefab;
		audioSource = GetComponent<AudioSource> ();

	}
	
	// Update is called once per frame
	void Update () {

		// Refreshed every frame so FixedUpdate and the fire commands see the current player number
		// and the latest shared prefab and sound references.
		player = GetComponent<whatcolorami> ().Iamplayer;
		shot1 = gunshot1refrence;
		LaserShot = buildmanager.LaserShot;
		impactEffect = impactEffectRefrence;
		muzzleflash = buildmanager.playerMuzzlePrefab;
		audioSource = GetComponent<AudioSource> ();

	}


	void FixedUpdate(){
		
		// Only the owning client reads input; other copies of this player skip all firing and HUD
		// updates.
		if (!isLocalPlayer) {
			return;
		}

		testmovement testmov = GetComponent<testmovement> ();
		buildmode = testmov.buildmenuOnOff;
		camera4player = testmov.Cameraforplayer;

		if (Input.GetMouseButton(0) && Time.time >= nextTimeToFire && !BuildUI.activeSelf && camera4player && !escUI.activeSelf) {
			// Cooldown of 1/firerate seconds: 3 shots per second gives about 0.33 s, the upgraded
			// rate of 5 gives 0.2 s.
			nextTimeToFire = Time.time + 1f / firerate;

			if (player == 1 || player == 3) { //team 1
				// Upgrade level 0 fires the basic shot and 1 the upgraded one; any other level
				// fires neither, though the cooldown above is already spent.
				if (buildmanager.upgrademaingun == 0) {
					CmdFire ();
				}

				if (buildmanager.upgrademaingun == 1) {
					CmdFire1upgrade ();
				}

			}

			if (player == 2 || player == 4) { //team 2
				if (buildmanager.upgrademaingun2 == 0) {
					CmdFire ();
				}

				if (buildmanager.upgrademaingun2 == 1) {
					CmdFire1upgrade ();
				}

			}
	
		}

		if (player == 1 || player == 3) {
			// Rockets also need this team's ammo on the build manager to be above zero; the count
			// is lowered in CmdFire2, not here.
			if (Input.GetMouseButton (1) && Time.time >= nextTimeToFire2 && buildmanager.rocketammo > 0 && !BuildUI.activeSelf && camera4player && !escUI.activeSelf) {
				nextTimeToFire2 = Time.time + 1f / rocketfirerate;
				CmdFire2 ();
			}

		}

		if (player == 2 || player == 4) {
			if (Input.GetMouseButton (1) && Time.time >= nextTimeToFire2 && buildmanager.rocketammo2 > 0 && !BuildUI.activeSelf && camera4player && !escUI.activeSelf) {
				nextTimeToFire2 = Time.time + 1f / rocketfirerate;
				CmdFire2 ();
			}

		}


		if (player == 1 || player == 3) {

			// The damage and fire-rate values are only ever raised here, and only on the local
			// player's copy.
			ammoamount.text = buildmanager.rocketammo.ToString ();

			if (buildmanager.upgrademaingun == 1) {
				damage = 20;
			}

			if (buildmanager.upgradefireRate == 1) {
				firerate = 5f;
			}

		}

		if (player == 2 || player == 4) {

			ammoamount.text = buildmanager.rocketammo2.ToString ();

			if (buildmanager.upgrademaingun2 == 1) {
				damage = 20;
			}

			if (buildmanager.upgradefireRate2 == 1) {
				firerate = 5f;
			}

		}


	}
		
	/// <summary>
	/// Runs on the server. A ray from the barrel up to range finds the hit. Damage applies only if
	/// enemytankstats sits on the hit transform itself. The impact effect is turned to face out
	/// along the surface normal.
	/// </summary>
	[Command]
	public void CmdFire(){



		if(shot1 != null){
			GameObject Shoot1 = Instantiate (shot1, gunbarel.position, gunbarel.rotation);
			NetworkServer.Spawn (Shoot1);
		}

		if (muzzleflash != null)
		{
			GameObject MFlash = Instantiate (muzzleflash, gunbarel.position, gunbarel.rotation);
			NetworkServer.Spawn (MFlash);
		}


		RaycastHit hit;
		if(Physics.Raycast(gunbarel.transform.position, gunbarel.transform.forward, out hit, range))
		{
			Debug.DrawRay(transform.position, transform.TransformDirection (Vector3.forward) * hit.distance, Color.yellow);
			// Sends HitByRay to the hit object whether or not it can take damage.
			hit.transform.SendMessage("HitByRay");

			enemytankstats adamageable = hit.transform.GetComponent<enemytankstats> ();
			if (adamageable != null) {

				adamageable.takeDamage (damage);

			}

			if(impactEffect != null){
				var impact3 = Instantiate(impactEffect , hit.point, Quaternion.LookRotation(hit.normal));
				NetworkServer.Spawn (impact3);


				}
		}

	}

	[Command]
	public void CmdFire1upgrade(){

		// Sets the upgraded damage on the server copy, because the raise in FixedUpdate happens
		// only on the local player's copy.
		damage = 20;


		if(shot1upgrade != null){
			GameObject Shoot1 = Instantiate (shot1upgrade, gunbarel.position, gunbarel.rotation);
			NetworkServer.Spawn (Shoot1);
		}

		if (muzzleflash != null)
		{
			GameObject MFlash = Instantiate (muzzleflash, gunbarel.position, gunbarel.rotation);
			NetworkServer.Spawn (MFlash);
		}


		RaycastHit hit;
		if(Physics.Raycast(gunbarel.transform.position, gunbarel.transform.forward, out hit, range))
		{
			Debug.DrawRay(transform.position, transform.TransformDirection (Vector3.forward) * hit.distance, Color.yellow);
			hit.transform.SendMessage("HitByRay");

			enemytankstats adamageable = hit.transform.GetComponent<enemytankstats> ();
			if (adamageable != null) {

				adamageable.takeDamage (damage);

			}

			if(impactEffect != null){
				var impact3 = Instantiate(impactEffect , hit.point, Quaternion.LookRotation(hit.normal));
				NetworkServer.Spawn (impact3);


			}
		}

	}

	[Command]
	public void CmdFire2(){

		// Takes one rocket from the team's shared count, choosing the team by this copy's player
		// number.
		if (player == 1 || player == 3) {
			buildmanager.rocketammo = buildmanager.rocketammo - 1;
		}

		if (player == 2 || player == 4) {
			buildmanager.rocketammo2 = buildmanager.rocketammo2 - 1;
		}


		if(rocketshot1 != null){
			GameObject Shoot1 = Instantiate (rocketshot1, gunbarel3.position, gunbarel3.rotation);
			NetworkServer.Spawn (Shoot1);
		}


		if (rocketmuzzleflash != null)
		{
			GameObject MFlash = Instantiate (rocketmuzzleflash, gunbarel3.position, gunbarel3.rotation);
			NetworkServer.Spawn (MFlash);
		}


		RaycastHit hit;
		// The rocket ray reuses the main-gun range and applies damage2, 50 by default, instead of
		// damage.
		if(Physics.Raycast(gunbarel3.transform.position, gunbarel3.transform.forward, out hit, range))
		{
			Debug.DrawRay(transform.position, transform.TransformDirection (Vector3.forward) * hit.distance, Color.yellow);
			hit.transform.SendMessage("HitByRay");

			enemytankstats adamageable = hit.transform.GetComponent<enemytankstats> ();
			if (adamageable != null) {

				adamageable.takeDamage (damage2);

			}

			if(rocketimpactEffect != null){
				var impact3 = Instantiate(rocketimpactEffect , hit.point, Quaternion.LookRotation(hit.normal));
				NetworkServer.Spawn (impact3);


			}
		}

	}
}

/*
 * Per-player network controller for a two-sided game. Each frame it reads the shared Buildmanager
 * singleton to pick its side's prefabs, start point and turret rotation. It mirrors that side's
 * cash and unit counts into HUD texts. It turns key presses, trigger contacts and HUD buy calls
 * into server Commands. Players 1 and 3 share one side's balance and counters, and players 2 and 4
 * share the other's. Each purchase is checked twice: once on the client before the Command is
 * sent, and again by canAfford inside the Command before money is deducted and a counter raised.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Update's side setup runs on every copy of this object, but input handling and the HUD refresh in
/// FixedUpdate return early unless isLocalPlayer.
/// </summary>
public class playercontrols : NetworkBehaviour {

	//Camera
	Camera main;

	//Hud contols
	Buildmanager buildmanager;

	// enemy tank controls
	enemytankstats Enemytankstats;

	/// <summary>
	/// Copied from whatcolorami.Iamplayer: 1 and 3 select the first side's Buildmanager fields, 2
	/// and 4 the second's; any other value matches no branch, so buys do nothing and canAfford
	/// returns false.
	/// </summary>
	int player;

	/// <summary>
	/// Build block the player is standing in, set by OnTriggerStay and used by CmdSpawnturret for
	/// the turret's position and base rotation.
	/// </summary>
	public Transform meh;
	public Collider boxx;

	//turret controls----------------------------
	public GameObject turret;
	public GameObject turretp1;
	public GameObject turretp2;
	//-------------------------------------------
	[Header ("Money amounts")]
	public int cash = 2000;
	/// <summary>
	/// Prices are compared with the side's balance in Buildmanager, not with cash, which
	/// FixedUpdate overwrites from that balance for display only.
	/// </summary>
	public int turrectCost = 500;
	public int tankCost = 200;
	public int ScoutCost = 50;
	public int annihilatorCost = 1500;
	public int chopperCost = 400;
	public int nukeCost = 10000;
	public int rocketCost = 100;
	public int jetCost = 1200;
	public int gunupgradeCost = 2000;
	public int firerateupgradeCost = 1100;
	public int juggerCost = 5000;
	public int moneyIncome = 25;

	//Money timer
	public float timer = 1.0f;
	public float tanktimer = 2f;

	//Tank spawn controls-------------------------
	[Header ("Tank spawn")]
	public int tankamount;
	public int scoutamount;
	public int annihilator;
	public int jetamount;

	public Text tankAmountText;
	public Text scoutAmountText;
	public GameObject Scoutplayer1;

	public GameObject chopperplayer1;

	public Transform tankStartPlayer1;

	public GameObject tankprefabplayer1;

	//Nuke spawn controlls
	[Header ("nuke spawn")]
	public GameObject nuke1;
	public Transform nuke;

	//Jet spawn controls
	public GameObject jetplayer1;

	//UI cash
	public Text cashtext;
	public GameObject cashUI;
	public GameObject turretcosttextUI;

	//Myweapons
	[Header ("My wepons")]
	public GameObject bullet;
	public Transform gunbarel;

	public float bulletspeed = 6;
	/// <summary>
	/// Damage applied by OnTriggerEnter on touching the opposing side's base block.
	/// </summary>
	public int killme = 500;

	public Camera fpscam;
	public float range = 50f;
	public float damage = 20f;

	//AiControler
	[Header ("AI controler")]
	public int AIspTurret;
	public Transform spot1;
	public Transform spot2;
	public GameObject BuildUI;
	public node other;

	public bool buildmenuOnOff = false;

	//turret sound
	public AudioClip turretbutton;
	public AudioSource audioSource;

	//turret controls
	public Vector3 positionOffset;
	/// <summary>
	/// Update sets identity for the first side and a 180 degree yaw for the second; CmdSpawnturret
	/// multiplies the block rotation by it, so second-side turrets face the other way.
	/// </summary>
	public Quaternion rotationOffset;

	public int mynewhp;

	//Ui health bar
	public RectTransform healthBar;

	//mouse click key
	public bool Bdown = false;

	public int cashh = 0;



	// Use this for initialization
	public void Awake(){

		buildmanager = Buildmanager.instance;
	}

	public void Start (){
		
		// Relies on the instance cached in Awake; the next line then refreshes that cached
		// reference.
		buildmanager.begingame = 1;
		
		buildmanager = Buildmanager.instance;

		player = GetComponent<whatcolorami> ().Iamplayer;

		audioSource = GetComponent<AudioSource> ();
}

	/// <summary>
	/// Local player only: each physics step copies the side's balance and tank and scout counts
	/// into fields and HUD texts, then hides the turret cost label, which OnTriggerStay shows again
	/// after the step while the player still stands on an affordable block.
	/// </summary>
	public void FixedUpdate(){

		if (!isLocalPlayer) {
			return;
		}

			player = GetComponent<whatcolorami> ().Iamplayer;


			if (player == 1 || player == 3) {
				cash = buildmanager.player1Cash;
				tankamount = buildmanager.tankamount;
				tankAmountText.text = tankamount.ToString ();
				scoutamount = buildmanager.scoutamount;
				scoutAmountText.text = scoutamount.ToString ();
			}

			if (player == 2 || player == 4) {
				cash = buildmanager.player2Cash;
				tankamount = buildmanager.tankamount2;
				tankAmountText.text = tankamount.ToString ();
				scoutamount = buildmanager.scoutamount2;
				scoutAmountText.text = scoutamount.ToString ();
			}

			cashUI.SetActive (true);

			// With a balance of 2000 the label reads "$2000".
			cashtext.text = "$" + cash.ToString ();

			turretcosttextUI.SetActive (false);
	}

	// Update is called once per frame
	public void Update () {

		// Re-read every frame so the reference tracks the current singleton.
		buildmanager = Buildmanager.instance;

		//Sets the hud depending of the players
		player = GetComponent<whatcolorami> ().Iamplayer;

		// Runs before the isLocalPlayer check, so every copy of the object, including the one the
		// Commands run on, gets its side's turret prefab and rotationOffset.
		if (player == 1 || player == 3) {
			turret = buildmanager.turret1;
			tankprefabplayer1 = buildmanager.player1TankPrefab;
			Scoutplayer1 = buildmanager.player1ScoutPrefab;
			tankStartPlayer1 = buildmanager.player1StartPostank;

		}

		if (player == 2 || player == 4) {
			turret = buildmanager.turret2;
			tankprefabplayer1 = buildmanager.Player2TankPrefab;
			Scoutplayer1 = buildmanager.player2ScoutPrefab;
			tankStartPlayer1 = buildmanager.player2StartPostank;
		}

		if (player == 1 || player == 3) {

			rotationOffset = Quaternion.Euler (0, 0, 0);

		}

		if (player == 2 || player == 4) {

			rotationOffset = Quaternion.Euler (0, 180, 0);

		}

		// Holds both sides' turret prefabs regardless of which side this player is on.
		turretp1 = buildmanager.turret1;
		turretp2 = buildmanager.turret2;

//-----------------------------------------------------------------------------
// Upgradeble controlls
//------------------------------------------------------------------------------

		if (!isLocalPlayer) {
			return;
		}

		// Pressing e arms Bdown and releasing it disarms it; OnTriggerStay clears it after one
		// placement, so each press places at most one turret.
		if (Input.GetKeyDown ("e")) {

			Bdown = true;
		}

		if (Input.GetKeyUp ("e")) {

			Bdown = false;
		}
			
		// Press r to buy rocket ammo; with the default price, 100 buys 10 rockets (see
		// Cmdbuyrocket).
		if (Input.GetKeyDown ("r")) {

			if (player == 1 || player == 3) {
				if (buildmanager.player1Cash >= rocketCost) {
					Cmdbuyrocket ();
				}
			}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= rocketCost) {
					Cmdbuyrocket ();
				}
			}
		}


	}

		//Trigers
		public void OnTriggerEnter(Collider other){

			// The enemytankstats is looked up on this object's own transform, not on other, so
			// this object takes killme (500 by default); an object without that component is
			// unaffected.
			if (player == 1 || player == 3) {
				if (other.tag == "p2baseblock") {
					enemytankstats Enemytankstats = transform.GetComponent<enemytankstats> ();
					if (Enemytankstats != null) {
						Enemytankstats.takeDamage (killme);
					}
				}
			}

			if (player == 2 || player == 4) {
				if (other.tag == "p1baseblock") {
					enemytankstats Enemytankstats = transform.GetComponent<enemytankstats> ();
					if (Enemytankstats != null) {
						Enemytankstats.takeDamage (killme);
					}
				}
			}

		}

		/// <summary>
		/// Reads the player number fresh instead of using the field. The block is usable only while
		/// the tag matches and the side's balance covers turrectCost: with 450 and a cost of 500,
		/// the else branch hides the label and nothing is placed. Spawning is requested before
		/// payment, and each Command runs its own canAfford check.
		/// </summary>
		private void OnTriggerStay(Collider other){

		int playerNumber = GetComponent<whatcolorami> ().Iamplayer;

		if (playerNumber == 1 || playerNumber == 3) {

				if (other.tag == "turretblockbase1" && buildmanager.player1Cash >= turrectCost) {

					// Remembered for CmdSpawnturret's placement.
					meh = other.transform;

							if (isLocalPlayer) {
								turretcosttextUI.SetActive (true);
							}

					if (Bdown) {

								CmdSpawnturret ();
							Cmdbuyturret ();
						Bdown = false;
						audioSource.PlayOneShot (turretbutton, 3F);
							}
				
				} else {
						// Also runs for every other collider the player is touching, so the label
						// can be hidden even while a block is in range.
						turretcosttextUI.SetActive (false);
				}
			}

		//another player

		if (playerNumber == 2 || playerNumber == 4) {

			// The second side's block tag follows a different naming pattern from the first
			// side's.
			if (other.tag == "turretblock2" && buildmanager.player2Cash >= turrectCost) {

				meh = other.transform;

				if (isLocalPlayer) {
					turretcosttextUI.SetActive (true);
				}

				if (Bdown) {

					CmdSpawnturret ();
						Cmdbuyturret ();
					Bdown = false;
					audioSource.PlayOneShot (turretbutton, 3F);
				}

			} else {
				turretcosttextUI.SetActive (false);
			}
		}
	}
			
//------------------------------------------------------------------------------------------------------
// Buys from the hud
//------------------------------------------------------------------------------------------------------

		//Buy actions
		public void buytank(){

		// The HUD buy methods below share one pattern: compare the side's balance with the price,
		// then send the matching Command, which repeats the check on the server.
		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= tankCost) {

				Cmdbuytank ();
			}
		}

		if (player == 2 || player == 4) {
			if (buildmanager.player2Cash >= tankCost) {

				Cmdbuytank ();
			}
		}
	}

		public void buyScout(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= ScoutCost) {

				CmdbuyScout ();
			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= ScoutCost) {

					CmdbuyScout ();
				}
		}
	}
			
		public void buyAnnihilator(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= annihilatorCost) {

				Cmdbuyannihilator ();
			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= annihilatorCost) {

					Cmdbuyannihilator ();
				}
		}
	}

		public void buychopper(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= chopperCost) {

				Cmdbuychopper ();

			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= chopperCost) {
					Cmdbuychopper ();
				}
		}
		}
			
		public void buynuke(){
		
		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= nukeCost) {

				Cmdbuynuke ();
			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= nukeCost) {

					Cmdbuynuke ();
				}
		}
	}

		public void buyrocketammo(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= rocketCost) {

				Cmdbuyrocket ();

			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= rocketCost) {

					Cmdbuyrocket ();
				}
		}
	}

		public void buyjet(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= jetCost) {

				Cmdbuyjet ();

			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= jetCost) {

					Cmdbuyjet ();
				}

		}
	}
			
		public void buymaingunupgrade(){

		if (player == 1 || player == 3) {
			// Upgrade flags are 0 until bought; CmdbuyGunUp sets them to 1, so this purchase
			// happens once per side.
			if (buildmanager.player1Cash >= gunupgradeCost && buildmanager.upgrademaingun == 0) {

				CmdbuyGunUp ();

			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= gunupgradeCost && buildmanager.upgrademaingun2 == 0) {
					CmdbuyGunUp ();
				}
		}
	}

		public void buyupgradeFireRate(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= firerateupgradeCost && buildmanager.upgradefireRate == 0) {

				CmdbuyGunfirerate ();
			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= firerateupgradeCost && buildmanager.upgradefireRate2 == 0) {

					CmdbuyGunfirerate ();
				}
		}
	}

		public void buyJUGGER(){

		if (player == 1 || player == 3) {
			if (buildmanager.player1Cash >= juggerCost) {

				Cmdbuyjugger ();


			}
		}

			if (player == 2 || player == 4) {
				if (buildmanager.player2Cash >= juggerCost) {

					Cmdbuyjugger ();
				}
		}
	}




//-------------------------------
//They are commands known as CMD to sync to server
//-------------------------------

	//Checks the server side balance of this player's side
	private bool canAfford(int cost){
		// Any other player value returns false, so every Command that calls this returns early.
		if (player == 1 || player == 3) {
			return buildmanager.player1Cash >= cost;
		}
		if (player == 2 || player == 4) {
			return buildmanager.player2Cash >= cost;
		}
		return false;
	}

	//This can be sent to server as a cmd request server spawns turret syncs to all clients 
	[Command]
	public void CmdSpawnturret(){
		// Only spawns; the charge is made by Cmdbuyturret. With the block at (10,0,5) and
		// positionOffset (0,1,0), the turret appears at (10,1,5).
		if (turret != null && canAfford (turrectCost)) {	
			// The spawned object overwrites turret, so until the next Update restores the prefab,
			// the field points at this instance.
			turret = Instantiate (turret, meh.position + positionOffset, meh.rotation*rotationOffset);

			NetworkServer.Spawn (turret);

				// Clears the flag on the copy of the object this Command runs on.
				Bdown = false;
		}
	}

	[Command]
	public void Cmdbuytank(){
		// Example: a balance of 2000 with tankCost 200 leaves 1800 and raises the side's tank
		// counter by one, which FixedUpdate then shows on the HUD.
		if (!canAfford (tankCost)) {
			return;
		}

		if (player == 1 || player == 3) {
			buildmanager.player1Cash -= tankCost;

			buildmanager.tankamount += 1;
		}
		if (player == 2 || player == 4) {
			buildmanager.player2Cash -= tankCost;

			buildmanager.tankamount2 += 1;
		}
	}

	[Command]
	public void CmdbuyScout(){
		if (!canAfford (ScoutCost)) {
			return;
		}

		if (player == 1 || player == 3) {
			buildmanager.player1Cash -= ScoutCost;

			buildmanager.scoutamount += 1;
		}
		if (player == 2 || player == 4) {
			buildmanager.player2Cash -= ScoutCost;

			buildmanager.scoutamount2 += 1;
		}
	}
	/// <summary>
	/// Only deducts money; the turret itself comes from CmdSpawnturret.
	/// </summary>
	[Command]
	public void Cmdbuyturret(){
		if (!canAfford (turrectCost)) {
			return;
		}

		if (player == 1 || player == 3) {
			buildmanager.player1Cash -= turrectCost;
		
		}
		if (player == 2 || player == 4) {
			buildmanager.player2Cash -= turrectCost;
		
		}
	}

	[Command]
	public void Cmdbuyannihilator(){
		if (!canAfford (annihilatorCost)) {
			return;
		}

		if (player == 1 || player == 3) {
			buildmanager.player1Cash -= annihilatorCost;

			buildmanager.annihilatoramount += 1;
		}
		if (player == 2 || player == 4) {
			buildmanager.player2Cash -= annihilatorCost;

			buildmanager.annihilatoramount2 += 1;
		}
	}

	[Command]
	public void Cmdbuychopper(){
		if (!canAfford (chopperCost)) {
			return;
		}

		if (player == 1 || player == 3) {
			buildmanager.player1Cash -= chopperCost;

			buildmanager.chopperamount += 1;
		}
		if (player == 2 || player == 4) {
			buildmanager.player2Cash -= chopperCost;

			buildmanager.chopperamount2 += 1;
		}
	}

//---------------------------------------------------
//AI controler
//---------------------------------------------------

		[Command]
		public void CmdAISpawnturret(){

		// AIspTurret chooses spot1 or spot2, and any other value spawns nothing; there is no price
		// check, and the spot's own rotation is used without rotationOffset.
		if (AIspTurret == 1) {
			turret = Instantiate (turret, spot1.position + positionOffset, spot1.rotation);
			NetworkServer.Spawn (turret);
		}

		if (AIspTurret == 2) {


			turret = Instantiate (turret, spot2.position + positionOffset, spot2.rotation);
			NetworkServer.Spawn (turret);
		}
	}

//-------------------------------------------------
//Weapon
//-------------------------------------------------

	//This is for buying nukes
		[Command]
		public void Cmdbuynuke(){
			if (!canAfford (nukeCost)) {
				return;
			}

			if (player == 1 || player == 3) {
				buildmanager.player1Cash -= nukeCost;

				buildmanager.nukeamount += 1;
			}
			if (player == 2 || player == 4) {
				buildmanager.player2Cash -= nukeCost;

				buildmanager.nukeamount2 += 1;
			}
	}

	//This is for buying rockets
		[Command]
		public void Cmdbuyrocket(){
			if (!canAfford (rocketCost)) {
				return;
			}

			if (player == 1 || player == 3) {
				buildmanager.player1Cash -= rocketCost;

				// Each purchase adds 10 rockets for one rocketCost.
				buildmanager.rocketammo += 10;
			}
			if (player == 2 || player == 4) {
				buildmanager.player2Cash -= rocketCost;

				buildmanager.rocketammo2 += 10;
			}
	}

//-------------------------------
//Buy Actoions as commands
//------------------------------
	//This deducts money and syncs to server
		[Command]
		public void Cmdbuyjet(){
			if (!canAfford (jetCost)) {
				return;
			}

			if (player == 1 || player == 3) {
				buildmanager.player1Cash -= jetCost;

				buildmanager.jetamount += 1;
			}
			if (player == 2 || player == 4) {
				buildmanager.player2Cash -= jetCost;

				buildmanager.jetamount2 += 1;
			}
	}
			
	//This sends gun upgrade to server and syncs to client
		[Command]
		public void CmdbuyGunUp(){
			if (!canAfford (gunupgradeCost)) {
				return;
			}

			// The flag is rechecked here; if it is already 1, canAfford can pass and still nothing
			// is deducted.
			if ((player == 1 || player == 3) && buildmanager.upgrademaingun == 0) {
				buildmanager.player1Cash -= gunupgradeCost;

				buildmanager.upgrademaingun = 1;
			}
			if ((player == 2 || player == 4) && buildmanager.upgrademaingun2 == 0) {
				buildmanager.player2Cash -= gunupgradeCost;

				buildmanager.upgrademaingun2 = 1;
			}
	}

	//this sends gun fire rtae to server and syncs to client
		[Command]
		public void CmdbuyGunfirerate(){
			if (!canAfford (firerateupgradeCost)) {
				return;
			}

			// Same one-time rule as the gun upgrade, using the fire rate flags.
			if ((player == 1 || player == 3) && buildmanager.upgradefireRate == 0) {
				buildmanager.player1Cash -= firerateupgradeCost;

				buildmanager.upgradefireRate = 1;
			}
			if ((player == 2 || player == 4) && buildmanager.upgradefireRate2 == 0) {
				buildmanager.player2Cash -= firerateupgradeCost;

				buildmanager.upgradefireRate2 = 1;
			}
	}
			
	//This sends jugger byuy in command to server, then syncs to all playrs
		[Command]
		public void Cmdbuyjugger(){
			if (!canAfford (juggerCost)) {
				return;
			}

			// Adds one jugger to the side's counter per juggerCost paid.
			if (player == 1 || player == 3) {
				buildmanager.player1Cash -= juggerCost;

				buildmanager.juggeramount += 1;
			}
			if (player == 2 || player == 4) {
				buildmanager.player2Cash -= juggerCost;

				buildmanager.juggeramount2 += 1;
			}
	}

}

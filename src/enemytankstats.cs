/*
 * Tracks a networked vehicle's health, regenerates it, drives the local player's damage flash and
 * cracked-glass overlays, and handles death. takeDamage sets the local flash and regen delay, then
 * on the server subtracts health. At zero, a destroyOnDeath object explodes, is destroyed and pays
 * MyDeathCash to the opposing side. Any other vehicle spawns the death prefab, moves to its team
 * start point, resets health and pays playerdeathCash. Health is a SyncVar; Update copies it into
 * myhealth every frame to choose the overlays.
 */
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine;

public class enemytankstats : NetworkBehaviour //respawn player death msg
{

	private Buildmanager buildmanager;
	public Text whodied;
	public string namewhodied;
	/// <summary>
	/// Counts down each frame; whodied is blanked every frame while it is 1 or less.
	/// </summary>
	private float resetblank;

	/// <summary>
	/// Cap for regeneration and heal stations, and the value health is reset to on respawn.
	/// </summary>
	public const int maxhealth = 200;
	[SyncVar(hook = "OnChangeHealth")]
	public int health = maxhealth;

	
	/// <summary>
	/// Acts as a delay timer rather than a rate: takeDamage sets it to 8, it counts down while
	/// health is below max, and once it reaches 0 health rises by 1 every frame.
	/// </summary>
	public float healRate = 5f;

	public int myhealth = maxhealth;
	public RectTransform healthBar;

	[Header("Respawn positions")]
	public GameObject start1;
	public GameObject start2;
	public GameObject start3;
	public GameObject start4;

	public Text healthText;

	[Header("Hit effects")]
	public GameObject DamageUI;
	/// <summary>
	/// Seconds left to show DamageUI; takeDamage sets 0.1, so the flash lasts about a tenth of a
	/// second per hit.
	/// </summary>
	private float hpflash;
	public GameObject glassUI1;
	public GameObject glassUI2;
	public GameObject glassUI3;
	public GameObject glassUI4;



	public bool destroyOnDeath;
	public bool Player;

	[Header("Death money")]
	public int MyDeathCash;

	public int playerdeathCash = 500;
	public GameObject death;
	public GameObject explosion;

	void Awake()
	{
		this.buildmanager = Buildmanager.instance;

		myhealth = maxhealth;
	}

	// Use this for initialization
	void Start ()
	{
		this.buildmanager = Buildmanager.instance;

		myhealth = maxhealth;

	}

	// Update is called once per frame
	void Update()
	{


		this.buildmanager = Buildmanager.instance;

		// Refreshed every frame, so the prefab always follows whatever Buildmanager currently
		// holds.
		this.explosion = this.buildmanager.explosionPrefab;


		hpflash -= Time.deltaTime;



		if (resetblank <= 1 && whodied != null)
		{
			whodied.text = string.Empty;
		}

		if (resetblank >= 0)
		{
			resetblank -= Time.deltaTime;
		}

		if (isLocalPlayer)
		{
			myhealth = health;

			if (health < maxhealth)
			{
				healRate -= Time.deltaTime;

				if (healRate <= 0)
				{
					Cmdheal();
				}
			}

			if (hpflash > 0)
            {
				DamageUI.SetActive(true);
			}
			if (hpflash <= 0)
			{
				DamageUI.SetActive(false);
			}

			// Overlays stack as health drops, e.g. health 90 turns on glassUI1 and glassUI2 but
			// leaves glassUI3 and glassUI4 off.
			if (myhealth <= 150)
			{
				glassUI1.SetActive(true);
			}
			else
			{
				glassUI1.SetActive(false);
			}

			if (myhealth <= 100)
			{
				glassUI2.SetActive(true);
			}
			else
			{
				glassUI2.SetActive(false);
			}

			if (myhealth <= 80)
			{
				glassUI3.SetActive(true);
			}
			else
			{
				glassUI3.SetActive(false);
			}

			if (myhealth <= 40)
			{
				glassUI4.SetActive(true);
			}
			else
			{
				glassUI4.SetActive(false);
			}

		}
	}


	/// <summary>
	/// Heals by 1 per physics step while inside a healStation trigger, never past maxhealth; runs
	/// only on the server so the SyncVar carries the change to clients.
	/// </summary>
	void OnTriggerStay(Collider other)
	{

		if (!isServer)
		{
			return;
		}

		if (other.tag == "healStation")
		{
			if (health < maxhealth)
			{
				health = health + 1;

			}
		}



	}

	public void takeDamage(int amount)
	{


		// The flash and regen delay run before the server check, so they apply on the hit player's
		// own client even when it is not the server.
		if (isLocalPlayer)
		{
			healRate = 8;
			hpflash = 0.1f;
		}


		if (!isServer || health <= 0)
		{
			return;
		}

		health = health - amount;

	
		// Reached only on the server.
		if (health <= 0)
		{
			if (destroyOnDeath)
			{
				Die();
				Cmdcash();
			}
			else
			{


				Cmddeath();
				// Refilled before the cash is paid, so one kill triggers this branch only once.
				health = maxhealth;
				Cmdplayerdeath();
			}
		}
	}

	/// <summary>
	/// Regeneration runs on the local player's client; the server raises the SyncVar.
	/// </summary>
	[Command]
	void Cmdheal()
	{
		health = health + 1;
	}

	/// <summary>
	/// With a hook set, UNet does not store the new value on clients by itself, so the hook assigns
	/// it.
	/// </summary>
	void OnChangeHealth(int health2)
	{
		health = health2;
	}


	/// <summary>
	/// Does nothing when no explosion prefab is set, leaving the object alive.
	/// </summary>
	public void Die()
	{
		if (explosion != null)
		{
			Instantiate(explosion, transform.position, transform.rotation);

			Destroy(gameObject);

			Destroy(gameObject);
		}
	}


	[Command]
	public void Cmdcash()
	{


		GameObject effectImp = Instantiate(explosion, transform.position, transform.rotation);
		NetworkServer.Spawn(effectImp);
		Destroy(gameObject);
		Destroy(gameObject);

		// A kill pays the other side: a player1target death credits player2Cash, and a
		// player2target death credits player1Cash.
		if (gameObject.CompareTag("player1target"))
		{

			buildmanager.player2Cash = buildmanager.player2Cash + MyDeathCash;



		}

		if (gameObject.CompareTag("player2target"))
		{

			buildmanager.player1Cash = buildmanager.player1Cash + MyDeathCash;

		}

		Destroy(gameObject);

	}


	/// <summary>
	/// Runs on every client: leaves an explosion and moves the vehicle to the start point matching
	/// whatcolorami.Iamplayer (1 to 4); any other value leaves it in place.
	/// </summary>
	[ClientRpc]
	void RpcRespawn()
	{


		int playerNumber = GetComponent<whatcolorami>().Iamplayer;



		if (playerNumber == 1)
		{

			if (explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);

			}

			transform.position = start1.transform.position;
			Rpcdeadmsg();

		}

		if (playerNumber == 2)
		{

			if (explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);

			}

			transform.position = start2.transform.position;
			Rpcdeadmsg();
		}

		if (playerNumber == 3)
		{

			if (explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);

			}

			transform.position = start3.transform.position;
			Rpcdeadmsg();
		}

		if (playerNumber == 4)
		{

			if (explosion != null)
			{
				Instantiate(explosion, transform.position, transform.rotation);

			}

			transform.position = start4.transform.position;
			Rpcdeadmsg();
		}




	}



	/// <summary>
	/// Pays the fixed playerdeathCash to the opposing side using the same tag rule as Cmdcash.
	/// </summary>
	[Command]
	public void Cmdplayerdeath()
	{


		if (gameObject.CompareTag("player1target"))
		{

			buildmanager.player2Cash = buildmanager.player2Cash + playerdeathCash;

		}

		if (gameObject.CompareTag("player2target"))
		{

			buildmanager.player1Cash = buildmanager.player1Cash + playerdeathCash;

		}


	}







	[ClientRpc]
	void Rpcdeadmsg()
	{

	}


	/// <summary>
	/// Respawn happens only when a death prefab is set; without one, the vehicle is not moved.
	/// </summary>
	[Command]
	public void Cmddeath()
	{

	if (death != null)
	{
		GameObject effectImp = Instantiate(death, transform.position, transform.rotation);
		NetworkServer.Spawn(effectImp);

		RpcRespawn();
	}

	}



}

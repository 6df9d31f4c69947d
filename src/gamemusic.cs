/*
 * Plays in-game music: Start destroys the object named MenuAudio so menu music stops. Every frame,
 * this object's AudioSource volume is set from Buildmanager.musicvol, which the pause menu's
 * slider changes.
 */
using UnityEngine;
using UnityEngine.Networking;
public class gamemusic : NetworkBehaviour
{

	private Buildmanager buildmanager;

	public AudioSource aud;
	public AudioClip music;


	void Awake()
	{

		this.buildmanager = Buildmanager.instance;

		aud = gameObject.GetComponent<AudioSource>();

	}
	// Use this for initialization
	void Start()
	{



		Destroy(GameObject.Find("MenuAudio"));

		aud = gameObject.GetComponent<AudioSource>();


	}

	// Update is called once per frame
	void Update()
	{

		aud = gameObject.GetComponent<AudioSource>();

		aud.volume = buildmanager.musicvol;



	}




}

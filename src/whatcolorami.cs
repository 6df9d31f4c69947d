/*
 * Derives the player's slot from its material color each frame: blue gives 1, red 2, cyan 3 and
 * yellow 4. Slots 1 and 3 set team1 and tag the object player1target, while 2 and 4 set team2 and
 * player2target. The first frame a slot is known, the object moves to that slot's start point, and
 * clearing startmeposition stops later moves.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class whatcolorami : NetworkBehaviour {

	private Buildmanager buildmanager;
	public Color color;
	public Renderer whatcolor;
	public Vector3 redstart;
	public int Iamplayer;

	public GameObject start1;
	public GameObject start2;
	public GameObject start3;
	public GameObject start4;

	public bool startmeposition = true;

	// Use this for initialization
	void Awake () {
		buildmanager = Buildmanager.instance;
	}

	// Update is called once per frame
	public void Update () {

		whatcolor = GetComponent<Renderer> ();

		// Colors must match exactly, so any other color leaves Iamplayer unchanged.
		if (whatcolor.material.color == Color.red) {

			Iamplayer = 2;

			buildmanager.team2 = 1;

		}

		if (whatcolor.material.color == Color.blue) {

			Iamplayer = 1;

			buildmanager.team1 = 1;

		}

		if (whatcolor.material.color == Color.cyan) {

			Iamplayer = 3;

			buildmanager.team1 = 1;

		}

		if (whatcolor.material.color == Color.yellow) {

			Iamplayer = 4;

			buildmanager.team2 = 1;

		}

			//team targets
		if (Iamplayer == 1 || Iamplayer == 3) {

			gameObject.tag = "player1target";

		}

			//team targets
		if (Iamplayer == 2 || Iamplayer == 4) {

			gameObject.tag = "player2target";

		}


		// Stays true until a slot matches, so with no matching color the object is never
		// repositioned.
		if (startmeposition) {

			if (Iamplayer == 1) {

				transform.position = start1.transform.position;
				startmeposition = false;

			}

			if (Iamplayer == 2) {

				transform.position = start2.transform.position;
				startmeposition = false;

			}

			if (Iamplayer == 3) {

				transform.position = start3.transform.position;
				startmeposition = false;

			}

			if (Iamplayer == 4) {

				transform.position = start4.transform.position;
				startmeposition = false;

			}

		}

	}



}

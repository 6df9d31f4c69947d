/*
 * Ends the match once a collider tagged player1target enters this trigger: records player 1 as
 * winner on the shared build manager, spawns fireworks, then after the timer runs out shows the
 * game-over panel with the configured winner text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Startgameoverscreenplayer2 : MonoBehaviour {

	Buildmanager buildmanager;

	public GameObject gameoverUI;
	public bool gameover;
	public bool gameended;
	public Text whowon;
	public string teamWhowon;
	public GameObject fireworks2;
	public float timer = 12f;

	// Use this for initialization
	void Awake () {

		buildmanager = Buildmanager.instance;
	}

	void Start () {
		gameover = false;
		gameended = false;
	}

	void OnTriggerEnter(Collider other){

		if (other.tag == "player1target") {
			startfireworks ();
			buildmanager.whoWonTheGame = 1;
			gameover = true;
		}
	}

	public void Update(){
		if(gameended){
			return;
		}
		if (gameover) {

			timer -= Time.deltaTime;
		}

		// A timer set to zero or less in the Inspector ends the game on the first frame.
		if(timer <= 0f){
			EndGame ();
		}
	}

	public void EndGame(){
		whowon.text = teamWhowon;
		gameoverUI.SetActive (true);
		gameended = true;

	}

	public void startfireworks(){

		Instantiate (fireworks2, transform.position, Quaternion.Euler(-90f, 0f, 0f));

	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class changesceneChair : MonoBehaviour {
	float timer = 3f;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer <= 0)
		{
			SceneManager.LoadScene("MainMenu");
		}
	}
}

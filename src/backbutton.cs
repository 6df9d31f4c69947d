/*
 * Destroys the object named MenuAudio, then loads the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class backbutton : MonoBehaviour {
    void Start () {
		
	}
	
	void Update () {
		
	}
    public  void mainmenu ()
    {
        Destroy(GameObject.Find("MenuAudio"));
        SceneManager.LoadScene("MainMenu");
    }
}

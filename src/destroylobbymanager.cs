using UnityEngine;
using UnityEngine.UI;

public class destroylobbymanager : MonoBehaviour {
    public GameObject dalobby;
    public GameObject gamemode;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1f;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

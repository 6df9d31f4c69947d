using UnityEngine;
using UnityEngine.UI;

public class colorOfUI : MonoBehaviour {
    public Component color;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        GetComponent<Image>().color = (Color.red);

    }
}

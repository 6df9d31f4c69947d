/*
 * Keeps a static instance and, every frame, parses the number shown in grabscore into mm and
 * copies it to mmm.
 */
using UnityEngine;
using UnityEngine.UI;

public class getmyscore : MonoBehaviour {
    public static getmyscore instance;
    public int myscoreeeeeee;
    public int myscoreeeeeee2;
    public int mm;
    public int mmm;
    public Text grabscore;

    public string grabbed = string.Empty;

    public void Awake(){
       
        // Only the first instance registers; later ones keep running but never replace it.
        if (getmyscore.instance != null)
            return;
        instance = this;
    }
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        grabbed = grabscore.text;
        // If the text is not an integer, TryParse sets mm to 0.
        int.TryParse(grabbed, out mm);
        mmm = mm;

    }
}

using UnityEngine;
using UnityEngine.UI;
 

public class steamstuff : MonoBehaviour {

	[Header("steam stuff")]
	public Text displayname;
	public Image avatarimage;
	// Use this for initialization
	void Start () {
	
	}

}

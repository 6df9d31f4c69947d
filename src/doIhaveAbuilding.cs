using UnityEngine;

public class doIhaveAbuilding : MonoBehaviour {
	public doIhaveAbuilding() {
	}
}

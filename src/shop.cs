/*
 * Lets a UI action select the house prefab as the next building on the shared build manager.
 */
using UnityEngine;

public class shop : MonoBehaviour {

	Buildmanager buildmanager;

	public void Awake(){
		buildmanager = Buildmanager.instance;
	}

	public void PurchaseHouse(){
		Debug.Log ("buy house");
		buildmanager.SetBuildingtToBuild (buildmanager.housePrefab);
	}

	


}

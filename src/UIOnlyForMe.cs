/*
 * Hides the cash, health and run panels on player objects that are not the local player, then
 * removes itself so the check runs once.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UIOnlyForMe : NetworkBehaviour {

    public GameObject cashUI;
    public GameObject hpUI;
    public GameObject runUI;
    public bool on = true;
    
    void Start () {
		   
	}
	
	void Update ()
    {
        if (!isLocalPlayer)
        {
            cashUI.SetActive(false);
            hpUI.SetActive(false);
            runUI.SetActive(false);
            Destroy(this);
        }
        
    }
    
}

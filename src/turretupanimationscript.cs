/*
 * Plays the turretUp animation state once when the object starts.
 */
using UnityEngine;

public class turretupanimationscript : MonoBehaviour {
    public Animator turretup;

    void Start () {
        turretup = GetComponent<Animator>();
        turretup.Play("turretUp");
    }
	
	void Update () {
		
    }
}

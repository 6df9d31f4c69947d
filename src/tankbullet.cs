/*
 * Moves a shell toward the transform given by seek; on arrival it spawns an impact effect, removes
 * itself and damages the target's playerturretstats.
 */
using UnityEngine;

public class tankbullet : MonoBehaviour {
	
	private Transform target;
	
	public GameObject impactEffect;

	
	public float damage = 20f;
	public float speed = 10f;
	
	public void seek(Transform _Target)
	{
		target = _Target;
	}
	
	// Update is called once per frame
	void Update () {

		// Without a target, including before seek is called, the shell removes itself.
		if (target == null) {
			Destroy (gameObject);
			return;
		}
		
		Vector3 dir = target.position - transform.position;
		float distanceThisFrame = speed * Time.deltaTime;
		
		// Speed 10 at 0.02 s per frame covers 0.2 units, so the shell hits within 0.2 units
		// instead of overshooting.
		if (dir.magnitude <= distanceThisFrame)
		{
		hitTarget();
		return;
		}
		
		transform.Translate (dir.normalized * distanceThisFrame, Space.World);
	}
	
	void hitTarget()
	{
		Instantiate (impactEffect, transform.position, transform.rotation);
		Destroy (gameObject);
		Damage (target);
	}
	
	void Damage (Transform enemy)
	{
		playerturretstats e = enemy.GetComponent<playerturretstats> ();
		
		e.takeDamage (damage);
	}
		
	
}

/*
 * Runs an automatic turret. Twice a second it picks the nearest object tagged enemyTag within
 * Range. Each frame it turns partToRotate toward that object and fires homing bullets at firRate
 * shots per second.
 */
using UnityEngine;

public class tankturret : MonoBehaviour {

	
	public Transform target;
	
	[Header("Attributes")]
	public float Range = 15f;
	public float firRate = 1f;
	private float fireCountdown;
	public string enemyTag = "turret";
	public float turnspeed = 5f;
	
	
	public Transform partToRotate;
	
	
	public GameObject bulletprefab;
	public Transform firepoint;
	
	// Use this for initialization
	void Awake () {

	
	}
	
	void Start () {
		// Searches start at once and repeat every 0.5 s, so the target can lag up to half a second
		// behind movement.
		InvokeRepeating ("UpdateTarget", 0f, 0.5f);
	}
	
	
	void UpdateTarget () {
		
		
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag (enemyTag);
		float shortestDistance = Mathf.Infinity;
		GameObject nearestEnemy = null;
		
		foreach (GameObject enemy in enemies) {
			
			float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
			// Strict less-than keeps the first of equally near enemies; with no tagged objects the
			// target becomes null.
			if(distanceToEnemy < shortestDistance){
				shortestDistance = distanceToEnemy;
				nearestEnemy = enemy;
			}
		}
		
		if(nearestEnemy != null && shortestDistance <= Range)
		{
			target = nearestEnemy.transform;
		}
		else
		{
			target = null;
		}
		
	}
	
	
	
	
	
	// Update is called once per frame
	void Update () {
		if (target == null)
			return;
		
		Vector3 dir = target.position - transform.position;
		Quaternion lookRotation = Quaternion.LookRotation (dir);
		// With a factor of deltaTime*turnspeed, e.g. 0.02*5 = 0.1, the turret turns a tenth of the
		// remaining angle per frame; the roll is then set to 0.
		Vector3 rotation = Quaternion.Lerp (partToRotate.rotation, lookRotation, Time.deltaTime * turnspeed). eulerAngles;
		partToRotate.rotation = Quaternion.Euler (rotation.x, rotation.y, 0f);
		
		// The countdown starts at 0, so a new target is shot at once, then once every 1/firRate
		// seconds, 1 s by default.
		if (fireCountdown <= 0f) {
			
			shoot ();
			fireCountdown = 1f/ firRate;
			
		}
		fireCountdown -= Time.deltaTime;
		
	}
	void shoot(){
		GameObject bulletGO = Instantiate (bulletprefab, firepoint.position, firepoint.rotation);
		// The seek target goes to whichever of TurretBullet or tankbullet the prefab carries.
		TurretBullet bullet = bulletGO.GetComponent<TurretBullet> ();
		
		if (bullet != null) {
			bullet.seek (target);
		}
		tankbullet shell = bulletGO.GetComponent<tankbullet> ();
		if (shell != null) {
			shell.seek (target);
		}
		
	}
	
	void OnDrawGizmosSelected(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, Range);
	}
}

/*
 * Destroys its object once damage brings health to zero or below.
 */
using UnityEngine;

public class playerturretstats : MonoBehaviour {

	public float health = 100f;

	public void takeDamage (float amount) {

		health -= amount;

		if (health <= 0) {
			Destroy (gameObject);
		}
	}
}

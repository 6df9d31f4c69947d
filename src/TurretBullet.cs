/*
 * Moves a projectile straight toward the transform set through seek. On arrival it spawns an
 * impact effect and applies damage through the target's enemytankstats component.
 */
using UnityEngine;

public class TurretBullet : MonoBehaviour {
    private Transform target;
    public GameObject impactEffect;
    public int damage = 20;
    public float speed = 10f;

    public void seek (Transform _Target)
    {
        target = _Target;
    }

    private void Update()
    {
        
        if(target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float length = speed * Time.deltaTime;

        // The bullet hits once the remaining distance fits within this frame's step, so it never
        // overshoots. For example, speed 10 at 0.02 s gives a 0.2 unit step.
        if(dir.magnitude <= length) {
            hitTarget();
            return;
        }
        transform.Translate(dir.normalized * length, Space.World);
    }
    void hitTarget()
    {
       Instantiate(impactEffect, transform.position, transform.rotation);
        // Destroy is deferred to the end of the frame, so Damage below still runs.
        Destroy(gameObject);
        Damage(target);
    }
    void Damage (Transform enemy)
    {

        enemytankstats t = enemy.GetComponent<enemytankstats>();
        t.takeDamage(damage);
    }
}

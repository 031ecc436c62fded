/*
 * A shot that moves left in its own space and expires after lifeTime seconds; hitting an Enemy
 * deals damage, spawns an explosion and removes it, and walls just remove it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
    [SerializeField]
	private GameObject fireExplosion;
	private float lifeTime;
    private float damage;
    private float speed;

    /// <summary>
    /// Must be called right after Instantiate; until then lifeTime is 0 and the shot is destroyed
    /// on its first Update.
    /// </summary>
    public void Setup(float speed, float damage, float lifeTime) {
        this.speed = speed;
        this.damage = damage;
        this.lifeTime = lifeTime;
    }

    private void Update() {
        transform.Translate(Vector2.left * speed * Time.deltaTime);

        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0) {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Enemy")) {
            other.gameObject.GetComponent<Health>().TakeDamage(damage);

            Instantiate(fireExplosion, transform.position, transform.rotation);

            Destroy(gameObject);
		}
        if (other.gameObject.CompareTag("Wall")) {
            Destroy(gameObject);
        }
    }
}

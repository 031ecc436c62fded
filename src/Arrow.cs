using UnityEngine;

/// <summary>
/// A ranged enemy's shot: flies forward, the way its spawn rotation turned it, for lifeTime seconds;
/// it hurts the Player or stops at a Wall.
/// </summary>
public class Arrow : MonoBehaviour {
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public int damage;
    [HideInInspector]
    public float lifeTime;

    private void Update() {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0) {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Health>().TakeDamage(damage);
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Wall")) {
            Destroy(gameObject);
        }
    }
}

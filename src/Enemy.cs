/*
 * Moves one enemy toward the object tagged Player each frame and attacks it once it is within
 * range, either by direct damage or by firing an Arrow. Update runs the distance check, movement
 * and attack in that order, so isAttack always reflects this frame's distance. If the player is
 * gone, the enemy destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(Health))]
public class Enemy : MonoBehaviour {
    [Range(0f, 250f)]
    public float walkVelocity;
    [SerializeField]
    private typeOfEnemy enemyType;
    [SerializeField, Range(0, 100)]
    private int range;
    [SerializeField]
    private int damage;
    [SerializeField]
    private float cooldown; // Zeit zwischen den Angriffen
    [SerializeField, Header("This value is only required when you have a ranged enemy!")]
    private Arrow arrow;
    [SerializeField]
    private float projectileSpeed;
    [SerializeField]
    private Transform spawner;
    [SerializeField]
    private int lifeTime;

    private GameObject target;
    private float counter;
    private bool isAttack;
    private Rigidbody2D rb2D;

    private enum typeOfEnemy {
        Melee,
        Ranged
    }

    private void Awake() {
        target = GameObject.FindGameObjectWithTag("Player");
        rb2D = GetComponent<Rigidbody2D>();
    }

    private void Update() {
        if (target != null) {
            CalculateDistanceToPlayer();
            CalculateMovement();
            EnemyAttack();
        } else {
            Destroy(gameObject);
        }
    }

    private void CalculateDistanceToPlayer() {
        float distance = Vector3.Distance(target.transform.position, transform.position);
        if (distance <= range) {
            isAttack = true;
        } else {
            isAttack = false;
        }
    }

    private void CalculateMovement() {
        Vector2 direction = target.transform.position - transform.position;
        // Speed is walkVelocity times the fixed step times 3; with walkVelocity 100 and a step of
        // 0.02 the enemy moves at 6 units per second.
        direction = direction.normalized * walkVelocity * Time.fixedDeltaTime;
        rb2D.velocity = direction * 3;
    }

    private void EnemyAttack() {
        if (isAttack) {
            // The cooldown only ticks down while in range, and counter starts at 0, so the first
            // attack lands on the first frame the player is in range.
            counter -= Time.deltaTime;
            switch (enemyType) {
                case typeOfEnemy.Melee:
                    if (counter <= 0) {
                        counter = cooldown;
                        target.GetComponent<Health>().TakeDamage(damage);
                    }
                    break;

                case typeOfEnemy.Ranged:
                    if (counter <= 0) {
                        counter = cooldown;
                        // The arrow takes this enemy's damage, projectile speed and lifetime, and
                        // is parented under the Arrows object.
                        Arrow arrowTemp = Instantiate(arrow, spawner.position, Quaternion.LookRotation(target.transform.position - spawner.position));
                        arrowTemp.transform.parent = GameObject.Find("Arrows").transform;
                        arrowTemp.speed = projectileSpeed;
                        arrowTemp.damage = damage;
                        arrowTemp.lifeTime = lifeTime;
                    }
                    break;
            }
        }
    }
}

/*
 * Each frame the player faces the mouse, reads movement input, fires if allowed, then applies the
 * velocity. Firing needs the left mouse button or Space, allowedFireing (switched by Game and
 * PausMenu) and an elapsed shot interval; speed and damage are raised by SkillMenu.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Health))]
public class Player : MonoBehaviour {
	[SerializeField]
	private Projectile projectile;
    [SerializeField]
    private Transform spellSpawner;
    public float speed = 4f;
    public float damage = 1f;

    [SerializeField]
    private float msBetweenShots = 100f;
    [SerializeField]
    private float projectileSpeed = 15f;
    [SerializeField]
    private float projectileLifeTime = 2f;
    [HideInInspector]
    public bool allowedFireing;

    private Rigidbody2D rig;
	private Vector2 moveInput;
	private Vector2 moveVelocity;
	private bool lookingRight = true;
    private Camera cam;
    private Animator anim;
    private float nextShotTime;

    private bool isFiring
    {
        get { return Input.GetMouseButton(0) || Input.GetKey(KeyCode.Space); }
    }

    void Start() {
		cam = FindObjectOfType<Camera>();
        rig = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        allowedFireing = true;
    }

    void Update() {
        InstantlyRotateToMouse();
        CalculateMovement();
        PlayerAttack();
        rig.velocity = moveVelocity;
    }

    private void InstantlyRotateToMouse() {
        Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        direction.Normalize();
        // Both components are negated so the sprite's left side, the direction projectiles travel,
        // points at the mouse.
        float rotationZ = Mathf.Atan2(-direction.y, -direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rotationZ);
    }

    private void CalculateMovement() {
        float moveInputX = Input.GetAxisRaw("Horizontal");
        moveInput = new Vector2(moveInputX, Input.GetAxisRaw("Vertical"));
        // Normalising keeps diagonal movement at the same speed as straight movement.
        moveVelocity = moveInput.normalized * speed;

        anim.SetFloat("Speed", moveInputX);
        // Moving right while lookingRight, or left while not, mirrors the sprite by negating its x
        // scale.
        if (moveInputX > 0 && lookingRight || moveInputX < 0 && !lookingRight) {
            Flip();
        }
    }

    private void PlayerAttack() {
        if (allowedFireing && isFiring && Time.time > nextShotTime) {
            // The interval is in milliseconds: 100 ms becomes 0.1 seconds between shots.
            nextShotTime = Time.time + (msBetweenShots / 1000);
            Projectile newProjectile = Instantiate(projectile, spellSpawner.position, spellSpawner.rotation);
            newProjectile.Setup(projectileSpeed, damage, projectileLifeTime);
        }
        // The animation follows the fire input even when firing is blocked.
        anim.SetBool("isShooting", isFiring);
    }

	private void Flip() {
		lookingRight = !lookingRight;
		Vector3 scaler = transform.localScale;
		scaler.x *= -1;
		transform.localScale = scaler;
	}
}

/*
 * While active, pulls every Gold within radius toward this object each frame. Setup adds to radius
 * and intensity cumulatively; an intensity of 0 switches it off and a positive one on, so Start's
 * Setup(0, 0) leaves it inactive.
 */
using UnityEngine;

public class GoldMagnet : MonoBehaviour {
    [SerializeField]
    private bool isActive;

    private Gold[] golds;

    [SerializeField]
    private float radius = 10f;
    [SerializeField, Range(1, 50)]
    private float magnetIntensity = 15;

    public void Setup(float range, float intensity) {
        if (intensity == 0) {
            isActive = false;
        }

        if (intensity > 0) {
            isActive = true;
        }

        radius += range;
        magnetIntensity += intensity;
    }

    private void Start() {
        Setup(0, 0);
    }

    private void Update() {
        if (isActive) {
            FindGold();
        }
    }

    private void FindGold() {
        golds = FindObjectsOfType<Gold>();

        foreach (Gold gold in golds) {
            float distance = Vector3.Distance(gold.transform.position, transform.position);

            if (distance <= radius) {
                Vector2 dir = (transform.position - gold.transform.position);
                // Speed equals magnetIntensity divided by distance: at distance 2 with intensity
                // 15 a coin moves at 7.5.
                gold.GetComponent<Rigidbody2D>().velocity = dir / (distance * distance) * magnetIntensity;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Shakes the camera around where it stands and puts it back there when the shake is over.
/// </summary>
public class CameraScript : MonoBehaviour {
    private Vector3 restPosition;
    private float strength;
    private float timeLeft;

    /// <summary>
    /// The camera strays up to a tenth of amount from its place, for duration seconds; a shake
    /// during a shake keeps the first place.
    /// </summary>
    public void ShakeCamera(float amount, float duration) {
        if (timeLeft <= 0) {
            restPosition = transform.position;
        }
        strength = amount / 10;
        timeLeft = duration;
    }

    private void LateUpdate() {
        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
            transform.position = restPosition;
            if (timeLeft > 0) {
                transform.Translate(new Vector3(Random.Range(-strength, strength), Random.Range(-strength, strength), 0));
            }
        }
    }
}

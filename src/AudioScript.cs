/*
 * Plays the shot clip while the left mouse button or Space is held, restarting it only once it
 * finishes.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {
    public AudioSource ShootS;
    public AudioClip ShootC;

    void Start() {
        ShootS.clip = ShootC;
    }

    private void Update() {
        if ((Input.GetMouseButton(0) || Input.GetKey(KeyCode.Space)) && !ShootS.isPlaying) {
            ShootS.Play();
        }
    }
}

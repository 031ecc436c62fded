/*
 * Refreshes the gold, wave and remaining-enemy labels from Game every frame; between rounds the
 * enemy label shows -1, set by RoundEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI : MonoBehaviour {
    [SerializeField]
    private Text gold;
    [SerializeField]
    private Text wave;
    [SerializeField]
    private Text kills;
    [SerializeField]
    private Game game;

    private int scorePoints;

    void Update() {
        UpdateDisplay();
    }

    void UpdateDisplay() {
        kills.text = "" + game.enemiesLeft;
        gold.text = "" + game.gold;
        wave.text = "Wave " + game.stage;
    }
}

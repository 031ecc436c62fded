/*
 * Holds round state: the wave list, the current stage (starting at 1 and used as a one-based index
 * into waves), gold and the enemies still alive. A round ends once no enemies remain and all gold
 * under Golds is gone; the skill screen then opens, and NextRound advances the stage, resets the
 * player and restarts every spawner.
 */
using UnityEngine;

public class Game : MonoBehaviour {
    public int enemiesLeft;
    public int gold;

    public WaveSettings[] waves;

    // Für die Skillmenu-Wave
    [SerializeField]
    private GameObject skillScreen;
    [SerializeField]
    private GameObject gameOverScreen;
    [SerializeField]
    private GUI gui;

    [SerializeField]
    private GameObject player;

    public int stage = 1;
    private int numEnemies = 0;

    public void GameOver() {
        gameOverScreen.SetActive(true);
    }

    public void NextRound() {
        skillScreen.SetActive(false);
        stage++;
        // Counts must be read before the spawners restart, since spawning decrements them.
        GetAllEnemies();

        player.transform.position = Vector2.zero;
        player.GetComponent<Player>().allowedFireing = true;
        player.GetComponent<Health>().ResetHealth();
        player.GetComponent<Health>().canTakeDamage = true;

        EnemySpawner[] spawners = FindObjectsOfType<EnemySpawner>();
        foreach (EnemySpawner spawner in spawners)
        {
            spawner.startSpawner();
        }
    }

    public void ShowSkillmenu() {
        skillScreen.SetActive(true);
        skillScreen.GetComponent<SkillMenu>().UpdatePointDisplay();
    }

    private void Awake() {
        GetAllEnemies();
    }

    private void Update() {
        if (GameObject.Find("Golds").transform.childCount == 0 && enemiesLeft == 0) {
            RoundEnd();
        }
    }

    private void GetAllEnemies() {
        for (int i = 0; i < waves[stage - 1].sortOfEnemies.Length; i++) {
            numEnemies += waves[stage - 1].numEnemies[i];
        }
        Debug.LogWarning("Currently are " + numEnemies + " Enemies on the field in wave " + stage);
        enemiesLeft = numEnemies;
    }

    private void RoundEnd() {
        player.GetComponent<Player>().allowedFireing = false;
        player.GetComponent<Health>().canTakeDamage = false;
        ShowSkillmenu();
        // Setting -1 stops Update from ending the round again on every frame until NextRound
        // recounts.
        enemiesLeft = -1;
        numEnemies = 0;
    }
}

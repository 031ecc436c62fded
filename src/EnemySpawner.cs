/*
 * After startWait seconds, spawns the current wave's enemies at this position, type by type. Each
 * spawn decrements the count in Game's wave data, so spawners share one wave's totals, and
 * Game.NextRound restarts them for the next stage.
 */
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField]
    private float spawnMostWait;
    [SerializeField]
    private float spawnLeastWait;
    [SerializeField]
    public int startWait;
    [SerializeField]
    private Game game;

    private bool stop; // Soll der Spawner stoppen
    private float spawnWait;

    private void Start()
    {
        startSpawner();
    }

    public void startSpawner()
    {
        StartCoroutine(Spawner());
    }

    private void Update()
    {
        // Rerolled every frame; each pause in the coroutine uses the value current when it yields.
        spawnWait = Random.Range(spawnLeastWait, spawnMostWait);
    }

    IEnumerator Spawner()
    {
        yield return new WaitForSeconds(startWait);

        for (int i = 0; i < game.waves[game.stage - 1].sortOfEnemies.Length; i++) {
            while (game.waves[game.stage - 1].numEnemies[i] != 0) {
                Instantiate(game.waves[game.stage - 1].sortOfEnemies[i], transform.position, Quaternion.Euler(Vector3.zero));
                game.waves[game.stage - 1].numEnemies[i]--;
                yield return new WaitForSeconds(spawnWait);
            }
        }
    }
}

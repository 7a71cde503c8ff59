/*
 * At startup, places a random number of Enemy copies around each object tagged EnemySpawnPoint,
 * each offset by up to SpawnArea on every axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomSpawning : MonoBehaviour
{
    public float SpawnArea = 1;
    public int maxEnemies = 5;
    public int minEnemies = 1;
    public GameObject Enemy;
    // Start is called before the first frame update
    void Start()
    {
        var spawnPoints = GameObject.FindGameObjectsWithTag("EnemySpawnPoint");

        foreach (var point in spawnPoints)
        {
            // The integer Range excludes its maximum: with 1 and 5, each point gets 1 to 4
            // enemies.
            int randomEnemyCount = Random.Range(minEnemies, maxEnemies);
            for (int i = 0; i < randomEnemyCount; i++)
            {
                Instantiate(Enemy, new Vector3(point.transform.position.x + Random.Range(-SpawnArea, SpawnArea), point.transform.position.y + Random.Range(-SpawnArea, SpawnArea), point.transform.position.z + Random.Range(-SpawnArea, SpawnArea)), Quaternion.identity);
            }
        }
    }
}

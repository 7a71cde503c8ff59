/*
 * At startup, places one Boss copy near each object tagged BossSpawnPoint, offset randomly by up
 * to SpawnArea on x, y and z. Each boss's homePos is set to the spawn point's exact position.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomBossSpawning : MonoBehaviour
{
    public float SpawnArea = 1;
    public GameObject Boss;

    // Start is called before the first frame update
    void Start()
    {
        var spawnPoints = GameObject.FindGameObjectsWithTag("BossSpawnPoint");

        foreach (var point in spawnPoints)
        {
            // Fixed at 1, so the loop runs once per spawn point.
            int randomEnemyCount = 1;
            for (int i = 0; i < randomEnemyCount; i++)
            {
                var boss = Instantiate(Boss, new Vector3(point.transform.position.x + Random.Range(-SpawnArea, SpawnArea), point.transform.position.y + Random.Range(-SpawnArea, SpawnArea), point.transform.position.z + Random.Range(-SpawnArea, SpawnArea)), Quaternion.identity);
                boss.GetComponent<BossController>().homePos = point.transform.position;
            }
        }
    }
}

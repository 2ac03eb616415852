/*
 * Waits for an initial delay, then spawns enemies one at a time at this position, each chosen
 * through HumanRandom. Each spawned enemy is wired to the shared target and clear condition. The
 * public count is decremented as spawning proceeds, so ClearCondition has to read it in Awake,
 * before this coroutine starts.
 */
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public int NumberOfEnemiesToSpawn = 3;

    [SerializeField]
    private HumanRandom<GameObject> enemiesOptions;

    [SerializeField, Min(0)]
    private float initialDelay = 5;

    [SerializeField, Min(0)]
    private float enemySpawnInterval = 5;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private ClearCondition clearCondition;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(initialDelay);

        while (NumberOfEnemiesToSpawn > 0)
        {
            NumberOfEnemiesToSpawn--;
            // Every option prefab needs an EnemyAI, or the assignments below fail.
            EnemyAI enemyAI = Instantiate(enemiesOptions.GetRandomItem(), transform.position, Quaternion.identity).GetComponent<EnemyAI>();
            enemyAI.Target = target;
            enemyAI.ClearCondition = clearCondition;

            yield return new WaitForSeconds(enemySpawnInterval);
        }

    }
}

/*
 * Counts the enemies still to defeat across the given spawners, shows that count on every label,
 * and fires the clear event at zero. Awake reads each spawner's planned count, which works because
 * spawners only decrement it later, in their Start coroutines.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class ClearCondition : MonoBehaviour
{
    [SerializeField]
    private EnemySpawner[] enemySpawners;

    [SerializeField]
    private TMP_Text[] enemiesLeft;

    [SerializeField]
    private UnityEvent onClear;

    private int totalEnemies;

    private void Awake()
    {
        totalEnemies = enemySpawners.Sum(spawner => spawner.NumberOfEnemiesToSpawn);

        foreach (TMP_Text text in enemiesLeft)
        {
            text.text = totalEnemies.ToString();
        }
    }

    public void EnemyDied()
    {
        totalEnemies--;

        // Each death also shakes the camera, which needs the main camera to have a parent carrying
        // a CameraShaker.
        Camera.main.transform.parent.GetComponent<CameraShaker>().Shake();

        foreach (TMP_Text text in enemiesLeft)
        {
            text.text = totalEnemies.ToString();
        }

        // The equality test fires the event once, when the count reaches zero; any further calls
        // take it negative without firing again.
        if (totalEnemies == 0)
        {
            onClear?.Invoke();
        }
    }
}

/*
 * Spawns copies of the enemy prefab at the spawn point on a timer.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public float spawnTime;
    public GameObject enemy;
    public GameObject player;
    public Transform spawnPoint;

    // Start is called before the first frame update
    void Start()
    {
        // The first call comes after spawnTime seconds and then repeats at that interval; Spawn is
        // looked up by its name string.
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        Instantiate(enemy, spawnPoint.position, spawnPoint.rotation);

        Debug.Log("Enemy Spawned.");
    }
}

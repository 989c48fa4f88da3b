/*
 * Keeps a pool of zombies cycling. When one is handed in, it is switched off. A random inactive
 * zombie from the enemy manager's list is then switched on and warped to a random Respawn-tagged
 * point, whose markers are hidden at Start.
 */
using UnityEngine;

public class SpawnManager_Scr : MonoBehaviour
{
    private GameObject player;

    private GameObject[] spawn;

    private EnemyManager_Scr enemyManager_Scr;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("MainPlayer");

        spawn = GameObject.FindGameObjectsWithTag("Respawn");

        enemyManager_Scr = GameObject.Find("EnemyManager").GetComponent<EnemyManager_Scr>();

        foreach (GameObject item in spawn)
        {
            item.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void FindSpawnArea(GameObject _z)
    {
        if (_z.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled == true)
        {
            _z.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        }

        _z.SetActive(false);

        Get_RandomZombie();
    }

    private void Get_RandomZombie()
    {
        // Random.Range with ints excludes the upper bound, so both picks are valid indices. An
        // active pick retries recursively until an inactive one turns up.
        int _rand = Random.Range(0, spawn.Length);
        int _listNb = enemyManager_Scr.zombs.Count;
        int _z = Random.Range(0, _listNb);
        if (enemyManager_Scr.zombs[_z].activeSelf)
        {
            Get_RandomZombie();
            return;
        }

        enemyManager_Scr.zombs[_z].SetActive(true);
        enemyManager_Scr.zombs[_z].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
        enemyManager_Scr.zombs[_z].GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(spawn[_rand].transform.position);
    }
}

/*
 * Instantiates the Coin prefab at this object's position when the component starts and again every
 * three seconds, using one endless coroutine begun in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPointCoin : MonoBehaviour
{

    public GameObject Coin;
    public float spawnRate = 3f;
    public float nextSpawn = 0.0f;



    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Spawn());
    }

    

    IEnumerator Spawn()
    {
        while(true)
        {
            Instantiate(Coin, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(3);
        }
    }
}

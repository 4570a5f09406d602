/*
 * Starts one endless coroutine that instantiates the Background prefab at this object's position
 * at once, then every three seconds while this component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnBackground : MonoBehaviour
{

    public GameObject Background;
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
            Instantiate(Background, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(3);
        }
    }
}

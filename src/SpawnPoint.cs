/*
 * Each time the game clock passes nextSpawn, one of four prefabs is picked at random and
 * instantiated at this object's position, and the next pick is scheduled spawnRate seconds later.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject pillarSmall;
    public GameObject pillarMedium;
    public GameObject pillarLarge;
    public GameObject Add10BTC;

    public float spawnRate = 3f;
    public float nextSpawn = 0.0f;

    private int whatToSpawn;

    // Start is called before the first frame update
    void Start()
    {
        
    }



    // Update is called once per frame
    void Update()
    {
        if(Time.time > nextSpawn)
        {   
           

           
        // The int overload of Random.Range excludes its maximum, so this yields 1 to 4, one value
        // per case, each equally likely.
        whatToSpawn = Random.Range(1, 5);

        Debug.Log(whatToSpawn);

        switch(whatToSpawn)
        {
            case 1:
                Instantiate(pillarSmall, transform.position, Quaternion.identity);
                break;
            case 2:
                Instantiate(pillarMedium, transform.position, Quaternion.identity);
                break;
            case 3:
                Instantiate(pillarLarge, transform.position, Quaternion.identity);
                break;
            case 4:
                Instantiate(Add10BTC, transform.position, Quaternion.identity);
                break;
        }

        // Timing counts from this spawn, so with spawnRate 3 a spawn at 10.2 s makes the next one
        // wait until after 13.2 s.
        nextSpawn = Time.time + spawnRate;
        }
    }
}

using UnityEngine;

/// <summary>
/// On contact with an object tagged "Hero", replaces itself with a new Hero instance at its own
/// position.
/// </summary>
public class AddHero : MonoBehaviour
{
    public GameObject Hero;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Hero")
        {
            Destroy(gameObject);
            Instantiate(Hero, transform.position, Quaternion.identity);
        }
    }
}

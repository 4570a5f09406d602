using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Obstacle that ends the run: touching "Hero" loads scene index 2.
/// </summary>
public class KillPointHero : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    public void Update()
    {
        
    }
    public void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Destroy Point")
        {
            // Reached the "Destroy Point", so the object leaves without any effect.
            Destroy(gameObject);
        }
        else if(col.gameObject.tag == "Hero")
        {
            Destroy(gameObject);
            SceneManager.LoadScene(2);
        }
    }
}

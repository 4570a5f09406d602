using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinScript : MonoBehaviour
{
    /// <summary>
    /// Static and shared with every coin; changing it changes all coins at once.
    /// </summary>
    public static int movespeed = 2; // Allows multiple instances of this script to modify this var
    public Vector3 userDirection = Vector3.left;
    public UIManagerScript ui; 


    // Start is called before the first frame update
    void Start()
    {
        // Needs a scene object tagged "UI" carrying UIManagerScript, or Start throws.
        ui = GameObject.FindWithTag("UI").GetComponent<UIManagerScript>();
    }

    public void Update()
    {
        transform.Translate(userDirection * movespeed * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            ui.AddScore();
            Destroy(gameObject);
        }
        else if (col.gameObject.tag == "Destroy Point")
        {
            Destroy(gameObject);
            SceneManager.LoadScene(3);
        }
        
    }
}

using UnityEngine;

public class Background : MonoBehaviour
{
    /// <summary>
    /// Static, so one value sets the speed of every Background at once.
    /// </summary>
    public static int movespeed = 2; // Allows multiple instances of this script to modify this var
    public Vector3 userDirection = Vector3.left;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Update()
    {
        transform.Translate(userDirection * movespeed * Time.deltaTime);
    }

    /// <summary>
    /// Removes this piece once it reaches an object tagged "Background Destroy".
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Background Destroy")
        {
            Destroy(gameObject);
        }
    }
}

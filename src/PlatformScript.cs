/*
 * Moves an obstacle left at Speed units per second, removes it at an object tagged "Destroy
 * Point", and loads scene 2 when the hero touches it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlatformScript : MonoBehaviour
{

    public float Speed = 2f;



    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * Speed);
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Destroy Point")
        {
            Destroy (gameObject);
        }

        if( col.gameObject.tag == "Hero" )
        {
            SceneManager.LoadScene(2);
        }
    }
}

/*
 * Moves this pickup left at Speed units per second; touching an object tagged "Hero" removes it
 * and adds ten points through the UIManagerScript found by the "UI" tag, while "Destroy Point"
 * just removes it.
 */
using UnityEngine;

public class Add10BTC : MonoBehaviour
{

    public float Speed = 2f;
    public UIManagerScript ui;

    // Start is called before the first frame update
    void Start()
    {
        ui = GameObject.FindWithTag("UI").GetComponent<UIManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.left * Time.deltaTime * Speed);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "Hero" )
        {
            Destroy(gameObject);
        
                // Destroy waits until the end of the frame, so all ten increments below still run.
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
                ui.AddScore();
        }

        if(col.gameObject.tag == "Destroy Point")
        {
            Destroy(gameObject);
        }
    }
}

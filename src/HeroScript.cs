/*
 * Lets the player push the hero's Rigidbody2D along its up direction with the space key, and plays
 * the kaching clip on hitting an object tagged "Coin" or the pop clip on "Ether".
 */
using UnityEngine;

public class HeroScript : MonoBehaviour
{

    public Rigidbody2D Player;
    public float thrust;
    AudioSource audioSource;
     public UIManagerScript uiManager;

     public AudioClip kaching;
     public AudioClip pop; 



    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
       
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            print("pressed space key");
            // GetKeyDown is true only on the frame of the press, so one press applies thrust once.
            Player.AddForce(transform.up * thrust);
        }
    }


        void OnCollisionEnter2D(Collision2D col)
        {
            if( col.gameObject.tag == "Coin")
            {
                audioSource.PlayOneShot(kaching, 0.7F); // For Sound
            }
            else if( col.gameObject.tag == "Ether")
            {
                audioSource.PlayOneShot(pop, 0.7F);
            }
        }
}

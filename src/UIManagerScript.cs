/*
 * Keeps the run's score and a best score saved in PlayerPrefs under "Highscore", shows both in UI
 * text, and maps keys to scene loads, quitting and clearing saved data; pickups raise the score by
 * calling AddScore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManagerScript : MonoBehaviour
{

    private int score;
    public Text scoreText;
    public Text Highscore;

    void Start()
    {
        Highscore.text = PlayerPrefs.GetInt("Highscore", 0).ToString();

       

    }

    void Update()
    {
        

        if ( Input.GetKey(KeyCode.P))
        {
         SceneManager.LoadScene(1);
        }

        if( Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        if( Input.GetKey(KeyCode.M))
        {
            SceneManager.LoadScene(0);
        }

        if(Input.GetKey(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            Highscore.text = "0";
        }

    }

    public void AddScore()
    {
        score++;
        scoreText.text = "BTC : " + score; 

        // The saved best is reread on each call, so after Delete clears it, the next point sets a
        // new best.
        if( score > PlayerPrefs.GetInt("Highscore", 0))
        {
            PlayerPrefs.SetInt("Highscore", score);
            Highscore.text = " High score : " + score;
        }
        }

        public void LoadLevel1()      // Calls a void function to load our level 1
        {
            SceneManager.LoadScene(1);
            Debug.Log("Pressed Load Level 1");
        }
}

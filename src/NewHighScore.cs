/*
 * Drives the score labels. While MenuCheck is false, it adds a point each time ScoreTimer runs out
 * and then resets the timer to one second. Otherwise it shows the high score and the previous
 * score stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;


public class NewHighScore : MonoBehaviour
{
    public Text ScoreText;
    public Text ScoreText2;
    public Text LastScoreText;
    public int CurrentScore = 0;
    public float ScoreTimer;
    public bool MenuCheck = true;
    
    void Update()
    {
        if(MenuCheck == false)
        {
            ScoreTimer -= Time.deltaTime;

            // With ScoreTimer's default of 0, the first point comes on the first counted frame.
            if (ScoreTimer <= 0)
            {
                CurrentScore++;
                ScoreTimer = 1;
            }

            ScoreText.text = ("Current Score:  ");
            ScoreText2.text = ("" + CurrentScore);
        }

        else if(MenuCheck == true)
        {
            ScoreText.text = ("Highscore:  " + PlayerPrefs.GetInt("highscore"));
            ScoreText2.text = ("");
            LastScoreText.text = ("Previous Score:  " + PlayerPrefs.GetInt("LastScore"));
        }
    }
}

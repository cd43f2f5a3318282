/*
 * Ends a level once AppController.ItemsDone reaches that level's count: 28, 23, 27, 29 or 26 for
 * levels 1 to 5. It hides the first three ScrollObjects, adds a time bonus from
 * AppController.mins, shows congrates, hides timer, and enlarges and moves the Score text, or for
 * level 5 hides Score. The check runs again every frame while the count holds, so resetting mins
 * is what keeps the bonus from repeating.
 */
using UnityEngine;


public class GameStatus : MonoBehaviour
{

    public int lvlNumber;
    public GameObject congrates;
    public GameObject timer;
    public GameObject Score;
    public GameObject[] ScrollObjects;

    
    public void Awake()
    {

    }

 
    public void Update()
    {
        if (lvlNumber == 1 && AppController.ItemsDone == 28)
        {
            // Enlarged font for the final score display; level 5 skips this and hides Score
            // instead.
            this.Score.GetComponent<GUIText>().fontSize = 50;
            // Expects ScrollObjects to hold at least three entries; a shorter array throws here.
            for (int i = 0; i < 3; i++)
                ScrollObjects[i].SetActive(false);

            // A mins value of 1 gives 500 and 2 gives 300; any other value gives nothing. Setting
            // mins back to 0 stops the bonus from being added again on later frames, when this
            // branch runs once more.
            if (AppController.mins == 1)
            {
                AppController.Score += 500;
                AppController.mins = 0;
            }
            else if (AppController.mins == 2)
            {
                AppController.Score += 300;
                AppController.mins = 0;
            }
            else
                AppController.Score += 0;
            congrates.SetActive(true);
            timer.SetActive(false);
            // GUIText is placed by its transform in viewport units, so (0.45, 0.23) puts the
            // score's anchor near the horizontal middle, low on the screen.
            Score.transform.position = new Vector2(0.45f, 0.23f);

        }
        else if (lvlNumber == 2 && AppController.ItemsDone == 23)
        {
            this.Score.GetComponent<GUIText>().fontSize = 50;
            for (int i = 0; i < 3; i++)
                ScrollObjects[i].SetActive(false);

            if (AppController.mins == 1)
            {
                AppController.Score += 500;
                AppController.mins = 0;
            }
            else if (AppController.mins == 2)
            {
                AppController.Score += 300;
                AppController.mins = 0;
            }
            else
                AppController.Score += 0;
            congrates.SetActive(true);
            timer.SetActive(false);
            Score.transform.position = new Vector2(0.45f, 0.23f);

        }
        else if (lvlNumber == 3 && AppController.ItemsDone == 27)
        {
            this.Score.GetComponent<GUIText>().fontSize = 50;
            for (int i = 0; i < 3; i++)
                ScrollObjects[i].SetActive(false);

            if (AppController.mins == 1)
            {
                AppController.Score += 500;
                AppController.mins = 0;
            }
            else if (AppController.mins == 2)
            {
                AppController.Score += 300;
                AppController.mins = 0;
            }
            else
                AppController.Score += 0;
            congrates.SetActive(true);
            timer.SetActive(false);
            Score.transform.position = new Vector2(0.45f, 0.23f);

        }
        else if (lvlNumber == 4 && AppController.ItemsDone == 29)
        {
            this.Score.GetComponent<GUIText>().fontSize = 50;
            for (int i = 0; i < 3; i++)
                ScrollObjects[i].SetActive(false);

            if (AppController.mins == 1)
            {
                AppController.Score += 500;
                AppController.mins = 0;
            }
            else if (AppController.mins == 2)
            {
                AppController.Score += 300;
                AppController.mins = 0;
            }
            else
                AppController.Score += 0;
            
            congrates.SetActive(true);
            timer.SetActive(false);
            Score.transform.position = new Vector2(0.45f, 0.23f);
        }
        else if (lvlNumber == 5 && AppController.ItemsDone == 26)
        {
            for (int i = 0; i < 3; i++)
                ScrollObjects[i].SetActive(false);

            if (AppController.mins == 1)
            {
                AppController.Score += 500;
                AppController.mins = 0;
            }
            else if (AppController.mins == 2)
            {
                AppController.Score += 300;
                AppController.mins = 0;
            }
            else
                AppController.Score += 0;

            congrates.SetActive(true);
            timer.SetActive(false);
            // Score is hidden here, though the bonus is still added to AppController.Score.
            Score.SetActive(false);
        }
    }
}

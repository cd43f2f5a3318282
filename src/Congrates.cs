/*
 * Acts as a tap button: a touch that begins on this object's collider plays the click sound when
 * AppController.isMusic is set. When btnType is 1 it also resets ItemsDone and mins and loads
 * scene lvlNumber.
 */
using UnityEngine;

public class Congrates : MonoBehaviour {
	
    public int btnType;
    public int lvlNumber;
    private bool detected = false;


	public void Start () {	}
	
	public void Update () {

        if (Input.touchCount == 1)
        {
            Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            Vector2 touchPos2D = new Vector2(touchPos.x, touchPos.y);

            if (Input.GetTouch(0).phase == TouchPhase.Began && !detected)
            {
                if (this.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos2D))
                {
                    if (AppController.isMusic)
                        AppController.ClickSound();
                    if (btnType == 1)
                    {

                        AppController.ItemsDone = 0;
                        AppController.mins = 0;
                        Application.LoadLevel(lvlNumber);
                    }
               }
                // This is set for any touch that begins, whether it hit or missed, so one touch
                // fires at most once. It clears only when the touch ends or is canceled.
                detected = true;
            }
            
            else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (detected)
                    detected = false;
            }
        }
        

  }
}

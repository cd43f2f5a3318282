using UnityEngine;

public class DragScrollerItems : MonoBehaviour
{
    
    /// <summary>
    /// This item's own, so only the item grabbed follows the finger. A touch grabs only the one
    /// collider under it, so only one scroller item is held at a time.
    /// </summary>
    public bool detected = false;
    private Vector2 offset;

    // Use this for initialization
    public void Start()
    {

    }

	// Update is called once per frame
    public void Update()
    {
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
                    // Keeps the grab point under the finger. For example, an item at (2,1) touched
                    // at (1.5,1) gives an offset of (0.5,0).
                    offset = new Vector2(this.transform.position.x - touchPos2D.x, this.transform.position.y - touchPos2D.y);
                    detected = true;
                }
            }
            if (detected)
                this.transform.position = new Vector3(touchPos2D.x + offset.x, touchPos2D.y + offset.y, this.transform.position.z);

            // This is not an else, so the item follows the finger on the release frame before
            // letting go.
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (detected)
                    detected = false;
            }
        }
       
    }
}

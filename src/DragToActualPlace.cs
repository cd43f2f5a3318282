/*
 * Lets a piece be dragged by one finger onto its target. Grabbing it shows ObjectToCollide, and
 * the piece follows the finger but never goes below y = border. Once its renderer bounds overlap
 * the target's, it counts as placed: it adds one to ItemsDone and 10 to Score, hides itself and
 * changes the alpha of the target sprite.
 */
using UnityEngine;

public class DragToActualPlace : MonoBehaviour
{

    private bool detected = false;
    private Vector2 offset;
    public GameObject ObjectToCollide;
    private SpriteRenderer ObjectsSpriteRenderer;
    /// <summary>
    /// Lowest world y the piece may be dragged to; the constructor sets it to -2.
    /// </summary>
    private float border;

    public DragToActualPlace()
    {
        border = -2;
    }

    public void Awake()
    {
        ObjectsSpriteRenderer = ObjectToCollide.GetComponent<SpriteRenderer>();
    }
	

	// Update is called once per frame
    public void Update()
    {
        if (Input.touchCount == 1)
        {
            Vector3 touchPos = Camera.main.ScreenToWorldPoint( Input.GetTouch(0).position);
            Vector2 touchPos2D = new Vector2(touchPos.x, touchPos.y);

            if (Input.GetTouch(0).phase == TouchPhase.Began && !detected)
            {
                if (this.GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos2D))
                {
                    ObjectToCollide.SetActive(true);
                    if (AppController.isMusic)
                        AppController.ClickSound();
                    // Keeps the grab point fixed. A piece at (1, 1) touched at (0.5, 0.8) gets
                    // offset (0.5, 0.2), so it does not jump to the finger.
                    offset = new Vector2(this.transform.position.x - touchPos2D.x, this.transform.position.y - touchPos2D.y);
                    detected = true;
                }
            }
            if (detected)
            {
                this.transform.position = new Vector3(touchPos2D.x + offset.x, touchPos2D.y + offset.y, this.transform.position.z);

                if (!(this.transform.position.y >= border))
                {
                    Vector3 temp = this.transform.position;
                    temp.y = border;
                    this.transform.position = temp;
                }

                if (this.gameObject.GetComponent<Renderer>().bounds.Intersects(ObjectToCollide.GetComponent<Renderer>().bounds))
                {
                    AppController.ItemsDone++;
                    AppController.Score += 10;
                    // Once this object is inactive its Update stops running, so the release branch
                    // below never hides the target and the target stays shown.
                    this.gameObject.SetActive(false);
                    Color temp = ObjectsSpriteRenderer.color;
                    temp.a = 255;
                    ObjectsSpriteRenderer.color = temp;
                }
            }


            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (detected)
                {
                    detected = false;
                    ObjectToCollide.SetActive(false);
                }
            }
        }
        
    }
}

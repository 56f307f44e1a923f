/*
 * Drags an Animator-driven piece with the mouse and snaps it onto an object with the same name.
 * Dragging runs the animator at speed 1. Release stops the piece's AudioSource, arms the drop and
 * freezes the animator. OnTriggerStay2D then snaps the piece, disables its collider, increments
 * gm.CurPuzzleCount and plays snd for names "1" to "3".
 */
using UnityEngine;

public class Dragjomle : MonoBehaviour
{
	Vector2 screenPoint;
	Vector2 offset;
	bool isRightPlace;
	public GameManager gm;
	public GameObject winnn;
    public Animator anim;
    public AudioSource snd;
    
    void OnMouseDrag()
	{
        anim.speed = 1;
        isRightPlace = false;
		Vector2 mousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 objectPos = Camera.main.ScreenToWorldPoint(mousePoint);
		transform.position = objectPos;
        anim.enabled = true;
	}

    void OnMouseDrop()
    {

    }
    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
    }

    void OnMouseUp()
    {
        isRightPlace = true;
        GetComponent<AudioSource>().Stop();
        anim.Play("",- 1, 0f);
        // Speed 0 holds the pose until the next drag frame sets it back to 1.
        anim.speed = 0;
    }

    void OnTriggerStay2D(Collider2D coll)
    {

        if (coll.gameObject.name == gameObject.name)
        {

            if (isRightPlace)
            {
                gameObject.transform.position = coll.transform.position;
                GetComponent<Collider2D>().enabled = false;
                gm.CurPuzzleCount++;

                if (gameObject.name == "1")
                {
                    snd.Play();
                }
                if (gameObject.name == "2")
                {
                    snd.Play();
                }
                else if (gameObject.name == "3")
                {
                    snd.Play();
                }
            }
        }
    }
}

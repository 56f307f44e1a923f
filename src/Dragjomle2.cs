/*
 * Drags an Animator-driven piece with the mouse and snaps it onto an object with the same name,
 * switching its animation through two Animator bools. Dragging sets "anim" and clears "anim2".
 * Release stops the piece's AudioSource, calls Play at normalized time 0, does the reverse with
 * the bools and arms the drop. A later stay on the matching object snaps the piece, disables its
 * collider, increments gm.CurPuzzleCount and plays snd for names "1" to "3".
 */
using UnityEngine;

public class Dragjomle2 : MonoBehaviour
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
        // Cleared while the piece is held, so it can only snap after release.
        isRightPlace = false;
		Vector2 mousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 objectPos = Camera.main.ScreenToWorldPoint(mousePoint);
		transform.position = objectPos;
        anim.SetBool("anim2", false);
        anim.SetBool("anim", true);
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
        anim.SetBool("anim", false);
        anim.SetBool("anim2", true);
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

/*
 * Drags a Spine-animated piece with the mouse and snaps it onto an object with the same name.
 * Pressing starts the piece's own AudioSource, and dragging loops "play" under the cursor. Release
 * stops the sound, shows "idle" and arms the drop. OnTriggerStay2D then snaps the piece, disables
 * its collider, increments gm.CurPuzzleCount, and picks an end animation and skeleUnit sorting
 * order by name.
 */
using UnityEngine;
using Spine.Unity;

public class Dragkaqaz : MonoBehaviour
{
	Vector2 screenPoint;
	Vector2 offset;
	bool isRightPlace;
	public GameManager gm;
	public GameObject winnn;
	SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
	public SkeletonAnimation skeleUnit;

    void OnMouseDrag()
	{
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Cleared each drag frame so the piece only snaps after it is released.
        isRightPlace = false;
		Vector2 mousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 objectPos = Camera.main.ScreenToWorldPoint(mousePoint);
		transform.position = objectPos;
        skeletonAnimation.loop = true;
        skeletonAnimation.AnimationName = "play";
    }
    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    void OnMouseUp()
    {
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.name == gameObject.name)
        {

            if (isRightPlace)
            {
                // Snaps to the target's exact position, so where the piece was dropped inside the
                // trigger does not matter.
                gameObject.transform.position = coll.transform.position;
                GetComponent<Collider2D>().enabled = false;
                gm.CurPuzzleCount++;
                // Looping is turned off before the end animation is set, so that clip is not
                // repeated.
                skeletonAnimation.loop = false;
               
                if (gameObject.name == "1")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    // Piece "1" sets -2 while the others set -1, which puts skeleUnit one step
                    // further back in draw order.
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
                }
                if (gameObject.name == "2")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
				else
                if (gameObject.name == "3")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
                else
                if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
            }
        }
    }
}

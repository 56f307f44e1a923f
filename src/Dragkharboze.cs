/*
 * Drags a Spine-animated piece with the mouse and snaps it onto an object with the same name.
 * Pressing starts the piece's own AudioSource, and dragging loops "play" under the cursor. Release
 * stops the sound, shows "idle" and arms the drop. OnTriggerStay2D then snaps the piece, disables
 * its collider and increments gm.CurPuzzleCount. For names "1" to "5" it also chooses an end
 * animation, plays snd and lowers skeleUnit's sorting order.
 */
using UnityEngine;
using Spine.Unity;

public class Dragkharboze : MonoBehaviour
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
        // Assigned on press and on drag, and read later by OnMouseUp and OnTriggerStay2D.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Cleared each drag frame so the piece cannot snap while still held.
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
                // Takes the matched object's full position, so z follows that object rather than
                // the 0 set while dragging.
                gameObject.transform.position = coll.transform.position;
                GetComponent<Collider2D>().enabled = false;
                // Runs once per piece, because the collider was disabled on the line before.
                gm.CurPuzzleCount++;
                skeletonAnimation.loop = false;
                if (gameObject.name == "1")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
                }
                // Example: piece "5" falls past "2", "3" and "4" to "end2" with order -1; piece
                // "2" is the only one given "end1".
                if (gameObject.name == "2")
                {
                    skeletonAnimation.AnimationName = "end1";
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
                else if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
                else if (gameObject.name == "5")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
            }
        }
    }
}

/*
 * Drags a Spine-animated piece with the mouse and snaps it onto an object with the same name.
 * Pressing starts the piece's own AudioSource, and dragging loops "play" while the piece follows
 * the cursor. Release stops the sound, shows "idle" and arms the drop. OnTriggerStay2D then snaps
 * the piece, disables its collider and increments gm.CurPuzzleCount. For names "1" to "5" it also
 * picks an end animation, plays snd and lowers skeleUnit's sorting order.
 */
using UnityEngine;
using Spine.Unity;

public class Dragkabotar : MonoBehaviour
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
        // This is fetched here and on press, and OnMouseUp and OnTriggerStay2D read it later.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Cleared on every drag frame, so touching the target while held never snaps; OnMouseUp
        // re-arms it.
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
        // Because this is only set after a press, skeletonAnimation is already assigned when
        // OnTriggerStay2D passes this gate.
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
                gameObject.transform.position = coll.transform.position;
                GetComponent<Collider2D>().enabled = false;
                gm.CurPuzzleCount++;
                skeletonAnimation.loop = false;
                // Example: piece "1" gets "end2" and order -2, then also enters the chain below,
                // which has no branch for "1".
                if (gameObject.name == "1")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
                }
                // Name "2" gets "end1". A name outside "1" to "5" gets the count and the
                // non-looping flag but no end animation.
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
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
            }
        }
    }
}

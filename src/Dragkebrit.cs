/*
 * Drags a Spine-animated piece with the mouse and snaps it onto an object with the same name.
 * Pressing starts the piece's own AudioSource, and dragging loops "play" while the piece follows
 * the cursor. Release stops the sound, shows "idle" and arms the drop. OnTriggerStay2D then snaps
 * the piece, disables its collider and increments gm.CurPuzzleCount. For names "1" to "5" it also
 * picks an end animation, plays snd and sets skeleUnit's sorting order.
 */
using UnityEngine;
using Spine.Unity;

public class Dragkebrit : MonoBehaviour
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
        // Assigned on press and on drag. OnMouseUp and OnTriggerStay2D use this field after that.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Cleared on every drag frame, so passing over the target while held never snaps; only
        // OnMouseUp sets it again.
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
                gameObject.transform.position = coll.transform.position;
                // With the collider off, no further trigger or mouse callbacks reach this piece,
                // so the count goes up once.
                GetComponent<Collider2D>().enabled = false;
                gm.CurPuzzleCount++;
                skeletonAnimation.loop = false;
                
                // Names "1", "3" and "5" get "end3", and "2" and "4" get "end2"; only "1" drops
                // skeleUnit to order -2.
                if (gameObject.name == "1")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
                }
                // This is a separate if, so name "1" is tested again here and matches none of the
                // branches.
                if (gameObject.name == "2")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
                else if (gameObject.name == "3")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
                else if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end2";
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

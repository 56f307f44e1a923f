/*
 * Drags a Spine-animated piece with the mouse and snaps it onto an object with the same name.
 * Pressing starts the piece's own AudioSource and dragging loops "play". Release stops the sound,
 * shows "idle" and arms the drop. OnTriggerStay2D then snaps the piece, disables its collider,
 * increments gm.CurPuzzleCount, and picks an end animation and sorting order by name.
 */
using UnityEngine;
using Spine.Unity;

public class Dragjoje : MonoBehaviour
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
        // Reset on each drag frame so the piece cannot snap while it is still held; only OnMouseUp
        // arms it again.
        isRightPlace = false;
		Vector2 mousePoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 objectPos = Camera.main.ScreenToWorldPoint(mousePoint);
		// The result is cut to Vector2, so the piece's z becomes 0 while it is dragged.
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
                // Without a collider no more trigger or mouse callbacks arrive, so the count rises
                // once per piece.
                GetComponent<Collider2D>().enabled = false;
                gm.CurPuzzleCount++;
                skeletonAnimation.loop = false;
                if (gameObject.name == "1")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
                }
                // Name "1" also reaches this chain but matches none of its branches.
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
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                    skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
                }
            }
        }
    }
}

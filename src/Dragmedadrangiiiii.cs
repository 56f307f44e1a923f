/*
 * Drags a Spine-animated piece with the mouse and drops it onto a target that carries the same
 * GameObject name. The press starts a pickup sound and caches the SkeletonAnimation. The drag
 * loops "play" and clears the released flag, and the release stops the sound and sets a single
 * "idle". Once the piece is released over its target, OnTriggerStay2D pins it there, disables its
 * collider, increments gm.CurPuzzleCount and chooses one of eight name-based finishes.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragmedadrangiiiii : MonoBehaviour
{
    Vector2 screenPoint, offset;
    bool isRightPlace =false;
    public GameManager gm;
    public GameObject winnn;
    SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
    public SkeletonAnimation skeleUnit;

	// When drag the puzzle
	void OnMouseDrag()
    {
        // Fetched on press and on every drag frame; OnMouseUp and the snap use this cached
        // reference.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Cleared while dragging, so passing over the matching target mid-drag does not snap the
        // piece.
        isRightPlace = false;
        Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        transform.position = curPosition;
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
        // Matching uses the exact GameObject name, so the target for piece "4" must also be named
        // "4"; a piece dropped on a target with a different name stays where it was dropped.
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            // Snapping copies the target's full position, z included.
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // Eight names map to an end animation: "end1" for "2", "end3" for "3", "5" and "6",
            // and "end2" for "1", "4", "7" and "8".
            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            // The first piece sets skeleUnit's renderer to order -2, one step further back than
            // the -1 that every other piece sets.
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end1";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="4")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="5")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="6")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();

            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }else if (gameObject.name=="7")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }else if (gameObject.name=="8")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();

            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }
        }
    }
}

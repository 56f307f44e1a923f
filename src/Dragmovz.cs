/*
 * Lets one Spine piece be dragged and fitted onto its same-named target. The mouse callbacks run
 * in the order down, drag, up, which fills in the cached SkeletonAnimation and the isRightPlace
 * flag. OnTriggerStay2D reads both of them, and on a match it snaps the piece, disables its
 * collider and adds one to gm.CurPuzzleCount before setting the end animation and sorting order.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragmovz : MonoBehaviour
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
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        // Reset on each drag frame, so isRightPlace is true only between a release and the next
        // pickup.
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
        // Stops the pickup sound started on press; snd is a separate source that plays only on a
        // snap.
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            // Looping is turned off before the end animation is set, so the end animation plays
            // once.
            skeletonAnimation.loop = false;

            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }
        }
    }
}

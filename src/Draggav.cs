/*
 * Handles mouse dragging of a Spine-animated piece and locks it onto a same-named slot after
 * release. Pressing plays this object's AudioSource. Dragging repositions the piece at the cursor
 * with a looping "play" animation and clears isRightPlace. Releasing stops the sound, shows "idle"
 * and sets the flag. While the flag is set and the piece overlaps its slot, the piece snaps in,
 * loses its collider and adds one to gm.CurPuzzleCount. Names "1" to "3" pick end3, end1 or end2
 * respectively.
 */
using UnityEngine;
using Spine.Unity;

public class Draggav : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// The flag keeps OnTriggerStay2D from locking a piece that is still held.
    /// </summary>
    bool isRightPlace;
    public GameManager gm;
    public GameObject winnn;

    SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
    public SkeletonAnimation skeleUnit;
    void OnMouseDrag()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        isRightPlace = false;
        Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // Screen point with z 0 is converted to world space; the Vector2 result drops z, so
        // position z becomes 0.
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
        // The flag is only true after OnMouseUp, which follows OnMouseDown, so skeletonAnimation
        // is never unset in this branch.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            // Non-looping, so the chosen end animation plays a single time.
            skeletonAnimation.loop = false;
            // A name outside "1" to "3" snaps and counts without an end animation, sound or
            // sorting change.
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }
            if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
        }
    }
}

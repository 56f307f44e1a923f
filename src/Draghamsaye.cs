/*
 * Lets the player pick up a Spine-animated piece, move it with the mouse and fix it onto the slot
 * object named exactly like it. On press, this object's AudioSource starts. While dragging, the
 * piece tracks the cursor with a looping "play" animation and isRightPlace is cleared. On release,
 * the sound stops, "idle" shows and the flag is set. OnTriggerStay2D reads the flag to snap the
 * piece, disable its collider and raise gm.CurPuzzleCount. This script handles names "1" to "6",
 * each with its own end animation.
 */
using UnityEngine;
using Spine.Unity;

public class Draghamsaye : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Starts false and is cleared every drag frame, so only a released piece can lock.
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
        // Uses z 0 for the screen point; the Vector2 result also sets the piece's z to 0.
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
        // Stops the sound started on press, which may be a different AudioSource from snd.
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";

    }
    void OnTriggerStay2D(Collider2D coll)
    {
        // For example, piece "6" released over an object named "6" locks, but the same piece
        // released over object "5" is ignored.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // Without its collider the piece gets no more mouse or trigger callbacks, so it cannot
            // be moved again and is not recounted.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            // Pieces "1", "2" and "5" play end2, "3" and "4" play end3, and "6" plays end1. Any
            // other name keeps "idle" and skips snd and skeleUnit.
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                // Sorting order -2 is used only for piece "1"; the rest use -1.
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }
            if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "5")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "6")
            {
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
        }
    }
}

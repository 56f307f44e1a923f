/*
 * Drags a Spine-animated piece with the mouse and locks it onto the same-named slot after release.
 * The press starts this object's AudioSource. Each drag frame moves the piece to the cursor, loops
 * "play" and clears isRightPlace. The release stops the sound, shows "idle" and sets the flag.
 * OnTriggerStay2D then snaps the piece, turns off its collider and adds one to gm.CurPuzzleCount.
 * Names "1", "2" and "3" play end2, end3 and end2 with snd.
 */
using UnityEngine;
using Spine.Unity;

public class Draghovz : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Guards the lock so that a piece still under the cursor is never snapped.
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
        // Assigning the Vector2 result to the position sets z to 0.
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
        // skeletonAnimation was set on press, since this branch needs a prior release.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // The collider is switched off so the locked piece cannot be dragged again or counted
            // on later steps.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            // Names outside "1" to "3" snap and count but stay on "idle".
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                // skeleUnit gets order -2 for piece "1" and -1 for pieces "2" and "3".
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }
            if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end3";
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

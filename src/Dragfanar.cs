/*
 * Drags a Spine-animated piece with the mouse and locks it onto the same-named slot once it has
 * been released over that slot. OnMouseDown starts this object's sound. OnMouseDrag follows the
 * cursor and loops "play". OnMouseUp stops the sound, shows "idle" and sets isRightPlace, which
 * OnTriggerStay2D requires before it snaps the piece, disables its collider and adds one to
 * gm.CurPuzzleCount. Pieces "1" to "3" then play a one-shot end animation and snd.
 */
using UnityEngine;
using Spine.Unity;

public class Dragfanar : MonoBehaviour
{
    Vector2 screenPoint, offset;
    bool isRightPlace;
    public GameManager gm;
    public GameObject winnn;

    SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
    public SkeletonAnimation skeleUnit;
    /// <summary>
    /// Unity calls this every frame while the button is held after pressing on this collider, so
    /// the reference and animation are set again each frame.
    /// </summary>
    void OnMouseDrag()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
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
        // A piece whose name is not "1" to "3" still snaps and counts, but it keeps the "idle" set
        // on release, and snd and skeleUnit stay untouched.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            // Loop is off before the end animation is chosen, so that animation plays once.
            skeletonAnimation.loop = false;
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                // Only piece "1" uses order -2; the others use -1.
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

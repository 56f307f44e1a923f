/*
 * Moves a Spine-animated puzzle piece under the mouse and fixes it to the object of the same name
 * once the player lets go over it. The press, drag and release handlers play and stop this
 * object's AudioSource, switch between "play" and "idle", and control isRightPlace.
 * OnTriggerStay2D reads isRightPlace each physics step of an overlap. On a match it snaps the
 * piece, turns off its collider and raises gm.CurPuzzleCount. Names "1" to "4" also choose end2 or
 * end3, play snd and set skeleUnit's sorting order.
 */
using UnityEngine;
using Spine.Unity;

public class Draggandom : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Cleared on every drag frame and set on release, so locking waits until the button is up.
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
        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        // Assigning a Vector2 to position sets z to 0.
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
        // skeletonAnimation is non-null here because OnMouseDown, which always precedes this call,
        // fetched it.
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";

    }
    void OnTriggerStay2D(Collider2D coll)
    {
        // Matching is by exact name only; e.g. a piece "2" released over an object "2" locks,
        // while the same piece over "3" does nothing.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // Disabling the collider ends further drag and trigger callbacks, so the count is not
            // raised again by later steps of the same overlap.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            // Each name triggers at most one of these separate checks. Pieces "1" and "4" play
            // end2, and "2" and "3" play end3.
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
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
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
            if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
        }
    }
}

/*
 * Drags a Spine-animated piece with the mouse and locks it onto the slot whose name equals its own
 * once the piece has been released there. Mouse down starts this object's sound. Each drag frame
 * moves the piece to the cursor, loops "play" and clears isRightPlace. Mouse up stops the sound,
 * shows "idle" and sets the flag. OnTriggerStay2D then snaps the piece, disables its collider and
 * increments gm.CurPuzzleCount. Names "1" to "4" get an end animation and snd.
 */
using UnityEngine;
using Spine.Unity;

public class Dragghori : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Starts false, so a piece already overlapping its slot at scene start stays loose until it
    /// has been dragged and released.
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
        // The cursor's world x and y become the piece position; z is set to 0 by the Vector2
        // conversion.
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
        // Runs every physics step of an overlap, but it acts only when the names match and the
        // button is up.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // Turning the collider off stops mouse and trigger callbacks, so the piece cannot be
            // picked up again.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            // Pieces "1" and "3" play end3, and "2" and "4" play end2. Any other name snaps and
            // counts but stays on "idle".
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                // Sorting order -2 for piece "1" and -1 for the rest.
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
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
            }
        }
    }
}

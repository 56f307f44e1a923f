/*
 * Drags a Spine-animated puzzle piece with the mouse and locks it onto the slot of the same name
 * after the player releases it there. The press starts this object's sound. Each drag frame moves
 * the piece under the cursor, loops "play" and clears isRightPlace. The release stops the sound,
 * plays "idle" and sets the flag. OnTriggerStay2D snaps the armed piece onto its matching slot,
 * disables its collider and increments gm.CurPuzzleCount. Names "1" to "5" select end2, end1,
 * end2, end3 or end2.
 */
using UnityEngine;
using Spine.Unity;

public class Draghalazon : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// The lock requires this flag, so it stays false while the piece is held.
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
        // The cursor's world x and y become the new position, and the Vector2 assignment sets z to
        // 0.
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
        // Relies on OnMouseDown having set skeletonAnimation, which Unity calls before any
        // OnMouseUp.
        skeletonAnimation.AnimationName = "idle";

    }
    void OnTriggerStay2D(Collider2D coll)
    {
        // Fires each physics step during an overlap, but it only acts when this piece and the
        // other object share a name and the button is up.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // Disabling the collider ends drag and trigger callbacks for this piece, so it stays
            // put and is counted just the once.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            // Loop off first, so the end animation chosen below plays once and stops.
            skeletonAnimation.loop = false;
            // Any name outside "1" to "5" still snaps and counts, but snd and skeleUnit are not
            // touched.
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                // Only piece "1" uses order -2; the others use -1.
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
        }
    }
}

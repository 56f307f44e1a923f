/*
 * Makes a Spine-animated puzzle piece follow the mouse while held and locks it onto the equally
 * named slot after release. OnMouseDown plays this object's AudioSource. OnMouseDrag repositions
 * the piece and loops "play". OnMouseUp stops the sound, returns to "idle" and sets isRightPlace.
 * OnTriggerStay2D requires that flag before it snaps the piece, disables its collider and adds one
 * to gm.CurPuzzleCount. Pieces "1" to "5" then play end3, end2, end1, end3 or end2 with snd.
 */
using UnityEngine;
using Spine.Unity;

public class Draggoldon : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Reset every drag frame and set on release, so a locked piece is always one the player let go
    /// of.
    /// </summary>
    bool isRightPlace;
    public GameManager gm;
    public GameObject winnn;

    SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
    public SkeletonAnimation skeleUnit;
    void OnMouseDrag()
    {
        // The reference is cached here and on press, so OnMouseUp and the lock use the one set by
        // the latest press or drag.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        isRightPlace = false;
        Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // The Vector2 screen point has z 0, and storing the result as a Vector2 resets the piece's
        // z to 0.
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
        // Stops the same AudioSource that OnMouseDown started, which may be a different source
        // from snd.
        GetComponent<AudioSource>().Stop();
        // Arms the lock; the next physics step that still overlaps the matching slot will snap the
        // piece.
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";

    }
    void OnTriggerStay2D(Collider2D coll)
    {
        // Names must match exactly; e.g. piece "4" released over object "4" locks, while the same
        // piece over "5" is ignored.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
        {
            gameObject.transform.position = coll.transform.position;
            // With the collider off, later steps of this overlap no longer reach this method, so
            // the count does not rise again.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            // At most one branch runs per name. A name outside "1" to "5" snaps and counts but
            // keeps "idle".
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                // Piece "1" sets skeleUnit to order -2, and pieces "2" to "5" set -1.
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
                skeletonAnimation.AnimationName = "end1";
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

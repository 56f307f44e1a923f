/*
 * Lets the player drag a Spine-animated piece with the mouse and lock it onto the slot object that
 * has the same name. A press starts this object's AudioSource. A drag moves the piece under the
 * cursor and loops "play". A release stops the sound, returns the piece to "idle" and sets
 * isRightPlace. While a released piece overlaps its slot, OnTriggerStay2D snaps it there, disables
 * its collider and raises gm.CurPuzzleCount. For names "1" to "4" it also plays an end animation
 * and snd, and changes skeleUnit's sorting order.
 */
using UnityEngine;
using Spine.Unity;

public class Drageynak : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// False from scene start and during every drag frame, and true only after a release, so a
    /// piece passing over its slot mid-drag is not locked.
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
        // The Vector2 becomes a Vector3 with z 0, and the result is cut back to a Vector2, so the
        // piece's z is reset to 0 each frame.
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
        // Piece and slot pair by identical names, e.g. a piece named "3" locks only onto an object
        // named "3". skeletonAnimation is already set here because isRightPlace turns true only in
        // OnMouseUp, which follows OnMouseDown.
        if(coll.gameObject.name==gameObject.name && isRightPlace)
    {
            gameObject.transform.position = coll.transform.position;
            // With its collider off, the piece gets no more mouse events or trigger callbacks, so
            // it stays locked.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;
            if(gameObject.name == "1")
            {
          skeletonAnimation.AnimationName = "end1";
                snd.Play();
                 // Piece "1" puts skeleUnit at sorting order -2, and pieces "2" to "4" use -1.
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

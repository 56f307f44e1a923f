/*
 * Lets the player drag a Spine-animated piece and drop it onto the target that shares its
 * GameObject name. Pressing plays this object's sound, dragging moves the piece to the cursor with
 * the looping "play" animation, and releasing stops the sound and shows "idle". A matching trigger
 * after release snaps the piece, disables its collider, and adds one to gm's count. An end
 * animation and sound are then chosen from the names "1" to "3".
 */
using UnityEngine;

public class Dragchay : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Release sets this and any later drag frame clears it, so snapping waits until the piece is
    /// let go.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // Fetched on press and on each drag, so the handlers below find it set.
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

        isRightPlace = false;

        Vector2 curPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curPoint);

        this.transform.position = curPosition;
        skeletonAnimation.loop = true;

        skeletonAnimation.AnimationName = "play";

    }

    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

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
        if ((coll.gameObject.name == this.gameObject.name) && isRightPlace)
        {
            this.gameObject.transform.position = coll.transform.position;
            // OnTriggerStay2D repeats every physics step; turning the collider off stops it, so
            // the count goes up once for this piece.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // "1" and "3" play end2 and "2" plays end3. Only "1" sets skeleUnit's order to -2; the
            // others set -1. A piece with any other name still snaps and counts, without sound, on
            // "idle".
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end2";
                

                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;

            }
            else if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end3";
                

                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }


            else if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end2";
                

                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
             



           



        }
    }

   
}

/*
 * Lets the player drag a Spine-animated piece and drop it onto the target whose GameObject has the
 * same name. Pressing plays this object's sound, dragging moves the piece to the cursor with the
 * looping "play" animation, and releasing stops the sound and shows "idle". A matching trigger
 * after release snaps the piece, turns off its collider, and adds one to gm's count. An end
 * animation and sound are then chosen from the names "1" to "4".
 */
using UnityEngine;

public class Dragbalot : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Cleared on every drag frame and set on release, so the trigger ignores a piece that is still
    /// being held.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // Fetched on press and on drag, so a release with no prior drag finds it set.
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
            // Turning the collider off stops the trigger callbacks, which repeat every physics
            // step, so the count goes up once.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // "1" plays end2 with order -2, "2" plays end3, "3" plays end1 and "4" plays end2,
            // each with -1. Any other name snaps and counts but stays on "idle" with no sound.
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
                skeletonAnimation.AnimationName = "end1";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
             else if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end2";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
            



        }
    }

    
}

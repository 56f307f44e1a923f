/*
 * Lets the player drag a Spine-animated piece and drop it onto the target that shares its
 * GameObject name. Pressing plays this object's sound, each drag frame moves the piece under the
 * cursor with the looping "play" animation, and release stops the sound and returns to "idle".
 * Once the piece is released over a matching trigger, it snaps to the target, its collider is
 * turned off, gm's count goes up, and an end animation is chosen from the piece's name.
 */
using UnityEngine;

public class Dragasasss : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Drag frames clear this and release sets it, so the trigger snaps the piece only once it has
    /// been let go.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // Looked up on press and on each drag; release and trigger handlers rely on one of them
        // having set it.
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

        isRightPlace = false;

        Vector2 curPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curPoint);

        // The Vector2 converts to a Vector3 with z set to 0, so the piece is moved onto the z 0
        // plane.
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
            // OnTriggerStay2D fires on every physics step while the piece overlaps; turning the
            // collider off ends that, so the count goes up only once.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // "1" and "2" play end3 and "3" and "4" play end2. Only "1" sets skeleUnit's order to
            // -2; the rest set -1. Any other name snaps and counts silently, keeping "idle".
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";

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
            else if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end2";

                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }






        }
    }

   
}

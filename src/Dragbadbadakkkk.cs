/*
 * Lets the player drag a Spine-animated piece and drop it onto the target that shares its
 * GameObject name. Pressing starts this object's sound, drag frames move the piece to the cursor
 * with the looping "play" animation, and release stops the sound and shows "idle". When the
 * released piece overlaps a matching trigger, it snaps onto the target, disables its collider, and
 * adds one to gm's count. It then plays the end animation and sound chosen by its name, "1"
 * through "7".
 */
using UnityEngine;

public class Dragbadbadakkkk : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// True only after release and until the next drag frame, so the snap below never fires
    /// mid-drag.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // The component is fetched on press and on drag, so the release and trigger handlers find
        // it set.
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

        isRightPlace = false;

        Vector2 curPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curPoint);

        // The converted position has z 0; the piece's pivot follows the cursor directly, with no
        // grab offset.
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
            // Because the trigger callback repeats every physics step, turning the collider off
            // here keeps the count from rising again for this piece.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // Mapping by name: "1" and "4" play end2, "2", "3" and "5" play end3, and "6" and "7"
            // play end1. For example, "6" plays end1 and sets skeleUnit's order to -1. Only "1"
            // sets -2.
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
                skeletonAnimation.AnimationName = "end3";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
                    else if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end2";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
            else if (gameObject.name == "5")
            {
                skeletonAnimation.AnimationName = "end3";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
            else if (gameObject.name == "6")
            {
                skeletonAnimation.AnimationName = "end1";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }



            else if (gameObject.name == "7")
            {
                skeletonAnimation.AnimationName = "end1";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }



        }
    }

   
}

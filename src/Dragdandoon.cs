/*
 * Lets the player drag a Spine-animated piece and drop it onto the target sharing its GameObject
 * name. Pressing plays this object's sound, drag frames move the piece under the cursor with the
 * looping "play" animation, and release stops the sound and shows "idle". Once the released piece
 * overlaps its matching trigger, it snaps to that target, turns off its collider, and adds one to
 * gm's count. It then plays the end animation and sound set for its name, "1" to "5".
 */
using UnityEngine;

public class Dragdandoon : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Set on release and cleared on each drag frame, so a piece dragged across its target does not
    /// snap until dropped.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // Fetched on press and on each drag; the release and trigger handlers assume one has set it.
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

        isRightPlace = false;

        Vector2 curPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curPoint);

        // The cursor point is converted with z 0, so the piece's pivot lands exactly under the
        // cursor.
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
            // Turning the collider off stops OnTriggerStay2D from firing on later physics steps,
            // which keeps the count from rising twice.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // "1" plays end3 with order -2; "2", "3" and "5" play end2 and "4" plays end1, each
            // with order -1. For example, piece "4" plays end1 and sets -1. Other names snap and
            // count but keep "idle" with no sound.
            if (gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;

            }
            else if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end2";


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
                skeletonAnimation.AnimationName = "end1";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }
            else if (gameObject.name == "5")
            {
                skeletonAnimation.AnimationName = "end2";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;


            }






        }
    }

  
}

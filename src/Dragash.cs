/*
 * Lets the player drag a Spine-animated piece and drop it on the target whose GameObject has the
 * same name. Pressing plays this object's sound, and dragging moves the piece to the cursor with
 * the looping "play" animation. Releasing stops the sound and shows "idle". A matching trigger
 * after release snaps the piece, turns off its collider, adds one to gm's count, and plays an end
 * animation for names "1" or "2".
 */
using UnityEngine;

public class Dragash : MonoBehaviour
{


    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Release sets this and the next drag frame clears it, so only a dropped piece can snap.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;

    Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



    void OnMouseDrag()
    {

        // Set on press and on drag, so the release and snap code find it set.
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
            // Turning the collider off stops further trigger callbacks, so this piece adds one to
            // the count exactly once.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // "1" plays end3 and sets skeleUnit's order to -2; "2" plays end2 and sets -1. Other
            // names snap and count with no sound.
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



        }
    }

  
}

/*
 * Lets the player drag a Spine-animated piece with the mouse and drop it onto a target whose
 * GameObject has the same name. Pressing plays this object's sound, and dragging moves the piece
 * to the cursor with the looping "play" animation. Releasing plays "drop" and schedules timed
 * reactions on sagetaajob. A matching trigger after release snaps the piece, counts it on gm and
 * schedules the help step. Update keeps the piece inside the camera view the whole time.
 */
using UnityEngine;

public class DragappleHelp : MonoBehaviour
{
    Vector2 screenPoint;
    Vector2 offset;
    /// <summary>
    /// Set true by release and reset by each drag frame, so a piece is placed only after it is let
    /// go, not while it passes over a target.
    /// </summary>
    private bool isRightPlace = false;

    public GameManager gm;
    public GameObject winnn;
    public GameObject loseee;


    public GameObject hand;
    public GameObject saye;
    public GameObject winhelp;

    public GameObject bgsnd;




    Spine.Unity.SkeletonAnimation skeletonAnimation;








    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;

    public Spine.Unity.SkeletonAnimation sagetaajob;



    void Update()
    {

        // Clamping in viewport space, where 0..1 spans the screen, keeps the pivot visible: a drag
        // to viewport x 1.3 is pulled back to 1.0, the right edge.
        Vector3 pos = Camera.main.WorldToViewportPoint(transform.position);

        pos.x = Mathf.Clamp01(pos.x);
        pos.y = Mathf.Clamp01(pos.y);
        transform.position = Camera.main.ViewportToWorldPoint(pos);

    }
    void OnMouseDrag()
    {



        // The animation is fetched here and on press, so OnMouseUp and OnTriggerStay2D find it set
        // even after a tap with no drag frame.
        skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

        isRightPlace = false;
        Vector2 curPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curPoint);
        this.transform.position = curPosition;
        skeletonAnimation.loop = true;

        skeletonAnimation.AnimationName = "play";

        hand.SetActive(false);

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
        skeletonAnimation.AnimationName = "drop";

        // These run whether or not the drop lands on a target, so after a successful snap they run
        // alongside lose2, animidle2 and help.
        Invoke("lose", 0.1f);
        Invoke("animidle", 1.0f);
        Invoke("sageidle", 1.0f);
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if ((coll.gameObject.name == this.gameObject.name) && isRightPlace)
        {
            this.gameObject.transform.position = coll.transform.position;
            // Turning the collider off ends the trigger callbacks, which run every physics step,
            // so the count rises only once for this piece.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;

            skeletonAnimation.loop = false;


            Invoke("lose2", 0.1f);
            Invoke("animidle2", 0.9f);
            Invoke("help", 0.9f);

            if (this.gameObject.name == "1")
            {
                skeletonAnimation.AnimationName = "end3";


                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }

         
        }
    }



	void lose()
	{

        loseee.GetComponent<AudioSource> ().Play ();
        sagetaajob.AnimationName = "taajob";
    }

	void lose2()
	{
        loseee.GetComponent<AudioSource> ().Stop ();
        sagetaajob.AnimationName = "play";


    }

	void sageidle()
	{
        sagetaajob.AnimationName = "idle";
    }

	void animidle(){
		skeletonAnimation.AnimationName = "idle";

	}


	void animidle2(){
		// Disables the Spine component itself, which freezes this piece's animation.
		skeletonAnimation.GetComponent<Spine.Unity.SkeletonAnimation> ().enabled = false;

	}


	void help(){
		saye.SetActive (false);
		winhelp.SetActive (true);
		bgsnd.SetActive (false);
	}

}

/*
 * Lets the player drag a Spine-animated piece and drop it onto the target whose GameObject has the
 * same name. Pressing starts this object's sound, dragging moves the piece to the cursor with the
 * looping "play" animation, and releasing stops the sound and shows "idle". A matching trigger
 * after release snaps the piece into place, counts it on gm, and plays an end animation chosen by
 * the piece's name.
 */
using UnityEngine;

public class Dragasa : MonoBehaviour {


	Vector2 screenPoint;
	Vector2 offset;
	/// <summary>
	/// True only from release until the next drag frame; the trigger requires it, so a piece snaps
	/// only after it is dropped.
	/// </summary>
	private bool isRightPlace = false;

	public GameManager gm;
	public GameObject winnn;

	Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



	void OnMouseDrag(){

		// The animation is fetched on press and on drag, so a release or trigger always finds it.
		skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

		isRightPlace = false;

		Vector2 curPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		
		Vector2 curPosition = Camera.main.ScreenToWorldPoint (curPoint);
		
		this.transform.position = curPosition;
        skeletonAnimation.loop = true;

        skeletonAnimation.AnimationName = "play";

    }

	void OnMouseDown(){
		GetComponent<AudioSource> ().Play ();
		skeletonAnimation = GetComponent<Spine.Unity.SkeletonAnimation>();

	}

	void OnMouseUp(){
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;

			skeletonAnimation.loop = false;
			skeletonAnimation.AnimationName = "idle";
		

	}

	void OnTriggerStay2D(Collider2D coll){
		if ((coll.gameObject.name == this.gameObject.name) && isRightPlace) {
            this.gameObject.transform.position = coll.transform.position;
			// Turning the collider off stops the repeated trigger callbacks, so each piece adds
			// exactly one to the count.
			GetComponent<Collider2D>().enabled = false;
			gm.CurPuzzleCount+= 1;
			 skeletonAnimation.loop = false;

            // Names "1"–"3" choose the end animation: "1" plays end3 and sets order -2, while "2"
            // and "3" play end2 and set -1. Any other name still snaps and counts, but keeps
            // "idle" and plays no sound.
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

        }
	}

    
}

/*
 * Lets the player drag a Spine-animated piece and drop it on the target whose GameObject has the
 * same name. Pressing starts this object's sound, dragging moves the piece to the cursor with the
 * looping "play" animation, and releasing stops the sound and shows "idle". A matching trigger
 * after release snaps the piece, counts it on gm, and plays an end animation and sound for names
 * "1" to "3".
 */
using UnityEngine;

public class Dragcheshm : MonoBehaviour {


	Vector2 screenPoint;
	Vector2 offset;
	/// <summary>
	/// True between a release and the next drag frame, so the trigger places only a dropped piece.
	/// </summary>
	private bool isRightPlace = false;

	public GameManager gm;
	public GameObject winnn;

	Spine.Unity.SkeletonAnimation skeletonAnimation;



    public AudioSource snd;
    public Spine.Unity.SkeletonAnimation skeleUnit;



	void OnMouseDrag(){

		// Looked up on press and on drag, so release and trigger code find it set.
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
			// Turning the collider off ends the repeated trigger callbacks, so each piece adds one
			// to the count only once.
			GetComponent<Collider2D>().enabled = false;
			gm.CurPuzzleCount+= 1;
			 skeletonAnimation.loop = false;

            // "1" plays end3 and sets skeleUnit's order to -2; "2" and "3" play end2 and set -1.
            // Other names snap and count, stay on "idle", and play no sound.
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

/*
 * Lets a Spine-animated puzzle piece follow the mouse and snap onto a target collider of the same
 * name. A press plays the piece's own AudioSource, and a drag plays a looping "play" animation. A
 * release sets "idle" and arms isRightPlace, so only a released piece resting on its target is
 * placed, which increments gm.CurPuzzleCount.
 */
using UnityEngine;
using Spine.Unity;

public class Drag : MonoBehaviour
{
	private Vector2 screenPoint;
	private Vector2 offset;
	bool isRightPlace;
		

	public GameManager gm;




	public GameObject winnn ;





	SkeletonAnimation skeletonAnimation;
	public AudioSource snd;
	public SkeletonAnimation skeleUnit;



	void OnMouseDrag() {


		skeletonAnimation = GetComponent<SkeletonAnimation> ();
		isRightPlace = false;
		// Only x and y are kept, so assigning the Vector2 to position puts the piece at z 0.
		Vector2 curScreenPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		Vector2 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint);
		transform.position = curPosition;
		skeletonAnimation.loop = true;
		skeletonAnimation.AnimationName = "play";


	}
	void OnMouseDown(){


		GetComponent<AudioSource> ().Play();
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}
	void OnMouseUp(){
		
		GetComponent<AudioSource> ().Stop ();
		// Arms placement: isRightPlace stays false during a drag, so a piece passing over its
		// target is not captured until it is released.
		isRightPlace = true;
		skeletonAnimation.loop = false;
		skeletonAnimation.AnimationName = "idle";


	}




	void OnTriggerStay2D(Collider2D coll) {
		


		// skeletonAnimation is cached by OnMouseDown, and isRightPlace only becomes true after a
		// release, so this branch never runs before that cache is filled.
		if ((coll.gameObject.name == this.gameObject.name) && isRightPlace) {


			this.gameObject.transform.position = coll.transform.position;
			// Disabling the collider stops further trigger callbacks, so the count rises only once
			// per piece.
			this.GetComponent<Collider2D>().enabled = false;


			gm.CurPuzzleCount++;
			skeletonAnimation.loop = false;
			// Each name picks an end animation, for example "2" plays "end3". Piece "1" sends
			// skeleUnit to sorting order -2 and the others to -1, while names outside "1" to "4"
			// still snap and count but keep "idle".
			if (this.gameObject.name == "1") {
				skeletonAnimation.AnimationName = "end2";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -2;
			}

			else if (this.gameObject.name == "2") {
				skeletonAnimation.AnimationName = "end3";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}
		
		
			

			
			else if (this.gameObject.name == "3") {
				skeletonAnimation.AnimationName = "end2";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}
		
			

		
			else if (this.gameObject.name == "4") {
				skeletonAnimation.AnimationName = "end1";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}
		
		




		}



	}



}

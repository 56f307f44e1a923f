/*
 * Drives a draggable Spine piece that is kept inside the camera view and reacts differently to a
 * plain drop and a match. Every release plays "drop", then 0.1 s later the loseee sound and
 * sagetaajob's "taajob" animation start, and after 1 s both skeletons return to "idle". When the
 * released piece rests on its same-named target, it snaps there, increments gm.CurPuzzleCount, and
 * timed calls stop the loseee sound, set sagetaajob to "play" and disable the piece's skeleton.
 */
using UnityEngine;
using Spine.Unity;

public class Dragapple : MonoBehaviour
{

	private Vector2 screenPoint;
	private Vector2 offset;
	bool isRightPlace;

	public GameManager gm;




	public GameObject winnn;
	public GameObject loseee;




	SkeletonAnimation skeletonAnimation;
	public AudioSource snd;
	public SkeletonAnimation skeleUnit;

	public SkeletonAnimation sagetaajob;

	void Update ()
	{
		// Clamps the position to the viewport every frame, so viewport x 1.3 becomes 1 at the
		// right edge, while z keeps its depth so the round trip lands on the same plane.
		Vector3 pos = Camera.main.WorldToViewportPoint (transform.position);
		pos.x = Mathf.Clamp01 (pos.x);
		pos.y = Mathf.Clamp01 (pos.y);
		transform.position = Camera.main.ViewportToWorldPoint (pos);
	}

	void OnMouseDrag ()
	{


		skeletonAnimation = GetComponent<SkeletonAnimation> ();
		isRightPlace = false;
		Vector2 curScreenPoint = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		Vector2 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint);
		transform.position = curPosition;
		skeletonAnimation.loop = true;
		skeletonAnimation.AnimationName = "play";


	}

	void OnMouseDown ()
	{


		GetComponent<AudioSource> ().Play ();
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}

	void OnMouseUp ()
	{

		GetComponent<AudioSource> ().Stop ();



		isRightPlace = true;
		skeletonAnimation.loop = false;
		skeletonAnimation.AnimationName = "drop";
		// Invoke finds these private methods by name, so renaming lose, animidle or sageidle
		// breaks the timing without a compile error.
		Invoke ("lose", 0.1f);



		Invoke ("animidle", 1f);
		Invoke ("sageidle", 1f);
	}

	void OnTriggerStay2D (Collider2D coll)
	{

			
		if ((coll.gameObject.name == this.gameObject.name) && isRightPlace) {
			
			this.gameObject.transform.position = coll.transform.position;
			this.GetComponent<Collider2D> ().enabled = false;

		
			gm.CurPuzzleCount++;
			skeletonAnimation.loop = false;
			// These are scheduled when the trigger sees the released piece, after the mouse-up
			// calls, so lose2 follows lose and overrides its sound and animation, and animidle2 at
			// 0.9 s disables the skeleton before animidle runs at 1 s.
			Invoke ("lose2", 0.1f);
			Invoke ("animidle2", 0.9f);
			// Piece "1" plays "end3" and sends skeleUnit to sorting order -2, and every other
			// listed name uses -1. A name outside "1" to "9" still snaps and counts with "drop"
			// left set.
			if (this.gameObject.name == "1") {
				skeletonAnimation.AnimationName = "end3";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -2;
			} else if (this.gameObject.name == "2") {
				skeletonAnimation.AnimationName = "end2";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}
		



			else if (this.gameObject.name == "3") {
				skeletonAnimation.AnimationName = "end1";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}

			else if (this.gameObject.name == "4") {
				skeletonAnimation.AnimationName = "end3";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			} else if (this.gameObject.name == "5") {
				skeletonAnimation.AnimationName = "end2";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			} else if (this.gameObject.name == "6") {
				skeletonAnimation.AnimationName = "end1";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}

			else if (this.gameObject.name == "7") {
				skeletonAnimation.AnimationName = "end2";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			} else if (this.gameObject.name == "8") {
				skeletonAnimation.AnimationName = "end3";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			} else if (this.gameObject.name == "9") {
				skeletonAnimation.AnimationName = "end1";
				snd.Play ();
				skeleUnit.gameObject.GetComponent<MeshRenderer> ().sortingOrder = -1;

			}
				
		}

	}

	void lose ()
	{
		loseee.GetComponent<AudioSource> ().Play ();
		sagetaajob.AnimationName = "taajob";

	
	}

	void lose2 ()
	{
		loseee.GetComponent<AudioSource> ().Stop ();
		sagetaajob.AnimationName = "play";

	
	}

	void sageidle ()
	{
		
		sagetaajob.AnimationName = "idle";


	}

	void animidle ()
	{
		
		skeletonAnimation.AnimationName = "idle";


	}

	void animidle2 ()
	{
		// Disabling the component stops its per-frame updates, freezing the placed piece's
		// skeleton.
		this.GetComponent<SkeletonAnimation> ().enabled = false;


	}
}

/*
 * Handles one draggable Spine piece that the player drops onto a trigger bearing the same
 * GameObject name. Mouse down plays the attached AudioSource and caches the SkeletonAnimation.
 * Each drag frame moves the piece to the cursor's world point and loops play. Mouse up stops the
 * sound, switches to idle and marks the piece as released. A released piece inside a matching
 * trigger snaps to it, stops colliding, increments the GameManager count and plays its name's end
 * animation.
 */
using Spine.Unity;
using UnityEngine;

public class Dragroobah : MonoBehaviour
{
	private Vector2 screenPoint;

	private Vector2 offset;

	private bool isRightPlace;

	public GameManager gm;

	public GameObject winnn;

	private SkeletonAnimation skeletonAnimation;

	public AudioSource snd;

	public SkeletonAnimation skeleUnit;

	private void OnMouseDrag()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		// isRightPlace gates the snap, and it stays false while the piece is being dragged.
		isRightPlace = false;
		Vector2 vector = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 position = Camera.main.ScreenToWorldPoint(vector);
		base.transform.position = position;
		skeletonAnimation.loop = true;
		skeletonAnimation.AnimationName = "play";
	}

	private void OnMouseDown()
	{
		GetComponent<AudioSource>().Play();
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	private void OnMouseUp()
	{
		GetComponent<AudioSource>().Stop();
		isRightPlace = true;
		skeletonAnimation.loop = false;
		skeletonAnimation.AnimationName = "idle";
	}

	private void OnTriggerStay2D(Collider2D coll)
	{
		if (!(coll.gameObject.name == base.gameObject.name) || !isRightPlace)
		{
			return;
		}
		base.gameObject.transform.position = coll.transform.position;
		// Disabling the collider also ends OnMouse events on this piece, so it cannot be dragged
		// out again.
		GetComponent<Collider2D>().enabled = false;
		gm.CurPuzzleCount++;
		skeletonAnimation.loop = false;
		if (base.gameObject.name == "1")
		{
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
		}
		else if (base.gameObject.name == "2")
		{
			skeletonAnimation.AnimationName = "end3";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
		else if (base.gameObject.name == "3")
		{
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
		else if (base.gameObject.name == "4")
		{
			skeletonAnimation.AnimationName = "end3";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
		else if (base.gameObject.name == "5")
		{
			skeletonAnimation.AnimationName = "end1";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
	}
}

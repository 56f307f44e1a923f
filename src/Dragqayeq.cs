/*
 * Moves a Spine-animated piece under the mouse and fixes it onto a trigger object that shares its
 * name. OnMouseDown starts the piece's AudioSource and stores its SkeletonAnimation, which
 * OnMouseUp later uses. Dragging loops play and clears isRightPlace; release shows idle and sets
 * it. Once a released piece rests in a matching trigger, it snaps, disables its collider, adds one
 * to gm.CurPuzzleCount and plays a name-chosen end animation with snd.
 */
using Spine.Unity;
using UnityEngine;

public class Dragqayeq : MonoBehaviour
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
		// Example: piece "2" released over slot "2" snaps, plays end1 and sets skeleUnit to
		// sortingOrder -1.
		if (!(coll.gameObject.name == base.gameObject.name) || !isRightPlace)
		{
			return;
		}
		base.gameObject.transform.position = coll.transform.position;
		GetComponent<Collider2D>().enabled = false;
		gm.CurPuzzleCount++;
		skeletonAnimation.loop = false;
		// A name outside "1" to "4" still snaps and counts, but it keeps the non-looping idle
		// animation set on release.
		if (base.gameObject.name == "1")
		{
			skeletonAnimation.AnimationName = "end3";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
		}
		else if (base.gameObject.name == "2")
		{
			skeletonAnimation.AnimationName = "end1";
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
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
	}
}

/*
 * Implements a draggable Spine piece that fits into a trigger carrying the same GameObject name.
 * OnMouseDown starts the piece's AudioSource and caches the SkeletonAnimation that OnMouseUp and
 * the snap use. OnMouseDrag moves it to the cursor with a looping play animation and clears
 * isRightPlace. After OnMouseUp sets the flag, overlap with a matching trigger snaps the piece,
 * disables its collider, increments the GameManager count and plays a name-selected end animation,
 * snd and skeleUnit sortingOrder.
 */
using Spine.Unity;
using UnityEngine;

public class Dragshirini : MonoBehaviour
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
		// Once dragging begins, the piece stops snapping, even when it passes over its own slot.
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
		// Copying the slot's position centres the piece on it before the collider is switched off.
		base.gameObject.transform.position = coll.transform.position;
		GetComponent<Collider2D>().enabled = false;
		gm.CurPuzzleCount++;
		skeletonAnimation.loop = false;
		// Example: piece "3" plays end3 and sets skeleUnit sortingOrder to -1; only "1" uses -2.
		if (base.gameObject.name == "1")
		{
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
		}
		else if (base.gameObject.name == "2")
		{
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
		else if (base.gameObject.name == "3")
		{
			skeletonAnimation.AnimationName = "end3";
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
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
		else if (base.gameObject.name == "6")
		{
			skeletonAnimation.AnimationName = "end2";
			snd.Play();
			skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;
		}
	}
}

/*
 * Moves a Spine-animated piece with the mouse and locks it onto a trigger of the same name.
 * Pressing starts its AudioSource and caches the SkeletonAnimation. Dragging loops play and keeps
 * the piece unplaced; releasing stops the sound, shows idle and marks it placeable. A released
 * piece over a matching trigger snaps there, disables its collider, increments the shared
 * GameManager count and plays a name-chosen end animation with snd and a skeleUnit sortingOrder.
 */
using Spine.Unity;
using UnityEngine;

public class Dragsosk : MonoBehaviour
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
		// Snapping waits for this flag, so a drop only counts after the button is let go.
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
		GetComponent<Collider2D>().enabled = false;
		gm.CurPuzzleCount++;
		skeletonAnimation.loop = false;
		// Piece "1" lowers skeleUnit to sortingOrder -2, while "2" to "4" use -1.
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
			skeletonAnimation.AnimationName = "end3";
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

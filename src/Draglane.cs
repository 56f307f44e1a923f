/*
 * Lets the player drag a Spine-animated piece with the mouse and lock it onto a target GameObject
 * that has the same name. OnMouseDown starts the piece's own sound and caches its
 * SkeletonAnimation, OnMouseDrag moves it and loops "play", and OnMouseUp marks it as released and
 * sets "idle". OnTriggerStay2D then snaps it, adds it to the GameManager count and picks an end
 * animation by name.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Draglane : MonoBehaviour
{
    Vector2 screenPoint, offset;
    /// <summary>
    /// Set only on release and cleared on every drag frame, so a piece is snapped only after it has
    /// been let go over its target.
    /// </summary>
    bool isRightPlace =false;
    public GameManager gm;
    public GameObject winnn;
    SkeletonAnimation skeletonAnimation;
    public AudioSource snd;
    public SkeletonAnimation skeleUnit;

	// When drag the puzzle
	void OnMouseDrag()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        isRightPlace = false;
        Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        Vector2 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
        transform.position = curPosition;
        skeletonAnimation.loop = true;
        skeletonAnimation.AnimationName = "play";
    }
    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
        skeletonAnimation = GetComponent<SkeletonAnimation>();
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
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            // Turning off its collider ends mouse and trigger events for this piece, so it cannot
            // be dragged again or counted twice.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="4")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;                
            }
        }
    }
}

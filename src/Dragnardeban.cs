/*
 * Gives a Spine-animated piece mouse dragging and a name-matched snap onto a target. OnMouseDown
 * plays the piece's AudioSource and caches its SkeletonAnimation. OnMouseDrag then keeps the piece
 * under the cursor and loops "play", and OnMouseUp sets "idle" and the released flag. On the next
 * trigger stay against a target with the same name, the piece locks in place, raises the
 * GameManager count and runs an end animation.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragnardeban : MonoBehaviour
{
    Vector2 screenPoint, offset;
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
        // Both the name test and the released flag must hold, so a piece held over the right
        // target waits until the button is let go.
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            // Counted once per piece, because the collider is switched off just above.
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // Pieces "1" to "3" end with "end3" and pieces "4" to "6" with "end2"; for example,
            // "5" plays "end2", plays snd and sets skeleUnit to order -1.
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
            skeletonAnimation.AnimationName="end3";
            snd.Play();

            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="4")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="5")
            {
                skeletonAnimation.AnimationName="end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }else if (gameObject.name=="6")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }
        }
    }
}

/*
 * Handles mouse dragging of a Spine piece and its snap onto a target with the same GameObject
 * name. OnMouseDown and OnMouseDrag store the SkeletonAnimation, move the piece and loop "play".
 * OnMouseUp then sets "idle" and the flag that OnTriggerStay2D needs before it pins the piece,
 * disables its collider, adds to gm.CurPuzzleCount and picks an end animation for names "1" to
 * "3".
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class dragmah : MonoBehaviour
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
        // OnMouseUp and OnTriggerStay2D use the reference cached here and on press, so they rely
        // on a press having happened first.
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
        // Releasing allows the snap; pressing and dragging again clears the flag.
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        // Runs every physics step during an overlap, but after one match the collider is disabled,
        // so gm.CurPuzzleCount rises only once.
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
                        // Pieces "2" and "3" set skeleUnit to order -1, while piece "1" sets -2.
                        skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
                        skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }
        }
    }
}

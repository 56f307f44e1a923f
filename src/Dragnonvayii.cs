/*
 * Drags a Spine piece under the mouse and locks it onto a target whose GameObject name matches its
 * own. The press starts the piece's sound and caches the skeleton, the drag loops "play", and the
 * release sets "idle" and the released flag. OnTriggerStay2D uses that flag and the name to snap
 * the piece, disable its collider and count it on gm. It then chooses among seven name-based end
 * animations and sets skeleUnit's sorting order.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragnonvayii : MonoBehaviour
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
        // Fetched on press and re-fetched each drag frame; OnMouseUp and the snap rely on this
        // cached value.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        isRightPlace = false;
        Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        // The Vector2 gives ScreenToWorldPoint a z of 0, so the mouse maps to a usable world point
        // only when Camera.main is orthographic.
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
        // Marks the piece as released; if it already overlaps its matching target, the next
        // OnTriggerStay2D snaps it.
        isRightPlace = true;
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = "idle";
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // Seven names are handled: "end1" for "3", "end3" for "4" to "6", and "end2" for "1",
            // "2" and "7".
            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            // Only piece "1" sets skeleUnit's renderer to -2; every other case uses -1.
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
                        skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end1";
            snd.Play();
                        skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="4")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();

            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }else if (gameObject.name=="5")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }else if (gameObject.name=="6")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();

            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="7")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }
        }
    }
}

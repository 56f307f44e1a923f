/*
 * Moves a Spine piece under the mouse and settles it on a target with a matching GameObject name.
 * The press caches the SkeletonAnimation that the drag, release and snap steps then animate. The
 * release sets isRightPlace, which OnTriggerStay2D needs before it moves the piece onto the
 * target, disables its collider and increments gm.CurPuzzleCount. The piece's name then picks
 * "end1", "end2" or "end3", plays snd and sets the sorting order on skeleUnit.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragmazhik : MonoBehaviour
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
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            // The shared counter rises by one per snapped piece; with five pieces here, a count
            // starting at 0 reaches 5 once every piece is placed.
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // A name outside "1" to "5" is still snapped and counted, but it keeps the "idle"
            // animation and snd does not play.
            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-2;

            }else if (gameObject.name=="2")
            {
            skeletonAnimation.AnimationName="end2";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="3")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="4")
            {
            skeletonAnimation.AnimationName="end3";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;

            }else if (gameObject.name=="5")
            {
            // Piece "5" is the only one here that uses "end1".
            skeletonAnimation.AnimationName="end1";
            snd.Play();
            skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder=-1;
            }
        }
    }
}

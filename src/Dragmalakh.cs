/*
 * Handles drag and drop for one Spine-animated piece that matches a target by GameObject name.
 * Pressing plays the piece's AudioSource, dragging follows the mouse with a looping "play"
 * animation, and releasing sets a one-shot "idle" and allows a snap. While the piece overlaps its
 * target after release, it is pinned there, counted on gm and given an end animation, and snd
 * plays.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragmalakh : MonoBehaviour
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
        // Stay runs each physics step during an overlap; once a released piece named "3" overlaps
        // a target named "3", the check passes and the piece is snapped.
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
            // Only piece "1" sets skeleUnit's renderer to order -2; pieces "2" and "3" set -1.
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

            }
        }
    }
}

/*
 * Makes a Spine-animated piece draggable with the mouse and fits it onto a target that has the
 * same GameObject name. The press caches the SkeletonAnimation and plays a sound, the drag loops
 * "play" and clears the released flag, and the release sets "idle" and the flag. After release, an
 * overlap with the matching target moves the piece onto it, disables its collider and adds one to
 * gm.CurPuzzleCount. It then plays an end animation chosen by name, plays snd and sets skeleUnit's
 * sorting order.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Dragotobos : MonoBehaviour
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
        // Stopping the piece's own source ends the sound begun on press; the snap sound comes from
        // snd instead.
        GetComponent<AudioSource>().Stop();
        isRightPlace = true;
        skeletonAnimation.loop = false;
        // A non-looping "idle" replaces the looping "play" from the drag.
        skeletonAnimation.AnimationName = "idle";
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.name == gameObject.name && isRightPlace == true)
        {
            // The piece jumps to the target's position, so a drop slightly off center still ends
            // exactly on the target.
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount += 1;
            skeletonAnimation.loop = false;

            // For example, piece "4" plays "end2" and piece "5" plays "end3"; each also plays snd
            // and sets skeleUnit to order -1.
            if (gameObject.name=="1")
            {
            skeletonAnimation.AnimationName="end2";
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
            }
        }
    }
}

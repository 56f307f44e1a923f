/*
 * Lets one Spine-animated piece be dragged with the mouse and fixed onto the overlapping target
 * that has the same GameObject name, after the button is released. Mouse callbacks move the piece,
 * loop "play" while it is held and show "idle" on release. Release also sets isRightPlace, the
 * flag the trigger callback waits for. A matching overlap then snaps the piece and locks it,
 * increments gm.CurPuzzleCount, plays snd and selects an end animation and skeleUnit's sorting
 * order among seven names.
 */
using UnityEngine;

public class Dragyooz : MonoBehaviour
{
 
        private Vector2 screenPoint;
        private Vector2 offset;
        private bool isRightPlace = false;
        public GameManager gm;
        public GameObject winnn;
        private Spine.Unity.SkeletonAnimation skeletonAnimation;
        public AudioSource snd;
        public  Spine.Unity.SkeletonAnimation skeleUnit;
    private void OnMouseDrag()
    {
            skeletonAnimation = this.GetComponent<Spine.Unity.SkeletonAnimation>();

            isRightPlace = false;
           
            Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) ;
            // The world point is held in a Vector2, so assigning it sets the piece's z to 0 on
            // each drag frame.
            transform.position = curPosition;

            skeletonAnimation.loop = true;
        
            skeletonAnimation.AnimationName = "play";


            
        }

        void OnMouseDown()
        {
            GetComponent<AudioSource>().Play();
            skeletonAnimation = this.GetComponent<Spine.Unity.SkeletonAnimation>();
        }
   
        void OnMouseUp()
        {
            // The piece's own AudioSource, started on press, is separate from snd, which plays
            // only when the piece snaps.
            GetComponent<AudioSource>().Stop();
            isRightPlace = true;
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = "idle";
        }

        private void OnTriggerStay2D(Collider2D coll)
        {
        
        // A tap with no drag still sets isRightPlace, so a piece already resting on its slot snaps
        // on the next physics step.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            // The piece takes the target's exact position, so where inside the trigger it was
            // released makes no difference.
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;

            // Seven names are matched here. For example, piece "6" ends with "end2" and puts
            // skeleUnit at order -1, while "1" uses order -2.
            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }

            else if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "5")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "6")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "7")
            {
                // A name outside "1" to "7" skips this chain: the piece still snaps and counts but
                // keeps "idle" and plays no snd.
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

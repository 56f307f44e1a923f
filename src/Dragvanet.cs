/*
 * Moves a Spine-animated piece with the mouse and locks it onto the target collider that shares
 * its GameObject name once the button is let go. The piece's own AudioSource sounds while it is
 * held. On a matching drop the trigger handler copies the target's position, stops the piece from
 * taking further mouse input and adds one to gm.CurPuzzleCount. It then plays snd and runs an end
 * animation chosen among four names.
 */
using UnityEngine;

public class Dragvanet : MonoBehaviour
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
            GetComponent<AudioSource>().Stop();
            isRightPlace = true;
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = "idle";
        }

        private void OnTriggerStay2D(Collider2D coll)
        {
        
        // Matching is by exact name: piece "2" snaps only onto an overlapping object named "2",
        // and any other overlap is ignored.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            // Looping is turned off before the end animation is named, so the animation set below
            // does not loop.
            skeletonAnimation.loop = false;

            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                // Piece "1" puts skeleUnit's renderer at sorting order -2 and the other listed
                // names at -1; within a sorting layer, lower orders draw behind higher ones.
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;
            }

            else if (gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

/*
 * Makes a Spine-animated piece follow the mouse and, after release, settle on the overlapping
 * object whose GameObject name equals its own. Press and drag callbacks fetch the
 * SkeletonAnimation, move the piece and loop "play". Release stops the held sound, sets "idle" and
 * arms isRightPlace. The trigger callback then fixes the piece in place, disables its collider and
 * adds to gm.CurPuzzleCount. It also plays snd and chooses an end animation and skeleUnit's
 * sorting order for four names.
 */
using UnityEngine;

public class Dragzhakat : MonoBehaviour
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
            // The Vector2 world point is converted with z = 0, which is where the piece ends up
            // while dragged.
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
            // Looping is switched off before the name changes, so "idle" is set as a non-looping
            // animation.
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = "idle";
        }

        private void OnTriggerStay2D(Collider2D coll)
        {
        
        // This runs every physics step while the overlap lasts. It acts only once the piece has
        // been released and the target has the same name, such as "3" over "3".
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            // Since the collider is already off, no later stay call for this piece reaches this
            // increment.
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;
            // "1" and "2" use "end2", and "3" and "4" use "end3". "1" alone sets skeleUnit to
            // order -2, and the others set -1.
            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end2";
                snd.Play();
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
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

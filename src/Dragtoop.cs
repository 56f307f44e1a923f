/*
 * Drag-and-snap handler for one puzzle piece. Mouse press, drag and release move the piece and
 * switch its Spine animation between "play" and "idle". A trigger overlap with a same-named object
 * fixes the piece in place. The snap runs only after release: it disables the collider, increments
 * gm.CurPuzzleCount and chooses an end animation by the piece's name.
 */
using UnityEngine;

public class Dragtoop : MonoBehaviour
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
        
        // OnTriggerStay2D repeats each physics step while the overlap lasts, so a piece dropped on
        // its slot snaps on the next step. A piece never released keeps isRightPlace false and
        // stays put even while overlapping.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;
            // A name other than "1", "2" or "3" still snaps and counts. It keeps "idle", plays no
            // snd and leaves skeleUnit's order unchanged.
            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -2;

            }

            else if(gameObject.name == "2")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "3")
            {
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

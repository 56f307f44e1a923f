/*
 * Handles dragging of one puzzle piece and its placement on a same-named target. Press plays the
 * piece's AudioSource, and each drag frame moves the piece to the mouse and loops "play". Release
 * stops the sound, shows "idle" and marks the piece as dropped. While it overlaps its matching
 * target, the trigger handler then snaps it, disables its collider, bumps gm.CurPuzzleCount, and
 * picks one of five end animations plus a sorting order for skeleUnit.
 */
using UnityEngine;

    public class Dragyakhchal : MonoBehaviour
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
            // Looked up on press and on every drag frame. OnMouseUp and the snap use it, so they
            // assume a press has happened.
            skeletonAnimation = this.GetComponent<Spine.Unity.SkeletonAnimation>();

            // This is cleared on every drag frame, so an overlap reached while the piece is still
            // held does not snap it; only a release sets it again.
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
        
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            // With the collider off, OnTriggerStay2D is no longer called for this piece, so later
            // steps do not add to gm.CurPuzzleCount.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;

            // Five names are handled: "1" and "2" use "end2", "3" uses "end1", "4" and "5" use
            // "end3", and only "1" sets sorting order -2.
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
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "4")
                {
                    skeletonAnimation.AnimationName = "end3";
                    snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "5")
            {
               skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

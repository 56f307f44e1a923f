/*
 * Drags a Spine-animated puzzle piece with the mouse and, after release, snaps it onto the
 * overlapping target whose GameObject has the same name. OnMouseDown and OnMouseDrag run before
 * OnMouseUp, and that order sets the animation reference the other callbacks rely on. Release arms
 * isRightPlace. OnTriggerStay2D then copies the target position, turns the collider off and adds
 * one to gm.CurPuzzleCount. It also plays snd and picks one of six name-based end animations and a
 * sorting order for skeleUnit.
 */
using UnityEngine;

public class Dragzabtsovt : MonoBehaviour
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
            // Assigned on press and during a drag. OnMouseUp and the snap read it, so both follow
            // the press.
            skeletonAnimation = this.GetComponent<Spine.Unity.SkeletonAnimation>();

            isRightPlace = false;
           
            Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // The screen point has depth 0 and the Vector2 drops z, so the piece always moves in
            // the z = 0 plane.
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
            // This becomes true on any release, with or without a drag. A piece is never armed
            // before its first press, so it cannot snap on its own at start.
            isRightPlace = true;
            skeletonAnimation.loop = false;
            skeletonAnimation.AnimationName = "idle";
        }

        private void OnTriggerStay2D(Collider2D coll)
        {
        
        // Piece "4" dropped over an object named "4" snaps there; dropped over "5", it stays where
        // it was released.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            // Disabling the collider stops both trigger and mouse callbacks, which keeps the piece
            // fixed and keeps later steps from counting it again.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;

            // Odd names "1", "3" and "5" use "end2", "2" and "4" use "end3", and "6" uses "end1".
            // Only "1" drops skeleUnit to sorting order -2.
            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end2";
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
                skeletonAnimation.AnimationName = "end2";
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
                skeletonAnimation.AnimationName = "end2";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "6")
            {
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

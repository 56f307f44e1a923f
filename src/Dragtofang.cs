/*
 * Lets the player drag a Spine-animated piece with the mouse and, once it is let go over a target
 * whose GameObject has the same name, snaps it there and counts it in gm. A press starts the
 * piece's own AudioSource. Dragging moves the piece and loops "play". Release stops the sound,
 * switches to "idle" and sets isRightPlace. The trigger callback then does the snap and picks an
 * end animation, the snd clip and a sorting order for skeleUnit by the piece's name.
 */
using UnityEngine;

public class Dragtofang : MonoBehaviour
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
            // Fetched here and on press, so OnMouseUp and the snap find it even after a tap.
            skeletonAnimation = this.GetComponent<Spine.Unity.SkeletonAnimation>();

            isRightPlace = false;
           
            Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // ScreenToWorldPoint is given screen depth 0, and storing the result in a Vector2
            // drops z, so the piece is placed at z = 0.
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
            // With its collider off, the piece gets no more trigger or mouse calls, so it cannot
            // be dragged again and later physics steps do not raise the count.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;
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
            else if (gameObject.name == "4")
            {
                skeletonAnimation.AnimationName = "end3";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

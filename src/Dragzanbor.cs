/*
 * Controls one draggable puzzle piece that snaps to a target carrying its own GameObject name.
 * While the mouse is held, the piece follows the pointer, loops "play" and sounds its AudioSource.
 * On release it goes to "idle" and waits for a trigger overlap with its match. That overlap places
 * the piece on the target, disables its collider and increments gm.CurPuzzleCount. It also plays
 * snd and sets an end animation and skeleUnit's sorting order for names "1" to "5".
 */
using UnityEngine;

    public class Dragzanbor : MonoBehaviour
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

            // This is reset each frame of the drag, so only a completed release lets the trigger
            // handler snap the piece.
            isRightPlace = false;
           
            Vector2 curScreenPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector2 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) ;
            // The piece is set to the raw pointer position with no offset, so its origin jumps to
            // the cursor.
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
        
        // Both conditions must hold: piece "3" released over an object named "2" is not moved and
        // is not counted.
        if (coll.gameObject.name == gameObject.name && isRightPlace)
            {
            gameObject.transform.position = coll.transform.position;
            // After this the piece takes no mouse input and gets no further stay calls, so it
            // cannot be picked up or counted a second time.
            GetComponent<Collider2D>().enabled = false;
            gm.CurPuzzleCount++;
            
            skeletonAnimation.loop = false;
            // "1" and "3" end with "end3", "2" and "4" with "end2", and "5" with "end1"; names
            // outside these keep "idle" and skip snd.
            if (gameObject.name == "1")
            {

                skeletonAnimation.AnimationName = "end3";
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
                    skeletonAnimation.AnimationName = "end2";
                    snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
            else if (gameObject.name == "5")
            {
                skeletonAnimation.AnimationName = "end1";
                snd.Play();
                skeleUnit.gameObject.GetComponent<MeshRenderer>().sortingOrder = -1;

            }
        }
    }

}

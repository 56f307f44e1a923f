/*
 * At start, sets the Spine timer to its idle animation, then after timer seconds shows nextlevel
 * and hides PassedQuizz.
 */
using UnityEngine;

public class WinTheTest : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation spinetimer;
    public GameObject nextlevel;
    public int timer;
    public GameObject PassedQuizz;

    void Start() 
    {
        spinetimer.AnimationName = "idle";
        // timer is a whole number of seconds; gotonext runs once after that delay.
        Invoke("gotonext", timer);
    }

    void gotonext() 
    {
        nextlevel.SetActive(true);
        PassedQuizz.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

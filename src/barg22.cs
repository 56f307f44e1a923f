/*
 * Switches the Spine skeleton to play1 and plays its AudioSource, deferred by a zero-second Invoke
 * so the work runs after Start returns.
 */
using UnityEngine;

public class barg22 : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation bargg;

    // Start is called before the first frame update
    void Start()
    {
       Invoke("barggg", 0);
    }

    void barggg()
    {
        Debug.Log("animmm");
        bargg.AnimationName = "play1";

        bargg.GetComponent<AudioSource>().Play();
    }
    // Update is called once per frame
    void Update()
    {

    }
}

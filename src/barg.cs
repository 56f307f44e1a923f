/*
 * At start, switches the Spine skeleton to play1 and plays its AudioSource.
 */
using UnityEngine;

public class barg : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation bargg;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("animmm");
        bargg.AnimationName = "play1";
       
            // The AudioSource must sit on the same GameObject as bargg.
            bargg.GetComponent<AudioSource>().Play();
       
    }

    void barggg() 
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

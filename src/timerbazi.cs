using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class timerbazi : MonoBehaviour
{
    public GameObject StartPose;
    public GameObject EndPose;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DoTheDance());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator DoTheDance(){
        // WaitForSeconds uses scaled time, so a Time.timeScale of zero keeps the start pose
        // showing indefinitely.
        yield return new WaitForSeconds(.6f);
        StartPose.SetActive(false);
        EndPose.SetActive(true);
    }
}

using UnityEngine;
using Spine.Unity;

/// <summary>
/// Both fields are set in the Inspector; this class only holds the references.
/// </summary>
public class CharacterView : MonoBehaviour
{
    public GameObject Container;
    public SkeletonAnimation Skeleton;
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void show(){
       
        
    }
}

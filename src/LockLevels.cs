using UnityEngine;
using UnityEngine.UI;

public class LockLevels : MonoBehaviour
{

    public Image[] arrLocks;

    // Start is called before the first frame update
    void Start()
    {
        // Missing key yields 0, so no locks are hidden on first launch.
        int count = PlayerPrefs.GetInt("countOfOpennedLevels");
        // Hides the first count locks; count above arrLocks.Length throws
        // IndexOutOfRangeException.
        for(int i=0; i<= count -1; i++)
        {
            arrLocks[i].gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

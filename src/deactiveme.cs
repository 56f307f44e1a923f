using UnityEngine;

public class deactiveme : MonoBehaviour
{
    public GameObject toast;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void hide()
    {
        // Throws if toast is unassigned; repeat calls change nothing.
        toast.SetActive(false);
    }
}

/*
 * Plays a closing transition and a sound, then loads a named scene after a fixed delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoAnimLayoutMain : MonoBehaviour
{
    public Animator transitionAnim;
    public string sceneName;
    public GameObject bargbaste;
    
    public void GoAnimMain()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator 
        LoadScene()
    {
        transitionAnim.SetTrigger("end");
        bargbaste.GetComponent<AudioSource>().Play();
        // The 1.4 s delay gives the "end" animation time to play; the wait counts scaled time.
        yield return new WaitForSeconds(1.4f);
        Application.LoadLevel(sceneName);
    }
}

/*
 * Once startup has found a working domain, asks the server for the latest version number and shows
 * the force-update panel when the build's VersionName is lower. The store buttons only open a web
 * page.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.UI;

public class ForceUpdate : MonoBehaviour
{
    public float VersionName;
    private float NewVersion;
    private string urlversion = "http://www.gameportal.example/service/forceUpdate.php";

    private string textFromWWW;


    public GameObject btnAndroid;
    public GameObject btnIos;
    public GameObject forceupdate;


    void Start()
    {
        StartCoroutine(GetTextFromWWW());

        btnAndroid.SetActive(true);
    }

    private void Update()
    {
    }

    public void buttengoogleplay()
    {
        Application.OpenURL("https://www.gameportal.example/");
    }

    public void buttenApple()
    {
        Application.OpenURL("https://www.gameportal.example/");
    }

    /// <summary>
    /// Polls once a second until startcheck exists and has a non-empty CurrentValidDomain, because
    /// the request URL is built from that domain.
    /// </summary>
    private IEnumerator GetTextFromWWW()
    {
        while (startcheck.instance == null)
        {
            yield return new WaitForSeconds(1);
        }

        while (startcheck.instance.CurrentValidDomain == string.Empty)
        {
            yield return new WaitForSeconds(1);
        }

        WWW www = new WWW(startcheck.instance.CurrentValidDomain + "/service/forceUpdate.php");
        yield return www;

        // On a request error neither branch runs, so the panel keeps its scene state.
        if (www.error != null)
        {
        }
        else
        {
            textFromWWW = www.text;


            // The body must be a plain number in invariant culture, such as "1.3". With
            // VersionName 1.2, the test 1.2 < 1.3 is true and the panel is shown.
            float value = float.Parse(textFromWWW, CultureInfo.InvariantCulture);

            if (VersionName < value)
            {
                forceupdate.SetActive(true);
            }
            else
            {
                forceupdate.SetActive(false);
            }
        }
    }
}

/*
 * Fills guiText with text downloaded from startcheck.instance.CurrentValidDomain plus
 * "/service/introText.txt". The coroutine polls once a second until that instance exists and its
 * domain is non-empty. It then waits for the WWW request and copies the text to webText and the
 * label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class price : MonoBehaviour
{
	public Text guiText;
	public string url = string.Empty;
	public string webText = string.Empty;
	void Start ()
	{
		StartCoroutine ("GetTextFromWebsite");
		
	}
	public IEnumerator GetTextFromWebsite ()
	{
		while (startcheck.instance == null) {
			yield return new WaitForSeconds (1);
		}
		while (startcheck.instance.CurrentValidDomain==string.Empty) {
			yield return new WaitForSeconds (1);
			Debug.Log (startcheck.instance.CurrentValidDomain + "/service/introText.txt");
		}
		WWW webRequest = new WWW (startcheck.instance.CurrentValidDomain + "/service/introText.txt");
		yield return (webRequest);
		webText = webRequest.text;
		guiText.text = webRequest.text;
	}
}

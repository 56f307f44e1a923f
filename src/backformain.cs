/*
 * Implements a double-press exit: the first Escape shows quitobject and starts a 3-second
 * QuitingTimer, and a second Escape before it expires quits.
 */
using UnityEngine;
using System.Collections;

public class backformain : MonoBehaviour
{
	bool iQuit = false;
	public GameObject quitobject;
	public GameObject msge;
	void  Update ()
	{
	
	
		// This check comes before the arming block, so the press that arms iQuit cannot also quit
		// in the same frame.
		if (iQuit == true)
			if (Input.GetKeyDown (KeyCode.Escape))
				Application.Quit ();
	

		if (Input.GetKeyDown (KeyCode.Escape)) {
			this.quitobject.SetActive (true);
			iQuit = true;
			this.StartCoroutine ("QuitingTimer");
		}
	}

	IEnumerator QuitingTimer ()
	{
		// After 3 seconds without a second press, the exit is disarmed and the prompt hidden.
		yield return new WaitForSeconds (3);
		iQuit = false;

		quitobject.SetActive (false);

	}
				


	
}

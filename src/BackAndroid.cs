/*
 * On Escape, loads the scene named by ParentLeveleName, or quits if that field is exactly "Quit".
 */
using UnityEngine;

public class BackAndroid : MonoBehaviour
{
	public string ParentLeveleName;

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (ParentLeveleName != "Quit")

				Application.LoadLevel (ParentLeveleName);
			else
				Application.Quit ();
		}
	}
}

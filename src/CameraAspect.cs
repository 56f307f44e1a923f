/*
 * Defines a component whose Start is empty, so attaching it changes nothing at runtime.
 */
using UnityEngine;

public class CameraAspect : MonoBehaviour
{
	void Start ()
	{
	}
	
}

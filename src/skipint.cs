/*
 * Clicking the object switches bargbaste to its "play2" animation and plays brgg. Start, anim and
 * Update are empty.
 */
using UnityEngine;
using Spine.Unity;

public class skipint : MonoBehaviour {
	public SkeletonAnimation bargbaste;
	public AudioSource brgg;
	void Start () {
		
	}
	void OnMouseUp(){
		bargbaste.AnimationName = "play2";
		brgg.Play ();
}
void anim(){
}
	void Update () {
	
	}
}

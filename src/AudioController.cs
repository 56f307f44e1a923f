/*
 * Toggles all game sound from a clickable sprite and remembers the choice under the "Mute" key of
 * PreviewLabs.PlayerPrefs. Awake applies the saved flag to AudioListener.volume and the icon. Each
 * click shrinks the icon while pressed, then flips the flag, the volume and the icon together.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	
	public Sprite on; 
	public Sprite off;  
	
	private SpriteRenderer sp;
	
	void Awake()
	{
		sp = this.GetComponent<SpriteRenderer>();
		
		if(PreviewLabs.PlayerPrefs.GetBool("Mute", false) == true)
		{ 
			AudioListener.volume = 0;
			sp.sprite = off;
		}
		else
		{ 
			AudioListener.volume = 1; 
			sp.sprite = on; 
		}
	} 

	void OnMouseDown() 
	{ 
		transform.localScale = new Vector3(0.9f, 0.9f, 1.0f); 
	} 

	void OnMouseUp()
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
		
		if(PreviewLabs.PlayerPrefs.GetBool("Mute", false) == false)
		{ 
			AudioListener.volume = 0; 
			PreviewLabs.PlayerPrefs.SetBool("Mute", true);
			sp.sprite = off;
		}
		else 
		{ 
			AudioListener.volume = 1; 
			PreviewLabs.PlayerPrefs.SetBool("Mute", false);
			sp.sprite = on;
		}
		
		PreviewLabs.PlayerPrefs.Flush();
	}	
}

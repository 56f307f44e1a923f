/*
 * Shows a 0 to 1 slider value as a whole percentage, so 0.456 becomes 45.6, rounds to 46 and shows
 * "46%".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue: MonoBehaviour
{
	public void UpdateLabel (float value)
	{
		Text text = GetComponent<Text> ();
		if (text != null) {
			text.text = Mathf.RoundToInt (value * 100) + "%";
		}
	}
}

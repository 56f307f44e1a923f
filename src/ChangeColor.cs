/*
 * Tints the object's Renderer material, or failing that its Light, either one colour channel at a
 * time from UI values or to a random opaque colour when it is clicked. A Renderer always takes
 * precedence when the object has both components.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ChangeColor : MonoBehaviour, IPointerClickHandler
{
    private void OnEnable()
    {
    }

    public void SetRed(float value)
    {
        OnValueChanged(value, 0);
    }

    public void SetGreen(float value)
    {
        OnValueChanged(value, 1);
    }

    public void SetBlue(float value)
    {
        OnValueChanged(value, 2);
    }

    /// <summary>
    /// Reads the current colour, overwrites one component and writes the colour back; channel 0, 1
    /// and 2 index red, green and blue. Starting from white, SetGreen(0.5f) gives (1, 0.5, 1, 1).
    /// With neither component present, the change is discarded.
    /// </summary>
    public void OnValueChanged(float value, int channel)
    {
        var color = Color.white;

        if (GetComponent<Renderer>() != null)
        {
            color = GetComponent<Renderer>().material.color;
        }
        else if (GetComponent<Light>() != null)
        {
            color = GetComponent<Light>().color;
        }

        color[channel] = value;

        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = color;
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = color;
        }
    }

    public void OnPointerClick(PointerEventData data)
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().material.color = new Color(Random.value, Random.value, Random.value, 1);
        }
        else if (GetComponent<Light>() != null)
        {
            GetComponent<Light>().color = new Color(Random.value, Random.value, Random.value, 1);
        }
    }
}

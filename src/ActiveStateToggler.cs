/*
 * Flips its own GameObject's active state on each ToggleActive call.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour
{
    public void ToggleActive()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}

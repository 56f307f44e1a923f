/*
 * Re-checks the typed mobile number every frame. The submit button is shown only when the number
 * matches the expected format and the device reports network reachability. A valid number with no
 * network shows the alarm text instead.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class CheckMobileNumber : MonoBehaviour
{
    
    private string m_MyString;
    public InputField m_MyInputField;
    public GameObject m_MyButton;
    public GameObject m_MyTextAlarm;

    private void Start()
    {
    }

    /// <summary>
    /// Because this runs every frame, the button's visibility follows edits without any input
    /// event.
    /// </summary>
    private void Update()
    {
        m_MyString = m_MyInputField.text;
        SubmitPasswordButton();
    }

    public void SubmitPasswordButton()
    {
        if (m_MyString.Length<11)
        {
            m_MyButton.SetActive(false);
        }
        
        // Accepts an optional +98 or 0 prefix, then 9 and nine more digits. "09123456789" passes,
        // while "9123456789" fails the length test first.
        if (m_MyString.Length>=11 && Regex.IsMatch(m_MyInputField.text, @"^(\+98|0)?9\d{9}$"))
        {
            try
            {
                if (checkNetworkAvailability() == true)
                {
                    m_MyButton.SetActive(true);
                    m_MyTextAlarm.SetActive(false);
                }
                
                else
                {
                    m_MyTextAlarm.SetActive(true);
                    m_MyButton.SetActive(false);
                }

            }
            catch (Exception)
            {
            }

        }
        else
        {
            m_MyButton.SetActive(false);
        }
    }

    private bool checkNetworkAvailability()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }

        return false;
    }
}

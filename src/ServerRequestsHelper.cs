/*
 * Talks to the game's backend. On Start it asks whether the paid content is unlocked and stores
 * the answer in PlayerPrefs and on startcheck. On demand it checks the app version or registers
 * the player's phone number. Requests run as coroutines, and their results land in the
 * validation-state fields or in PlayerPrefs. The phone request relies on startcheck.instance
 * already holding a domain, an order id and a serial.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ServerRequestsHelper : MonoBehaviour
{
    private string m_sendPhoneNumberPath = "/service/addPhone.php";
    
    public InputField m_phoneNumberInputfield;

    // ==================== Private Variables ====================

    public enum ValidationStates
    {
        EUnknown,
        EValid,
        EInvalid
    }

    /// <summary>
    /// Both states start as EUnknown and stay so until a reply arrives; a failed version check
    /// resets the version state to EUnknown.
    /// </summary>
    ValidationStates m_isAppVersionValid;
    ValidationStates m_havePayedApplication;

    [SerializeField]
    string m_checkVersionUriGet;
    [SerializeField]
    string m_checkPaymentUriPost;

    public GameObject lockerr;
    
    public string orderidd;

    public GameObject manage;

    public GameObject p1;

    public int activation;

    ///<summary>Gets the validation state of current version.</summary>
    // ==================== Public Properties ====================
    public ValidationStates IsAppVersionValid
    {
        get { return m_isAppVersionValid; }
    }

    ///<summary>Gets the validation state of version payment.</summary>
    public ValidationStates HavePayedApplication
    {
        get { return m_havePayedApplication; }
    }

    void Awake()
    {
        m_isAppVersionValid = ValidationStates.EUnknown;
        m_havePayedApplication = ValidationStates.EUnknown;

        // Empty handlers let OnPaymentCheckFail invoke the event without a null check. Assigning
        // them here also drops any subscriber added before Awake.
        OnPaymentCheckSuccessCallback = (string serverResponse) => { };
        OnPaymentCheckFailCallback = () => { };
    }

    void Start()
    {
        // Only the payment check runs on its own; the version check waits for a call to
        // CheckApplicationVersionValidation.
        CheckApplicationPaymentValidation();
    }

    ///<summary>Checks for version validation.</summary>
    public void CheckApplicationVersionValidation()
    {
        StartCoroutine(SendVersionCheckReq());
    }

    IEnumerator SendVersionCheckReq()
    {
        using (UnityWebRequest www = UnityWebRequest.Get(m_checkVersionUriGet))
        {
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();

            if (www.isNetworkError)
            {
                OnVersionCheckFail(www.error);
            }
            else
            {
                OnVersionCheckSuccess(www.downloadHandler.text);
            }
        }
    }

    public event System.Action<string> OnPaymentCheckSuccessCallback;
    public void OnSendNumberButtonPressed()
    {
          SendPhoneNumber(m_phoneNumberInputfield.text);
          // This runs right after the request starts, before any reply, so the phone state changes
          // even if sending fails.
          startcheck.instance.ChangePhoneState();

    }
    public event System.Action OnPaymentCheckFailCallback;

    IEnumerator SendPhoneNumberRequest(string phoneNumber)
    {
        // The phoneNumber argument is replaced by the field's current text, so the value a caller
        // passes is ignored.
        phoneNumber = m_phoneNumberInputfield.text;
        orderidd = startcheck.instance.orderId;
        string clientID = startcheck.instance.SerialNum;
        Debug.Log(orderidd);
        // Both values are URL-escaped and null becomes empty, so a leading + is percent-encoded
        // rather than read as a space.
        string parameters ="?mobile="+ WWW.EscapeURL(phoneNumber ?? string.Empty) + "&clientid=" + WWW.EscapeURL(clientID ?? string.Empty);
        Debug.Log(parameters);
        using (UnityWebRequest www = UnityWebRequest.Get(startcheck.instance.CurrentValidDomain + m_sendPhoneNumberPath + parameters ))
        {
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();

            if (www.isNetworkError)
            {
                OnSendPhoneNumberFail(www.error);
            }
            else
            {
                OnSendPhoneNumberSuccess(www.downloadHandler.text);
            }
        }
    }
   

    void OnVersionCheckFail(string msg)
    {
        m_isAppVersionValid = ValidationStates.EUnknown;
        Debug.Log(msg);
    }

    void OnVersionCheckSuccess(string text)
    {
        // The reply must equal Application.version exactly; a reply of "1.0\n" against version
        // "1.0" counts as EInvalid.
        if (Application.version == text)
        {
            m_isAppVersionValid = ValidationStates.EValid;
        }
        else
        {
            m_isAppVersionValid = ValidationStates.EInvalid;
        }
        Debug.Log(text);
    }

    ///<summary>Checks for application payment validation.</summary>
    public void CheckApplicationPaymentValidation()
    {
        StartCoroutine(SendPaymentCheckReq());
    }

    IEnumerator SendPaymentCheckReq()
    {
        // Random.value makes each URL differ, as in "?t=0.4213", so a cached reply to an earlier
        // request cannot be reused.
        using (UnityWebRequest www = UnityWebRequest.Get(m_checkPaymentUriPost + "?t=" + Random.value))
        {
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();

            if (www.isNetworkError)
            {
                OnPaymentCheckFail(www.error);
            }
            else
            {
                OnPaymentCheckSuccess(www.downloadHandler.text);
            }
        }
    }

    void OnPaymentCheckFail(string msg)
    {
        // A failure only notifies listeners; activation2 keeps its saved value.
        OnPaymentCheckFailCallback();

        Debug.Log(msg);
    }

    void OnPaymentCheckSuccess(string text)
    {
        // Only the exact replies "unlock" and "lock" change anything: 100 or 0 is saved under
        // activation2 and copied onto startcheck.instance. Any other text leaves both as they
        // were.
        if (text == "unlock")
        {
            Debug.Log("ghofl baz shod");

            PlayerPrefs.SetInt("activation2", 100);
            startcheck.instance.activation2 = PlayerPrefs.GetInt("activation2");
            PlayerPrefs.Save();

        }
        else if (text == "lock")
        {
            PlayerPrefs.SetInt("activation2", 0);
            startcheck.instance.activation2 = PlayerPrefs.GetInt("activation2");
            PlayerPrefs.Save();

            Debug.Log("bbbbb");
        }
    }

    public void SendPhoneNumber(string phoneNumber)
    {
        StartCoroutine(SendPhoneNumberRequest(phoneNumber));

    }

    void OnSendPhoneNumberFail(string msg)
    {
        Debug.Log(msg);
    }

    void OnSendPhoneNumberSuccess(string text)
    {
        Debug.Log(text);
    }

}

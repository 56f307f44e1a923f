/*
 * Gates the app behind payment activation, showing or hiding lock, purchase, phone and
 * connectivity panels from PlayerPrefs flags. At startup it probes a fixed list of base domains,
 * then a server-fetched list, for one whose ping path answers a short "ok", and builds the payment
 * and check URLs from it. Update waits for that domain, then opens the payment page once per
 * install and, for an existing order, starts the order check. A failed check rotates to the next
 * fetched domain and re-arms itself, while checkAgain separately queries a fixed check URL by
 * device serial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Serializable so JsonUtility can map fields with matching names.
/// </summary>
[Serializable]
public class Player
{
    public string playerId;
    public string playerLoc;
    public string playerNick;
}

/// <summary>
/// Shape parsed from the server-list reply: serversList holds base domains that are tried in order.
/// </summary>
[Serializable]
public class ServerList
{
    public List<string> serversList;
}

public class startcheck : MonoBehaviour
{
    /// <summary>
    /// Set in Start so other scripts can read SerialNum and CurrentValidDomain.
    /// </summary>
    public static startcheck instance;

    /// <summary>
    /// Stored under the orderId pref; a new GUID is created and saved when none is stored, and it
    /// is sent with every payment and check request.
    /// </summary>
    public string orderId;

    public GameObject lockkk;
    public GameObject internett;
    public GameObject phone;
    public GameObject serverError;

    public GameObject loading;
    public GameObject btn;

    public GameObject boxkharid;

    public Text orderrr;

    private string json_path;
    private string textFromWWW1;

    public Text imeiii;

    /// <summary>
    /// first mirrors the phoneee pref and first2 mirrors the frun2 pref.
    /// </summary>
    int first;
    int first2;

    /// <summary>
    /// Mirrors the frun3 pref: 0 until SetDeviseInFirst has opened the payment page, then 1.
    /// </summary>
    private int SetDeviseWithOutClick;

    /// <summary>
    /// Loaded from the activation pref, where any value above 0 counts as unlocked. The success
    /// handlers write only the pref, so this field keeps its loaded value until the next Start.
    /// </summary>
    public int activation;
    public int activation2;

    /// <summary>
    /// Payment page base, built as domain plus url2 with the order id appended directly; empty
    /// until a domain is chosen.
    /// </summary>
    private string url = string.Empty;
    private string url2 = "/service/payment.php?orderid=";
    private string urlcheck2 = "http://www.payservice.example/service/checkPayment.php?clientid=";

    /// <summary>
    /// Check base, built as domain plus checkPaymentPath; while it or url is empty,
    /// CheckIfUrlIsBlocked falls back to the fetched list.
    /// </summary>
    private string urlcheck = string.Empty;
    private string urlping = "/service/checkServer.php";
    private string checkPaymentPath = "/service/checkPayment.php?clientid=";

    /// <summary>
    /// GetServersList appends a random ttt value, so the query string differs between requests.
    /// </summary>
    private string serverListUrl = "http://www.payservice.example/service/serverList.php?access=YOUR_ACCESS_KEY";

    private ServerList m_fetchedServerList = new ServerList();
    private bool m_urlsFetched = false;
    /// <summary>
    /// Index of the fetched domain in use after check failures; it wraps to 0 past the end.
    /// </summary>
    private int m_currentServerListIndex;
    private string m_serial = string.Empty;
    /// <summary>
    /// Request flag that Update turns into a single SendPostCoroutine run once a domain is
    /// confirmed.
    /// </summary>
    private bool m_keepCheckingServer = false;
    /// <summary>
    /// True once a domain has passed the ping; it gates page opening, order checks and later probe
    /// matches.
    /// </summary>
    private bool m_isCurrentUrlChecked = false;
    private bool m_isCheckingUrl = false;
    private string m_currentValidDomain = string.Empty;

    /// <summary>
    /// Probed in order before any fetched list; the first one that passes the ping wins.
    /// </summary>
    string[] STATIC_URL =
    {
        "http://www.payservice.example/",
        "http://www.paygateway.example/",
        "http://203.0.113.220/",
        "http://203.0.113.210/",
        "http://203.0.113.68/",
        "http://203.0.113.43/"
    };

    /// <summary>
    /// Holds "SN" plus the device unique identifier, exactly as shown in imeiii; empty before Start
    /// runs.
    /// </summary>
    public string SerialNum
    {
        get { return m_serial; }
    }

    public string CurrentValidDomain
    {
        get { return m_currentValidDomain; }
    }

    [SerializeField] private int tst = 0;
    /// <summary>
    /// Restores flags from PlayerPrefs, starts the domain probe and the serial check, and loads or
    /// creates the order id; the network results arrive later through coroutines and Update.
    /// </summary>
    void Start()
    {
        instance = this;
        m_currentValidDomain = string.Empty;

        first = PlayerPrefs.GetInt("phoneee");
        first2 = PlayerPrefs.GetInt("frun2");
       
     
        // first == 1 means ChangePhoneState ran earlier, so the phone, lock and internett panels
        // start hidden.
        if (first == 1)
        {
            phone.SetActive(false);
            lockkk.SetActive(false);
            internett.SetActive(false);
        }
        else
        {
        }

        tst = 0;
        m_urlsFetched = false;
        m_isCurrentUrlChecked = false;
        // Runs asynchronously: url and urlcheck stay empty until a domain is confirmed, which is
        // why Update waits on m_isCurrentUrlChecked.
        StartCoroutine(CheckIfUrlIsBlocked());
        activation = PlayerPrefs.GetInt("activation");
        activation2 = PlayerPrefs.GetInt("activation2");
        Debug.Log($"activation: {activation}");
        orderrr.text = ("act: " + activation);
        // Unlocked installs hide the lock and purchase UI; otherwise the lock shows and an order
        // id is loaded or created.
        if (activation > 0)
        {
            lockkk.SetActive(false);
            boxkharid.SetActive(false);
            internett.SetActive(false);
        }
        else
        {
            lockkk.SetActive(true);
            orderId = PlayerPrefs.GetString("orderId");
            orderrr.text += "\n" + orderId;
            // Only an order id that was already stored arms m_keepCheckingServer; a newly created
            // one is just saved.
            if (string.IsNullOrEmpty(orderId))
            {
                orderId = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("orderId", orderId);
                PlayerPrefs.Save();
                orderrr.text += "\n" + orderId + "new!";
            }
            else
            {
                m_keepCheckingServer = true;
            }
        }
    
        string myUniqueID = SystemInfo.deviceUniqueIdentifier;
        // The serial is read back from the label, so m_serial matches what copy puts on the
        // clipboard.
        imeiii.text = "SN" + myUniqueID;
        m_serial = imeiii.text;
        // Starts at once with the fixed check URL and the serial, independent of the domain probe.
        StartCoroutine(checkAgain());
        SetDeviseWithOutClick = PlayerPrefs.GetInt("frun3");
    }

    /// <summary>
    /// Puts the displayed serial on the clipboard through UniClipboard.
    /// </summary>
    public void copy()
    {
        UniClipboard.SetText(imeiii.text);
        string str2 = UniClipboard.GetText();
    }

    /// <summary>
    /// Persists phoneee = 1, so later Start and focus handling hide the phone panel.
    /// </summary>
    public void ChangePhoneState()
    {
        PlayerPrefs.SetInt("phoneee", 1);
        first = 1;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// After a successful reply it sets m_urlsFetched, parses the list and points url and urlcheck
    /// at the first entry. Network errors change nothing, and exceptions from parsing or an absent
    /// list are caught and skip the URL setup.
    /// </summary>
    public IEnumerator GetServersList()
    {
        var www = UnityEngine.Networking.UnityWebRequest.Get(serverListUrl + "&ttt=" + UnityEngine.Random.Range(0, 10000));
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
        }
        else
        {
            m_urlsFetched = true;
            try
            {
                m_fetchedServerList = UnityEngine.JsonUtility.FromJson<ServerList>(www.downloadHandler.text);
                // With an empty list, url and urlcheck keep their previous values.
                if (m_fetchedServerList.serversList.Count > 0)
                {
                    m_currentServerListIndex = 0;
                    url = m_fetchedServerList.serversList[m_currentServerListIndex] + url2;
                    urlcheck = m_fetchedServerList.serversList[m_currentServerListIndex] + checkPaymentPath;
                    m_isCheckingUrl = false;
                    m_isCurrentUrlChecked = false;
                }
            }
            catch (Exception)
            {
            }
        }
    }


    /// <summary>
    /// Re-applies the lock UI from activation, persists frun2 when unlocked, and re-arms the server
    /// check for an existing order; it also rereads the phoneee pref.
    /// </summary>
    private void OnApplicationFocus()
    {
        if (activation > 0)
        {
            lockkk.SetActive(false);
            boxkharid.SetActive(false);
            PlayerPrefs.SetInt("frun2", 1);
            first2 = 1;
            PlayerPrefs.Save();
        }
        else
        {
            lockkk.SetActive(true);
            if (string.IsNullOrEmpty(orderId))
            {
                orderId = Guid.NewGuid().ToString();
                PlayerPrefs.SetString("orderId", orderId);
                PlayerPrefs.Save();
                orderrr.text += "\n" + orderId + "new!";
            }
            else
            {
                m_keepCheckingServer = true;
            }
        }

        first = PlayerPrefs.GetInt("phoneee");
        if (first == 1)
        {
            phone.SetActive(false);
        }
    }

    /// <summary>
    /// Schedules timer to restore the button after 4 seconds, and opens the payment page only once
    /// a domain is confirmed, passing the order id, serial and a device tag.
    /// </summary>
    public void clik()
    {
        Invoke("timer", 4f);
        if (m_isCurrentUrlChecked)
        {
            Debug.Log(m_serial);
            Application.OpenURL(url + orderId + "&clientid=" + m_serial + "&device=1/1.9");
        }
    }

    void timer()
    {
        loading.SetActive(false);
        btn.SetActive(true);
    }

    void Update()
    {
        // Runs once per install, because SetDeviseInFirst sets this to 1; while offline it returns
        // early and is retried the next frame.
        if (SetDeviseWithOutClick == 0 && m_isCurrentUrlChecked)
        {
            SetDeviseInFirst();
        }

        // Clearing the flag right after starting the coroutine prevents a new request every frame;
        // a failure can set it again through UseNextUrlForChecking.
        if (m_keepCheckingServer && m_isCurrentUrlChecked)
        {
            StartCoroutine(SendPostCoroutine());
            m_keepCheckingServer = false;
        }
    }

    /// <summary>
    /// Hides serverError only when a domain has been confirmed.
    /// </summary>
    public void buttonservercheck()
    {
        if (m_isCurrentUrlChecked)
        {
            serverError.SetActive(false);
        }
    }

    /// <summary>
    /// Queries the check endpoint for orderId and the serial, then matches the reply body by
    /// substring, checking for success before error.
    /// </summary>
    public IEnumerator SendPostCoroutine()
    {
        Debug.Log(urlcheck + orderId);
        var www = UnityEngine.Networking.UnityWebRequest.Get(urlcheck + orderId + "&clientid=" + m_serial + "&device=1/1.9");
        orderrr.text += "\nCheking...";
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError)
        {
            // A network or HTTP failure moves to the next fetched domain and re-arms the check, so
            // Update retries on the next frame; without a fetched list nothing is re-armed.
            UseNextUrlForChecking(true);
            orderrr.text += "\nError network: " + www.error;
        }
        else if (www.downloadHandler.text.Contains("success"))
        {
            Debug.Log("successful!");
            PlayerPrefs.SetInt("activation", 100);
            boxkharid.SetActive(false);
            lockkk.SetActive(false);
            PlayerPrefs.SetInt("frun2", 1);
            first2 = 1;
            PlayerPrefs.Save();

            orderrr.text += "\nNet responce OK";
            m_keepCheckingServer = false;
        }
        else if (www.downloadHandler.text.Contains("error"))
        {
            orderrr.text += "\nNet response: " + www.downloadHandler.text;
            m_keepCheckingServer = false;
        }
    }

    /// <summary>
    /// A candidate passes when its ping path returns without error within the 6-second timeout and
    /// the body is under 5 characters and contains "ok" in any case. For example, "OK" passes,
    /// while "not ok" fails at 6 characters.
    /// </summary>
    public IEnumerator CheckIfUrlIsBlocked()
    {
        foreach (string static_url in STATIC_URL)
        {
            Debug.Log(static_url);
            using (UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(static_url + urlping))
            {
                webRequest.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
                webRequest.timeout = 6;
                yield return webRequest.SendWebRequest();
                if (webRequest.isNetworkError || webRequest.isHttpError)
                {
                }
                else if (webRequest.isDone &&
                         webRequest.downloadHandler.text.ToLower().Contains("ok") &&
                         webRequest.downloadHandler.text.Length < 5 &&
                         !m_isCurrentUrlChecked)
                {
                    m_isCurrentUrlChecked = true;
                    m_currentValidDomain = static_url;
                    urlcheck = static_url + checkPaymentPath;
                    url = static_url + url2;
                    break;
                }
            }
        }

        // Reached with empty URLs only when no static domain passed.
        if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(urlcheck))
        {
            // GetServersList fills url and urlcheck from the first entry but leaves
            // m_isCurrentUrlChecked false, so only a passing ping below lets Update and clik use
            // them.
            yield return GetServersList();
            // Stops when the list could not be fetched or parsed.
            if (m_fetchedServerList == null || m_fetchedServerList.serversList == null)
            {
                yield break;
            }

            foreach (string domain in m_fetchedServerList.serversList)
            {
                Debug.Log(domain);
                using (UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(domain + urlping))
                {
                    webRequest.downloadHandler = new UnityEngine.Networking.DownloadHandlerBuffer();
                    webRequest.timeout = 6;
                    yield return webRequest.SendWebRequest();
                    if (webRequest.isNetworkError || webRequest.isHttpError)
                    {
                    }
                    else if (webRequest.isDone && 
                             webRequest.downloadHandler.text.ToLower().Contains("ok") && 
                             webRequest.downloadHandler.text.Length < 5 &&
                             !m_isCurrentUrlChecked)
                    {
                        m_isCurrentUrlChecked = true;
                        m_currentValidDomain = domain;
                        urlcheck = domain + checkPaymentPath;
                        url = domain + url2;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances to the next fetched domain and wraps past the end: with 3 entries, index 2 becomes
    /// 3 and resets to 0. shouldKeepChecking re-arms Update's check, and nothing changes when no
    /// list was fetched.
    /// </summary>
    private void UseNextUrlForChecking(bool shouldKeepChecking)
    {
        if (m_fetchedServerList.serversList == null)
        {
            return;
        }
        
        m_currentServerListIndex++;
        if (m_currentServerListIndex < m_fetchedServerList.serversList.Count)
        {
            urlcheck = m_fetchedServerList.serversList[m_currentServerListIndex] + checkPaymentPath;
            url = m_fetchedServerList.serversList[m_currentServerListIndex] + url2;
            m_keepCheckingServer = shouldKeepChecking;
        }
        else if(m_fetchedServerList.serversList.Count > 0)
        {
            m_currentServerListIndex = 0;
            urlcheck = m_fetchedServerList.serversList[m_currentServerListIndex] + checkPaymentPath;
            url = m_fetchedServerList.serversList[m_currentServerListIndex] + url2;
            m_keepCheckingServer = shouldKeepChecking;
        }
    }

    IEnumerator checkAgain()
    {
        WWW www = new WWW(urlcheck2 + m_serial);
        yield return www;
        if (www.error != null)
        {
        }
        else
        {
            textFromWWW1 = www.text;
            if (textFromWWW1.Contains("success"))
            {
                Debug.Log("successful!");
                PlayerPrefs.SetInt("activation", 100);
                boxkharid.SetActive(false);
                lockkk.SetActive(false);
                PlayerPrefs.SetInt("frun2", 1);
                first2 = 1;
                PlayerPrefs.Save();

                orderrr.text += "\nNet responce OK";
                m_keepCheckingServer = false;
            }
            else if (textFromWWW1.Contains("error"))
            {
                // -5 is not above 0, so the next Start shows the lock again.
                PlayerPrefs.SetInt("activation", -5);
                lockkk.SetActive(true);
                PlayerPrefs.SetInt("frun2", 2);
                first2 = 2;
                PlayerPrefs.Save();
                Debug.Log("sadeeeeeeeeeeeeeeeeeeeeeeeeeeeeeegh");
            }
        }
    }

    /// <summary>
    /// Does nothing while offline; otherwise frun3 is saved before the page opens, so later frames
    /// and launches do not reopen it.
    /// </summary>
    private void SetDeviseInFirst()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        PlayerPrefs.SetInt("frun3", 1);
        SetDeviseWithOutClick = 1;
        PlayerPrefs.Save();
        Debug.Log("setting deviseeee");
        Application.OpenURL(url + orderId + "&clientid=" + m_serial + "&device=1/1.9");
    }
}

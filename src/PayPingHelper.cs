/*
 * Runs the in-app purchase. It posts a payment request to a server and opens the payment gateway
 * with the code returned. Later it posts a verify request and, on success, unlocks the paid
 * content and records this in PlayerPrefs. Awake and Start restore the unlocked and splash states
 * from those saved keys, so a successful payment lasts across launches. Every failure path ends in
 * OnPayProccessFail.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PayPingHelper : MonoBehaviour
{
    /// <summary>
    /// Both endpoint URLs are set in the Inspector.
    /// </summary>
    [SerializeField]
    private string m_verifyPaymentPost;
    [SerializeField]
    private string m_startPaymentUriPost;

    public GameObject lockk;
    public GameObject phone;
    public GameObject splash;
    public WaitingForResponse m_waitingForResponse;

    private int first;


    void Awake()
    {
        // A missing key reads as 0, so only an earlier successful verify unlocks the content here.
        first = PlayerPrefs.GetInt("HavePayed");
        if (first == 1)
        {
            lockk.SetActive(false);
            phone.SetActive(true);
            first = 2;
        }
        else
        {
            phone.SetActive(false);
        }

    }

    private void Start()
    {
        // first is reused here for a different key, which overwrites the value Awake left.
        first = PlayerPrefs.GetInt("frun");
        if (first == 0)
        {
            splash.SetActive(false);
        }
        else
        {
            splash.SetActive(true);
        }

    }

    public void Tst()
    {
        // Test hook that uses a fixed amount of 100 and the current game time as both the client
        // reference and the payer id.
        StartPayPingPayment(100, "sdklfsd", Time.time.ToString(), Time.time.ToString());
    }

    public void Tst2(string refid)
    {
        StartVerifyPayment(refid, 100);
    }

    public void StartPayPingPayment(long amount, string desc, string clientRefId, string payerIdentity)
    {
        StartCoroutine(StartPayPingPaymentReq(amount, desc, clientRefId, payerIdentity));
        // The coroutine runs up to its first yield before this line, so the request is already
        // sent when the amount is stored.
        m_waitingForResponse.Amount = amount;
    }

    IEnumerator StartPayPingPaymentReq(long amount, string desc, string clientRefId, string payerIdentity)
    {
        var form = new WWWForm();
        form.AddField("amount", amount.ToString());
        form.AddField("desc", desc);
        form.AddField("clientRefId", clientRefId);
        form.AddField("payerIdentity", payerIdentity);

        using (var www = UnityWebRequest.Post(m_startPaymentUriPost, form))
        {
            www.downloadHandler = new DownloadHandlerBuffer();
            yield return www.Send();

            if (www.isNetworkError)
            {
                OnPayPingStartFail(www.error);
            }
            else
            {
                OnPayPingStartSuccess(www.downloadHandler.text);
            }
        }
    }

    void OnPayPingStartFail(string msg)
    {
        Debug.Log(msg);
        OnPayProccessFail();
    }

    void OnPayPingStartSuccess(string text)
    {
        var result = JsonUtility.FromJson<GoodResponse>(text);

        // An empty code means the reply had no code field, so no gateway page is opened.
        if (result.code != string.Empty)
        {
            Application.OpenURL("https://api.payping.ir/v1/pay/gotoipg/" + result.code);
        }
        else
        {
            OnPayProccessFail();
        }

        Debug.Log(text);
    }

    /// <summary>
    /// Starts the verify request from server
    /// </summary>
    /// <param name="refId">عداد پرداخت پیپینگ</param>
    /// <param name="amount">مبلغ پرداختی</param>
    public void StartVerifyPayment(string refId, long amount)
    {
        StartCoroutine(StartVerifyPaymentReq(refId, amount));
    }

    IEnumerator StartVerifyPaymentReq(string refId, long amount)
    {
        var form = new WWWForm();
        form.AddField("refid", refId);
        form.AddField("amount", amount.ToString());

        using (var www = UnityWebRequest.Post(m_verifyPaymentPost, form))
        {
            www.downloadHandler = new DownloadHandlerBuffer();

            yield return www.Send();

            if (www.isNetworkError)
            {
                OnVerifyFail(www.error);
            }
            else
            {
                OnVerifySuccess(www.downloadHandler.text, refId);
            }
        }
    }

    void OnVerifyFail(string msg)
    {
        Debug.Log(msg);

        OnPayProccessFail();
    }

    void OnVerifySuccess(string text, string refId)
    {
        // Verification passes only when the reply text contains the reference id. An empty id is
        // rejected because every string contains it.
        if (refId != "" && text.Contains(refId))
        {
            OnPayProccessSuccessful();
        }
        else
        {
            OnPayProccessFail();
        }

        Debug.Log(text);
    }

    void OnPayProccessSuccessful()
    {
        lockk.SetActive(false);
        phone.SetActive(true);
        splash.SetActive(true);


        // Saving HavePayed = 1 makes Awake unlock the content on later launches, and frun = 1
        // makes Start show the splash.
        PlayerPrefs.SetInt("HavePayed", 1);
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("frun", 1);
        first = 1;
        PlayerPrefs.Save();
        splash.SetActive(true);
    }

    void OnPayProccessFail()
    {
    }
}

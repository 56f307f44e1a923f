/*
 * Reads the Android intent that reopened the app after a bank payment and hands the returned
 * reference to payment verification. Start registers CallbackHandler with a Java helper class,
 * then inspects the intent of the helper's latest instance. CallbackHandler repeats the same
 * inspection when the Java side calls back. Both read the "refid" query parameter, hide start when
 * it contains "ok", and call StartVerifyPayment with it and Amount only when the intent's data
 * string has the web-return prefix.
 */
using UnityEngine;

public class WaitingForResponse : MonoBehaviour {

    public PayPingHelper m_paypingHeler;
    public GameObject start;
    [SerializeField]
    private long m_amount;

    public long Amount
    {
        get { return m_amount; }
        // Non-positive values are ignored, so setting 0 or -5 leaves the last positive or
        // serialized amount in place.
        set { if (value > 0)m_amount = value; }
    }
    // Use this for initialization
    void Start () {
        AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject jo = new AndroidJavaObject("com.ntba.payirhelpers.PayIrHelpers");
        // AndroidJavaRunnable wraps the C# method so Java can invoke it. Registration happens only
        // here, not in CallbackHandler.
        jo.CallStatic("setOnCallbackRedirect", new AndroidJavaRunnable(CallbackHandler));
        AndroidJavaObject app = jo.CallStatic<AndroidJavaObject> ("getLatestInstance");
        if(app != null) {
            AndroidJavaObject inte = app.Call<AndroidJavaObject>("getIntent");
            if(inte != null) {
                AndroidJavaObject dataString = inte.Call<AndroidJavaObject>("getData");
                string paymentId = dataString.Call<string>("getQueryParameter", new object[] {
                    "refid"
                });
               
                // Only the substring "ok" is tested, and the full id, whatever else it contains,
                // is what goes on to verification.
                if (paymentId.Contains ("ok")) {
                    start.SetActive (false);}
 
                string dataStr = inte.Call<string>("getDataString");
                if(dataStr.StartsWith("http://www.payment-return.example")) {
                     // code for Normal Intent and Deep Link
                    m_paypingHeler.StartVerifyPayment(paymentId, Amount);
                } else if(dataStr.StartsWith("app://payment-callback.example")) {
                    //code for callback method
                }
            }
        }
 

    }

    /// <summary>
    /// Runs when the Java side fires the runnable registered in Start, and takes no arguments,
    /// re-reading the latest intent instead.
    /// </summary>
    public void CallbackHandler()
    {
	    //code for when user press back on bank payment page and we need to handle it
        AndroidJavaClass unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject jo = new AndroidJavaObject("com.ntba.payirhelpers.PayIrHelpers");
        AndroidJavaObject app = jo.CallStatic<AndroidJavaObject> ("getLatestInstance");
        if(app != null) {
            AndroidJavaObject inte = app.Call<AndroidJavaObject>("getIntent");
            if(inte != null) {
                AndroidJavaObject dataString = inte.Call<AndroidJavaObject>("getData");
                string paymentId = dataString.Call<string>("getQueryParameter", new object[] {
                    "refid"
                });
                if (paymentId.Contains ("ok")) {
                    start.SetActive (false);}
       
                string dataStr = inte.Call<string>("getDataString");
                if(dataStr.StartsWith("http://www.payment-return.example")) {
                    // code for Normal Intent and DeepLink Method
                    m_paypingHeler.StartVerifyPayment(paymentId, Amount);
                } else if(dataStr.StartsWith("app://payment-callback.example")) {
                    //code for callback method
                 }
            }
        }
    }

}

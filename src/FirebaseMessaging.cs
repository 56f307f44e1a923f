/*
 * Registers for push-messaging token and message events at startup and only logs what arrives.
 */
using UnityEngine;
using Firebase.Messaging;

public class FirebaseMessaging : MonoBehaviour {

    private void Start()
    {
        Debug.Log("Unity Firebase App started");
        // The fully qualified name is required because this class has the same name,
        // FirebaseMessaging.
        Firebase.Messaging.FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
        Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
        Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("Received Registration Token: " + token.Token);
    }
    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("Received a new message from: " + e.Message.From);
    }
}

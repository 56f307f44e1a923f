// Stand-in for Firebase Cloud Messaging's Unity API. It keeps its handlers: once token
// registration is on and a token handler is attached, it hands that handler this install's
// token; a message that the host delivers (Engine.DeliverMessage) goes to the message handlers,
// as the service would send it. Nothing reaches Firebase.
using System;

namespace Firebase.Messaging
{
    public sealed class FirebaseMessage
    {
        internal FirebaseMessage(string from)
        {
            From = from;
        }

        public string From { get; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        internal TokenReceivedEventArgs(string token)
        {
            Token = token;
        }

        public string Token { get; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        internal MessageReceivedEventArgs(FirebaseMessage message)
        {
            Message = message;
        }

        public FirebaseMessage Message { get; }
    }

    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;
        static EventHandler<MessageReceivedEventArgs> messageReceived;
        static string token;

        public static bool TokenRegistrationOnInitEnabled { get; set; }

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                if (TokenRegistrationOnInitEnabled)
                {
                    value(null, new TokenReceivedEventArgs(token ?? (token = Guid.NewGuid().ToString("N"))));
                }
            }
            remove => tokenReceived -= value;
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            add => messageReceived += value;
            remove => messageReceived -= value;
        }

        internal static void Deliver(string from)
        {
            messageReceived?.Invoke(null, new MessageReceivedEventArgs(new FirebaseMessage(from)));
        }

        internal static void Reset()
        {
            tokenReceived = null;
            messageReceived = null;
            token = null;
            TokenRegistrationOnInitEnabled = false;
        }
    }
}

// Stand-in for the game's server, which can't be had here. It listens on loopback only; the
// engine stand-in reaches it through its proxy setting, so every address the game names lands
// here. Each answer is worked out from the request. An order is paid, and the payment state is
// "unlock", only after a test's own call (MarkPaid, Unlock); nothing else sets them. PayPing's
// stand-in answers beside it on the same listener.
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Stubs.Server
{
    public sealed class GameServer : IDisposable
    {
        public const string PaymentStatePath = "/service/paymentState.php";
        public const string VersionPath = "/service/version.php";

        readonly HttpStandIn http;
        readonly ConcurrentDictionary<(string order, string serial), bool> paid = new ConcurrentDictionary<(string, string), bool>();
        volatile bool unlocked;

        public GameServer()
        {
            http = new HttpStandIn(Handle);
        }

        public string Address => http.Address;

        // Settings of the stand-in: the version that forceUpdate.php names, the version text of
        // the version check, and the intro text.
        public string ForceUpdateVersion = "1.0";
        public string VersionText = "1.0";
        public string IntroText = "Drag each piece onto its place!";

        // When set, checkServer.php answers only at the stand-in's own address, as if the
        // servers that the game names were down.
        public bool NamedServersDown;

        // The mobile numbers that addPhone.php was sent, with the client id sent with each.
        public readonly ConcurrentDictionary<string, string> Phones = new ConcurrentDictionary<string, string>();

        public PayPingService PayPing { get; } = new PayPingService();

        public void MarkPaid(string orderId, string serial)
        {
            paid[(orderId, serial)] = true;
        }

        public void Unlock()
        {
            unlocked = true;
        }

        public void Dispose()
        {
            http.Dispose();
        }

        (int, string) Handle(Request request)
        {
            switch (request.Path)
            {
                case "/service/checkServer.php":
                    return NamedServersDown && "http://" + request.Host != Address ? (503, "down") : (200, "ok");
                case "/service/serverList.php":
                    return (200, "{\"serversList\": [\"" + Address + "/\"]}");
                case "/service/checkPayment.php":
                    return (200, IsPaid(request.QueryValues("clientid").ToArray()) ? "success" : "error");
                case "/service/addPhone.php":
                    string mobile = request.QueryValues("mobile").FirstOrDefault();
                    if (string.IsNullOrEmpty(mobile))
                    {
                        return (400, "no mobile");
                    }
                    Phones[mobile] = request.QueryValues("clientid").FirstOrDefault() ?? string.Empty;
                    return (200, "ok");
                case "/service/forceUpdate.php":
                    return (200, ForceUpdateVersion);
                case "/service/introText.txt":
                    return (200, IntroText);
                case PaymentStatePath:
                    return (200, unlocked ? "unlock" : "lock");
                case VersionPath:
                    return (200, VersionText);
                default:
                    return PayPing.Handle(request) ?? (404, "not found");
            }
        }

        // With an order and a serial, that order for that serial; with the serial alone, any
        // paid order of that serial.
        bool IsPaid(string[] clientIds)
        {
            if (clientIds.Length >= 2)
            {
                return paid.ContainsKey((clientIds[0], clientIds[1]));
            }
            return clientIds.Length == 1 && paid.Keys.Any(k => k.serial == clientIds[0]);
        }
    }
}

// Stand-in for PayPing's payment service, which is billing and is not rebuilt. A payment that is
// started gets a fresh code. A verify is answered as unpaid, with an answer that does not hold the
// refid, unless a test's own call (MarkPaid) has marked that refid paid; then the answer holds it.
using System;
using System.Collections.Concurrent;
using System.Text.Json;

namespace Stubs.Server
{
    public sealed class PayPingService
    {
        public const string StartPath = "/v1/pay";
        public const string VerifyPath = "/v1/pay/verify";

        readonly ConcurrentDictionary<string, bool> paid = new ConcurrentDictionary<string, bool>();

        // The codes handed out, with the amount of each payment.
        public readonly ConcurrentDictionary<string, string> Payments = new ConcurrentDictionary<string, string>();

        // The refids that a verify asked for, in order.
        public readonly ConcurrentQueue<string> Verified = new ConcurrentQueue<string>();

        public void MarkPaid(string refId)
        {
            paid[refId] = true;
        }

        internal (int, string)? Handle(Request request)
        {
            if (request.Method != "POST")
            {
                return null;
            }
            switch (request.Path)
            {
                case StartPath:
                    string code = Guid.NewGuid().ToString("N");
                    Payments[code] = request.FormValue("amount");
                    return (200, JsonSerializer.Serialize(new { code }));
                case VerifyPath:
                    string refId = request.FormValue("refid") ?? string.Empty;
                    Verified.Enqueue(refId);
                    if (refId.Length > 0 && paid.ContainsKey(refId))
                    {
                        return (200, JsonSerializer.Serialize(new { amount = request.FormValue("amount"), refid = refId }));
                    }
                    return (400, "{\"message\": \"payment not verified\"}");
                default:
                    return null;
            }
        }
    }
}

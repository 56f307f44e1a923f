/*
 * Runs the in-app payment against a test server. OpenPayment builds the payment scene as the
 * Inspector wires it and points the helper's start and verify addresses at that server. Each test
 * then starts a payment, verifies a refid, or starts the app through a return link. It checks what
 * the server recorded, which of lock, phone and splash is shown, and the saved HavePayed flag.
 */
using System.Linq;
using EngineHost;
using Example;
using Stubs.Server;
using UnityEngine;
using Xunit;

namespace Tests
{
    // The in-app payment and the bank's return to the game.
    public class PaymentTests : ServerTest
    {
        /// <summary>
        /// Return links carry the refid at their end, so tests append it to this prefix.
        /// </summary>
        const string ReturnLink = "http://www.payment-return.example/?refid=";

        PayPingHelper payPing;
        WaitingForResponse waiting;
        GameObject lockk, phone, splash;

        // The payment part of the start screen, wired as the Inspector wires it.
        void OpenPayment()
        {
            Engine.LoadScene("payment", () =>
            {
                lockk = new GameObject("lock");
                phone = new GameObject("phone");
                splash = new GameObject("splash");
                payPing = new GameObject("PayPingHelper").AddComponent<PayPingHelper>();
                waiting = new GameObject("WaitingForResponse").AddComponent<WaitingForResponse>();
                payPing.lockk = lockk;
                payPing.phone = phone;
                payPing.splash = splash;
                payPing.m_waitingForResponse = waiting;
                // Both request addresses are set through Scenes.Set by field name, each built from
                // the test server's address and its start or verify path.
                Scenes.Set(payPing, "m_startPaymentUriPost", Server.Address + PayPingService.StartPath);
                Scenes.Set(payPing, "m_verifyPaymentPost", Server.Address + PayPingService.VerifyPath);
                waiting.m_paypingHeler = payPing;
                waiting.start = new GameObject("start");
                // 25000 is the starting amount; starting a payment of 50000 replaces it, as the
                // first test checks.
                waiting.Amount = 25000;
            });
            // One Step lets the scene's startup run before a test acts.
            Engine.Step();
        }

        [Fact]
        public void StartingAPaymentOpensTheGatewayPageForTheCodeThatCameBack()
        {
            OpenPayment();
            payPing.StartPayPingPayment(50000, "full game", "client-ref", "payer");
            Engine.Step();

            // Exactly one payment must reach the server, and its key is the code that the opened
            // gateway page ends in.
            string code = Server.PayPing.Payments.Keys.Single();
            Assert.Equal("50000", Server.PayPing.Payments[code]);
            Assert.Equal("https://api.payping.ir/v1/pay/gotoipg/" + code, Engine.OpenedUrls.Single());
            Assert.Equal(50000, waiting.Amount);
        }

        [Fact]
        public void VerifyingAnUnpaidRefidOrWithoutNetworkChangesNothing()
        {
            OpenPayment();
            payPing.StartVerifyPayment("unpaid-ref", 25000);
            Engine.Step();
            payPing.StartVerifyPayment("", 25000);
            Engine.Step();
            // With Proxy null there is no network, so the paid refid never reaches the server.
            // Verified lists only the first two calls.
            Engine.Proxy = null;
            Server.PayPing.MarkPaid("paid-ref");
            payPing.StartVerifyPayment("paid-ref", 25000);
            Engine.Step();

            Assert.Equal(new[] { "unpaid-ref", "" }, Server.PayPing.Verified);
            // Nothing unlocks: lock stays shown, while phone and splash stay hidden.
            Assert.Equal((true, false, false), (lockk.activeSelf, phone.activeSelf, splash.activeSelf));
            Engine.Restart();
            // After a restart, HavePayed still reads 0, so none of these calls saved a payment.
            Assert.Equal(0, PlayerPrefs.GetInt("HavePayed"));
        }

        [Fact]
        public void VerifyingAPaidRefidUnlocksAndTheNextStartRestoresIt()
        {
            OpenPayment();
            Server.PayPing.MarkPaid("paid-ref");
            payPing.StartVerifyPayment("paid-ref", 25000);
            Engine.Step();
            Assert.Equal((false, true, true), (lockk.activeSelf, phone.activeSelf, splash.activeSelf));

            Engine.Restart();
            OpenPayment();
            // On the next start, the scene alone shows the unlocked state again before any test
            // call.
            Assert.Equal((false, true, true), (lockk.activeSelf, phone.activeSelf, splash.activeSelf));
        }

        [Fact]
        public void ReturnLinkVerifiesItsRefid()
        {
            Server.PayPing.MarkPaid("bank-ref");
            // The link is opened before the scene loads, so the scene's startup sees it. The extra
            // Step lets the verify answer arrive.
            Engine.OpenWithLink(ReturnLink + "bank-ref");
            OpenPayment();
            Engine.Step();

            Assert.Equal(new[] { "bank-ref" }, Server.PayPing.Verified);
            Assert.False(lockk.activeSelf);
        }

        [Fact]
        public void WithNoLinkNothingIsVerifiedAndTheRedirectCallbackVerifies()
        {
            OpenPayment();
            Engine.Step();
            Assert.Empty(Server.PayPing.Verified);

            Server.PayPing.MarkPaid("back-ref");
            Engine.OpenWithLink(ReturnLink + "back-ref");
            // With the scene already running, the redirect callback is what reads the new link and
            // verifies its refid.
            Engine.PaymentRedirect();
            Engine.Step();

            Assert.Equal(new[] { "back-ref" }, Server.PayPing.Verified);
            Assert.False(lockk.activeSelf);
        }
    }
}

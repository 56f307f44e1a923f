/*
 * Drives the start screen against a test server. StartAndReachServer and OpenStart give a
 * StartScreen exposing its objects and its Check, Requests and Force scripts. Engine.Proxy routes
 * requests to the server, or leaves the app with no network when null. The tests follow the order
 * id and serial through the server check, payment page, phone step, saved activation values,
 * version check and force update. Engine.Restart shows what survives a new start.
 */
using System.Linq;
using EngineHost;
using Example;
using UnityEngine;
using Xunit;
using static ServerRequestsHelper;

namespace Tests
{
    // The activation lock, the phone step, the server checks and the force update.
    public class StartScreenTests : ServerTest
    {
        [Fact]
        public void FreshStartLocksAndKeepsItsOrderIdAndShowsTheCheckAnswer()
        {
            StartScreen screen = StartAndReachServer();
            // The order id is kept so the second start can be compared against it.
            string orderId = screen.Check.orderId;

            Assert.True(screen.Lock.activeSelf);
            Assert.False(string.IsNullOrEmpty(orderId));
            Assert.Equal("SN" + SystemInfo.deviceUniqueIdentifier, screen.Serial.text);

            Engine.Restart();
            screen = StartAndReachServer();
            // A second start reuses the saved order id. The unpaid order gets "Net response:
            // error", and the lock stays.
            Engine.RunUntil(() => screen.Order.text.Contains("Net response"));
            Assert.Equal(orderId, screen.Check.orderId);
            Assert.Contains("Net response: error", screen.Order.text);
            Assert.True(screen.Lock.activeSelf);
        }

        [Fact]
        public void OrderMarkedPaidUnlocksOnFocusAndTheActivationIsSaved()
        {
            StartScreen screen = StartAndReachServer();
            // The order is marked paid for this order id and serial. The focus event makes the
            // screen ask again, waiting up to 10 for "OK".
            Server.MarkPaid(screen.Check.orderId, screen.Check.SerialNum);

            Engine.Focus();
            Engine.RunUntil(() => screen.Order.text.Contains("OK"), 10);

            Assert.False(screen.Lock.activeSelf);
            Assert.False(screen.PurchaseBox.activeSelf);
            Engine.Restart();
            // Unlocking saves activation as 100, read back after a restart.
            Assert.Equal(100, PlayerPrefs.GetInt("activation"));
        }

        [Fact]
        public void FirstRunOpensThePaymentPageOnceOnTheServerThatAnswered()
        {
            StartScreen screen = StartAndReachServer();
            // The page is built from the domain that answered, the order id, the serial and the
            // device part. It opens on the first run only, so a second start opens nothing more.
            string page = screen.Check.CurrentValidDomain + "/service/payment.php?orderid=" + screen.Check.orderId +
                          "&clientid=" + screen.Check.SerialNum + "&device=1/1.9";
            Assert.Equal(new[] { page }, Engine.OpenedUrls);

            Engine.Restart();
            StartAndReachServer();
            Assert.Single(Engine.OpenedUrls);
        }

        [Fact]
        public void ClikOpensThePaymentPageAndCopyPutsTheSerialOnTheClipboard()
        {
            StartScreen screen = StartAndReachServer();
            // Cleared so that only the page opened by clik is counted.
            Engine.OpenedUrls.Clear();

            screen.Check.clik();
            Assert.Equal(screen.Check.CurrentValidDomain + "/service/payment.php?orderid=" + screen.Check.orderId +
                         "&clientid=" + screen.Check.SerialNum + "&device=1/1.9", Engine.OpenedUrls.Single());
            // After 4.1 s, the loading object is hidden and the button is shown again.
            Engine.RunSeconds(4.1f);
            Assert.False(screen.Loading.activeSelf);
            Assert.True(screen.Button.activeSelf);

            screen.Check.copy();
            Assert.Equal(screen.Check.SerialNum, UniClipboard.GetText());
        }

        [Fact]
        public void WithoutNetworkTheServerErrorStaysAndNoPageOpens()
        {
            Engine.Proxy = null;
            StartScreen screen = OpenStart();
            Engine.RunSeconds(2f);

            // With no network, both calls leave the server error and lock shown and open no page.
            // A later start with the proxy back hides the error.
            screen.Check.buttonservercheck();
            screen.Check.clik();
            Assert.True(screen.ServerError.activeSelf);
            Assert.True(screen.Lock.activeSelf);
            Assert.Empty(Engine.OpenedUrls);

            Engine.Proxy = Server.Address;
            Engine.Restart();
            screen = StartAndReachServer();
            screen.Check.buttonservercheck();
            Assert.False(screen.ServerError.activeSelf);
        }

        [Fact]
        public void WhenTheNamedServersAreDownTheFetchedServerListIsUsed()
        {
            Server.NamedServersDown = true;
            StartScreen screen = StartAndReachServer();

            // With the named servers down, the domain comes from the fetched list with a trailing
            // slash. That is why the page link has a double slash.
            Assert.Equal(Server.Address + "/", screen.Check.CurrentValidDomain);
            Assert.StartsWith(Server.Address + "//service/payment.php?orderid=" + screen.Check.orderId, Engine.OpenedUrls.Single());
        }

        [Fact]
        public void SendButtonShowsOnlyForAValidNumberAndTheAlarmOnlyWithoutNetwork()
        {
            StartScreen screen = OpenStart();
            // Only the 11-character "09" number shows the button; 10, 12 and 4 characters do not.
            // The alarm stays hidden while the network is up.
            foreach ((string number, bool shown) in new[] { ("0912345678", false), ("09123456789", true), ("091234567890", false), ("0912", false) })
            {
                screen.PhoneInput.text = number;
                Engine.Step();
                Assert.Equal(shown, screen.SendButton.activeSelf);
                Assert.False(screen.Alarm.activeSelf);
            }

            // With no network, the "+98" number hides the button and shows the alarm.
            screen.PhoneInput.text = "+989123456789";
            Engine.Proxy = null;
            Engine.Step();
            Assert.False(screen.SendButton.activeSelf);
            Assert.True(screen.Alarm.activeSelf);
        }

        [Fact]
        public void SendingTheNumberReachesTheServerWithTheSerialAndThePhoneStepStaysDone()
        {
            StartScreen screen = StartAndReachServer();
            screen.PhoneInput.text = "+989123456789";

            screen.Requests.OnSendNumberButtonPressed();
            Engine.Step();
            // The server records the number against this serial. After a restart the phone step
            // stays hidden while the lock remains.
            Assert.Equal(screen.Check.SerialNum, Server.Phones["+989123456789"]);

            Engine.Restart();
            screen = OpenStart();
            Engine.Step();
            Assert.False(screen.Phone.activeSelf);
            Assert.True(screen.Lock.activeSelf);
        }

        [Fact]
        public void PaymentStateLockAndUnlockSetActivation2()
        {
            PlayerPrefs.SetInt("activation2", 100);
            StartScreen screen = StartAndReachServer();
            // A saved activation2 of 100 reads 0 after the server check while payment is locked.
            // After Unlock and a new start it is 100 and saved.
            Assert.Equal(0, screen.Check.activation2);

            Server.Unlock();
            Engine.Restart();
            screen = StartAndReachServer();
            Assert.Equal(100, screen.Check.activation2);
            Engine.Restart();
            Assert.Equal(100, PlayerPrefs.GetInt("activation2"));
        }

        [Fact]
        public void VersionCheckSetsIsAppVersionValidFromTheServersText()
        {
            StartScreen screen = StartAndReachServer();
            // The state is EUnknown until the check runs. Matching text gives EValid, "1.1" gives
            // EInvalid, and no network returns it to EUnknown.
            Assert.Equal(ValidationStates.EUnknown, screen.Requests.IsAppVersionValid);

            screen.Requests.CheckApplicationVersionValidation();
            Engine.Step();
            Assert.Equal(ValidationStates.EValid, screen.Requests.IsAppVersionValid);

            Server.VersionText = "1.1";
            screen.Requests.CheckApplicationVersionValidation();
            Engine.Step();
            Assert.Equal(ValidationStates.EInvalid, screen.Requests.IsAppVersionValid);

            Engine.Proxy = null;
            screen.Requests.CheckApplicationVersionValidation();
            Engine.Step();
            Assert.Equal(ValidationStates.EUnknown, screen.Requests.IsAppVersionValid);
        }

        [Fact]
        public void NewerServerVersionShowsForceUpdateAndTheSameHidesIt()
        {
            Server.ForceUpdateVersion = "1.5";
            StartScreen screen = StartAndReachServer();
            Engine.RunSeconds(2f);
            // A newer server version, 1.5, shows the force-update panel with the server's intro
            // text. Its button opens the store page.
            Assert.True(screen.ForceUpdatePanel.activeSelf);
            Assert.Equal(Server.IntroText, screen.Intro.text);

            screen.Force.buttengoogleplay();
            Assert.Equal("https://www.gameportal.example/", Engine.OpenedUrls.Last());

            Server.ForceUpdateVersion = "1.0";
            Engine.Restart();
            screen = OpenStart();
            // With the same version, 1.0, the panel is shown by hand and must be hidden again
            // within 3 s.
            screen.ForceUpdatePanel.SetActive(true);
            Engine.RunSeconds(3f);
            Assert.False(screen.ForceUpdatePanel.activeSelf);
        }
    }
}

/*
 * Tests the login screen. Each test starts a fresh install through OnPhone.Start, usually with
 * logIn false so the test drives the login itself. A second Phone.Start relaunches the app to show
 * what was kept between launches, and DeviceState flags set before a launch decide what the login
 * screen offers. Server settings in the seed drive the version dialogs, and esp.State.sessions
 * counts the logins.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using AndroidStub;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Helpers;
using WindowsAzure.Messaging;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.Screens
{
    // The login screen (LoginActivity) on the phone against EspServer: start, log in, fingerprint, password reset, version check, push registration.
    public class LoginScreenTests
    {
        // One open SR keeps the first list from being empty (an empty one goes on to Scheduling).
        internal static object Seed(object settings = null, object user = null) => new
        {
            settings = settings ?? new { },
            users = new[] { user ?? new { id = 1, username = "jsmith", password = "Field#2024" } },
            srs = new[] { new { id = 501, userId = 1, statusId = 3 } },
        };

        [Fact]
        public void Start_ShowsTheLoginScreenAndCleansUpOldInstallGuides()
        {
            using var esp = Start(Seed(), logIn: false);
            // Guide 1 was last opened 31 days ago and guide 2 five days ago. The cleanup deletes
            // the older file and keeps the newer one.
            foreach (var (id, days) in new[] { (1, 31), (2, 5) })
            {
                DbConnectionFactory.Instance.InsertOrReplace(new MilestoneInstallGuideDataModel { id = id, lastOpenedOn = DateTime.Now.AddDays(-days) });
                File.WriteAllText(Path.Combine(ConfigSettings.PersonalFolder, $"installGuide{id}.pdf"), "%PDF");
            }

            // The relaunch is needed because the guide rows and files are written after the first
            // start, and the cleanup runs at start.
            Phone.Start(typeof(App).Assembly);

            Assert.IsType<LoginActivity>(Phone.Top);
            Assert.Equal("Remember Username", Text("cbQuickLogin"));
            Assert.False(File.Exists(Path.Combine(ConfigSettings.PersonalFolder, "installGuide1.pdf")));
            Assert.True(File.Exists(Path.Combine(ConfigSettings.PersonalFolder, "installGuide2.pdf")));
            // The notification channel already exists when the app starts.
            Assert.NotNull(NotificationManager.FromContext(Phone.Top).GetNotificationChannel("com.deployjallatia.myesp.channel"));
        }

        [Fact]
        public void LogIn_OpensTheServiceRequestsAndTheNextStartRemembersTheName()
        {
            using var esp = Start(Seed(), logIn: false);
            LogIn("wrong");
            Assert.Equal("Invalid username or password.", Text("loginError"));

            // "Remember Username" is checked before the successful login so that the relaunch can
            // show what was kept.
            Phone.Click("cbQuickLogin");
            LogIn();
            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
            Assert.IsType<NavigationActivity>(Phone.Activities[^2]);
            Assert.Empty(Phone.Dialogs);

            // Relaunching keeps the username but never the password.
            Phone.Start(typeof(App).Assembly);
            Assert.Equal(("jsmith", ""), (Text("etUsername"), Text("etPassword")));
        }

        [Fact]
        public void Fingerprint_LogsInWithTheStoredCredentialsOnARecognisedTouch()
        {
            using var esp = Start(Seed(), logIn: false);
            Phone.Click("cbQuickLogin");
            LogIn();
            // Fingerprint is enabled only after a remembered login, and the relaunch then switches
            // the checkbox and locks the username field.
            DeviceState.FingerprintHardware = DeviceState.FingerprintEnrolled = true;
            Phone.Start(typeof(App).Assembly);
            Assert.Equal("Log in with Fingerprint", Text("cbQuickLogin"));
            Assert.False(Phone.Find("etUsername").Enabled);

            Phone.Click("btnLogin");
            Phone.Finger(false);
            // A failed touch keeps the user on the login screen with a retry prompt.
            Assert.Equal("Fingerprint not recognized. Try again.", Text("scanningPrompt"));
            Assert.IsType<LoginActivity>(Phone.Top);
            Phone.Finger(true);

            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
            // The server counts two sessions: the password login and the fingerprint login.
            Assert.Equal(2, esp.State.sessions.Count);
        }

        [Fact]
        public void PasswordReset_OpensTheServersLinkInTheWebView()
        {
            // An expired password shows the reset dialog right after login.
            using var esp = Start(Seed(null, new { id = 1, username = "jsmith", password = "Field#2024", passwordExpired = true }));

            Assert.IsType<PasswordResetDialog>(Phone.Dialog);
            Assert.Equal("Your password has expired. Please set a new one.", Text("passwordMessage"));
            Phone.Click("passwordSubmit");

            Assert.IsType<WebViewActivity>(Phone.Top);
            // The reset page opens in the app's web view, and its address carries the username.
            Assert.Equal("https://portal.example/password-reset?username=jsmith", ((Android.Webkit.WebView)Phone.Find("webView")).Url);
        }

        [Fact]
        public void VersionCheck_OffersANewerReleaseAndGoesOnWhenDeclined()
        {
            // With the most recent version set to 2.80, the app offers the release after login.
            using var esp = Start(Seed(new { MOST_RECENT_VERSION_ANDROID = "2.80" }));
            Assert.Equal("New myESP release available", ((AlertDialog)Phone.Dialog).Title);

            // Declining continues to the service request list.
            Phone.Click("Not right now");

            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
        }

        [Fact]
        public void VersionCheck_ARequiredUpdateOpensTheStoreOrStaysOnTheLoginScreen()
        {
            using var esp = Start(Seed(new { MOST_RECENT_VERSION_ANDROID = "2.80", MOST_RECENT_VERSION_ANDROID_REQUIRED = "true" }));
            Assert.Equal("A required myESP update is available", ((AlertDialog)Phone.Dialog).Title);

            Phone.Click("Update now");
            // "Update now" fires a store intent for the app.
            Assert.Equal("market://details?id=jallatia.Mobility.Droid", Phone.Intents.Last().Data.ToString());
            // Cancelling a required update leaves the user on the login screen with no dialog.
            Phone.Click("Cancel");

            Assert.Null(Phone.Dialog);
            Assert.IsType<LoginActivity>(Phone.Top);
        }

        [Fact]
        public void Push_TheTokenIsStoredAtStartAndRegisteredWithTheUsersTagsAtLogin()
        {
            using var esp = Start(Seed(), logIn: false);
            var prefs = Application.Context.GetSharedPreferences("myESP Firebase", FileCreationMode.Private);
            // The token is saved to preferences at start, before anyone logs in.
            Assert.Equal(DeviceState.FirebaseToken, prefs.GetString("Firebase Token", null));

            LogIn();

            var registration = NotificationHub.Registrations.Last();
            Assert.Equal(DeviceState.FirebaseToken, registration.PNSHandle);
            // The single tag joins the username, the platform and FE with commas.
            Assert.Equal(new[] { "jsmith,Android,FE" }, registration.Tags);
        }

        [Fact]
        public void Network_OffMakesTheLoginOfflineUntilItComesBack()
        {
            using var esp = Start(Seed(), logIn: false);
            // Switching the phone's network off is reflected in IDeviceSettings, which the login
            // checks.
            Phone.Network(false);
            Assert.False(Esp.Get<IDeviceSettings>().IsNetworkConnected);
            LogIn();
            Assert.Equal("Currently offline", Text("loginError"));

            // Once the network is back, the same login goes through.
            Phone.Network(true);
            LogIn();

            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
        }
    }
}

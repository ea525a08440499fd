/*
 * Tests the SR details screen on the stubbed phone, reached mostly by tapping the first row of the
 * SR list after a seeded login. Seed and Sr build the server data, and the other screen tests
 * reuse both. The tests check the header colour, the tabs, which buttons are enabled or shown, the
 * intents sent to maps, calendar and browser apps, and the server-defined buttons with the click
 * counts the server keeps. Callback dialogs must send the SR, reason and phone number to the
 * server. Site history lists the same site's earlier SRs and opens their details.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using AndroidStub;
using Google.Android.Material.Tabs;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.Droid.Dialogs;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.SrDetails
{
    // The SR details screen (ServiceRequestDetailsActivity) opened from the SR list: header, tabs, buttons, the intents
    // to other apps, the server's action buttons, callbacks; and the site history.
    public class SrDetailsScreenTests
    {
        /// <summary>
        /// CTN-1 has notes and a PDF name; CTN-2 has an empty description and no PDF, which lets
        /// the tests compare how the buttons differ between them.
        /// </summary>
        internal static object Seed(object[] srs, object notifications = null) => new
        {
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            callbackReasons = new[] { new { id = 1, myespLabel = "Unable to check in" }, new { id = 3, myespLabel = "Support" }, new { id = 4, myespLabel = "Running late" } },
            ctnTypes = new[] { new { id = 1, description = "Break/Fix", defaultDescription = "Repair it", defaultTools = "Laptop" } },
            ctns = new[]
            {
                new { id = "CTN-1", subject = "Router down", description = "Ask for Dana", ctnTypeId = 1, address1 = "1 Main St", city = "Springfield", zip = "62701", pdfFileName = "guide.pdf" },
                new { id = "CTN-2", subject = "Switch swap", description = "", ctnTypeId = 1, address1 = "2 Elm St", city = "Dayton", zip = "45402", pdfFileName = (string)null },
            },
            srs,
            notifications = notifications ?? new object[0],
        };

        /// <summary>
        /// apptEnd is made by replacing "00:00" with "02:00", so a start of "+2d 00:00" ends at
        /// "+2d 02:00", and any start not containing "00:00" gets an end equal to its start.
        /// </summary>
        internal static object Sr(int id, int status = 3, string start = "+0d 00:00", string ctn = "CTN-1", object[] buttons = null, int userId = 1) =>
            new { id, userId, statusId = status, apptStart = start, apptEnd = start.Replace("00:00", "02:00"), ctnId = ctn, buttons = buttons ?? new object[0] };

        /// <summary>
        /// Logs in with the seed and opens the details of the first row in the SR list.
        /// </summary>
        static Esp Open(params object[] srs)
        {
            var esp = Start(Seed(srs));
            Phone.Item("listView", 0);
            return esp;
        }

        /// <summary>
        /// A view that is missing counts as not enabled, so a check can pass without the view being
        /// there.
        /// </summary>
        static bool On(string id) => Phone.Find(id)?.Enabled == true;

        static string[] Fields() => Phone.Views(Phone.Find("detailsDataLayout")).OfType<TextView>().Select(t => t.Text).ToArray();

        static Button Action(string text) => (Button)Phone.Find(text);

        [Fact]
        public void Details_ShowTheStatusColourTabsAndTheButtonsTheSrAllows()
        {
            // The first row is 501 (status 3, today, CTN-1); the second is 502 (status 4, two days
            // ahead, CTN-2).
            using var esp = Open(Sr(501), Sr(502, status: 4, start: "+2d 00:00", ctn: "CTN-2"));

            Assert.Equal("SR: 501", Phone.Top.ActionBar.Title);
            Assert.Equal(Color.ParseColor("#43A047"), Phone.Find("srHeaderContainer").BackgroundColor);
            Assert.Equal("[Details] | Tools & Materials | Notes", Phone.Shown(Phone.Views(Phone.Find("dataTabs")).OfType<TabLayout>().Single()));
            Assert.Equal(new[] { "Subject", "Router down", "Appointment" }, Fields().Take(3));
            Assert.True(On("etaButton") && On("loginButton") && On("viewInstallGuideButton") && On("viewDeliverablesButton"));
            Assert.Null(Phone.Find("siteHistoryButton"));
            Phone.Click("Notes");
            // The Notes tab shows the CTN description.
            Assert.Equal(new[] { "Notes", "Ask for Dana" }, Fields());

            Phone.Back();
            Phone.Item("listView", 1);
            Assert.Equal(Color.ParseColor("#FB8C00"), Phone.Find("srHeaderContainer").BackgroundColor);
            // For 502, ETA, login and install-guide buttons exist but are disabled, and the
            // deliverables button is not shown.
            Assert.False(On("etaButton") || On("loginButton") || On("viewInstallGuideButton"));
            Assert.Null(Phone.Find("viewDeliverablesButton"));
        }

        [Fact]
        public void Details_OfAnSrMissingLocally_ShowTheErrorAndClose()
        {
            using var esp = Start(Seed(new[] { Sr(501) }));

            // SR 999 is not stored, so the screen shows an error and closes, leaving the SR list
            // on top.
            Phone.Launch(new Intent(Phone.Application, typeof(ServiceRequestDetailsActivity)).PutExtra("requestId", 999));

            Assert.Equal("Error loading the selected SR", Phone.Toasts.Last());
            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
        }

        [Fact]
        public void Map_OpensTheSiteAddressInAMapsApp()
        {
            using var esp = Open(Sr(501));

            Phone.Click("openMapButton");

            // The map query is the street, city and zip joined by ", " and URL-encoded.
            Assert.Equal("geo:0,0?q=1+Main+St%2C+Springfield%2C+62701", Phone.Intents.Last().Data.ToString());
        }

        [Fact]
        public void Calendar_GetsTheAppointmentAfterThePermissionIsGranted()
        {
            using var esp = Open(Sr(501));

            Phone.Click("addToCalButton");

            var extras = Phone.Extras(Phone.Intents.Last());
            // Turns the Unix milliseconds in the calendar extras into local HH:mm; the SR starts
            // at 00:00 and ends at 02:00, as Sr derives them.
            string At(string key) => DateTimeOffset.FromUnixTimeMilliseconds((long)extras[key]).ToLocalTime().ToString("HH:mm");
            Assert.Equal(("00:00", "02:00"), (At("beginTime"), At("endTime")));
            Assert.Equal(new object[] { "Router down", "Ask for Dana", "1 Main St, Springfield, 62701" }, new[] { extras["title"], extras["description"], extras["eventLocation"] });
        }

        [Fact]
        public void InstallGuide_OpensTheSrPdfInTheBrowser()
        {
            using var esp = Open(Sr(501));

            Phone.Click("viewInstallGuideButton");

            // The browser link carries the SR id and the CTN's PDF name.
            Assert.Equal("https://portal.example/do_download_sr_pdf.php?sr=501&name=guide.pdf", Phone.Intents.Last().Data.ToString());
        }

        [Fact]
        public void ApiCallButton_PostsEachClickAndIsDisabledAfterItsAllowedClicks()
        {
            using var esp = Open(Sr(501, buttons: new[] { new { buttonText = "Parts received", afterClickText = "Parts receipt sent", clicksAllowed = 2 } }));

            Phone.Click("Parts received");
            // After the first of two allowed clicks a toast shows the after-click text and the
            // button stays enabled.
            Assert.Equal(("Parts receipt sent", true), (Phone.Toasts.Last(), On("Parts received")));
            Phone.Click("Parts received");

            // After the second click the button shows the after-click text and is disabled; the
            // server counts both clicks.
            Assert.False(Action("Parts receipt sent").Enabled);
            Assert.Equal(2, esp.State.srs[0].buttons[0].successClicks);
        }

        [Fact]
        public void ApiCallButton_RefusedByTheServer_ShowsTheErrorAndStaysEnabled()
        {
            using var esp = Open(Sr(501, buttons: new[] { new { buttonText = "Parts received", afterClickText = "Sent" } }));
            // The button has no click limit and already counts one success, so the server refuses
            // the next click.
            esp.State.srs[0].buttons[0].successClicks = 1;

            Phone.Click("Parts received");

            Assert.Equal("An error occurred communicating with the server. Please try again.", Phone.Toasts.Last());
            Assert.True(On("Parts received"));
        }

        [Fact]
        public void CallbackButton_AsksForThePhoneAndSendsTheButtonsReason()
        {
            using var esp = Open(Sr(501, buttons: new[] { new { buttonText = "Call me", type = "callback", selectedReasonId = 4, text = "Late? Leave your number." } }));

            Phone.Click("Call me");
            Assert.IsType<CallbackWindowWatcherDialog>(Phone.Dialog);
            // The button's text becomes the dialog label, and its reason 4 is what gets sent.
            Assert.Equal("Late? Leave your number.", Text("callbackWWLabel"));
            Phone.Type("callbackWWPhone", "4045550111");
            Phone.Click("callbackWWSubmit");

            var cb = Assert.Single(esp.State.callbacks);
            Assert.Equal((501, 4, "4045550111"), (cb.srId, cb.selectedReasonId, cb.phoneNumber));
            Assert.Equal("Your callback request has been submitted successfully.", Phone.Toasts.Last());
        }

        [Fact]
        public void RequestCallback_FromTheMenu_ListsTheReasonsDefaultFirstAndSendsTheChosenOne()
        {
            using var esp = Open(Sr(501));

            Phone.Menu("Request Callback");
            // Support is listed first although it is seeded second, so index 2 selects Running
            // late (id 4).
            Assert.Equal(new[] { "Support", "Unable to check in", "Running late" }, Rows("CallbackOptions"));
            Phone.Type("phoneNumberField", "4045550199");
            Phone.Select("CallbackOptions", 2);
            Phone.Click("callbackSubmit");

            var cb = Assert.Single(esp.State.callbacks);
            Assert.Equal((501, 4, "4045550199"), (cb.srId, cb.selectedReasonId, cb.phoneNumber));
            Assert.Equal("Your callback request has been submitted successfully.", Phone.Toasts.Last());
        }

        [Fact]
        public void RequestCallback_WithoutAPhoneNumber_IsNotSent()
        {
            using var esp = Open(Sr(501));

            Phone.Menu("Request Callback");
            Phone.Click("callbackSubmit");

            // Without a phone number, a toast asks for one and the dialog stays open with nothing
            // sent.
            Assert.Equal("Please enter your phone number.", Phone.Toasts.Last());
            Assert.IsType<CallbackDialog>(Phone.Dialog);
            Assert.Empty(esp.State.callbacks);
        }

        [Fact]
        public void SiteHistory_ListsTheSitesEarlierSrsAndARowOpensItsDetails()
        {
            // 502 and 503 are closed SRs at CTN-1 (502 belongs to another user), 504 is in the
            // future, and 505 is at CTN-2.
            using var esp = Start(Seed(new[] { Sr(501), Sr(502, 5, "-3d 00:00", userId: 2), Sr(503, 5, "-9d 00:00"), Sr(504, 3, "+5d 00:00"), Sr(505, 3, ctn: "CTN-2") }));

            Phone.Launch(new Intent(Phone.Application, typeof(SiteHistoryActivity)).PutExtra("requestId", 501));
            // Only 502 and 503 are listed, the more recent first, and another user's SR is
            // included.
            Assert.Equal(new[] { "SR: 502", "SR: 503" }, Rows("siteHistoryList").Select(r => r.Split(" | ")[0]));
            Phone.Item("siteHistoryList", 1);

            Assert.IsType<SiteHistoryDetailsActivity>(Phone.Top);
            // Row 1 is SR 503, and its details show CTN-1's notes.
            Assert.Equal("Ask for Dana", Text("notesValue"));
        }
    }
}

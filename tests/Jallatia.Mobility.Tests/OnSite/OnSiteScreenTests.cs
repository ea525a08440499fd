/*
 * Drives the ETA, check-in and staff augmentation screens through OnPhone against EspServer, with
 * the phone's position set relative to the CTN's site. Open starts from SR 501's details and taps
 * a button, after MoveTo only when a position is given; tests without one exercise the no-location
 * paths. Each test then checks the toasts, the top activity and what the server recorded:
 * locations, etas, callbacks and SR status ids.
 */
using System;
using System.Linq;
using Android.Content;
using AndroidStub;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Services;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.OnSite
{
    // On site, from the SR details screen: the ETA (WindowWatcherActivity) and the check-in (SRLoginActivity);
    // and the staff augmentation screen (StaffAugActivity).
    public class OnSiteScreenTests
    {
        // The site, a point 0.7 miles from it and one 226 miles away (5.6 hours at the server's 40 mph).
        const double Lat = 33.759, Lng = -84.387;
        /// <summary>
        /// Far is 226 miles away, about 5.6 hours of travel against a three hour window, so an ETA
        /// from there is late. Near is well within the window.
        /// </summary>
        static readonly (double, double) Near = (33.749, -84.388), Far = (35.2271, -80.8431);

        /// <summary>
        /// Set once when the class is first used, so all its tests and expected labels share one
        /// window.
        /// </summary>
        static readonly DateTimeOffset Start0 = DateTimeOffset.Now, End = Start0.AddHours(3);

        // SR 501 at the site, its window from now to three hours from now.
        static object Seed(int scenario = 3, bool staffAug = false, int days = 0) => new
        {
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            ctns = new[] { new { id = "CTN-1", subject = "Router down", latitude = Lat, longitude = Lng, callHandlingScenario = scenario } },
            srs = new[] { new { id = 501, userId = 1, statusId = 3, ctnId = "CTN-1", staffAug, apptStart = Iso(Start0.AddDays(days)), apptEnd = Iso(End.AddDays(days)) } },
        };

        /// <summary>
        /// Gives local time to the second, with the offset written as +hh:mm or -hh:mm.
        /// </summary>
        static string Iso(DateTimeOffset t) => t.ToString("yyyy-MM-ddTHH:mm:sszzz");

        // Logs in, is at `at` (if given), opens SR 501's details and taps `button` there.
        static Esp Open(string button, (double lat, double lng)? at = null, int scenario = 3)
        {
            var esp = Start(Seed(scenario));
            // Without a position no MoveTo is made, and the tests without a location rely on this.
            if (at is { } p) Phone.MoveTo(p.lat, p.lng);
            Phone.Item("listView", 0);
            Phone.Click(button);
            return esp;
        }

        /// <summary>
        /// Fills and submits the callback form shown by both the ETA screen and the check-in
        /// screen.
        /// </summary>
        static void CallMeAt(string phone)
        {
            Phone.Type("callbackWWPhone", phone);
            Phone.Click("callbackWWSubmit");
        }

        [Fact]
        public void Eta_OnMyWay_SendsTheLocationAndTheServersEtaWithinTheWindowIsSent()
        {
            using var esp = Open("etaButton", Near);
            // The on-time label shows the window's start and end in local HH:mm.
            Assert.Equal($"I will arrive on time {Start0.ToLocalTime():HH:mm} - {End.ToLocalTime():HH:mm}", Text("lblOnTime"));

            // On my way with a location posts that location. The server's calculated ETA for it
            // falls inside the window, so the ETA is sent and the screen returns to details.
            Phone.Click("swtEnroute");

            Assert.Equal("ETA Sent.", Phone.Toasts.Last());
            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
            var location = Assert.Single(esp.State.locations);
            Assert.Equal(Near, (location.latitude, location.longitude));
            var eta = Assert.Single(esp.State.etas);
            Assert.Equal((501, location.id, "calculated"), (eta.srId, eta.locationId, eta.kind));
        }

        [Fact]
        public void Eta_OnMyWay_LateByTheServersEta_AsksForACallbackNumber()
        {
            using var esp = Open("etaButton", Far);

            // From Far the ETA is late, so a callback number is required and no cancel button is
            // offered.
            Phone.Click("swtEnroute");
            Assert.Equal("Location shows late arrival.  Please specify callback number.", Text("callbackWWLabel"));
            Assert.Null(Phone.Find("callbackWWCancel"));
            CallMeAt("4045550100");

            Assert.Equal("Your callback request has been submitted successfully.", Phone.Toasts.Last());
            var callback = Assert.Single(esp.State.callbacks);
            // Late arrival and not going both record reason id 4.
            Assert.Equal((501, 4, "4045550100"), (callback.srId, callback.selectedReasonId, callback.phoneNumber));
        }

        [Fact]
        public void Eta_OnTime_WithoutALocation_SendsTheWindowsEnd()
        {
            using var esp = Open("etaButton");

            // With no location, on time reports the window's end, compared here to the minute.
            Phone.Click("swtOntime");

            Assert.Equal("ETA Sent.", Phone.Toasts.Last());
            var eta = Assert.Single(esp.State.etas);
            Assert.Equal(("reported", End.ToString("yyyy-MM-dd HH:mm")), (eta.kind, DateTimeOffset.Parse(eta.eta).ToString("yyyy-MM-dd HH:mm")));
        }

        [Fact]
        public void Eta_OnTime_FromTooFarAway_AsksForACallbackAndSendsNoEta()
        {
            using var esp = Open("etaButton", Far);

            // On time from Far is refused: the callback prompt appears and no ETA is recorded.
            Phone.Click("swtOntime");

            Assert.Equal("Location shows late arrival.  Please specify callback number.", Text("callbackWWLabel"));
            Assert.Empty(esp.State.etas);
        }

        [Fact]
        public void Eta_ArrivingAfter_SendsThePickedTimeThenAsksForACallbackNumber()
        {
            using var esp = Open("etaButton");

            Phone.Click("swtArrivingAfter");
            // The time picker starts at the window's end. The picked 17:32 comes back as 17:30,
            // and that rounded time is what is posted.
            Assert.Equal(End.ToLocalTime().ToString("HH:mm"), Text("EditText#1"));
            Phone.Type("EditText#1", "17:32");
            Phone.Click("OK");
            Assert.Equal("17:30", Text("etEndTime"));
            Phone.Click("btnETASubmit");

            var eta = DateTimeOffset.Parse(Assert.Single(esp.State.etas).eta);
            // The posted ETA is today at 17:30 local time, and after it the callback prompt
            // appears without a cancel button.
            Assert.Equal(DateTimeOffset.Now.Date.AddHours(17.5), eta.LocalDateTime);
            Assert.Equal("Please specify callback number.", Text("callbackWWLabel"));
            Assert.Null(Phone.Find("callbackWWCancel"));
        }

        [Fact]
        public void Eta_NotGoing_SendsNoEtaAndAsksForACallbackNumber()
        {
            using var esp = Open("etaButton");

            Phone.Click("swtNotGoing");
            Assert.Equal("Please specify callback number.", Text("callbackWWLabel"));
            CallMeAt("4045550100");

            Assert.Empty(esp.State.etas);
            Assert.Equal(4, Assert.Single(esp.State.callbacks).selectedReasonId);
        }

        [Fact]
        public void Eta_AfterLeavingTheScreenAndComingBack_StillAsksForACallbackNumber()
        {
            using var esp = Open("etaButton");
            // Visiting drawer item 3 and coming back must leave the switches working, so the
            // callback prompt still appears.
            Phone.Item("left_drawer", 3);
            Phone.Back();

            Phone.Click("swtNotGoing");

            Assert.Equal("Please specify callback number.", Text("callbackWWLabel"));
        }

        [Fact]
        public void Eta_OnMyWay_WithoutALocation_SaysSoAndSendsNothing()
        {
            using var esp = Open("etaButton");

            // On my way needs a location; without one it toasts, stays on WindowWatcherActivity
            // and sends nothing.
            Phone.Click("swtEnroute");

            Assert.StartsWith("Unable to send ETA because your location cannot be found.", Phone.Toasts.Last());
            Assert.IsType<WindowWatcherActivity>(Phone.Top);
            Assert.Empty(esp.State.etas);
        }

        [Fact]
        public void Eta_Offline_SaysItCannotBeSentAndCloses()
        {
            using var esp = Open("etaButton", Near);
            // With the network off, not even the location is posted, and the screen closes back to
            // details.
            Phone.Network(false);

            Phone.Click("swtOntime");

            Assert.Equal("Your ETA can not be sent while offline!", Phone.Toasts.Last());
            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
            Assert.Empty(esp.State.locations);
        }

        [Fact]
        public void CheckIn_AtTheSite_Automatic_LogsInOnTheServerAndOnThePhone()
        {
            // Scenario 3 at 0.7 miles checks in automatically. The server status goes from 3 to 4,
            // the local status becomes InProgress, and loginButton is disabled on return.
            using var esp = Open("loginButton", Near);

            Phone.Click("btnSubmit");

            Assert.Equal("You have been logged in.", Phone.Toasts.Last());
            Assert.Equal(4, esp.State.srs.Single().statusId);
            Assert.Equal(SRStatus.InProgress, Esp.Get<ServiceRequestService>().GetServiceRequestBySRID(501).Status);
            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
            Assert.False(Phone.Find("loginButton").Enabled);
        }

        [Fact]
        public void CheckIn_TooFarFromTheSite_SaysSoAndCloses()
        {
            // From Far the check-in screen refuses as it opens, before any tap, and the status
            // stays 3.
            using var esp = Open("loginButton", Far);

            Assert.Equal("You are currently too far away to login.", Phone.Toasts.Last());
            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
            Assert.Equal(3, esp.State.srs.Single().statusId);
        }

        [Fact]
        public void CheckIn_ManualScenario_AsksForACallbackToLogInByPhone()
        {
            // Scenario 1 requires a login by phone, so the submit asks for a callback, recorded
            // with reason id 1, and the status stays 3.
            using var esp = Open("loginButton", Near, scenario: 1);
            Phone.Item("left_drawer", 3);
            Phone.Back();

            Phone.Click("btnSubmit");
            Assert.StartsWith("This service request requires login over the phone.", Text("callbackWWLabel"));
            CallMeAt("4045550100");

            Assert.Equal(1, Assert.Single(esp.State.callbacks).selectedReasonId);
            Assert.Equal(3, esp.State.srs.Single().statusId);
        }

        [Fact]
        public void CheckIn_OfAnSrWhoseStatusChangedMeanwhile_SaysItIsNotInTheCorrectStatus()
        {
            using var esp = Open("loginButton");
            // The server's status changes after the screen opens, so the submit is refused and the
            // screen closes.
            esp.State.srs.Single().statusId = 4;

            Phone.Click("btnSubmit");

            Assert.Equal("This service request is not in the correct status.", Phone.Toasts.Last());
            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
        }

        [Fact]
        public void StaffAug_ChecksInAndOutOfTodaysSr()
        {
            using var esp = Start(Seed(staffAug: true));
            // The staff augmentation screen is launched directly and shows today's SR id.
            Phone.Launch(new Intent(Phone.Application, typeof(StaffAugActivity)));
            Assert.Equal("501", Text("lblSRID"));

            // Check in sets status 4 and shows the time, starting with today in MM-dd-yyyy. Check
            // out sets status 5 and removes both buttons.
            Phone.Click("btnCheckIn");
            Assert.Equal(4, esp.State.srs.Single().statusId);
            Assert.StartsWith(DateTime.Now.ToString("MM-dd-yyyy "), Text("lblCheckInTime"));
            Phone.Click("btnCheckOut");

            Assert.Equal(5, esp.State.srs.Single().statusId);
            Assert.Null(Phone.Find("btnCheckIn") ?? Phone.Find("btnCheckOut"));
        }

        [Fact]
        public void StaffAug_WithoutAnSrToday_SaysThereIsNone()
        {
            // With days: 1 the window moves to tomorrow, so there is no SR for today and no
            // check-in button.
            using var esp = Start(Seed(staffAug: true, days: 1));

            Phone.Launch(new Intent(Phone.Application, typeof(StaffAugActivity)));

            Assert.Equal("There is no record for the current day", Text("lblNoSR"));
            Assert.Null(Phone.Find("btnCheckIn"));
        }
    }
}

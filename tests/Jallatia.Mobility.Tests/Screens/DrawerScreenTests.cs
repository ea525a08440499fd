/*
 * Tests the screens reached from the side menu. Each test starts a fresh install through
 * OnPhone.Start, logged in unless asked otherwise, and picks menu entries by index. With the
 * default settings the menu has six entries, scheduling at 1, Archives at 2, Provide Feedback at 4
 * and Logout at 5. Turning the scheduling setting off removes one entry and shifts the rest up.
 * Server state is seeded per test and read back through esp.State.
 */
using System;
using System.Linq;
using AndroidStub;
using Com.Instabug.Library;
using Jallatia.Mobility.Droid;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.LoginScreenTests;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.Screens
{
    // The screens behind the side menu (NavigationActivity): the menu itself, log out, feedback, location,
    // my service requests and the archives.
    public class DrawerScreenTests
    {
        /// <summary>
        /// Gives 09:00 local time, days from today, as an ISO string with the local offset; for
        /// example, Day(2) is two days ahead.
        /// </summary>
        static string Day(int days) => DateTimeOffset.Now.AddDays(days).ToString("yyyy-MM-ddT09:00:00zzz");

        [Fact]
        public void SideMenu_OpensEachListAndOffersSchedulingOnlyWhenEnabled()
        {
            // With this setting off, scheduling is missing from the menu, so Archives moves to
            // index 1.
            using var esp = Start(Seed(new { HAS_FUNCTION_47 = false }));
            Assert.Equal(new[] { "Service Requests", "Archives", "Notifications", "Provide Feedback", "Logout" }, Rows("left_drawer"));

            Phone.Item("left_drawer", 1);
            Assert.IsType<ArchivedRequestsActivity>(Phone.Top);
            Phone.Item("left_drawer", 2);
            Assert.IsType<PushNotificationsActivity>(Phone.Top);
            Phone.Item("left_drawer", 0);
            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
        }

        [Fact]
        public void LogOut_ReturnsToTheLoginScreenAndEndsTheSession()
        {
            using var esp = Start(Seed());
            // The login that Start performed opened exactly one session on the server.
            Assert.Single(esp.State.sessions);

            // Index 5 is Logout in the default six-entry menu.
            Phone.Item("left_drawer", 5);

            // Logging out leaves only the login screen on the stack.
            Assert.IsType<LoginActivity>(Assert.Single(Phone.Activities));
            Assert.Empty(esp.State.sessions);
        }

        [Fact]
        public void Feedback_OpensInstabug()
        {
            using var esp = Start(Seed());
            // A snapshot of the counter, so earlier tests' calls don't affect the comparison.
            var shown = Instabug.Shown;

            Phone.Item("left_drawer", 4);

            Assert.Equal(shown + 1, Instabug.Shown);
            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
        }

        [Fact]
        public void Location_ReachesTheAppThroughItsListener()
        {
            using var esp = Start(Seed());

            Phone.MoveTo(33.75, -84.39);

            Assert.Equal((33.75, -84.39), (App.Latitude, App.longitude));
        }

        [Fact]
        public void Location_OnlyApproximateAllowed_AsksNoGpsUpdates()
        {
            // Login is held back so fine location can be refused before the app asks for it.
            using var esp = Start(Seed(), logIn: false);
            DeviceState.Refused.Add(Android.Manifest.Permission.AccessFineLocation);

            LogIn();
            Phone.MoveTo(33.75, -84.39);

            Assert.IsType<ServiceRequestsActivity>(Phone.Top);
            // No update reaches the app, which keeps the zeros that Start set.
            Assert.Equal((0.0, 0.0), (App.Latitude, App.longitude));
        }

        [Fact]
        public void MyServiceRequests_ListTheUsersOpenOnesAndARowOpensItsDetails()
        {
            using var esp = Start(new
            {
                users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" }, new { id = 2, username = "mgarcia", password = "x" } },
                ctns = new[] { new { id = "CTN-1", subject = "Router down" } },
                srs = new object[]
                {
                    new { id = 502, userId = 1, statusId = 4, apptStart = Day(2), ctnId = "CTN-1" },
                    new { id = 501, userId = 1, statusId = 3, apptStart = Day(1), ctnId = "CTN-1" },
                    new { id = 503, userId = 1, statusId = 5, apptStart = Day(-1), closeDate = Day(-1) },
                    new { id = 504, userId = 2, statusId = 3 },
                },
            });
            // Converts the seeded time back to local time, as the list shows it.
            string Row(int id, int day) => $"SR: {id} | {DateTimeOffset.Parse(Day(day)).LocalDateTime:MM/dd/yyyy HH:mm} | CTN-1 | Router down";

            // Only user 1's open SRs appear, 501 and then 502, although the seed lists 502 first.
            // SR 503 is closed and SR 504 belongs to another user.
            Assert.Equal(new[] { Row(501, 1), Row(502, 2) }, Rows("listView"));
            Phone.Item("listView", 1);

            Assert.IsType<ServiceRequestDetailsActivity>(Phone.Top);
            // The details screen receives the chosen SR's id through its intent.
            Assert.Equal(502, Phone.Top.Intent.GetIntExtra("requestId", 0));
        }

        [Fact]
        public void Archives_ListTheUsersClosedOnesWithinTheArchivePeriod()
        {
            using var esp = Start(new
            {
                settings = new { MOBILITY_ARCHIVE_DAYS = "30" },
                users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
                srs = new object[]
                {
                    new { id = 501, userId = 1, statusId = 3 },
                    new { id = 502, userId = 1, statusId = 5, apptStart = "-5d 09:00", closeDate = "-5d 12:00" },
                    new { id = 503, userId = 1, statusId = 6, apptStart = "-40d 09:00", closeDate = "-40d 12:00" },
                },
            });

            // Index 2 is Archives in the default menu.
            Phone.Item("left_drawer", 2);

            Assert.Equal("Archives", Phone.Top.ActionBar.Title);
            // Only SR 502, closed 5 days ago, is within the 30-day period. SR 503 closed 40 days
            // ago and SR 501 is still open.
            Assert.StartsWith("SR: 502 |", Assert.Single(Rows("listView")));
        }
    }
}

/*
 * Tests the time breakdown screen, opened from the SR details menu, through the stubbed phone.
 * Seed gives one SR with an onsite time and one server entry, Entry fills and saves the add/edit
 * dialog, and Open adds a first local entry. The tests check that edits and deletions keep entries
 * back to back with no gaps, that a closed SR shows the server's entries read-only, and what the
 * server stores after each upload option, including the callback some options ask for and the
 * failures.
 */
using System;
using System.Linq;
using Android.Content;
using AndroidStub;
using Jallatia.Mobility.Droid;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.TimeBreakdown
{
    // TimeBreakdownActivity from the SR details menu: the entries, the add/edit dialog and the uploads.
    public class TimeBreakdownScreenTests
    {
        /// <summary>
        /// closeDate is set only when statusId is 5; the single server entry, Travel, ends at the
        /// onsite time.
        /// </summary>
        internal static object Seed(int statusId = 4) => new
        {
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            ctns = new[] { new { id = "CTN-1", subject = "Switch replacement" } },
            srs = new[]
            {
                new
                {
                    id = 801, userId = 1, statusId, ctnId = "CTN-1", apptStart = "+0d 08:00", apptEnd = "+0d 12:00", onsite = "+0d 08:10",
                    closeDate = statusId == 5 ? "+0d" : null, timeBreakdown = new[] { new { description = "Travel", startTime = "+0d 07:30", endTime = "+0d 08:10" } },
                },
            },
        };

        /// <summary>
        /// Formats today plus the given time the way list rows show it, so expected rows match the
        /// screen.
        /// </summary>
        static string At(string time) => DateTime.Today.Add(TimeSpan.Parse(time)).ToString("MM/dd/yyyy hh:mm tt");

        /// <summary>
        /// A null description or start leaves the dialog's prefilled value; the end time is always
        /// typed before saving.
        /// </summary>
        static void Entry(string description, string start, string end)
        {
            if (description != null) Phone.Type("txtTimeDescription", description);
            if (start != null) Phone.Type("txtStartTime", start);
            Phone.Type("txtEndTime", end);
            Phone.Click("btnTimeSave");
        }

        /// <summary>
        /// Opens SR 801's time breakdown and turns row 0 into a Diagnose entry ending at 09:00.
        /// </summary>
        static void Open()
        {
            Phone.Item("listView", 0);
            Phone.Menu("Time Breakdown");
            Phone.Item("TimeBreakdownList", 0);
            Entry("Diagnose", null, "09:00");
        }

        [Fact]
        public void Entries_AreAddedEditedAndDeletedWithoutGaps()
        {
            using var esp = Start(Seed());
            Phone.Item("listView", 0);
            Phone.Menu("Time Breakdown");
            // Before any local entry the list holds one row with the onsite time, not the server's
            // Travel entry.
            Assert.Equal(new[] { At("08:10") }, Rows("TimeBreakdownList"));

            Phone.Item("TimeBreakdownList", 0);
            Entry("Diagnose", null, "09:00");
            Phone.Menu("Add Time");
            // A new entry's start is prefilled with the previous entry's end.
            Assert.Equal("09:00", Text("txtStartTime"));
            Entry("Replace", null, "10:00");
            Phone.Menu("Add Time");
            Entry("Test", null, "10:30");
            Phone.Item("TimeBreakdownList", 0);
            // Moving Diagnose's end to 09:15 moves Replace's start to match, and a toast says so.
            Entry(null, null, "09:15");
            Assert.Equal("Replace was updated because the previous task end time changed.", Phone.Toasts.Last());
            Phone.Item("TimeBreakdownList", 1);
            // Deleting Replace moves Test's start back to 09:15, so no gap is left.
            Phone.Click("btnTimeDelete");

            Assert.Equal("The next task was updated to remove time gaps between task", Phone.Toasts.Last());
            Assert.Equal(new[] { $"Diagnose | {At("08:10")} | {At("09:15")}", $"Test | {At("09:15")} | {At("10:30")}" }, Rows("TimeBreakdownList"));
        }

        [Fact]
        public void ClosedSr_ShowsTheServersEntriesWithoutEditing()
        {
            using var esp = Start(Seed(5));
            // Opens Archives from the side menu first, looking its row up by label.
            Phone.Item("left_drawer", Array.IndexOf(Rows("left_drawer"), "Archives"));
            var intent = new Intent(Phone.Top, typeof(TimeBreakdownActivity)).PutExtra("requestId", 801);
            Phone.Launch(intent);
            // A closed SR has no menu items and shows the server's entries.
            Assert.Empty(Phone.MenuItems);
            Assert.Equal(new[] { $"Travel | {At("07:30")} | {At("08:10")}" }, Rows("TimeBreakdownList"));
        }

        [Fact]
        public void Upload_StoresTheEntriesOnTheServerAndAsksForTheCallback()
        {
            using var esp = Start(Seed());
            Open();

            Phone.Menu("Send Timeline to TAC – No callback required");
            Assert.Equal("Your time was uploaded successfully.", Phone.Toasts.Last());
            // The upload replaces the server's Travel entry with the local Diagnose entry, with
            // times as "yyyy-MM-dd HH:mm".
            var sent = Assert.Single(esp.State.srs[0].timeBreakdown);
            var day = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal(("Diagnose", day + " 08:10", day + " 09:00"), (sent.description, sent.startTime, sent.endTime));

            Phone.Menu("OT Approval Needed – Please call me");
            Phone.Type("callbackWWPhone", "404-555-0100");
            Phone.Click("callbackWWSubmit");

            var callback = Assert.Single(esp.State.callbacks);
            // The callback sends SR 801, reason id 5 and the typed phone number.
            Assert.Equal((801, 5, "404-555-0100"), (callback.srId, callback.selectedReasonId, callback.phoneNumber));
            Assert.Equal("Your callback request has been submitted successfully.", Phone.Toasts.Last());
        }

        [Fact]
        public void Upload_RefusedByTheServerSaysSoAndAsksNoCallback()
        {
            using var esp = Start(Seed());
            Open();
            // Giving the SR to another user makes the server refuse the upload, and no callback
            // dialog opens.
            esp.State.srs[0].userId = 2;

            Phone.Menu("Ready to Close – Please call me");

            Assert.Equal("Unable to upload your time. Please try again later.", Phone.Toasts.Last());
            Assert.Null(Phone.Dialog);
        }

        [Fact]
        public void Upload_FailsWithoutNetworkAndGoesThroughOnceBackOnline()
        {
            using var esp = Start(Seed());
            Open();

            Phone.Network(false);
            Phone.Menu("Send Timeline to TAC – No callback required");
            Assert.Equal("Unable to upload your time. Please try again later.", Phone.Toasts.Last());
            // The failed upload leaves the server's Travel entry in place.
            Assert.Equal("Travel", Assert.Single(esp.State.srs[0].timeBreakdown).description);

            Phone.Network(true);
            Phone.Menu("Send Timeline to TAC – No callback required");
            Assert.Equal("Your time was uploaded successfully.", Phone.Toasts.Last());
            // Once back online, the same option replaces it with Diagnose.
            Assert.Equal("Diagnose", Assert.Single(esp.State.srs[0].timeBreakdown).description);
        }
    }
}

/*
 * Drives the mobile scheduling flow on the phone against a server seeded by Seed, using the
 * OnPhone helpers. Search logs in and opens the office search list, Pick and When fill the date
 * and time dialogs, and ToZeroTravel walks a list row through dates and requirements to the
 * zero-travel screen. Each test owns its Esp through using, so server state never carries over
 * between tests. Assertions read both the screen (Phone.Top, toasts, dialogs, list rows) and the
 * server's state (esp.State.bids, esp.State.srs).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using AndroidStub;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.Scheduling
{
    // Mobile scheduling from the side menu: find a job, its details, date, requirements, zero travel or a travel bid, the result.
    public class SchedulingScreenTests
    {
        /// <summary>
        /// Builds one job-site record for the seed. The defaults are type 1 (the user's only
        /// qualification), self-scheduling allowed, access 08:00-17:00 in UTC, and an arrival
        /// window running from +1d 00:00 to +5d 23:59 relative to today. A null requirements
        /// argument becomes an empty array, so every site serialises a list.
        /// </summary>
        static object Ctn(string id, double latitude, int type = 1, bool self = true, string[] requirements = null) => new
        {
            id, ctnTypeId = type, canFeSelfSchedule = self, latitude, longitude = -84.39, timeZone = "Etc/UTC", address1 = "1 Main St",
            city = "Atlanta", state = "GA", zip = "30303", accessHoursStart = "08:00", accessHoursEnd = "17:00", accessHoursDays = 127,
            earliestArrival = "+1d 00:00", latestArrival = "+5d 23:59", requirements = requirements ?? new string[0],
        };

        /// <summary>
        /// The SRs are shaped to give each test its case. 501 is the user's own appointment at +1d
        /// 09:00-11:00, which the date tests collide with. 605 sits on C-4 at latitude 35, away
        /// from the other sites at 33.76-33.78, and is not listed. 602 already has a slot and a
        /// travel budget of 50 for the bid tests. C-2 cannot be self-scheduled, and C-3 is type 2,
        /// for which the user holds no qualification. The postal code 99501 resolves to coordinates
        /// with no jobs near them.
        /// </summary>
        static object Seed() => new
        {
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024", latitude = 33.75, longitude = -84.39, qualifications = new[] { 1 } } },
            ctnTypes = new[] { new { id = 1, category = "Break/Fix" }, new { id = 2, category = "Install" } },
            ctns = new[] { Ctn("C-1", 33.76, requirements: new[] { "Ladder", "Badge" }), Ctn("C-2", 33.77, self: false), Ctn("C-3", 33.78, 2), Ctn("C-4", 35), Ctn("C-5", 33.76) },
            zips = new Dictionary<string, double[]> { ["99501"] = new[] { 61.2, -149.9 } },
            srs = new object[]
            {
                new { id = 501, userId = 1, statusId = 3, ctnId = "C-4", apptStart = "+1d 09:00", apptEnd = "+1d 11:00" },
                new { id = 601, statusId = 1, ctnId = "C-1", reminders = new[] { "Call ahead" } },
                new { id = 602, statusId = 2, ctnId = "C-5", apptStart = "+2d 10:00", apptEnd = "+2d 12:00", travelBudget = 50 },
                new { id = 603, statusId = 1, ctnId = "C-2" },
                new { id = 604, statusId = 1, ctnId = "C-3" },
                new { id = 605, statusId = 1, ctnId = "C-4" },
            },
        };

        /// <summary>
        /// Returns the server so the caller can dispose it with using. With the default settings,
        /// item 1 of the side menu is the scheduling search, and "Office" searches from the user's
        /// office.
        /// </summary>
        static Esp Search()
        {
            // Starts logged in, so the side menu is already showing.
            var esp = Start(Seed());
            Phone.Item("left_drawer", 1);
            Phone.Click("Office");
            Phone.Click("searchButton");
            return esp;
        }

        /// <summary>
        /// Each date or time field opens a dialog. The value goes into that dialog's first
        /// EditText, and OK applies it.
        /// </summary>
        static void Pick(string field, string value)
        {
            Phone.Click(field);
            Phone.Type("EditText#1", value);
            Phone.Click("OK");
        }

        /// <summary>
        /// The date is today in UTC plus days, which matches the sites' Etc/UTC time zone; for
        /// example, When(2, "09:00") asks for two days ahead at 09:00. buttonText then submits the
        /// pair to the dates check.
        /// </summary>
        static void When(int days, string time)
        {
            Pick("date", DateTime.UtcNow.AddDays(days).ToString("yyyy-MM-dd"));
            Pick("time", time);
            Phone.Click("buttonText");
        }

        // From the list to the zero-travel screen: "yes" to the row's job (601 at +2d 09:00), every requirement checked.
        static void ToZeroTravel(int row)
        {
            // Row 0 is SR 601, which has no slot yet, and row 1 is SR 602, which already has one
            // at +2d 10:00.
            Phone.Item("MobileSchedulingListView", row);
            Phone.Click("btn_ms_submit");
            Phone.Click("yes");
            // Row 0 needs a date to be entered, and the +2d 09:00 slot clears SR 501. Row 1
            // already has its slot, so it only submits.
            if (row == 0) When(2, "09:00"); else Phone.Click("buttonText");
            // Requirement screens come one after another (site requirements, then scheduling
            // reminders). Each is fully checked and accepted until the next screen is something
            // else.
            while (Phone.Top is SchedulingRemindersActivity)
            {
                foreach (var box in Phone.Views().OfType<Android.Widget.CheckBox>().ToList()) box.PerformClick();
                Phone.Click("yesText");
            }
        }

        /// <summary>
        /// Cast for reading the title and message of the alert the app shows.
        /// </summary>
        static AlertDialog Dialog => (AlertDialog)Phone.Dialog;

        [Fact]
        public void FindJobs_ByPostalCodeOrOffice_ListsTheJobsWithinTheRadius()
        {
            using var esp = Start(Seed());
            Phone.Item("left_drawer", 1);
            Phone.Click("Zip/Postal Code");
            // A code with letters after the digits is rejected on the phone before any search.
            Phone.Type("zipCode", "12345abc");
            Phone.Click("searchButton");
            Assert.Equal("Please enter a valid postal code", Phone.Toasts.Last());
            // This postal code is valid and resolves, but no job lies near it.
            Phone.Type("zipCode", "99501");
            Phone.Click("searchButton");
            Assert.Equal("Could not find any appointments", Phone.Toasts.Last());

            Phone.Click("Office");
            Phone.Click("searchButton");

            // The four SRs on sites at latitude 33.76-33.78 are listed. SR 605 on C-4 (latitude
            // 35) is absent, and so is SR 501, which is already the user's.
            Assert.Equal(new[] { "C-1 | SR: 601 | Break/Fix | Atlanta, GA 30303", "C-5 | SR: 602 | Break/Fix | Atlanta, GA 30303",
                "C-2 | SR: 603 | Break/Fix | Atlanta, GA 30303", "C-3 | SR: 604 | Install | Atlanta, GA 30303" }, Rows("MobileSchedulingListView"));
        }

        [Fact]
        public void JobDetails_ShowTheJobAndTheButtonFollowsItsFlags()
        {
            using var esp = Search();
            Phone.Item("MobileSchedulingListView", 0);
            // Details row 3 holds the availability, whose first day is tomorrow because the
            // earliest arrival is +1d.
            Assert.Contains("Available Dates and Times | " + DateTime.UtcNow.AddDays(1).ToString("MM/dd") + "-", Rows("List")[3]);
            // The 08:00-17:00 access hours come out in 12-hour form, followed by the site's zone
            // abbreviation.
            Assert.EndsWith(" - 08:00 AM-05:00 PM UTC", Rows("List")[3]);
            Phone.Click("btn_ms_submit");
            Assert.IsType<SchedulingDatesActivity>(Phone.Top);

            // The first Back leaves the dates screen and the second leaves the details, returning
            // to the list.
            Phone.Back(); Phone.Back();
            // Row 1 is SR 602, which already has a slot and a travel budget, and its button reads
            // Bid.
            Phone.Item("MobileSchedulingListView", 1);
            Assert.Equal("Bid", Text("btn_ms_submit"));
            Phone.Back();
            // Row 2 is SR 603 on C-2, where self-scheduling is off, so the details offer a
            // callback instead.
            Phone.Item("MobileSchedulingListView", 2);
            Phone.Click("Callback");
            Assert.Equal("Please submit your callback number", Text("callbackWWLabel"));
            Phone.Back(); Phone.Back();
            // Row 3 is SR 604 on C-3, of type 2, which is outside the user's qualifications.
            Phone.Item("MobileSchedulingListView", 3);
            Phone.Click("btn_ms_submit");
            Assert.StartsWith("You are not qualified for this dispatch.", Dialog.Message);
        }

        [Fact]
        public void PickDate_OutsideTheRangesOrBreakingARuleIsRefusedAndAGoodOneLeadsToTheRequirements()
        {
            using var esp = Search();
            Phone.Item("MobileSchedulingListView", 0);
            Phone.Click("btn_ms_submit");
            Phone.Click("yes");

            // +9d falls past the latest arrival of +5d.
            When(9, "09:00");
            Assert.Equal("Please enter a date/time that is within the listed parameters", Phone.Toasts.Last());
            // +1d 10:00 lies within the ranges but overlaps the user's SR 501 (+1d 09:00-11:00),
            // so the server refuses it.
            When(1, "10:00");
            Assert.Equal("Unable to Confirm", Dialog.Title);
            Assert.StartsWith("The appointment overlaps SR501", Dialog.Message);
            // "Change Date" returns to date entry rather than leaving the flow.
            Phone.Click("Change Date");
            When(2, "09:00");

            Assert.Equal("Site Requirements", Phone.Top.ActionBar.Title);
            // The site's two requirements are listed in seed order.
            Assert.Equal(new[] { "Ladder", "Badge" }, Phone.Views().OfType<Android.Widget.CheckBox>().Select(b => b.Text));
        }

        // On a day-first phone (en-GB) the dates screen reads its fields as it writes them: the check against the
        // windows ("yes"), the picker's default and the date to schedule ("no").
        [Fact]
        public void Dates_OnADayFirstPhoneAreReadBackAsWritten()
        {
            using var esp = Search();
            Phone.Item("MobileSchedulingListView", 0);
            Phone.Click("btn_ms_submit");
            // The culture is switched only after the list and details have loaded, so just the
            // dates screen runs day-first.
            using var phone = new PhoneCulture("en-GB");
            Phone.Click("yes");
            // When day equals month, for example 5 May, 05/05 reads the same either way, so the
            // test moves one day on (6 May) to make the order matter. Since day equals month only
            // up to the 12th, one more day never changes the month.
            When(DateTime.UtcNow.AddDays(2) is var day && day.Day == day.Month ? 3 : 2, "09:00");
            Assert.IsType<SchedulingRemindersActivity>(Phone.Top);
            Phone.Back();

            // "no" lets the user propose a date of their own instead of taking one from the
            // windows.
            Phone.Click("no");
            Pick("date", "2030-05-06");
            // Reopening the picker must show 6 May as its default, not 5 June.
            Phone.Click("date");
            Assert.Equal("2030-05-06", Text("EditText#1"));
            Phone.Click("OK");
            Pick("time", "09:00");
            Phone.Click("buttonText");

            // The next screen receives the view model as JSON in the "model" extra. Its start time
            // shows how the typed date was read.
            var model = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(Phone.Top.Intent.GetStringExtra("model"));
            Assert.Equal(new DateTimeOffset(2030, 5, 6, 9, 0, 0, TimeSpan.Zero), model.dtToScheduleStart);
        }

        [Fact]
        public void Requirements_YesOnlyWhenAllAreCheckedAndTheAnswersGoToTheServer()
        {
            using var esp = Search();
            Phone.Item("MobileSchedulingListView", 0);
            Phone.Click("btn_ms_submit");
            Phone.Click("yes");
            When(2, "09:00");
            // Only one of the two site requirements is checked, so "yes" keeps the user on the
            // same screen.
            Phone.Click("CheckBox#1");
            Phone.Click("yesText");
            Assert.Equal("Site Requirements", Phone.Top.ActionBar.Title);
            // With both checked, the flow moves on to the scheduling reminders, where SR 601's
            // "Call ahead" is the first box.
            Phone.Click("CheckBox#2");
            Phone.Click("yesText");
            Assert.Equal("Call ahead", Text("CheckBox#1"));
            // Skipping an unchecked reminder turns the confirm button into an availability
            // submission rather than a confirmation.
            Phone.Click("nextText");
            Assert.Equal("Confirm submission of your availability", Text("yesText"));

            Phone.Click("yesText");

            Assert.Equal("Request Submitted", Phone.Top.ActionBar.Title);
            var bid = Assert.Single(esp.State.bids);
            // An unconfirmed requirement sends a best offer with zero travel instead of scheduling
            // the SR.
            Assert.Equal(("best-offer", "0.00"), (bid.kind, bid.travelAmount));
            // The comments list the unconfirmed scheduling requirements first, then the confirmed
            // site requirements, each item on its own "-" line.
            Assert.Equal("The following scheduling requirements were not confirmed:\n\n-Call ahead\n\nThe following site requirements were confirmed:\n\n-Ladder\n-Badge", bid.comments);
        }

        [Fact]
        public void ZeroTravel_ConfirmingAutoSchedulesTheSrIntoTheUsersList()
        {
            using var esp = Search();
            ToZeroTravel(0);
            // With every requirement checked and the slot clear, the SR can be confirmed outright.
            Assert.Equal("Confirm this SR", Text("yesText"));

            Phone.Click("yesText");

            Assert.Equal("Dispatch Scheduled", Phone.Top.ActionBar.Title);
            // Confirming assigns SR 601 to user 1 on the server.
            Assert.Equal(1, esp.State.srs.Single(s => s.id == 601).userId);
            // Item 0 of the side menu is the user's own service request list, which now includes
            // SR 601.
            Phone.Item("left_drawer", 0);
            Assert.Contains(Rows("listView"), r => r.StartsWith("SR: 601"));
        }

        [Fact]
        public void ZeroTravel_AnSrTakenMeanwhileIsNoLongerAvailable()
        {
            using var esp = Search();
            ToZeroTravel(0);
            // Another user takes SR 601 between loading the screen and confirming it, so the
            // server's answer must refuse.
            esp.State.srs.Single(s => s.id == 601).userId = 2;

            Phone.Click("yesText");

            Assert.Equal("SR601 is no longer available for scheduling. Returning to the list of available SRs.", Dialog.Message);
            Phone.Click("OK");
            Assert.IsType<MobileSchedulingActivity>(Phone.Top);
        }

        [Fact]
        public void TravelBid_RefusesEmptyOrInvalidAmountsAndTheServerAcceptsOneWithinBudget()
        {
            using var esp = Search();
            // Row 1 is SR 602, with a travel budget of 50. "no" on the zero-travel screen leads to
            // the travel bid entry.
            ToZeroTravel(1);
            Phone.Click("noText");
            Phone.Click("submitText");
            Assert.Equal("Please enter a travel request", Phone.Toasts.Last());
            // A negative amount is rejected as invalid rather than as missing.
            Phone.Type("travelBid", "-5");
            Phone.Click("submitText");
            Assert.Equal("Please enter a valid travel request", Phone.Toasts.Last());

            // 40 is within SR 602's budget of 50, so the server accepts it.
            Phone.Type("travelBid", "40");
            Phone.Click("submitText");

            Assert.Equal("Dispatch Scheduled", Phone.Top.ActionBar.Title);
            // The amount is recorded as typed, and the bid asks for a reschedule if it is
            // accepted.
            Assert.Equal(("travel-bid", "40", true), esp.State.bids.Select(b => (b.kind, b.travelAmount, b.rescheduleIfAccepted)).Single());
        }

        [Fact]
        public void ResubmitBid_AfterABidOverBudgetGoesBackToTheBidOrToTheList()
        {
            using var esp = Search();
            ToZeroTravel(1);
            Phone.Click("noText");
            // 80 exceeds SR 602's budget of 50.
            Phone.Type("travelBid", "80");
            Phone.Click("submitText");
            Assert.Equal("Bid Not Accepted", Phone.Top.ActionBar.Title);

            // "yes" on the refusal returns to the bid entry for a new amount.
            Phone.Click("yesText");
            Assert.IsType<TravelBidActivity>(Phone.Top);
            // Submitting again and answering "no" on the result returns to the job list.
            Phone.Click("submitText");
            Phone.Click("noText");
            Assert.IsType<MobileSchedulingActivity>(Phone.Top);
        }

        [Fact]
        public void Result_DispatchScheduledAddsTheJobToTheCalendar()
        {
            using var esp = Search();
            ToZeroTravel(1);
            // "yes" accepts zero travel for SR 602, which gets a confirmed slot.
            Phone.Click("yesText");
            Assert.Equal("Thank you.  This SR has been confirmed in your name.  You will also receive an email with details.", Text("topText"));

            Phone.Click("calendarText");

            // The calendar insert is the last intent the app fired, and its extras carry the
            // event.
            var extras = Phone.Extras(Phone.Intents.Last());
            // SR 602's slot starts at +2d 10:00 UTC. Both sides are compared in whole minutes
            // since the epoch, so only the minute must match.
            var start = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(2).AddHours(10), TimeSpan.Zero).ToUnixTimeMilliseconds() / 60000;
            Assert.Equal((start, start + 240), ((long)extras["beginTime"] / 60000, (long)extras["endTime"] / 60000));
            Assert.Equal("Break/Fix", extras["title"]);
        }
    }
}

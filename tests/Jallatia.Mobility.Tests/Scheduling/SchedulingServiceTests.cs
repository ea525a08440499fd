/*
 * Calls MobileSchedulingService directly. Rules, built with null dependencies, covers the checks
 * the service works out itself: postal codes, date ranges, entered dates and confirmability. The
 * last two tests log in against a seeded Esp and take the service from Esp.Get to see how it maps
 * the server's answers. Job returns a fresh view model on each call, dated from Monday, so the
 * weekday layout is the same whatever day the tests run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Xunit;
using static Jallatia.Mobility.Tests.Services.AuthenticationTests;

namespace Jallatia.Mobility.Tests.Scheduling
{
    // MobileSchedulingService: the rules it computes itself (postal codes, date ranges, entered dates, confirmability)
    // and what it makes of the server's answers.
    public class SchedulingServiceTests
    {
        /// <summary>
        /// This instance serves only the methods that compute locally; the async tests use the
        /// service taken from Esp.Get.
        /// </summary>
        static readonly MobileSchedulingService Rules = new MobileSchedulingService(null, null, null, null, null, null);

        // The Monday at least a week ahead; the job is open Mon-Fri 08:00-17:00 UTC from that Monday 10:00 to the next Wednesday 12:00.
        static readonly DateTime Monday = DateTime.UtcNow.Date.AddDays(7 + (8 - (int)DateTime.UtcNow.DayOfWeek) % 7);

        /// <summary>
        /// Formats a day like the range labels, counted from Monday: Day(0) is that Monday and
        /// Day(9) the Wednesday after next.
        /// </summary>
        static string Day(int days) => Monday.AddDays(days).ToString("MM/dd");

        /// <summary>
        /// Builds the entered text the way the dates check parses it: invariant 12-hour time with a
        /// "+00:00" offset appended. For example, At(1, 9) is Tuesday at 09:00 AM.
        /// </summary>
        static string At(int days, int hour) => Monday.AddDays(days).AddHours(hour).ToString("MM/dd/yyyy hh:mm tt", CultureInfo.InvariantCulture) + "+00:00";

        /// <summary>
        /// The job is confirmable as built: inside the window, with no rule violations and every
        /// requirement true. Each test changes only what it needs.
        /// </summary>
        static MobileSchedulingViewModel Job() => new MobileSchedulingViewModel
        {
            accessHoursStart = "08:00", accessHoursEnd = "17:00", accessHoursDays = 62, timeZoneGmtDiffColons = "+00:00", timeZoneAbbr = "UTC",
            earliestArrivalDate = new DateTimeOffset(Monday.AddHours(10)), latestArrivalDate = new DateTimeOffset(Monday.AddDays(9).AddHours(12)),
            withinWindow = true, ruleViolations = new List<string>(),
            siteRequirements = new Dictionary<string, bool> { ["Ladder"] = true }, schedulingRequirements = new Dictionary<string, bool> { ["Call"] = true },
        };

        /// <summary>
        /// Flattens each group of days and its hours into "days: hours" so whole range lists can be
        /// compared as strings.
        /// </summary>
        static string[] Ranges(MobileSchedulingViewModel job) => Rules.getDateTimeStrings(job).Select(e => string.Join(", ", e.Key) + ": " + e.Value).ToArray();

        [Theory]
        [InlineData("30303", true)]
        [InlineData(" k1a0b1 ", true)]
        [InlineData("12345abc", false)]
        [InlineData("XK1A0B1", false)]
        [InlineData(null, false)]
        public void PostalCode_IsFiveDigitsOrACanadianCodeAndNothingMore(string zip, bool valid)
        {
            // The accepted inputs show that surrounding spaces and lower case are tolerated, while
            // an extra leading letter or null is refused.
            Assert.Equal(valid, Rules.validateZip(zip));
        }

        // The phone's language and date order (de-DE: "Mo.", day first) change neither the days nor the dates of the ranges.
        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void DateRanges_GroupTheAccessDaysByHoursAndTrimTheFirstAndLastDay(string culture)
        {
            // The empty name gives the invariant culture, so both the default and the day-first
            // German phone are covered.
            using var phone = new PhoneCulture(culture);
            // Monday starts at 10:00, the earliest arrival, and the last Wednesday ends at 12:00,
            // the latest. The full days in between share one set of hours and are joined as runs,
            // Tue-Fri and the next Mon-Tue. The weekend (days 5-6) is left out because it is not
            // an access day.
            Assert.Equal(new[]
            {
                $"{Day(0)}: 10:00 AM-05:00 PM UTC",
                $"{Day(1)}-{Day(4)}, {Day(7)}-{Day(8)}: 08:00 AM-05:00 PM UTC",
                $"{Day(9)}: 08:00 AM-12:00 PM UTC",
            }, Ranges(Job()));

            var hard = Job();
            // A hard date narrows the ranges to that single day with its full access hours.
            hard.hardDate = new DateTimeOffset(Monday.AddDays(2));
            Assert.Equal(new[] { $"{Day(2)}: 08:00 AM-05:00 PM UTC" }, Ranges(hard));
        }

        [Fact]
        public void EnteredDate_MustStartAndEndTwoHoursLaterWithinARange()
        {
            var job = Job();
            // Tuesday 09:00-11:00 lies inside a full access day, so there is no error.
            Assert.Null(Rules.enteredDateTimeError(At(1, 9), job));
            Assert.Equal("An error occurred while parsing the entered date and time", Rules.enteredDateTimeError("13/45/2030 09:00 AM", job));
            // Day 5 is a Saturday, which is not an access day.
            Assert.Equal("Please enter a date/time that is within the listed parameters", Rules.enteredDateTimeError(At(5, 9), job));
            // Starting at 16:00 puts the two-hour end at 18:00, past the 17:00 close.
            Assert.Equal("Please enter a date/time such that the end of the window is within the listed parameters", Rules.enteredDateTimeError(At(1, 16), job));

            // With only Saturday allowed, the window from Monday 10:00 to Wednesday 10:00 contains
            // no access day. Even a valid-looking Tuesday then gets the general scheduling error.
            job.accessHoursDays = (int)Days.Sat;
            job.latestArrivalDate = job.earliestArrivalDate.Value.AddDays(2);
            Assert.Equal("An error occurred with the scheduling process, please select 'No' above to proceed", Rules.enteredDateTimeError(At(1, 9), job));
        }

        [Fact]
        public void Confirmable_OnlyWithinTheWindowWithoutViolationsAndWithEveryRequirementConfirmed()
        {
            Assert.True(Rules.ableToConfirm(Job()));
            // Each spoiler breaks one condition on a fresh job, so every condition is shown to be
            // needed on its own.
            foreach (var spoil in new Action<MobileSchedulingViewModel>[]
            {
                j => j.withinWindow = false, j => j.ruleViolations.Add("Overlap"), j => j.siteRequirements["Ladder"] = false, j => j.schedulingRequirements["Call"] = false,
            })
            {
                var job = Job();
                spoil(job);
                Assert.False(Rules.ableToConfirm(job));
            }
        }

        [Fact]
        public async Task TravelBid_TheServersStatusBecomesTheResultAndOfflineNothingIsSentNorSearched()
        {
            using var esp = new Esp(new
            {
                users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
                srs = new object[] { new { id = 701, statusId = 1 }, new { id = 702, statusId = 2, travelBudget = 50 } },
            });
            await LogIn();
            var service = Esp.Get<MobileSchedulingService>();
            var job = Job();
            (job.SRID, job.dtToScheduleStart) = (701, Monday.AddDays(1).AddHours(9));

            // SR 701 has status 1, and the server reports it as unavailable for a bid.
            Assert.Equal(BestOfferResult.Unavailable, await service.reverseAuctionBid(job, "10"));
            job.SRID = 702;
            // 60 exceeds SR 702's travel budget of 50.
            Assert.Equal(BestOfferResult.Rejected, await service.reverseAuctionBid(job, "60"));
            job.withinWindow = false;
            // 20 is within the budget, but with the job outside its window the bid is accepted
            // without a reschedule.
            Assert.Equal(BestOfferResult.SuccessNotRescheduled, await service.reverseAuctionBid(job, "20"));

            // Once offline, bids come back as TryAgain, and a search returns one item that carries
            // the error message.
            Esp.Get<IDeviceSettings>().IsNetworkConnected = false;
            Assert.Equal(BestOfferResult.TryAgain, await service.reverseAuctionBid(job, "20"));
            Assert.Equal(BestOfferResult.TryAgain, await service.bestOffer(job, "20"));
            Assert.Equal("Not available while offline", (await service.GetServiceRequest(25)).Single().ErrorMessage);
        }

        [Fact]
        public async Task Search_NearThePhoneOnAGermanPhoneFindsTheJobWithItsFixedArrival()
        {
            using var esp = new Esp(new
            {
                users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
                ctns = new[] { new { id = "C-1", latitude = 33.76, longitude = -84.39, timeZone = "Etc/UTC", hardDate = "2030-08-20", hardTime = "10:00" } },
                srs = new object[] { new { id = 601, statusId = 1, ctnId = "C-1" } },
            });
            await LogIn();
            using var phone = new PhoneCulture("de-DE");
            var job = (await Esp.Get<MobileSchedulingService>().GetServiceRequest(25, 33.75, -84.39)).Single();

            // The fixed arrival's date and time strings are read as 20 August 2030 10:00 UTC even
            // on a German phone.
            Assert.Equal((601, new DateTimeOffset(2030, 8, 20, 10, 0, 0, TimeSpan.Zero)), (job.SRID, job.hardEta));
        }
    }
}

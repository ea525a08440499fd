/*
 * Tests TimeBreakdownService directly on the app's SQLite file for SR 801, using the seed from the
 * screen tests. ThreeHours stores three back-to-back one-hour entries from a fixed 08:00 UTC and
 * returns them as loaded, with their ids. Starts reads every start back as minutes after 08:00, so
 * each test can check which entries an edit or deletion moved.
 */
using System;
using System.Linq;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Xunit;
using static Jallatia.Mobility.Tests.TimeBreakdown.TimeBreakdownScreenTests;

namespace Jallatia.Mobility.Tests.TimeBreakdown
{
    // The time rules of TimeBreakdownService on the app's SQLite file: which edits move the next entry's start.
    public class TimeBreakdownServiceTests
    {
        static TimeBreakdownService Service => Esp.Get<TimeBreakdownService>();

        /// <summary>
        /// A fixed instant, so the minute offsets in Starts do not depend on the day the tests run.
        /// </summary>
        static readonly DateTimeOffset Eight = new DateTimeOffset(2026, 3, 2, 8, 0, 0, TimeSpan.Zero);

        // Three entries of an hour each, one after the other from 08:00.
        static TimeBreakdownViewModel[] ThreeHours()
        {
            foreach (var h in new[] { 0, 1, 2 })
            {
                Service.SaveTimeToDB(new TimeBreakdownViewModel { SRID = 801, Description = $"Task {h}", StartTime = Eight.AddHours(h), EndTime = Eight.AddHours(h + 1) });
            }
            // Loading back gives the entries with their database ids, which the edits and
            // DeleteById need.
            return Service.LoadAllTimeBreakdownFromDB(801).ToArray();
        }

        static int[] Starts() => Service.LoadAllTimeBreakdownFromDB(801).Select(t => (int)(t.StartTime - Eight).TotalMinutes).ToArray();

        [Fact]
        public void KeepingTheEndOrEditingTheLastEntry_MovesNoOtherEntry()
        {
            using var esp = new Esp(Seed());
            var entries = ThreeHours();

            entries[0].StartTime = Eight.AddMinutes(10);
            Service.SaveTimeToDB(entries[0]);
            entries[2].EndTime = Eight.AddHours(4);
            Service.SaveTimeToDB(entries[2]);

            // Moving the first start to 08:10 and the last end to 12:00 leaves the other starts at
            // 60 and 120.
            Assert.Equal(new[] { 10, 60, 120 }, Starts());
            // Neither save sets a message, since no other entry moved.
            Assert.Null(entries[0].Message ?? entries[2].Message);
        }

        [Fact]
        public void DeletingTheFirstOrLastEntry_LeavesTheOthersAsTheyAre()
        {
            using var esp = new Esp(Seed());
            var entries = ThreeHours();

            Assert.Equal("success", Service.DeleteById(entries[0].Id, 801));
            Assert.Equal("success", Service.DeleteById(entries[2].Id, 801));

            // Deleting the first and last entries leaves the middle one starting at 60 minutes,
            // not moved to close the gap.
            Assert.Equal(new[] { 60 }, Starts());
        }
    }
}

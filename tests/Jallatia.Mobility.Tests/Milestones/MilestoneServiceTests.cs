/*
 * Calls MilestoneService directly, taken from the container of the test's Esp, against the screen
 * tests' seed after LogIn. Load follows the details screen's order: it fetches the SR's
 * milestones, fetches the type, creates any missing local custom data rows from the type's fields,
 * then translates the fetched milestone for the view. Later calls read and write those local rows.
 * Local reads one row by field and component; a Site Date and Time field keeps separate date and
 * time rows.
 */
using System.Linq;
using System.Threading.Tasks;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Services;
using Xunit;
using static Jallatia.Mobility.Tests.Milestones.MilestoneScreenTests;
using static Jallatia.Mobility.Tests.Services.AuthenticationTests;

namespace Jallatia.Mobility.Tests.Milestones
{
    // The rules of MilestoneService the milestone screens rest on, against EspServer and the app's SQLite file.
    public class MilestoneServiceTests
    {
        /// <summary>
        /// Looked up again from App.Container on each access.
        /// </summary>
        static MilestoneService Service => Esp.Get<MilestoneService>();

        // Milestone 701 or 702 as the details screen loads it, with its local custom data rows made.
        static async Task<ViewModels.MilestoneViewModel> Load(int id, int typeId)
        {
            await Service.getMilestonesFromApi(501);
            var type = await Service.getMilestoneTypeFromApi(typeId);
            // Runs after the type fetch and reads the type's fields back from the database.
            Service.createMissingCustomDataLocal(id, true, Service.getMilestoneTypeCustomFieldsFromDatabase(typeId, true), true);
            return Service.translateMilestoneDataToView(await Service.getMilestoneFromApi(id, 501), type);
        }

        /// <summary>
        /// Component is null for single-value fields and date or time for the two halves. Single
        /// throws if the row is missing or doubled.
        /// </summary>
        static string Local(int milestoneId, int fieldId, string component = null) =>
            Service.getMilestoneCustomDataLocalForMilestoneFromDatabase(milestoneId, true).Single(d => d.customFieldId == fieldId && d.component == component).value;

        [Fact]
        public void Validation_OnlyPhoneNumbersAreCheckedAndKeepTheirDigits()
        {
            string[] values = { "(404) 555-0199", "1-404-555-0199", "404-555-019", "123 555 0199", "not an address", " " };
            var types = new[] { "Phone Number", "Phone Number", "Phone Number", "Phone Number", "IP Address", "Phone Number" };

            // validateCustomData takes the value by ref, so a valid phone number is rewritten to
            // its digits while the invalid ones stay as typed. The IP Address value passes
            // although it is not an address, and a blank phone passes too. A service built with
            // null dependencies is enough here.
            var valid = values.Select((v, i) => new MilestoneService(null, null, null, null, null, null, null, null).validateCustomData(types[i], ref values[i])).ToArray();

            Assert.Equal(new[] { true, true, false, false, true, true }, valid);
            Assert.Equal(new[] { "4045550199", "14045550199" }, values.Take(2));
        }

        [Fact]
        public async Task ServerData_IsMergedOnlyWhenItsHashChanged()
        {
            // Milestone 701 is Pending Review, and the server holds data for Contact and for
            // Finished.
            using var esp = new Esp(Seed(first: 4, data: new object[]
            {
                new { milestoneId = 701, fieldId = 1, value = "Dana" }, new { milestoneId = 701, fieldId = 4, value = "2026-03-02T14:30:00" },
            }));
            await LogIn();
            await Load(701, 1);

            // A null last hash forces the merge and returns the server data's hash. The ISO date
            // and time is split into a local date row (MM/dd/yyyy) and a time row (hh:mm tt).
            var hash = await Service.refreshMilestoneCustomData(701, true, true, 1, null);
            Assert.Equal(("Dana", "03/02/2026", "02:30 PM"), (Local(701, 1), Local(701, 4, "date"), Local(701, 4, "time")));
            // When passed the same hash, nothing is merged and null comes back.
            Assert.Null(await Service.refreshMilestoneCustomData(701, true, true, 1, hash));
            esp.State.customData[0].value = "Lee";

            // Changing a value on the server changes the hash, so "Lee" is merged into the local
            // row.
            Assert.NotEqual(hash, await Service.refreshMilestoneCustomData(701, true, true, 1, hash));
            Assert.Equal("Lee", Local(701, 1));
        }

        [Fact]
        public async Task Status_ABlockedMilestoneStaysNewAndOnlyOneInProgressGoesOnHold()
        {
            using var esp = new Esp(Seed());
            await LogIn();
            var blocked = await Load(702, 2);
            var first = await Load(701, 1);

            // Milestone 701 is still New, so logging into the blocked 702 leaves it New.
            Assert.Equal(MilestoneStatus.New, (await Service.attemptMilestoneLogin(blocked, Service.getMilestoneTypeFromDatabase(2))).status);
            // A New milestone cannot be put on hold.
            Assert.False(await Service.attemptMilestonePlaceOnHold(first));
            var started = await Service.attemptMilestoneLogin(first, Service.getMilestoneTypeFromDatabase(1));
            Assert.Equal(MilestoneStatus.InProgress, started.status);
            Assert.NotNull(started.inProgress);

            // Hold sets status 3 on the server, leaves 702 at 1 and clears the stored start time.
            Assert.True(await Service.attemptMilestonePlaceOnHold(started));
            Assert.Equal((3, 1), (esp.State.milestones[0].statusId, esp.State.milestones[1].statusId));
            Assert.Null(Service.getMilestoneFromDatabase(701).inProgress);
        }

        [Fact]
        public async Task DataToSubmit_ADateAloneIsIsoATimeKeepsItsOffsetAndNoPictureIsAnEmptyList()
        {
            using var esp = new Esp(Seed(first: 4));
            await LogIn();
            await Load(702, 2);
            foreach (var d in Service.getMilestoneCustomDataLocalForMilestoneFromDatabase(702, true))
            {
                // Picture field 5 is left empty, while Day and Arrival are set in the local
                // display formats that Local shows for dates and times.
                d.value = d.customFieldId == 6 ? "03/02/2026" : d.customFieldId == 7 ? "02:30 PM" : "";
                Service.saveCustomDataLocal(d);
            }
            var sr = await Esp.Get<ServiceRequestService>().GetMyServiceRequestBySRID(501);

            var data = Service.getCustomDataToSubmit(702, true, Service.getMilestoneTypeCustomFieldsFromDatabase(2, true), sr, true).ToDictionary(d => d.customFieldId, d => d.value);

            // The empty picture is submitted as an empty JSON array and the date alone as
            // yyyy-MM-dd. The time is submitted as HH:mm:ss followed by an offset or Z.
            Assert.Equal(("[]", "2026-03-02"), (data[5], data[6]));
            Assert.Matches(@"^14:30:00([+-]\d\d:\d\d|Z)$", data[7]);
        }
    }
}

/*
 * Tests ServiceRequestService both against the Esp server and against the app's SQLite file that
 * the service fills. Each fetch pulls SRs from the server, turns the responses into view models,
 * stores them with list-type flags, and can read them back after the network flag is off and the
 * server stopped. Other tests feed translateSR raw JSON, check the time windows built from the
 * upload and ETA hour settings, and send callbacks and dynamic-button API calls while the server
 * records them. The seeded SR fields here (statusId, apptStart, closeDate, buttons) are what the
 * service's sorting, filtering and status mapping depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;
using Xunit;
using static Jallatia.Mobility.Tests.Services.AuthenticationTests;

namespace Jallatia.Mobility.Tests.Services
{
    // ServiceRequestService against EspServer and the app's SQLite file.
    public class ServiceRequestServiceTests
    {
        /// <summary>
        /// Resolved on each use, so every test gets the service of its own Esp.
        /// </summary>
        static ServiceRequestService Service => Esp.Get<ServiceRequestService>();

        static int[] Ids(IEnumerable<ServiceRequestViewModel> srs) => srs.Select(s => s.SRID).ToArray();

        static int[] Stored(SRListType type) => Esp.Get<IServiceRequestRepo>().GetServiceRequestsFromDatabase(type).Select(s => s.SRID).OrderBy(i => i).ToArray();

        /// <summary>
        /// 501 and 502 are open and tied to CTN1; 503 has statusId 5 with a close date and code, so
        /// only it appears among the archives.
        /// </summary>
        static readonly object[] Srs =
        {
            new { id = 501, userId = 1, statusId = 3, apptStart = "+1d 09:00", ctnId = "CTN1", buttons = new[] { new { buttonText = "Ready" } } },
            new { id = 502, userId = 1, statusId = 4, apptStart = "+0d 08:00", ctnId = "CTN1" },
            new { id = 503, userId = 1, statusId = 5, apptStart = "-2d 08:00", closeDate = "-1d", closeCode = "FIXED" },
        };

        static readonly object Ctn = new
        {
            id = "CTN1", subject = "Router swap", description = "Ask for Dana", ctnTypeId = 7,
            address1 = "1 Main St", city = "Springfield", state = "IL", zip = "62701",
        };

        [Fact]
        public async Task ServiceRequests_ComeFromTheServerAndAreReadBackOffline()
        {
            // The seed adds a CTN type and a milestone group so that the CTN description, tools
            // and group id can be checked on the view model.
            using var esp = new Esp(new
            {
                users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
                ctnTypes = new[] { new { id = 7, description = "Break/Fix", defaultTools = "Laptop", milestoneTypeGroupId = 2 } },
                milestoneTypeGroups = new[] { new { id = 2, name = "Cleanup" } },
                ctns = new[] { Ctn },
                srs = Srs,
            });
            await LogIn();

            var mine = await Service.GetMyServiceRequest();
            var archives = await Service.GetServiceRequestArchives();
            var one = await Service.GetMyServiceRequestBySRID(501);

            // 502 (today 08:00) comes before 501 (tomorrow 09:00), so the list is in appointment
            // order, and 503 is left out of it.
            Assert.Equal(new[] { 502, 501 }, Ids(mine));
            Assert.Equal("FIXED", Assert.Single(archives).CloseCode);
            // The address is built from address1, city, state and zip, joined as "street, city,
            // state zip".
            Assert.Equal("1 Main St, Springfield, IL 62701", one.Address);
            Assert.Equal(("CTN1", "Router swap", "Break/Fix", "Laptop", 2), (one.Identifier1, one.Identifier2, one.CtnDescription, one.Tools, one.milestoneTypeGroupId));
            // statusId 3 maps to SRStatus.Confirmed, and the seeded button text comes through as a
            // dynamic button.
            Assert.Equal((SRStatus.Confirmed, "#43A047", "Ready"), (one.Status, one.Color, one.dynamicButtons.Single().buttonText));
            // With the network flag off and the server stopped, the three calls below can only be
            // answered from SQLite.
            Esp.Get<IDeviceSettings>().IsNetworkConnected = false;
            esp.Server.Stop();
            Assert.Equal(new[] { 502, 501 }, Ids(await Service.GetMyServiceRequest()));
            Assert.Equal(new[] { 503 }, Ids(await Service.GetServiceRequestArchives()));
            // Comparing the JSON of both objects checks that every serialised field survives the
            // round trip through the database.
            Assert.Equal(JsonConvert.SerializeObject(one), JsonConvert.SerializeObject(await Service.GetMyServiceRequestBySRID(501)));
        }

        [Fact]
        public async Task ServiceRequests_LeavingAListLoseItsTypeAndAreDeletedWithTheLast()
        {
            // Only 501 and 502 are seeded, so after the first fetch both are stored under
            // MyRequests alone.
            using var esp = new Esp(Seed(null, Srs.Take(2).ToArray()));
            await LogIn();
            await Service.GetMyServiceRequest();
            lock (esp.State)
            {
                // On the server, 502 is closed (statusId 5 with a close date) and 501 is removed,
                // so 501 is in neither list.
                var sr = esp.State.srs.Single(s => s.id == 502);
                (sr.statusId, sr.closeDate) = (5, DateTimeOffset.Now.ToString("o"));
                esp.State.srs.RemoveAll(s => s.id == 501);
            }

            await Service.GetServiceRequestArchives();
            // After the archive fetch, 502 is the only SR found when both flags are queried,
            // because it still carries MyRequests from the earlier fetch.
            Assert.Equal(new[] { 502 }, Stored(SRListType.MyRequests | SRListType.Archive));
            await Service.GetMyServiceRequest();

            // Refreshing MyRequests removes that flag from 502 and deletes 501, which no longer
            // belongs to any list.
            Assert.Empty(Stored(SRListType.MyRequests));
            Assert.Equal(new[] { 502 }, Stored(SRListType.Archive));
            Assert.Null(Service.GetServiceRequestBySRID(501));
        }

        [Fact]
        public void TranslateSR_KeepsMilestoneAndClosedSrsAsAsked()
        {
            // Creating and disposing an Esp sets up the container and database that translateSR
            // uses, without a server running.
            new Esp(Seed()).Dispose();
            // Response 1 has a milestone type group, response 2 is closed (statusId 5), and
            // response 3 is an ordinary confirmed SR with only a site city.
            var responses = JsonConvert.DeserializeObject<List<ServiceRequestResponseViewModel>>(@"[
                { id: 1, status: { statusId: 4 }, ctn: { ctnAddress: {}, ctnType: { milestoneTypeGroup: { id: 2 } } } },
                { id: 2, status: { statusId: 5 }, closeDate: '2024-05-01T10:00:00-05:00', ctn: { ctnAddress: {}, ctnType: {} } },
                { id: 3, status: { statusId: 3 }, apptStart: '2024-05-02T09:00:00-05:00', ctn: { ctnAddress: { siteCity: 'Macon' }, ctnType: {} } } ]");
            var all = new List<ServiceRequestViewModel>();
            var some = new List<ServiceRequestViewModel>();

            // With its default arguments translateSR keeps all three responses; the two false
            // arguments on the next line filter out 1 and 2.
            Service.translateSR(responses, ref all);
            Service.translateSR(responses, ref some, false, false);

            Assert.Equal(new[] { 1, 2, 3 }, Ids(all));
            Assert.Equal(new[] { 3 }, Ids(some));
            // 09:00 at -05:00 becomes 14:00 UTC, and the address is only the city because that is
            // the one address field set.
            Assert.Equal(("Macon", new DateTimeOffset(2024, 5, 2, 14, 0, 0, TimeSpan.Zero), SRStatus.Closed), (some[0].Address, some[0].ApptStartTime, all[1].Status));
        }

        [Fact]
        public void Windows_FollowTheUploadAndEtaHours()
        {
            // Upload window 2 hours before start and 24 after close, ETA window 3 hours before
            // start.
            new Esp(Seed()).Dispose();
            var settings = Esp.Get<IDeviceSettings>();
            (settings.UploadHoursBeforeStart, settings.UploadHoursAfterClose, settings.etaHoursBeforeStart) = (2, 24, 3);
            var now = DateTimeOffset.Now;
            // SR 1 starts in 1 h, SR 2 closed 23 h ago, SR 3 closed 25 h ago, and SR 4 starts in 3
            // h.
            Service.SaveRecordToDatabase(new ServiceRequestViewModel { SRID = 1, ApptStartTime = now.AddHours(1) });
            Service.SaveRecordToDatabase(new ServiceRequestViewModel { SRID = 2, ApptStartTime = now.AddHours(-30), CloseDate = now.AddHours(-23) });
            Service.SaveRecordToDatabase(new ServiceRequestViewModel { SRID = 3, ApptStartTime = now.AddHours(-30), CloseDate = now.AddHours(-25) });
            Service.SaveRecordToDatabase(new ServiceRequestViewModel { SRID = 4, ApptStartTime = now.AddHours(3) });

            // ShowDeliverables holds when the start is at most 2 hours after now; one minute later
            // it no longer holds.
            Assert.True(Service.ShowDeliverables(now.AddHours(2), now));
            Assert.False(Service.ShowDeliverables(now.AddHours(2).AddMinutes(1), now));
            // Only SRs 1 and 2 are in the window; SR 3 is past its 24 hours, SR 4 is 3 hours out
            // when 2 are allowed, and SR 5 was never stored.
            Assert.Equal(new[] { true, true, false, false, false }, new[] { 1, 2, 3, 4, 5 }.Select(Service.IsServiceRequestInWindow));
            // A confirmed SR is watched when it starts within 3 hours (2.9 yes, 3.1 no), but an
            // in-progress SR is not watched even at its start.
            Assert.True(Service.ShowWindowWatching(SRStatus.Confirmed, now.AddHours(2.9)));
            Assert.False(Service.ShowWindowWatching(SRStatus.Confirmed, now.AddHours(3.1)));
            Assert.False(Service.ShowWindowWatching(SRStatus.InProgress, now));
        }

        [Fact]
        public async Task RequestCallback_IsRecordedByTheServer()
        {
            using var esp = new Esp(Seed(null, Srs[0]));
            await LogIn();

            // The id, reason, phone and Text given here are the values the server must record.
            var ok = await Service.RequestCallback(new CallbackViewModel { srId = 501, selectedReasonId = 4, phoneNumber = "555-0100", Text = "Late" });

            Assert.False(ok.Error);
            var callback = Assert.Single(esp.State.callbacks);
            Assert.Equal((501, 4, "555-0100", "Late"), (callback.srId, callback.selectedReasonId, callback.phoneNumber, callback.text));
        }

        [Fact]
        public async Task DynamicButtons_GiveCallbacksAndApiCallsTheServerCounts()
        {
            // One button is a callback carrying a reason and text, the other is a plain API call
            // with no click limit set.
            using var esp = new Esp(Seed(null, new
            {
                id = 501, userId = 1, statusId = 4,
                buttons = new object[] { new { type = "callback", showOptions = true, selectedReasonId = 3, text = "Call me" }, new { type = "apiCall" } },
            }));
            await LogIn();
            var sr = await Service.GetMyServiceRequestBySRID(501);
            var callbacks = new Dictionary<int, CallbackViewModel>();
            var apiCalls = new Dictionary<int, ApiCallActionModel>();

            // Each action is filed under the button id passed as the second argument, here 10 and
            // 11, in the dictionary for its kind.
            Assert.True(Service.processDynamicButtonActions(501, 10, sr.dynamicButtons[0].mdb.actions, callbacks, apiCalls));
            Assert.True(Service.processDynamicButtonActions(501, 11, sr.dynamicButtons[1].mdb.actions, callbacks, apiCalls));

            Assert.Equal((501, 3, true, "Call me"), (callbacks[10].srId, callbacks[10].selectedReasonId, callbacks[10].showOptions, callbacks[10].Text));
            // The same API call succeeds once and is refused the second time, and the server
            // counts one successful click.
            Assert.True(await Service.DynamicApiCall(apiCalls[11]));
            Assert.False(await Service.DynamicApiCall(apiCalls[11]));
            Assert.Equal(1, esp.State.srs[0].buttons[1].successClicks);
        }
    }
}

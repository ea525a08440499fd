/*
 * These tests drive DeliverablesService directly rather than through screens, using the same seed
 * as the screen tests plus a closed SR 502. Start logs in and fetches the open and archived SR
 * lists, so both SRs are known to the app before a test calls the service. Tests then change the
 * network flag, token or server state and check the server's files and tasks and the local queue.
 * Each test disposes its Esp at the end.
 */
using System.Linq;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Xunit;
using static Jallatia.Mobility.Tests.Deliverables.DeliverableScreenTests;
using static Jallatia.Mobility.Tests.Services.AuthenticationTests;

namespace Jallatia.Mobility.Tests.Deliverables
{
    // DeliverablesService's offline queue and upload window against EspServer and the app's SQLite file.
    public class DeliverablesServiceTests
    {
        /// <summary>
        /// The service is resolved again at each use, from the container the current Esp set up.
        /// </summary>
        static DeliverablesService Service => Esp.Get<DeliverablesService>();

        // SR 501 is open; SR 502 closed three days ago, past the 24 hours photos may still be sent.
        static async Task<Esp> Start()
        {
            var esp = new Esp(DeliverableScreenTests.Seed(null, Sr501, new { id = 502, userId = 1, statusId = 5, apptStart = "-4d 09:00", closeDate = "-3d", ctnId = "CTN-1" }));
            await LogIn();
            await Esp.Get<ServiceRequestService>().GetMyServiceRequest();
            await Esp.Get<ServiceRequestService>().GetServiceRequestArchives();
            return esp;
        }

        static PhotoSubmissionViewModel Submission(string status, params string[] photos)
        {
            // A null status means the submission has no review status text.
            var s = new PhotoSubmissionViewModel { status = { extDesc = status } };
            s.Photos.AddRange(photos.Select(p => new DeliverablePhotoViewModel { Name = p, FileType = ".jpg", Mime = "image/jpeg", Photo = EspServer.Api.SampleJpeg }));
            return s;
        }

        [Fact]
        public async Task Queue_SendsOnlyThePhotosNotYetUploaded()
        {
            using var esp = await Start();
            var settings = Esp.Get<IDeviceSettings>();
            // Offline, SaveDeliverable queues the deliverable and its two photos locally instead
            // of sending them.
            settings.IsNetworkConnected = false;
            var model = new DeliverableViewModel { SRID = 501, TaskTypeid = 11, photoSubmissions = { Submission(null, "a.jpg", "b.jpg") } };
            model = await Service.SaveDeliverable(model);
            // Marking "a.jpg" as already uploaded means processing the queue should send only
            // "b.jpg".
            Esp.Get<IPhotoQueueRepo>().UpdatePhotoUploadSuccess(model.photoSubmissions[0].Photos[0].Id);

            settings.IsNetworkConnected = true;
            await Service.ProcessQueue();

            var doc = esp.State.tasks.Single(k => k.taskTypeId == 11).documents.Single();
            Assert.Equal(new[] { "b.jpg" }, esp.State.files.Where(f => f.docId == doc.id).Select(f => f.fileName));
            Assert.Empty(Esp.Get<IDeliverableRepo>().LoadQueue());
        }

        [Fact]
        public async Task Queue_StopsAtAnItemOutOfItsWindowAndKeepsTheQueue()
        {
            using var esp = await Start();
            var repo = Esp.Get<IDeliverableRepo>();
            // SR 502's item is queued first. Because it is outside its window, processing stops
            // there and SR 501's item behind it is not sent. Both stay queued in their original
            // order.
            repo.AddDeliverableQueue(new DeliverableViewModel { SRID = 502, TaskTypeid = 10 });
            repo.AddDeliverableQueue(new DeliverableViewModel { SRID = 501, TaskTypeid = 11 });

            var result = await Service.ProcessQueue();

            Assert.Equal("Current task is ouside window to add photos.", result.errMessage);
            Assert.Equal(new[] { 502, 501 }, repo.LoadQueue().Select(d => d.SRID));
            Assert.DoesNotContain(esp.State.tasks, k => k.srId == 501 && k.taskTypeId == 11);
        }

        [Fact]
        public async Task List_WithoutASessionComesFromSqliteAndMayBeOutOfDate()
        {
            using var esp = await Start();
            await Service.GetDeliverableBySRID(501);
            // The first call stored the list in SQLite. With an empty token there is no session,
            // so the second call must fall back to those stored rows and add the warning.
            Esp.Get<IDeviceSettings>().Token = "";

            var list = await Service.GetDeliverableBySRID(501);

            Assert.Equal("Could not obtain deliverable list from the server. Data shown here may be out of date.", list.ErrorMessage);
            Assert.Equal(new[] { "Before photos", "After photos" }, list.Deliverables.Select(d => d.Name));
        }

        [Fact]
        public async Task List_TakesADocumentTheServerSendsWithoutAStatus()
        {
            using var esp = await Start();
            // A document without a status must still load without an error, leaving extDesc null.
            esp.State.tasks.Single(k => k.id == 8001).documents.Single().status = null;

            var list = await Service.GetDeliverableBySRID(501);

            Assert.False(list.err);
            Assert.Null(list.Deliverables.Single(d => d.deliverableId == 8001).photoSubmissions.Single().status.extDesc);
        }

        [Fact]
        public async Task Window_AllowsPhotosOnlyInItAndUntilTheLastSubmissionIsUnderReview()
        {
            using var esp = await Start();

            Assert.True(Service.CanAddNewDeliverable(501));
            Assert.False(Service.CanAddNewDeliverable(502));
            Assert.False(Service.CanAddNewPhoto(new DeliverableViewModel { SRID = 502 }));
            // The window is open for SR 501. A new photo is allowed after a rejection but not
            // while the last submission is pending review.
            Assert.True(Service.CanAddNewPhoto(new DeliverableViewModel { SRID = 501, photoSubmissions = { Submission("Rejected") } }));
            Assert.False(Service.CanAddNewPhoto(new DeliverableViewModel { SRID = 501, photoSubmissions = { Submission("Pending Review") } }));
        }
    }
}

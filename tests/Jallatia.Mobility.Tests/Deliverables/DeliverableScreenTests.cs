/*
 * These tests walk the deliverable screens with the OnPhone helpers against an EspServer seeded by
 * Seed. Each test starts the server with `using var esp = Start(...)`, taps through with Phone,
 * and then checks both the screen (Rows, Text, toasts) and esp.State, the server's record of
 * tasks, documents and files. Picture writes JPEG files into the phone's data folder. AddPhoto
 * puts a file path in DeviceState.PictureFile before choosing camera or gallery. List and Open
 * always go through the first SR row, and all seeds here use the same user, SR 501 and CTN-1.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using AndroidStub;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.Deliverables
{
    // The deliverables of an SR (DeliverablesActivity) and a deliverable's photos (DeliverableDetailsActivity) on the phone against EspServer.
    public class DeliverableScreenTests
    {
        /// <summary>
        /// DeliverablesServiceTests also uses this SR, directly and through Seed.
        /// </summary>
        internal static readonly object Sr501 = new { id = 501, userId = 1, statusId = 4, apptStart = "-1d 09:00", ctnId = "CTN-1" };

        // SR 501 (In Progress since yesterday) has photo tasks 10 and 11, a document task 12, and task 8001 of type 10 rejected once.
        internal static object Seed(object settings = null, params object[] srs) => new
        {
            settings = settings ?? new { },
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            taskTypes = new object[]
            {
                new { id = 10, description = "Before photos" },
                new { id = 11, description = "After photos" },
                new { id = 12, description = "Signed work order", fileTypeId = 2 },
            },
            ctnTypes = new[] { new { id = 1, taskTypeIds = new[] { 10, 11, 12 } } },
            ctns = new[] { new { id = "CTN-1", ctnTypeId = 1 } },
            srs = srs.Length > 0 ? srs : new[] { Sr501 },
            tasks = new[] { new { id = 8001, srId = 501, taskTypeId = 10, documents = new[] { new { status = "Rejected", notes = new[] { new { body = "Photos are blurry" } } } } } },
        };

        // A small real JPEG; with a date, an EXIF block holds it as DateTimeOriginal and the GPS place, as a camera writes them.
        internal static string Picture(DateTime? taken = null, double lat = 0, double lon = 0)
        {
            var jpeg = EspServer.Api.SampleJpeg;
            if (taken != null)
            {
                var t = new MemoryStream();
                var w = new BinaryWriter(t);
                void Tag(int tag, int type, int count, int value) { w.Write((ushort)tag); w.Write((ushort)type); w.Write(count); w.Write(value); }
                // "II*\0" starts a little-endian TIFF header, and the first IFD follows at offset
                // 8.
                w.Write("II*\0"u8); w.Write(8);
                // The first IFD has two entries, pointing to the Exif IFD and the GPS IFD. Each
                // IFD is a 2-byte count, 12 bytes per entry and a 4-byte next-IFD link, so the
                // Exif IFD starts at 8 + 2 + 24 + 4 = 38.
                w.Write((ushort)2); Tag(0x8769, 4, 1, 38); Tag(0x8825, 4, 1, 76); w.Write(0);
                // The Exif IFD has one entry, a 20-byte ASCII date stored at 38 + 2 + 12 + 4 = 56.
                w.Write((ushort)1); Tag(0x9003, 2, 20, 56); w.Write(0);
                // The date is 19 characters plus a terminating NUL, which makes 20 bytes, so the
                // GPS IFD starts at 56 + 20 = 76.
                w.Write(Encoding.ASCII.GetBytes(taken.Value.ToString("yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture) + "\0"));
                // The reference letters fit inside the 4-byte value field as 2 ASCII bytes: the
                // letter, then the int's zero byte. The latitude rationals sit at 76 + 2 + 48 + 4
                // = 130, and the longitude rationals 24 bytes later, at 154.
                w.Write((ushort)4); Tag(1, 2, 2, lat < 0 ? 'S' : 'N'); Tag(2, 5, 3, 130); Tag(3, 2, 2, lon < 0 ? 'W' : 'E'); Tag(4, 5, 3, 154); w.Write(0);
                // Each coordinate is three rationals: degrees scaled by a million over a million,
                // then zero minutes and zero seconds. For example, 34.5 becomes 34500000/1000000.
                // The sign is carried only by the S/W letter.
                foreach (var v in new[] { lat, lon }) foreach (var r in new[] { (int)Math.Round(Math.Abs(v) * 1e6), 1000000, 0, 1, 0, 1 }) w.Write(r);
                var app1 = "Exif\0\0"u8.ToArray().Concat(t.ToArray()).ToArray();
                // The APP1 segment goes right after the 2-byte SOI marker. Its big-endian length
                // counts its own 2 bytes plus the payload.
                jpeg = jpeg[..2].Concat(new byte[] { 0xFF, 0xE1, (byte)((app1.Length + 2) >> 8), (byte)(app1.Length + 2) }).Concat(app1).Concat(jpeg[2..]).ToArray();
            }
            // A new Guid name keeps every call's file separate, so tests that keep file bytes for
            // comparison are not overwritten.
            var path = Path.Combine(Phone.DataDir, Guid.NewGuid() + ".jpg");
            File.WriteAllBytes(path, jpeg);
            return path;
        }

        static void List()
        {
            Phone.Item("listView", 0);
            Phone.Click("viewDeliverablesButton");
        }

        static void Open(int row)
        {
            List();
            Phone.Item("DeliverablesListView", row);
        }

        static void AddPhoto(string choice, string file)
        {
            // The path must be set before the taps, because the camera or gallery choice returns
            // whatever file DeviceState.PictureFile holds.
            DeviceState.PictureFile = file;
            Phone.Click("btn_addPhoto");
            Phone.Click(choice);
        }

        [Fact]
        public void Deliverables_ListThePhotoTasksAddOneAndOpenIt()
        {
            using var esp = Start(Seed());
            List();
            // Only photo tasks 10 and 11 are listed. Task 12, which has a fileTypeId, does not
            // appear.
            Assert.Equal(new[] { "@checkbox_off_background | Required | Before photos", "@checkbox_off_background | Required | After photos" }, Rows("DeliverablesListView"));

            Phone.Click("btnAddDeliverable");
            // Adding a deliverable creates a task of type 99 on the server, which shows as a third
            // row.
            var added = esp.State.tasks.Single(k => k.taskTypeId == 99);
            var rows = Rows("DeliverablesListView");
            Assert.Equal("@checkbox_off_background | Additional | Additional photos 1", rows[2]);

            Phone.Network(false);
            Phone.Back();
            Phone.Click("viewDeliverablesButton");
            // Offline, the reopened list must show the same rows as it did online.
            Assert.Equal(rows, Rows("DeliverablesListView"));
            Phone.Item("DeliverablesListView", 2);
            Assert.Equal("Additional photos 1", Phone.Top.ActionBar.Title);
            // DBId 0 shows the deliverable has no local queue row. The other extras carry the
            // server task, its type and the SR.
            Assert.Equal(new object[] { 0, added.id, 99, 501 }, new[] { "DBId", "deliverableId", "taskTypeId", "requestId" }.Select(k => Phone.Extras(Phone.Top.Intent)[k]));
        }

        [Fact]
        public void Photos_FromTheCameraAndTheGalleryAreSubmittedWithTheirPlaceAndTheNote()
        {
            using var esp = Start(Seed());
            Phone.MoveTo(33.75, -84.25);
            Open(1);
            // The camera file has no EXIF, so it should take the phone's position set by MoveTo.
            // The gallery file carries its own time and place.
            string camera = Picture(), gallery = Picture(new DateTime(2024, 5, 6, 7, 8, 9), 34.5, -84.5);
            AddPhoto("Take a new photo", camera);
            AddPhoto("Choose an existing photo", gallery);
            AddPhoto("Take a new photo", camera);
            Phone.Click("btn_deletePhoto");
            Phone.Click("Delete");
            var fromGallery = Esp.Get<DeliverablesService>().LoadDeliverableByID(11, 501).photoSubmissions.Last().Photos[0];
            // The EXIF time has no offset, so the timestamp is compared as local time, which is
            // how DateTimeOffset reads an unspecified DateTime.
            Assert.Equal(new DateTimeOffset(new DateTime(2024, 5, 6, 7, 8, 9)), fromGallery.TimeStamp);

            Phone.Type("noteText", "New switch in");
            Phone.Click("btn_submit");

            Assert.Equal("Deliverable uploaded successfully.", Phone.Toasts.Last());
            Assert.Equal("@checkbox_on_background | Required | After photos", Rows("DeliverablesListView")[1]);
            var doc = esp.State.tasks.Single(k => k.taskTypeId == 11).documents.Single();
            Assert.Equal(("Pending Review", "New switch in"), (doc.status, doc.notes.Single().body));
            Assert.Equal(new[] { (34.5, -84.5, File.ReadAllBytes(gallery)), (33.75, -84.25, File.ReadAllBytes(camera)) },
                esp.State.files.Where(f => f.docId == doc.id).Select(f => (f.latitude, f.longitude, f.bytes)));
        }

        [Fact]
        public void Camera_WithLocationSwitchedOffThePhotoIsAddedWithoutAPlace()
        {
            using var esp = Start(Seed());
            Phone.MoveTo(33.75, -84.25);
            Open(1);
            // This switch is device-wide. The finally block restores it even if the step fails, so
            // later tests run with location on.
            DeviceState.LocationOn = false;
            try
            {
                AddPhoto("Take a new photo", Picture());
            }
            finally
            {
                DeviceState.LocationOn = true;
            }

            var photo = Assert.Single(Esp.Get<DeliverablesService>().LoadDeliverableByID(11, 501).photoSubmissions.Last().Photos);
            Assert.Equal((0d, 0d), (photo.Latitude, photo.Longitude));
        }

        [Fact]
        public void Submit_ChecksTheNoteThePhotosTheCountAndTheWindow()
        {
            // SR 501 is replaced by one starting in two days, inside the 72 hours before start
            // that this setting allows for uploads.
            using var esp = Start(Seed(new { MOBILITY_UPLOAD_HOURS_BEFORE_START = "72" }, new { id = 501, userId = 1, statusId = 3, apptStart = "+2d 09:00", ctnId = "CTN-1" }));
            Open(0);
            Assert.Equal("Rejected", Text("text_rejection_reason"));
            Assert.NotNull(Phone.Find("Photos are blurry"));
            Phone.Click("btn_submit");
            // The rejected task has no note or photo yet, so it cannot be submitted.
            Assert.Equal("A note or photo is required", Phone.Toasts.Last());

            Phone.Back();
            Phone.Click("btnAddDeliverable");
            Phone.Item("DeliverablesListView", 2);
            Phone.Click("btn_submit");
            // An additional deliverable needs a note first and then a photo, checked in that
            // order.
            Assert.Equal("Note is required for additional Deliverables", Phone.Toasts.Last());
            Phone.Type("noteText", "Cable tray");
            Phone.Click("btn_submit");
            Assert.Equal("Photo is required for additional Deliverables", Phone.Toasts.Last());

            var file = Picture();
            // By the fiftieth photo the add button is gone.
            for (int i = 0; i < 50; i++) AddPhoto("Take a new photo", file);
            Assert.Null(Phone.Find("btn_addPhoto"));
            // Cutting the window to 2 hours puts the start two days away outside it. The submit is
            // refused and no file reaches the server.
            Esp.Get<IDeviceSettings>().UploadHoursBeforeStart = 2;
            Phone.Click("btn_submit");
            Assert.Equal("The submission period for this deliverable has ended, additional photos cannot be updated.", Phone.Toasts.Last());
            Assert.Empty(esp.State.files);
        }

        [Fact]
        public void Submit_ShowsTheServersRefusalAndARetryUploads()
        {
            using var esp = Start(Seed());
            Open(1);
            AddPhoto("Choose an existing photo", Picture());
            // With the SR owned by another user, the server refuses the task with Forbidden.
            // Restoring the owner lets the same screen submit again.
            esp.State.srs[0].userId = 2;
            Phone.Click("btn_submit");

            Assert.Equal("Unable to create a new task: Forbidden", Phone.Toasts.Last());
            Assert.NotEqual(DeliverableState.Submitted, Esp.Get<DeliverablesService>().LoadDeliverableByID(11, 501).State);
            esp.State.srs[0].userId = 1;
            Phone.Click("btn_submit");
            Assert.Equal("Deliverable uploaded successfully.", Phone.Toasts.Last());
            Assert.NotNull(Assert.Single(esp.State.files).bytes);
        }

        [Fact]
        public void OfflineSubmission_IsQueuedAndSentOnceWhenTheNetworkReturns()
        {
            using var esp = Start(Seed());
            // The list is loaded while online. Only the open and the submit happen offline.
            List();
            Phone.Network(false);
            Phone.Item("DeliverablesListView", 1);
            var photo = Picture();
            AddPhoto("Choose an existing photo", photo);
            Phone.Click("btn_submit");

            // The offline submit leaves one queued deliverable with its photo in the photo queue
            // and nothing on the server.
            var queued = Assert.Single(Esp.Get<IDeliverableRepo>().LoadQueue());
            Assert.Equal(11, queued.TaskTypeid);
            Assert.Single(Esp.Get<IPhotoQueueRepo>().GetPhotosNotUploaded(queued.Id));
            Assert.DoesNotContain(esp.State.tasks, k => k.taskTypeId == 11);

            Phone.Network(true);
            Phone.Network(false);
            // The network comes back twice. The assertions need exactly one document and one file,
            // so the queue must not send again once it is empty.
            Phone.Network(true);
            var doc = esp.State.tasks.Single(k => k.taskTypeId == 11).documents.Single();
            Assert.Equal(File.ReadAllBytes(photo), Assert.Single(esp.State.files, f => f.docId == doc.id).bytes);
            Assert.Empty(Esp.Get<IDeliverableRepo>().LoadQueue());
        }
    }
}

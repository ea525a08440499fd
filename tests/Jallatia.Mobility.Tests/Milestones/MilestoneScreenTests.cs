/*
 * Drives the milestone screens end to end through the OnPhone helpers against an in-process
 * EspServer built from Seed, then checks the screens' text, the server's State and the app's local
 * repositories. OpenList and Open give each test its starting screen: the first SR row in listView
 * is tapped, its Milestones menu entry is chosen, and Open then taps a row of milestoneList. Tests
 * change esp.State between taps to stand for edits made on the server. Each test disposes its Esp,
 * which stops the server.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidStub;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;
using Xunit;
using static Jallatia.Mobility.Tests.Screens.OnPhone;

namespace Jallatia.Mobility.Tests.Milestones
{
    // The milestone list (MilestonesActivity) opened from the SR details menu and a milestone's details
    // (MilestoneDetailsActivity): fields, photos, notes, on hold, submit, and the SR's closure row.
    public class MilestoneScreenTests
    {
        // SR 501 in progress with milestones 701 (Survey) and 702 (Install, blocked until 701 is submitted) and a closure group.
        internal static object Seed(int first = 1, int second = 1, object[] data = null) => new
        {
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            customFields = new object[]
            {
                new { id = 1, name = "Contact", type = "String" },
                new { id = 2, name = "Contact phone", type = "Phone Number" },
                new { id = 3, name = "Rack", type = "DropDownMenu", mask = "Top|Bottom" },
                new { id = 4, name = "Finished", type = "Site Date and Time" },
                new { id = 5, name = "Photo", type = "Picture" },
                new { id = 6, name = "Day", type = "Site Date" },
                new { id = 7, name = "Arrival", type = "Site Time" },
            },
            milestoneTypes = new[]
            {
                new { id = 1, name = "Survey", directions = "Walk the site", expectedDuration = 30, samplePhotos = 1,
                      fields = new object[] { new { fieldId = 1, required = true }, new { fieldId = 2 }, new { fieldId = 3, required = true }, new { fieldId = 4 } } },
                new { id = 2, name = "Install", directions = "", expectedDuration = 60, samplePhotos = 0,
                      fields = new object[] { new { fieldId = 5, required = true }, new { fieldId = 6 }, new { fieldId = 7 } } },
            },
            milestoneTypeGroups = new[] { new { id = 1, fields = new[] { new { fieldId = 5, required = true } } } },
            ctnTypes = new[] { new { id = 2, milestoneTypeIds = new[] { 1, 2 }, milestoneTypeGroupId = 1, closureOffloadingEnabled = true } },
            ctns = new[] { new { id = "CTN-1", subject = "Branch install", ctnTypeId = 2 } },
            srs = new[] { new { id = 501, userId = 1, statusId = 4, apptStart = "+0d 08:00", ctnId = "CTN-1" } },
            milestones = new[] { new { id = 701, srId = 501, typeId = 1, number = 1, statusId = first }, new { id = 702, srId = 501, typeId = 2, number = 2, statusId = second } },
            notes = new[] { new { owner = "milestone", ownerId = 701, option = "additional", body = "Rack B please" } },
            customData = data ?? new object[0],
        };

        /// <summary>
        /// Reaches the milestone list of the first SR in listView. The list holds the seeded
        /// milestones followed by one closure row, as the list test shows.
        /// </summary>
        static Esp OpenList(object seed)
        {
            var esp = Start(seed);
            Phone.Item("listView", 0);
            Phone.Menu("Milestones");
            return esp;
        }

        /// <summary>
        /// Row 0 opens milestone 701, row 1 opens 702 and row 2 opens the closure group. Without a
        /// seed, Seed() is used, with both milestones New.
        /// </summary>
        static Esp Open(int row, object seed = null)
        {
            var esp = OpenList(seed ?? Seed());
            Phone.Item("milestoneList", row);
            return esp;
        }

        /// <summary>
        /// Reads the status the server now holds; Single throws if the id is missing, so a dropped
        /// milestone fails the test loudly.
        /// </summary>
        static int Status(Esp esp, int id) => esp.State.milestones.Single(m => m.id == id).statusId;

        /// <summary>
        /// Reads a value the app posted to the server. Closure group data is read with milestoneId
        /// 0, as the closure test does with Value(esp, 0, 5).
        /// </summary>
        static string Value(Esp esp, int milestoneId, int fieldId) => esp.State.customData.Single(d => d.milestoneId == milestoneId && d.fieldId == fieldId).value;

        /// <summary>
        /// Fills a date or time box through its picker. Tapping the box opens the picker,
        /// EditText#1 takes the typed value and OK confirms it.
        /// </summary>
        static void Pick(string box, string value)
        {
            Phone.Click(box);
            Phone.Type("EditText#1", value);
            Phone.Click("OK");
        }

        /// <summary>
        /// The sample JPEG is written before the tap, one level above Phone.DataDir, so the chosen
        /// option can pick that file up.
        /// </summary>
        static void TakePhoto(string camera, string choice = "Take a new photo")
        {
            DeviceState.PictureFile = Path.Combine(Phone.DataDir, "..", "camera.jpg");
            File.WriteAllBytes(DeviceState.PictureFile, EspServer.Api.SampleJpeg);
            Phone.Click(camera);
            Phone.Click(choice);
        }

        [Fact]
        public void List_ShowsEachMilestoneAndTheClosureRow_RefreshesAndOpensADetailsScreen()
        {
            using var esp = OpenList(Seed());
            // The title carries the SR id, and each row reads status, then a bar, then name. The
            // closure row uses the group's own text.
            Assert.Equal("SR501 Milestones", Phone.Top.ActionBar.Title);
            Assert.Equal(new[] { "New | Survey", "New | Install", "Submit for Closure | Site cleanup and submit for review" }, Rows("milestoneList"));
            // The edit on the server shows only after the pull to refresh: Approved replaces New
            // in row 0.
            esp.State.milestones[0].statusId = 6;

            Phone.Pull("refreshLayout");
            Assert.Equal("Approved | Survey", Rows("milestoneList")[0]);
            Phone.Item("milestoneList", 2);

            // The closure row opens MilestoneDetailsActivity for group 1 with number 3, after the
            // two milestones. The SR id is passed both as requestId and as forSrId.
            var intent = Assert.IsType<MilestoneDetailsActivity>(Phone.Top).Intent;
            Assert.Equal((1, 3, 501, 501), (intent.GetIntExtra("milestoneTypeGroupId", 0), intent.GetIntExtra("milestoneNumber", 0),
                intent.GetIntExtra("requestId", 0), intent.GetIntExtra("forSrId", 0)));
        }

        [Fact]
        public void Opening_StartsTheMilestoneShowsItAndKeepsTypedValuesInSqlite()
        {
            using var esp = Open(0);

            // Opening a New milestone that nothing blocks moves it to In Progress (2) on the
            // server.
            Assert.Equal(2, Status(esp, 701));
            Assert.Equal(new[] { "In Progress", "1. Survey", "Expected Duration: 30 minutes", "Rack B please" },
                new[] { "milestoneDetailsStatus", "milestoneDetailsName", "milestoneDetailsExpectedDuration", "additionalNote" }.Select(Text));
            Assert.Contains("Walk the site", ((WebView)Phone.Find("milestoneDetailsDirections1")).Url);
            // Type 1 asks for one sample photo, so an image is shown.
            Assert.NotNull(((ImageView)Phone.Find("ImageView#1")).Picture);
            var fields = Phone.Views(Phone.Find("customFieldsLayout")).ToList();
            // The type check matches plain TextView only, so the EditText inputs are not counted
            // as labels. There are four labels but five inputs, because Finished (Site Date and
            // Time) gets a date and a time EditText.
            Assert.Equal(new[] { "Contact", "Contact phone", "Rack", "Finished" }, fields.Where(v => v.GetType() == typeof(TextView)).Select(v => ((TextView)v).Text));
            Assert.Equal(new[] { "EditText", "EditText", "Spinner", "EditText", "EditText" }, fields.Where(v => v is EditText or Spinner).Select(v => v.GetType().Name));
            Phone.Type("EditText#1", "Dana");
            // Spinner index 1 is Top and index 2 is Bottom, following the mask's order after a
            // leading entry.
            Phone.Select("Spinner#1", 2);
            // Leaving and reopening shows the typed values were kept locally and not only in the
            // views.
            Phone.Back();
            Phone.Item("milestoneList", 0);

            Assert.Equal(("Dana", "Bottom"), (Text("EditText#1"), ((Spinner)Phone.Find("Spinner#1")).SelectedItem.ToString()));
        }

        [Fact]
        public void Photos_AreTakenOrPickedShownEnlargedAndRemovedAfterConfirming()
        {
            // With first: 4, milestone 701 is Pending Review and 702 opens. Its Picture field
            // starts with ImageView#1 acting as the camera button.
            using var esp = Open(1, Seed(first: 4));
            TakePhoto("ImageView#1");
            TakePhoto("ImageView#1", "Choose an existing photo");
            Assert.NotNull(((ImageView)Phone.Find("ImageView#3")).Picture);

            // ImageView#2 and ImageView#3 are the two photos. Tapping one shows it on
            // enlargeOverlay, and tapping the overlay hides it again.
            Phone.Click("ImageView#2");
            Assert.Equal(ViewStates.Visible, Phone.Find("enlargeOverlay").Visibility);
            Phone.Click("enlargeOverlay");
            Phone.Hold("ImageView#2");
            Assert.Equal("Remove this image?", ((AlertDialog)Phone.Dialog).Message);
            Phone.Click("Yes");

            Assert.Null(Phone.Find("ImageView#3"));
            // The picture field's local value is a JSON array of MilestonePhotoLocal. After one
            // removal a single entry is left, and its guid prefixes two files in DataDir.
            var stored = Esp.Get<IMilestoneCustomDataLocalRepo>().getMilestoneCustomDataForMilestoneOrSr(702, true).Single(d => d.customFieldId == 5);
            var photo = Assert.Single(JsonConvert.DeserializeObject<MilestonePhotoLocal[]>(stored.value));
            Assert.Equal(2, Directory.GetFiles(Phone.DataDir, photo.guid + "*").Length);
        }

        [Fact]
        public void Note_AnEmptyOneIsRefusedAWrittenOneIsPosted()
        {
            using var esp = Open(0);
            // Submitting an empty note only toasts and keeps the dialog open, so the same dialog
            // then takes the typed note.
            Phone.Click("writeNoteText");
            Phone.Click("Write Note");
            Assert.Equal("Note field must not be empty", Phone.Toasts.Last());

            Phone.Type("EditText#1", "Rack B is full");
            Phone.Click("Write Note");

            // A written note closes the dialog and is posted with the option myESP note.
            Assert.Equal("Your note has been submitted", Phone.Toasts.Last());
            Assert.Null(Phone.Dialog);
            Assert.Contains(esp.State.notes, n => n.ownerId == 701 && n.body == "Rack B is full" && n.option == "myESP note");
        }

        [Fact]
        public void OnHold_PutsTheMilestoneOnHoldAndCloses()
        {
            using var esp = Open(0);

            // Placing the milestone on hold sets status 3 on the server and goes back to the list,
            // where row 0 reads On Hold.
            Phone.Click("placeOnHoldText");

            Assert.Equal(3, Status(esp, 701));
            Assert.Equal("On Hold | Survey", Rows("milestoneList")[0]);
        }

        [Fact]
        public void Submit_ChecksTheFieldsThenPostsTheDataAndShowsPendingReview()
        {
            using var esp = Open(0);
            // A seven digit number fails phone validation before the required fields are checked.
            // The ten digit form passes, and then the empty Contact and Rack fields bring the
            // Whoops toast.
            Phone.Type("EditText#2", "555-0199");
            Phone.Click("submitText");
            Assert.Equal("The highlighted fields contain invalid data. Please correct.", Phone.Toasts.Last());
            Phone.Type("EditText#2", "(404) 555-0199");
            Phone.Click("submitText");
            Assert.Equal("Whoops! It looks like we need additional information. Please review!", Phone.Toasts.Last());

            Phone.Type("EditText#1", "Dana");
            Phone.Select("Spinner#1", 1);
            // EditText#3 and EditText#4 are the date and time halves of Finished.
            Pick("EditText#3", "2026-03-02");
            Pick("EditText#4", "14:30");
            Phone.Click("submitText");

            Assert.Equal("Pending Review | Survey", Rows("milestoneList")[0]);
            // The phone number is posted as digits only, and the dropdown posts its option text.
            // Date and time are joined into one ISO value, possibly followed by an offset.
            Assert.Equal(("4045550199", "Top"), (Value(esp, 701, 2), Value(esp, 701, 3)));
            Assert.StartsWith("2026-03-02T14:30:00", Value(esp, 701, 4));
        }

        [Fact]
        public void Submit_AHalfFilledDateAndTimeBlocksEveryTime()
        {
            // Contact and Rack are filled and Finished is optional. Even so, filling only its date
            // blocks each submit with the Whoops toast, opens no dialog and leaves the status at
            // 2.
            using var esp = Open(0);
            Phone.Type("EditText#1", "Dana");
            Phone.Select("Spinner#1", 1);
            Pick("EditText#3", "2026-03-02");

            Phone.Click("submitText");
            Phone.Click("submitText");

            Assert.Equal(2, Phone.Toasts.Count(t => t.StartsWith("Whoops!")));
            Assert.Null(Phone.Dialog);
            Assert.Equal(2, Status(esp, 701));
        }

        [Fact]
        public void Submit_MissingDataPastTheDuration_IsExplainedInANoteBeforeItIsPosted()
        {
            using var esp = Open(0);
            // Goes back to the list so the stored start time can be rewritten before the milestone
            // is reopened.
            Phone.Back();
            var repo = Esp.Get<IMilestoneRepo>();
            var stored = repo.getMilestone(701);
            // Forty-five minutes ago exceeds the type's expected 30 minutes.
            stored.inProgress = DateTime.Now.AddMinutes(-45);
            repo.updateInDatabase(stored, true);
            Phone.Item("milestoneList", 0);

            // With the required fields empty, the second tap opens the explanation dialog. A
            // half-filled date does not allow this, because it blocks on every tap.
            Phone.Click("submitText");
            Phone.Click("submitText");
            Assert.Equal("Please explain why not all of the required fields were completed and why the time spent exceeded the expected duration",
                ((AlertDialog)Phone.Dialog).Message);
            Phone.Type("EditText#1", "The contact left early");
            Phone.Click("Submit Milestone");

            // The explanation is posted as a myESP exception note, and the milestone reaches
            // Pending Review (4).
            Assert.Contains(esp.State.notes, n => n.ownerId == 701 && n.option == "myESP exception");
            Assert.Equal(4, Status(esp, 701));
        }

        [Fact]
        public void AMilestoneGoneFromTheServer_IsDroppedLocallyWhenOpened()
        {
            using var esp = OpenList(Seed());
            // Removing 701 on the server after the list has loaded makes opening it fail. The app
            // toasts, stays on the list and deletes the local copy.
            esp.State.milestones.RemoveAt(0);

            Phone.Item("milestoneList", 0);

            Assert.Equal("The milestone no longer exists", Phone.Toasts.Last());
            Assert.IsType<MilestonesActivity>(Phone.Top);
            Assert.Null(Esp.Get<IMilestoneRepo>().getMilestone(701));
        }

        [Fact]
        public void SubmitForClosure_IsRefusedWhileAMilestoneIsOpenThenPostsTheGroupData()
        {
            // With second: 3, Install is on hold, which counts as open. The closure submit is
            // therefore refused, and the toast names Install.
            using var esp = Open(2, Seed(first: 4, second: 3));
            Assert.Equal("Submit for Closure", Text("submitText"));
            Phone.Click("submitText");
            Assert.Equal("The following milestones are in an open status and must be submitted prior to submitting the SR for closure:\n\nInstall", Phone.Toasts.Last());
            // Once the server shows Install as Pending Review, the group's required Picture field
            // still has to be filled, hence the photo.
            esp.State.milestones[1].statusId = 4;

            TakePhoto("ImageView#1");
            Phone.Click("submitText");

            // Closure sets closureRequested on the SR and posts the photo as a JPEG data URI under
            // milestoneId 0. The closure row then reads Submitted for Closure.
            Assert.Equal("Submission received.  You are approved to leave site. Close code will be provided within 24 hours.", Phone.Toasts.Last());
            Assert.True(esp.State.srs[0].closureRequested);
            Assert.Contains("\"src\":\"data:image/jpeg;base64,", Value(esp, 0, 5));
            Assert.Equal("Submitted for Closure | Site cleanup and submit for review", Rows("milestoneList")[2]);
        }
    }
}

/*
 * Each test empties the tables it touches, drives one repository through its interface as a
 * service would, and asserts on what reads back from the app's SQLite connection held by
 * DbConnectionFactory.Instance. All tests share that one connection and its tables. Clear is
 * therefore the only thing that isolates a test from rows left by the others, and any table a test
 * does not clear may still hold rows. Reasons, Photo and Sr build small inputs in the shapes the
 * services pass. SrIds sorts SRIDs so that list assertions do not depend on the order a query
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Data.Repositories;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;
using Xunit;

namespace Jallatia.Mobility.Tests.Data
{
    // The repositories on the app's SQLite file, called as the services call them.
    public class RepositoryTests
    {
        /// <summary>
        /// MyRequests is cast from ServiceRequestsType so repository calls carry the same numeric
        /// value the service uses for that list. SrListTypes_AreFlags shows these values combine as
        /// bit flags on one row. Related is only ever passed together with a parent SRID.
        /// </summary>
        const SRListType MyRequests = (SRListType)ServiceRequestsType.MyRequests, Related = (SRListType)4;

        /// <summary>
        /// Deletes every row of each given table through its SQLite mapping. With no types it does
        /// nothing, and the order of the types does not matter.
        /// </summary>
        static void Clear(params Type[] tables)
        {
            foreach (var t in tables)
            {
                DbConnectionFactory.Instance.DeleteAll(DbConnectionFactory.Instance.GetMapping(t));
            }
        }

        static List<CallbackOptionsModel> Reasons(params (int id, string label)[] r) =>
            r.Select(x => new CallbackOptionsModel { id = x.id, myespLabel = x.label }).ToList();

        /// <summary>
        /// Every photo belongs to deliverable 40 and carries the same two bytes, so the photo tests
        /// can check that DeliverableId and PhotoData survive the round trip.
        /// </summary>
        static DeliverablePhotoViewModel Photo(string name) =>
            new DeliverablePhotoViewModel { Name = name, DeliverableId = 40, Mime = "image/jpeg", Photo = new byte[] { 1, 2 } };

        static ServiceRequestDataModel Sr(int srid, string json = "{}") => new ServiceRequestDataModel { SRID = srid, json = json };

        /// <summary>
        /// The SRIDs are sorted ascending, so a list that comes back as 4, 1, 2 still compares
        /// equal to { 1, 2, 4 }.
        /// </summary>
        static int[] SrIds(List<ServiceRequestDataModel> srs) => srs.Select(s => s.SRID).OrderBy(i => i).ToArray();

        [Fact]
        public void CallbackReasonRepo_RefreshReplacesTheReasons()
        {
            Clear(typeof(CallReasonDataModel));
            ICallbackReasonRepo repo = new CallbackReasonRepo();
            // The second refresh must replace the first list, not add to it, so "Old" (id 9) must
            // be gone afterwards.
            repo.refreshList(Reasons((9, "Old")));
            repo.refreshList(Reasons((3, "Late"), (1, "Other")));

            var all = repo.getAll(null);
            // The expected order puts Other (id 1) before Late (id 3), which is neither the
            // insertion order nor alphabetical order.
            Assert.Equal(new[] { "Other", "Late" }, all.Select(r => r.myespLabel));
            Assert.Equal(new[] { 1, 3 }, all.Select(r => r.ApiId));
            // A fresh instance reads the value from the table, not from repository state. The
            // label "late" still finds "Late", so the lookup ignores case.
            Assert.Equal(3, new CallbackReasonRepo().getAPIKeyByLabel("late"));
        }

        [Fact]
        public void DeliverableRepo_QueuesAndProcessesADeliverable()
        {
            Clear(typeof(DeliverableDataModel));
            var repo = new DeliverableRepo();
            IDeliverableRepo r = repo;
            var model = new DeliverableViewModel { SRID = 5, TaskTypeid = 9, Name = "Extra" };
            // AddDeliverableQueue returns the new row's id. The model keeps it as DBID, which
            // every later lookup in this test uses.
            model.DBID = r.AddDeliverableQueue(model);
            Assert.Equal(model.DBID, Assert.Single(r.LoadQueue()).Id);

            model.deliverableId = 77;
            // Once the server has assigned deliverable 77, storing it lets the same row be found
            // by 77 and by the pair (task type 9, SR 5).
            r.UpdateDeliverableId(r.translateViewModelToDataModel(model));
            Assert.Equal(model.DBID, r.GetDeliverableFromDatabase(77).Id);
            Assert.Equal(model.DBID, r.GetDeliverableFromDatabase(9, 5).Id);
            // UpdateActionAfterProcess takes the row off the queue, so LoadQueue is empty, but the
            // row stays in the table, as the read by id on the next line shows.
            Assert.True(r.UpdateActionAfterProcess(model.DBID));
            Assert.Empty(r.LoadQueue());
            Assert.Equal("Extra", r.translateDataModelToViewModel(r.GetDeliverableFromDatabaseById(model.DBID)).Name);

            // DeleteById on the concrete class returns the number of rows deleted, here 1.
            Assert.Equal(1, repo.DeleteById(model.DBID));
            Assert.Empty(r.GetDeliverablesForSRIDFromDatabase(5));
        }

        [Fact]
        public void MilestoneCustomDataLocalRepo_StoresUpdatesAndDeletes()
        {
            Clear(typeof(MilestoneCustomDataLocalDataModel));
            IMilestoneCustomDataLocalRepo r = new MilestoneCustomDataLocalRepo();
            var date = new MilestoneCustomDataLocalDataModel { customFieldId = 9, component = "date", milestoneOrSrId = 5, isMilestone = true };
            r.saveToDatabase(date);
            r.saveToDatabase(new MilestoneCustomDataLocalDataModel { customFieldId = 9, component = "time", milestoneOrSrId = 5, isMilestone = true });
            r.saveToDatabase(new MilestoneCustomDataLocalDataModel { customFieldId = 9, milestoneOrSrId = 5, isMilestone = false });
            date.value = "2024-01-02";
            date.valueChanged = true;
            r.updateInDatabase(date);

            Assert.Equal(2, r.getMilestoneCustomDataForMilestoneOrSrByCustomField(5, true, 9).Count);
            Assert.True(r.getMilestoneCustomData(date.id).valueChanged);
            r.deleteFromDatabase(date);
            // Deleting the "date" row leaves only "time" for milestone 5. The non-milestone row is
            // still excluded.
            Assert.Equal("time", Assert.Single(r.getMilestoneCustomDataForMilestoneOrSr(5, true)).component);
        }

        [Fact]
        public void MilestoneCustomDataRepo_StoresUpdatesAndDeletes()
        {
            Clear(typeof(MilestoneCustomDataDataModel));
            IMilestoneCustomDataRepo r = new MilestoneCustomDataRepo();
            r.saveToDatabase(new MilestoneCustomDataDataModel { espId = 30, customFieldId = 9, hash = "a", milestoneOrSrId = 5, isMilestone = true });
            // This row reuses espId 30 for an SR instead of a milestone. Lookups key on the pair
            // (espId, isMilestone), so the two rows stay distinct.
            r.saveToDatabase(new MilestoneCustomDataDataModel { espId = 30, hash = "sr", milestoneOrSrId = 5, isMilestone = false });
            var datum = r.getMilestoneCustomData(30, true);
            datum.hash = "b";
            r.updateInDatabase(datum);

            Assert.Equal("b", Assert.Single(r.getMilestoneCustomDataForMilestoneOrSr(5, true)).hash);
            r.deleteFromDatabase(datum);
            // Deleting the milestone row leaves the SR row with espId 30 in place, with hash "sr".
            Assert.Null(r.getMilestoneCustomData(30, true));
            Assert.Equal("sr", r.getMilestoneCustomData(30, false).hash);
        }

        [Fact]
        public void MilestoneInstallGuideRepo_ListsOpenedGuides()
        {
            Clear(typeof(MilestoneInstallGuideDataModel));
            IMilestoneInstallGuideRepo r = new MilestoneInstallGuideRepo();
            r.saveToDatabase(new MilestoneInstallGuideDataModel { id = 1, lastUpdatedOn = "v1" });
            r.saveToDatabase(new MilestoneInstallGuideDataModel { id = 2, lastUpdatedOn = "v1" });
            var guide = r.getInstallGuide(2);
            guide.lastOpenedOn = DateTime.Now;
            r.updateInDatabase(guide);

            // Only guide 2 has lastOpenedOn set, so it is the only one listed as opened. Guide 1
            // is still stored unchanged.
            Assert.Equal(2, Assert.Single(r.getOpenedInstallGuides()).id);
            Assert.Equal("v1", r.getInstallGuide(1).lastUpdatedOn);
        }

        [Fact]
        public void MilestoneRepo_UpdateKeepsTheHashUnlessAsked()
        {
            Clear(typeof(MilestoneDataModel));
            IMilestoneRepo r = new MilestoneRepo();
            r.saveToDatabase(new MilestoneDataModel { id = 8, srId = 5, forSrIds = "[5]", statusId = (int)MilestoneStatus.New, customDataHash = "h1" });
            r.updateInDatabase(new MilestoneDataModel { id = 8, srId = 5, forSrIds = "[5,6]", statusId = (int)MilestoneStatus.InProgress, customDataHash = "h2" }, true);
            var kept = r.getMilestone(8);
            Assert.Equal(("h1", (int)MilestoneStatus.InProgress), (kept.customDataHash, kept.statusId));
            kept.customDataHash = "h3";
            r.updateInDatabase(kept, false);
            // Passing false writes "h3". The milestone is found for SR 6 only because the earlier
            // update changed forSrIds to "[5,6]".
            Assert.Equal("h3", Assert.Single(r.getMilestonesForSr(6)).customDataHash);

            r.deleteMilestone(kept);
            Assert.Null(r.getMilestone(8));
        }

        [Fact]
        public void MilestoneTypeCustomFieldRepo_OrdersByRankAndDropsDuplicates()
        {
            Clear(typeof(MilestoneTypeCustomFieldDataModel));
            IMilestoneTypeCustomFieldRepo r = new MilestoneTypeCustomFieldRepo();
            r.saveToDatabase(new MilestoneTypeCustomFieldDataModel { espId = 1, rank = 2, customFieldId = 10, milestoneTypeOrGroupId = 3, isMilestone = true });
            r.saveToDatabase(new MilestoneTypeCustomFieldDataModel { espId = 2, rank = 1, customFieldId = 11, milestoneTypeOrGroupId = 3, isMilestone = true });
            r.saveToDatabase(new MilestoneTypeCustomFieldDataModel { espId = 4, rank = 3, customFieldId = 11, milestoneTypeOrGroupId = 3, isMilestone = true });
            var field = r.getMilestoneTypeCustomField(1, true);
            field.fieldName = "Serial";
            r.updateInDatabase(field);
            // espId 2 and espId 4 are both field 11 on type 3. After this call only espId 2
            // remains for that field, leaving espId 2 (rank 1) before espId 1 (rank 2).
            r.deleteDuplicates(3, true, 11, 2);

            var fields = r.getMilestoneTypeCustomFields(3, true);
            Assert.Equal(new[] { 2, 1 }, fields.Select(f => f.espId));
            Assert.Equal("Serial", fields[1].fieldName);
        }

        [Fact]
        public void MilestoneTypeRepo_StoresAndUpdates()
        {
            Clear(typeof(MilestoneTypeDataModel));
            IMilestoneTypeRepo r = new MilestoneTypeRepo();
            r.saveToDatabase(new MilestoneTypeDataModel { id = 3, name = "Install" });
            r.updateInDatabase(new MilestoneTypeDataModel { id = 3, name = "Install", installGuideId = 7 });
            Assert.Equal(7, r.getMilestoneType(3).installGuideId);
            // An id with no row gives null, not an exception.
            Assert.Null(r.getMilestoneType(4));
        }

        [Fact]
        public void PhotoRepo_SavingAgainUpdatesThePhoto()
        {
            Clear(typeof(PhotoQueueDataModel));
            var repo = new PhotoRepo();
            IPhotoQueueRepo r = repo;
            // SavePhotos returns the saved view models with their new Ids. Saving the same Id
            // again must update that row, not add a second one.
            var photo = r.SavePhotos(new List<DeliverablePhotoViewModel> { Photo("a.jpg") }, 3)[0];
            photo.Note = "meter";
            r.SavePhotos(new List<DeliverablePhotoViewModel> { photo }, 3);

            var row = Assert.Single(r.GetPhotosNotUploaded(3));
            Assert.Equal((photo.Id, "meter", 40), (row.Id, row.Note, row.DeliverableId));
            Assert.Equal(new byte[] { 1, 2 }, row.PhotoData);
            Assert.Equal(1, repo.DeleteById(photo.Id));
            Assert.Empty(repo.GetPhotos(40));
        }

        [Fact]
        public void PushNotificationRepo_ReadsNewestFirstAndDeletesByIds()
        {
            Clear(typeof(PushNotificationDataModel));
            IPushNotificationRepo r = new PushNotificationRepo();
            var now = DateTimeOffset.Now;
            r.saveToDatabase(new PushNotificationDataModel { id = 1, srId = 5, sentOn = now.AddHours(-2), message = "a" });
            r.saveToDatabase(new PushNotificationDataModel { id = 2, srId = 6, sentOn = now, message = "b" });
            r.saveToDatabase(new PushNotificationDataModel { id = 3, srId = 5, sentOn = now.AddHours(-1), message = "c" });
            r.updateInDatabase(new PushNotificationDataModel { id = 1, srId = 5, sentOn = now.AddHours(-2), message = "a2" });

            Assert.Equal(new[] { 2, 3, 1 }, r.getPushNotifications(null).Select(n => n.id));
            Assert.Equal(new[] { "c", "a2" }, r.getPushNotifications(5).Select(n => n.message));
            r.deleteByIds(new List<int> { 1, 2 });
            Assert.Equal(3, Assert.Single(r.getPushNotifications(null)).id);
        }

        [Fact]
        public void ServiceRequestRepo_UpsertsBySridAndKeepsTheHash()
        {
            Clear(typeof(ServiceRequestDataModel), typeof(RelatedSrDataModel));
            var r = new ServiceRequestRepo();
            r.SaveServiceRequest(new ServiceRequestDataModel { SRID = 5, json = "v1", milestoneGroupCustomDataHash = "h" }, MyRequests);
            // The save without a list type still upserts onto SRID 5, keeping the MyRequests type
            // and hash "h" while json becomes "v2".
            r.SaveServiceRequest(Sr(5, "v2"));
            var sr = r.GetServiceRequestFromDatabase(5);
            Assert.Equal(("v2", "h", (int)MyRequests), (sr.json, sr.milestoneGroupCustomDataHash, sr.srListType));
            // With retainHash false, the stored hash is overwritten by the new row's null hash.
            r.SaveServiceRequest(Sr(5, "v3"), retainHash: false);
            Assert.Null(r.GetServiceRequestFromDatabase(5).milestoneGroupCustomDataHash);

            r.DeleteById(sr.Id);
            Assert.Empty(r.GetServiceRequestsFromDatabase(SRListType.None));
        }

        [Fact]
        public void TimeBreakdownRepo_StoresUpdatesAndRefreshes()
        {
            Clear(typeof(TimeBreakdownDataModel));
            ITimeBreakdownRepo r = new TimeBreakdownRepo();
            var start = DateTimeOffset.Now.Date;
            r.SaveTimeBreakdown(new TimeBreakdownViewModel { SRID = 5, StartTime = start.AddHours(2), EndTime = start.AddHours(3), Description = "b" });
            r.SaveTimeBreakdown(new TimeBreakdownViewModel { SRID = 5, StartTime = start, EndTime = start.AddHours(2), Description = "a" });
            r.SaveTimeBreakdown(new TimeBreakdownViewModel { SRID = 6, StartTime = start, EndTime = start.AddHours(1), Description = "other" });
            var rows = r.GetAllForSR(5);
            // Rows for SR 5 come in StartTime order, so "a" (at midnight) comes before "b" (at
            // 02:00) even though "b" was saved first.
            Assert.Equal(new[] { "a", "b" }, rows.Select(t => t.Description));
            rows[1].Description = "b2";
            r.SaveTimeBreakdown(rows[1]);
            Assert.Equal("b2", r.GetById(rows[1].Id).Description);
            r.DeleteById(rows[0].Id);
            Assert.Equal("b2", Assert.Single(r.GetAllForSR(5)).Description);
            // Saving a row whose Id was just deleted brings it back, and it returns to its place
            // by StartTime.
            r.SaveTimeBreakdown(rows[0]);
            Assert.Equal(new[] { "a", "b2" }, r.GetAllForSR(5).Select(t => t.Description));

            // The API list replaces SR 5's rows and is returned. SR 6's row must survive.
            var fresh = r.RefreshDataFromAPI(new List<TimeBreakdownViewModel> { new TimeBreakdownViewModel { ApiId = 70, StartTime = start, EndTime = start.AddHours(4) } }, 5);
            Assert.Equal(70, Assert.Single(fresh).ApiId);
            Assert.Single(r.GetAllForSR(6));
        }

        [Fact]
        public void SrListTypes_AreFlagsAndAListRefreshUnsetsOnlyItsFlag()
        {
            Clear(typeof(ServiceRequestDataModel), typeof(RelatedSrDataModel));
            var r = new ServiceRequestRepo();
            r.SaveServiceRequest(Sr(1), MyRequests);
            r.SaveServiceRequest(Sr(2), MyRequests);
            // Saving SR 2 with a second list type adds Archive to its MyRequests flag rather than
            // replacing it, so SR 2 appears in both lists.
            r.SaveServiceRequest(Sr(2), SRListType.Archive);
            r.SaveServiceRequest(Sr(3), SRListType.Archive);
            r.SaveServiceRequest(Sr(4), MyRequests);
            Assert.Equal(new[] { 1, 2, 4 }, SrIds(r.GetServiceRequestsFromDatabase(MyRequests)));
            Assert.Equal(new[] { 2, 3 }, SrIds(r.GetServiceRequestsFromDatabase(SRListType.Archive)));

            var onlyInList = r.updateExistingDbSrsOfType(new List<int> { 1 }, MyRequests);
            Assert.Equal(new[] { 4 }, onlyInList.Values);
            Assert.Equal((int)SRListType.Archive, r.GetServiceRequestFromDatabase(2).srListType);
            Assert.Equal(new[] { 1, 4 }, SrIds(r.GetServiceRequestsFromDatabase(MyRequests)));
        }

        [Fact]
        public void DeleteBySRIdNotInList_DropsTheDoneDeliverablesOfOtherSrs()
        {
            Clear(typeof(ServiceRequestDataModel), typeof(DeliverableDataModel));
            var r = new ServiceRequestRepo();
            r.SaveServiceRequest(Sr(1), MyRequests);
            r.SaveServiceRequest(Sr(2), MyRequests);
            // Action true marks a deliverable still waiting in the queue. SR 2 gets one finished
            // and one pending deliverable.
            foreach (var (srid, pending) in new[] { (1, false), (2, false), (2, true) })
            {
                DbConnectionFactory.Instance.Insert(new DeliverableDataModel { SRID = srid, Action = pending });
            }

            r.DeleteBySRIdNotInList(new List<int> { 1 });
            Assert.Equal(new[] { (1, false), (2, true) }, DbConnectionFactory.Instance.Table<DeliverableDataModel>().ToList().Select(d => (d.SRID, d.Action)).OrderBy(d => d));
            Assert.Equal(new[] { 1, 2 }, SrIds(r.GetServiceRequestsFromDatabase(MyRequests)));
        }

        [Fact]
        public void RelatedSrs_AreReadThroughTheParentAndDroppedWithIt()
        {
            Clear(typeof(ServiceRequestDataModel), typeof(RelatedSrDataModel));
            var r = new ServiceRequestRepo();
            r.SaveServiceRequest(Sr(10), MyRequests);
            r.SaveServiceRequest(Sr(20), MyRequests);
            r.SaveServiceRequest(Sr(11), Related, 10);
            r.SaveServiceRequest(Sr(12), Related, 10);
            // SR 12 is related to both parents, but SR 11 only to parent 10.
            r.SaveServiceRequest(Sr(12), Related, 20);
            Assert.Equal(new[] { 11, 12 }, SrIds(r.GetServiceRequestsFromDatabase(SRListType.None, 10)));

            // Refreshing MyRequests with only SR 20 returns SR 10. SR 11, whose only parent was
            // 10, is deleted, and SR 12 survives through SR 20.
            Assert.Equal(new[] { 10 }, r.updateExistingDbSrsOfType(new List<int> { 20 }, MyRequests).Values);
            Assert.Null(r.GetServiceRequestFromDatabase(11));
            Assert.Equal(new[] { 12 }, SrIds(r.GetServiceRequestsFromDatabase(SRListType.None, 20)));
            Assert.Empty(r.GetChildSrsFromDatabase(10));
        }

        [Fact]
        public void PhotoQueue_KeepsOrderAndSkipsUploadedPhotos()
        {
            Clear(typeof(PhotoQueueDataModel));
            IPhotoQueueRepo r = new PhotoRepo();
            var saved = r.SavePhotos(new List<DeliverablePhotoViewModel> { Photo("1.jpg"), Photo("2.jpg"), Photo("3.jpg") }, 3);
            r.SavePhotos(new List<DeliverablePhotoViewModel> { Photo("other.jpg") }, 4);
            // Photos of deliverable 3 come back in the order they were saved. The photo saved for
            // 4 is not included.
            Assert.Equal(new[] { "1.jpg", "2.jpg", "3.jpg" }, r.GetPhotosNotUploaded(3).Select(p => p.Name));

            r.UpdatePhotoUploadSuccess(saved[1].Id);
            // Saving the same three view models again must not clear the upload mark set just
            // before, so "2.jpg" stays out of the not-uploaded list.
            r.SavePhotos(saved, 3);
            Assert.Equal(new[] { "1.jpg", "3.jpg" }, r.GetPhotosNotUploaded(3).Select(p => p.Name));
            Assert.True(new PhotoRepo().GetPhoto(saved[1].Id).Uploaded);
        }

        [Fact]
        public void CallbackReasons_PutTheDefaultFirst()
        {
            Clear(typeof(CallReasonDataModel));
            ICallbackReasonRepo r = new CallbackReasonRepo();
            r.refreshList(Reasons((3, "Late"), (1, "Other"), (2, "Sick")));

            var withDefault = r.getAll("Sick");
            Assert.Equal("Sick", withDefault[0].myespLabel);
            Assert.Equal(new[] { 1, 3 }, withDefault.Skip(1).Select(o => o.ApiId).OrderBy(i => i));
            Assert.Equal(3, r.getAll("Unknown").Count);
        }

        [Fact]
        public void MilestonesForSr_MatchTheWholeSrId()
        {
            Clear(typeof(MilestoneDataModel));
            IMilestoneRepo r = new MilestoneRepo();
            // "[112,13]" contains the text "12" but not the id 12, so milestone 1 must not match.
            // Milestone 3 matches through forSrIds even though its srId is 7.
            r.saveToDatabase(new MilestoneDataModel { id = 1, srId = 112, forSrIds = "[112,13]" });
            r.saveToDatabase(new MilestoneDataModel { id = 2, srId = 12, forSrIds = "[12]" });
            r.saveToDatabase(new MilestoneDataModel { id = 3, srId = 7, forSrIds = "[7,12]" });

            Assert.Equal(new[] { 2, 3 }, r.getMilestonesForSr(12).Select(m => m.id).OrderBy(i => i));
        }
    }
}

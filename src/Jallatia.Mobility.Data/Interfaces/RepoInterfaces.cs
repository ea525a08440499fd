/*
 * Repository contracts for the app's local store, one interface per stored kind: callback reasons,
 * deliverables and their queue, milestone data, install guides, the photo queue, push
 * notifications, service requests and time breakdowns. Most pair a saveToDatabase with an
 * updateInDatabase and add lookups by id or by an owning SR or milestone. Some work on data models
 * and some on view models, and IDeliverableRepo also converts between the two. In this document
 * ServiceRequestService is the caller of IServiceRequestRepo: it reads cached SR rows, saves new
 * ones and prunes rows by id.
 */
using System.Collections.Generic;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Data.Interfaces
{
    public interface ICallbackReasonRepo
    {
        /// <summary>
        /// Takes the default option as a string, the same type as
        /// IDeviceSettings.callbackDefaultOption.
        /// </summary>
        List<CallbackOptionsModel> getAll(string defaultOption);
        void refreshList(List<CallbackOptionsModel> model);
    }

    public interface IDeliverableRepo
    {
        int AddDeliverableQueue(DeliverableViewModel model);
        /// <summary>
        /// The two overloads differ by their arguments: one takes a deliverable id, the other a
        /// task type id with an SRID; GetDeliverableFromDatabaseById below takes a separate Id.
        /// </summary>
        DeliverableDataModel GetDeliverableFromDatabase(int deliverableId);
        DeliverableDataModel GetDeliverableFromDatabase(int taskTypeId, int SRID);
        DeliverableDataModel GetDeliverableFromDatabaseById(int Id);
        List<DeliverableDataModel> GetDeliverablesForSRIDFromDatabase(int SRID);
        List<DeliverableDataModel> LoadQueue();
        void SaveDeliverable(DeliverableDataModel item);
        DeliverableViewModel SaveDeliverableQueue(DeliverableViewModel model);
        /// <summary>
        /// The two translate methods convert in each direction between DeliverableDataModel and
        /// DeliverableViewModel.
        /// </summary>
        DeliverableViewModel translateDataModelToViewModel(DeliverableDataModel d);
        DeliverableDataModel translateViewModelToDataModel(DeliverableViewModel d);
        bool UpdateActionAfterProcess(int Id);
        int UpdateDeliverableId(DeliverableDataModel item);
    }

    public interface IMilestoneCustomDataLocalRepo
    {
        void deleteFromDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData);
        MilestoneCustomDataLocalDataModel getMilestoneCustomData(int id);
        /// <summary>
        /// Each lookup takes an id together with an isMilestone flag, so one method serves both
        /// milestones and SRs; the ByCustomField variant also narrows the result by a custom field
        /// id.
        /// </summary>
        List<MilestoneCustomDataLocalDataModel> getMilestoneCustomDataForMilestoneOrSr(int milestoneOrSrId, bool isMilestone);
        List<MilestoneCustomDataLocalDataModel> getMilestoneCustomDataForMilestoneOrSrByCustomField(int milestoneOrSrId, bool isMilestone, int customFieldId);
        void saveToDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData);
        void updateInDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData);
    }

    public interface IMilestoneCustomDataRepo
    {
        void deleteFromDatabase(MilestoneCustomDataDataModel milestoneCustomData);
        MilestoneCustomDataDataModel getMilestoneCustomData(int espId, bool isMilestone);
        List<MilestoneCustomDataDataModel> getMilestoneCustomDataForMilestoneOrSr(int milestoneOrSrId, bool isMilestone);
        void saveToDatabase(MilestoneCustomDataDataModel milestoneCustomData);
        void updateInDatabase(MilestoneCustomDataDataModel milestoneCustomData);
    }

    public interface IMilestoneInstallGuideRepo
    {
        MilestoneInstallGuideDataModel getInstallGuide(int id);
        List<MilestoneInstallGuideDataModel> getOpenedInstallGuides();
        void saveToDatabase(MilestoneInstallGuideDataModel installGuide);
        void updateInDatabase(MilestoneInstallGuideDataModel installGuide);
    }

    public interface IMilestoneRepo
    {
        void deleteMilestone(MilestoneDataModel milestone);
        MilestoneDataModel getMilestone(int id);
        List<MilestoneDataModel> getMilestonesForSr(int srId);
        void saveToDatabase(MilestoneDataModel milestone);
        void updateInDatabase(MilestoneDataModel milestone, bool retainHash);
    }

    public interface IMilestoneTypeCustomFieldRepo
    {
        void deleteDuplicates(int milestoneTypeOrGroupId, bool isMilestone, int customFieldId, int keepEspId);
        MilestoneTypeCustomFieldDataModel getMilestoneTypeCustomField(int espId, bool isMilestone);
        List<MilestoneTypeCustomFieldDataModel> getMilestoneTypeCustomFields(int milestoneTypeOrGroupId, bool isMilestone);
        void saveToDatabase(MilestoneTypeCustomFieldDataModel milestoneTypeCustomField);
        void updateInDatabase(MilestoneTypeCustomFieldDataModel milestoneTypeCustomField);
    }

    public interface IMilestoneTypeRepo
    {
        MilestoneTypeDataModel getMilestoneType(int id);
        void saveToDatabase(MilestoneTypeDataModel milestoneType);
        void updateInDatabase(MilestoneTypeDataModel milestoneType);
    }

    public interface IPhotoQueueRepo
    {
        List<PhotoQueueDataModel> GetPhotosNotUploaded(int DBID);
        List<DeliverablePhotoViewModel> SavePhotos(List<DeliverablePhotoViewModel> items, int DBID);
        void UpdatePhotoUploadSuccess(int Id);
    }

    public interface IPushNotificationRepo
    {
        void deleteByIds(List<int> ids);
        /// <summary>
        /// srId is nullable, so a caller may ask without naming an SR.
        /// </summary>
        List<PushNotificationDataModel> getPushNotifications(int? srId);
        void saveToDatabase(PushNotificationDataModel notification);
        void updateInDatabase(PushNotificationDataModel notification);
    }

    public interface IServiceRequestRepo
    {
        /// <summary>
        /// ServiceRequestService reads a cached list by list type and parentSr. Site-history lists
        /// pass the parent SR's id; the other lists pass the default 0.
        /// </summary>
        List<ServiceRequestDataModel> GetServiceRequestsFromDatabase(SRListType srListType, int parentSr = 0);
        ServiceRequestDataModel GetServiceRequestFromDatabase(int srid);
        void DeleteById(int id);
        /// <summary>
        /// ServiceRequestService passes the SRIDs it has just fetched for a list type. It then
        /// deletes, through DeleteById, each key of the returned dictionary and never reads the
        /// values.
        /// </summary>
        Dictionary<int, int> updateExistingDbSrsOfType(List<int> srIds, SRListType srListType, int parentSr = 0);
        /// <summary>
        /// Single-SR saves in ServiceRequestService use these defaults;
        /// updateMilestoneGroupCustomDataHash passes retainHash false after setting the hash on the
        /// row itself.
        /// </summary>
        void SaveServiceRequest(ServiceRequestDataModel item, SRListType srListType = SRListType.None, int parentSr = 0, bool retainHash = true);
    }

    public interface ITimeBreakdownRepo
    {
        void DeleteById(int id);
        List<TimeBreakdownViewModel> GetAllForSR(int srid);
        TimeBreakdownViewModel GetById(int id);
        /// <summary>
        /// Takes and returns view models, along with the SRID they belong to.
        /// </summary>
        List<TimeBreakdownViewModel> RefreshDataFromAPI(List<TimeBreakdownViewModel> models, int SRID);
        void SaveTimeBreakdown(TimeBreakdownViewModel model);
    }
}

// CallbackService imports this namespace; nothing of it is used.
namespace Jallatia.Mobility.Data.Repo { }

/*
 * Declares the service request operations: loading requests locally by id or asynchronously for
 * the current user, archives and site history, translating API responses into view models and
 * saving them locally, and deciding display conditions such as deliverables and window watching
 * from appointment times and status.
 */
namespace Jallatia.Mobility.Interfaces
{
    using Android.Content;
    using Jallatia.Mobility.Data.Models;
    using Jallatia.Mobility.Enums;
    using Jallatia.Mobility.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using static Jallatia.Mobility.Constants.Constants;

    /// <summary>
    /// Processing of ServiceRequest Information.
    /// </summary>
    public interface IServiceRequestService
    {
        ServiceRequestViewModel GetServiceRequestBySRID(int SRID);

        ServiceRequestDataModel GetServiceRequestDataBySRID(int srId);

        Task<List<ServiceRequestViewModel>> GetMyServiceRequest();

        Task<List<ServiceRequestViewModel>> GetServiceRequestArchives();

        Task<List<ServiceRequestViewModel>> GetServiceRequestSiteHistory(int srId);

        bool ShowDeliverables(System.DateTimeOffset apptStartTime, System.DateTimeOffset todaysDateTime);

        bool IsServiceRequestInWindow(int SRID);

        Task<CallbackResponseViewModel> RequestCallback(CallbackViewModel model);

        bool ShowWindowWatching(SRStatus status, System.DateTimeOffset apptStartTime);

        ServiceRequestViewModel translateAnSR(ServiceRequestResponseViewModel SRResponse);

        /// <summary>
        /// Results reach the caller through a ref list, so the implementation may add to it or
        /// replace it outright; both filter flags default to true.
        /// </summary>
        void translateSR(List<ServiceRequestResponseViewModel> apiResponseModel, ref List<ServiceRequestViewModel> retVal, bool milestoneSrs = true, bool includeRecentlyClosedNonMilestone = true);

        Task<ServiceRequestViewModel> GetMyServiceRequestBySRID(int SRID, bool srOnly = false);

        /// <summary>
        /// With the defaults, the record is saved with no list type and a parent request of 0.
        /// </summary>
        void SaveRecordToDatabase(ServiceRequestViewModel serviceRequest, SRListType srListType = SRListType.None, int parentSr = 0);

        Task LoadColorsforSR(ServiceRequestViewModel request);

        Task GetDynamicButtonsForSR(ServiceRequestViewModel request);

        SRStatus ServiceRequestStatus(int SRID);

        Task<bool> VerifyLogin();

        Task<List<ServiceRequestViewModel>> GetMyServiceRequestStaffAug(System.DateTimeOffset date);

        Task<bool> addSrNote(int srId, string body, string noteOption);

        void updateMilestoneGroupCustomDataHash(int srId, string hash);

        /// <summary>
        /// The dictionary is passed by ref, so the implementation may replace the caller's
        /// dictionary as well as add entries to it.
        /// </summary>
        void addSrListToErrorProperties(ref Dictionary<string, string> errorProperties, SRListType srListType);

        Dictionary<string, string> getSrDetailsFields(int index, ServiceRequestViewModel sr);
    }
}

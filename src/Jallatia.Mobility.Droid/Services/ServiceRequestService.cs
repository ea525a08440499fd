/*
 * Fetches service requests from the server through IWebServices and turns each API response into a
 * ServiceRequestViewModel. Each SR then gets its colour, its dynamic buttons and, when closed, its
 * close code, and is cached as JSON through IServiceRequestRepo, keyed by SRID and, for lists, by
 * list type. When IsNetworkConnected is false, or a single-SR fetch fails, the same cached JSON is
 * read back instead. Other methods use IDeviceSettings hours to decide whether deliverables,
 * uploads and window watching apply. They also post callbacks, notes and dynamic API calls, and
 * sort dynamic button actions into dictionaries the caller owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;

namespace Jallatia.Mobility.Services
{
    public class ServiceRequestService : IServiceRequestService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<ServiceRequestViewModel> _errorHandler;
        private readonly IServiceRequestRepo _srRepo;
        private IDeviceSettings _deviceSettings;

        public ServiceRequestService(IWebServices webServices, IErrorhandler<ServiceRequestViewModel> errorHandler, IServiceRequestRepo srRepo, IDeviceSettings deviceSettings)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _srRepo = srRepo;
            _deviceSettings = deviceSettings;
        }

        /// <summary>
        /// Returns null when no row is cached; otherwise it returns the SR as it was when last
        /// saved, since only the stored JSON is read.
        /// </summary>
        public ServiceRequestViewModel GetServiceRequestBySRID(int SRID)
        {
            var data = _srRepo.GetServiceRequestFromDatabase(SRID);
            return data == null ? null : JsonConvert.DeserializeObject<ServiceRequestViewModel>(data.json);
        }

        /// <summary>
        /// Returns the raw row, including milestoneGroupCustomDataHash, which is set on the row
        /// apart from its JSON.
        /// </summary>
        public ServiceRequestDataModel GetServiceRequestDataBySRID(int srId)
        {
            return _srRepo.GetServiceRequestFromDatabase(srId);
        }

        public Task<List<ServiceRequestViewModel>> GetMyServiceRequest()
        {
            return GetServiceRequests("srs", SRListType.MyRequests);
        }

        public Task<List<ServiceRequestViewModel>> GetServiceRequestArchives()
        {
            // An ArchivedRequestPeriod of 30 gives the path srs?archived=true&days=30.
            return GetServiceRequests("srs?archived=true&days=" + _deviceSettings.ArchivedRequestPeriod, SRListType.Archive);
        }

        public Task<List<ServiceRequestViewModel>> GetServiceRequestSiteHistory(int srId)
        {
            // Site history also passes srId as parentSr, so each SR keeps its own cached history
            // list; an srId of 512 gives srs/512/site-history.
            return GetServiceRequests("srs/{srId}/site-history".Replace("{srId}", srId.ToString()), SRListType.SiteHistory, srId);
        }

        public Task<List<ServiceRequestViewModel>> GetMyServiceRequestStaffAug(DateTimeOffset date)
        {
            return GetServiceRequests("srs?staffAug=true&date=" + date.ToLocalDateForStaffAug(), SRListType.StaffAug);
        }

        // A list from the server, saved under its list type; read back from the database while offline.
        // A server error gives one entry that carries the status and message.
        private async Task<List<ServiceRequestViewModel>> GetServiceRequests(string path, SRListType srListType, int parentSr = 0)
        {
            if (!_deviceSettings.IsNetworkConnected)
            {
                // Only this offline path sorts by appointment start; the online list keeps the
                // server's order.
                return _srRepo.GetServiceRequestsFromDatabase(srListType, parentSr)
                    .Select(x => JsonConvert.DeserializeObject<ServiceRequestViewModel>(x.json))
                    .OrderBy(x => x.ApptStartTime)
                    .ToList();
            }
            var response = await _webServices.Get<List<ServiceRequestResponseViewModel>>(path).ConfigureAwait(false);
            if (response == null)
            {
                // A missing response gives null rather than an empty list, so callers see three
                // shapes: null, a single error entry, or the real list.
                return null;
            }
            if (!Common.VerifyHttpStatus(response.StatusCode))
            {
                _errorHandler.ReportError(response.message);
                // The error entry is told apart by a StatusCode other than OK, since translateAnSR
                // sets OK on every translated SR.
                return new List<ServiceRequestViewModel> { new ServiceRequestViewModel { StatusCode = response.StatusCode, ErrorMessage = response.message } };
            }
            var retVal = new List<ServiceRequestViewModel>();
            // With both filters left at true, every SR is kept: milestone SRs through
            // milestoneSrs, and all others through includeRecentlyClosedNonMilestone.
            translateSR(response.Value, ref retVal);
            // The repository receives the SRIDs just fetched. Each key of the dictionary it
            // returns is deleted by id, and the values are never read.
            foreach (var id in _srRepo.updateExistingDbSrsOfType(retVal.Select(x => x.SRID).ToList(), srListType, parentSr).Keys)
            {
                _srRepo.DeleteById(id);
            }
            foreach (var sr in retVal)
            {
                // Details load one SR at a time, with up to three awaited requests per SR. The
                // save comes after the load, so the cached JSON includes colour, buttons and close
                // code.
                await LoadSrDetails(sr).ConfigureAwait(false);
                SaveRecordToDatabase(sr, srListType, parentSr);
            }
            return retVal;
        }

        public async Task<ServiceRequestViewModel> GetMyServiceRequestBySRID(int SRID, bool srOnly = false)
        {
            if (!_deviceSettings.IsNetworkConnected)
            {
                // Offline, the cached copy is returned, which is null when the SR was never saved.
                return GetServiceRequestBySRID(SRID);
            }
            var response = await _webServices.Get<ServiceRequestResponseViewModel>("srs/" + SRID).ConfigureAwait(false);
            if (response == null || !Common.VerifyHttpStatus(response.StatusCode))
            {
                _errorHandler.ReportError(response?.message);
                // On a missing or failed response, the error is reported (with a null message when
                // there was no response) and the cached copy is returned.
                return GetServiceRequestBySRID(SRID);
            }
            var sr = translateAnSR(response.Value);
            // With srOnly set, the bare translation is returned: no colour, buttons or close code
            // are loaded, and the cache is left as it was.
            if (!srOnly)
            {
                await LoadSrDetails(sr).ConfigureAwait(false);
                SaveRecordToDatabase(sr);
            }
            return sr;
        }

        private async Task LoadSrDetails(ServiceRequestViewModel sr)
        {
            await LoadColorsforSR(sr).ConfigureAwait(false);
            await GetDynamicButtonsForSR(sr).ConfigureAwait(false);
            // The close code is requested only when CloseDate is set; a failed call leaves it
            // null.
            if (sr.CloseDate != null)
            {
                var response = await _webServices.Get<APISRCloseCode>("srs/{srId}/close-code".Replace("{srId}", sr.SRID.ToString())).ConfigureAwait(false);
                sr.CloseCode = response?.Value?.closeCode;
            }
        }

        public async Task LoadColorsforSR(ServiceRequestViewModel request)
        {
            var response = await _webServices.Get<APISRColor>("srs/{srId}/color".Replace("{srId}", request.SRID.ToString())).ConfigureAwait(false);
            // A missing response or colour falls back to the same grey that Common uses for Grey.
            request.Color = response?.Value?.color ?? "#757575";
        }

        public async Task GetDynamicButtonsForSR(ServiceRequestViewModel request)
        {
            var response = await _webServices.Get<List<DynamicButtonResponseViewModel>>("srs/{srId}/dynamic-buttons".Replace("{srId}", request.SRID.ToString())).ConfigureAwait(false);
            // Falls back to an empty list, so dynamicButtons is not null after this call.
            request.dynamicButtons = response?.Value ?? new List<DynamicButtonResponseViewModel>();
        }

        // Milestone SRs are kept when milestoneSrs; other SRs when open, or closed and includeRecentlyClosedNonMilestone.
        public void translateSR(List<ServiceRequestResponseViewModel> apiResponseModel, ref List<ServiceRequestViewModel> retVal, bool milestoneSrs = true, bool includeRecentlyClosedNonMilestone = true)
        {
            foreach (var SRResponse in apiResponseModel)
            {
                var sr = translateAnSR(SRResponse);
                // The ?: operator binds last, so a non-milestone SR passes when
                // includeRecentlyClosedNonMilestone is true or when it is still open. With the
                // flag false, an SR with a CloseDate is dropped and one without is kept.
                if (sr.milestoneTypeGroupId != 0 ? milestoneSrs : includeRecentlyClosedNonMilestone || sr.CloseDate == null)
                {
                    retVal.Add(sr);
                }
            }
        }

        public ServiceRequestViewModel translateAnSR(ServiceRequestResponseViewModel SRResponse)
        {
            // ctn, its address and its type are read without null checks; only milestoneTypeGroup
            // may be missing, in which case the group id is 0.
            var ctn = SRResponse.ctn;
            var address = ctn.ctnAddress;
            var ctnType = ctn.ctnType;
            // Parsed once and used for both the end time and the window end time.
            var apptEnd = Common.ConvertDateTimeStringToOffset(SRResponse.apptEnd);
            return new ServiceRequestViewModel
            {
                StatusCode = HttpStatusCode.OK,
                SRID = SRResponse.id,
                Status = (SRStatus)SRResponse.status.statusId,
                ApptStartTime = Common.ConvertDateTimeStringToOffset(SRResponse.apptStart),
                ApptEndTime = apptEnd,
                ApptWindowEndtime = apptEnd,
                CloseDate = OptionalDate(SRResponse.closeDate),
                Onsite = OptionalDate(SRResponse.onsite),
                Offsite = OptionalDate(SRResponse.offsite),
                Address = string.Join(", ", new[] { address.siteAddress1, address.siteAddress2, address.siteCity, $"{address.siteState} {address.siteZip}".Trim() }
                    .Where(x => !string.IsNullOrWhiteSpace(x))),
                Identifier1 = ctn.id,
                Identifier2 = ctn.subject,
                Subject = ctn.subject,
                Description = ctnType.defaultDescription,
                CtnDescription = ctnType.description,
                Notes = ctn.description,
                TechNotes = SRResponse.technicalInfo,
                Tools = ctnType.defaultTools,
                Materials = ctnType.defaultMaterials,
                RmaHandling = ctnType.defaultRmaHandling,
                OtThreshold = ctnType.defaultFeOverageThreshold,
                milestoneTypeGroupId = ctnType.milestoneTypeGroup?.id ?? 0,
                closureRequested = SRResponse.closureRequested,
                closureOffloadingEnabled = ctnType.closureOffloadingEnabled,
                pdfFileName = SRResponse.pdfFileName,
            };
        }

        private static DateTimeOffset? OptionalDate(string date)
        {
            // Blank text gives null rather than the default date, so a null CloseDate is what
            // LoadSrDetails and IsServiceRequestInWindow treat as open.
            return string.IsNullOrEmpty(date) ? (DateTimeOffset?)null : Common.ConvertDateTimeStringToOffset(date);
        }

        public void SaveRecordToDatabase(ServiceRequestViewModel serviceRequest, SRListType srListType = SRListType.None, int parentSr = 0)
        {
            // The whole view model is serialised, so whatever translateAnSR and LoadSrDetails set
            // is what the offline paths read back; the repository's default retainHash of true
            // applies.
            var data = new ServiceRequestDataModel { SRID = serviceRequest.SRID, json = JsonConvert.SerializeObject(serviceRequest), Lastupdated = DateTimeOffset.Now };
            _srRepo.SaveServiceRequest(data, srListType, parentSr);
        }

        public void updateMilestoneGroupCustomDataHash(int srId, string hash)
        {
            // Does nothing when the SR is not cached. Otherwise only the hash changes, saved with
            // retainHash false, and the JSON stays as it was.
            var data = _srRepo.GetServiceRequestFromDatabase(srId);
            if (data != null)
            {
                data.milestoneGroupCustomDataHash = hash;
                _srRepo.SaveServiceRequest(data, SRListType.None, 0, false);
            }
        }

        public void addSrListToErrorProperties(ref Dictionary<string, string> errorProperties, SRListType srListType)
        {
            // Writes the cached SRIDs of that list type, joined by commas, replacing any earlier
            // srList entry; only rows cached with parentSr 0 are read.
            errorProperties["srList"] = string.Join(",", _srRepo.GetServiceRequestsFromDatabase(srListType).Select(x => x.SRID));
        }

        // Deliverables show from UploadHoursBeforeStart hours before the appointment.
        public bool ShowDeliverables(DateTimeOffset apptStartTime, DateTimeOffset todaysDateTime)
        {
            // With UploadHoursBeforeStart at 2 and a 10:00 start, this is true from 08:00 on, with
            // no upper limit.
            return todaysDateTime >= apptStartTime.AddHours(-_deviceSettings.UploadHoursBeforeStart);
        }

        // Photos may be added from UploadHoursBeforeStart hours before the start until UploadHoursAfterClose hours after the close.
        public bool IsServiceRequestInWindow(int SRID)
        {
            var sr = GetServiceRequestBySRID(SRID);
            // Reads the cached SR only, so an SR that is not cached gives false, and an open SR
            // has no end limit. With UploadHoursAfterClose at 24, a close at 17:00 allows uploads
            // until 17:00 the next day.
            return sr != null && ShowDeliverables(sr.ApptStartTime, DateTimeOffset.Now)
                && (sr.CloseDate == null || DateTimeOffset.Now <= sr.CloseDate.Value.AddHours(_deviceSettings.UploadHoursAfterClose));
        }

        // ETAs are sent for a confirmed SR from etaHoursBeforeStart hours before the appointment.
        public bool ShowWindowWatching(SRStatus status, DateTimeOffset apptStartTime)
        {
            // Only Confirmed SRs qualify. With etaHoursBeforeStart at 3 and a 13:00 start, this is
            // true from 10:00, with no upper limit.
            return status == SRStatus.Confirmed && DateTimeOffset.Now >= apptStartTime.AddHours(-_deviceSettings.etaHoursBeforeStart);
        }

        public SRStatus ServiceRequestStatus(int SRID)
        {
            // An SR that is not cached gives the zero value of SRStatus.
            return GetServiceRequestBySRID(SRID)?.Status ?? 0;
        }

        public async Task<bool> VerifyLogin()
        {
            var response = await _webServices.Get<SessionResponseViewModel>("sessions").ConfigureAwait(false);
            // True only for a 2xx answer to the GET on sessions; no response gives false.
            return response != null && Common.VerifyHttpStatus(response.StatusCode);
        }

        public async Task<CallbackResponseViewModel> RequestCallback(CallbackViewModel model)
        {
            var response = await _webServices.Post<object>("srs/{srId}/callbacks".Replace("{srId}", model.srId.ToString()), model).ConfigureAwait(false);
            if (response == null || !Common.VerifyHttpStatus(response.StatusCode))
            {
                _errorHandler.ReportError(response?.message);
                // Failure gives Error true with the server's message, which is null when there was
                // no response; success gives a fresh default CallbackResponseViewModel.
                return new CallbackResponseViewModel { Error = true, ErrorMessage = response?.message };
            }
            return new CallbackResponseViewModel();
        }

        public async Task<bool> addSrNote(int srId, string body, string noteOption)
        {
            var note = new SrNoteModel { body = body, noteOption = noteOption };
            var response = await _webServices.Post<object>("srs/{srId}/notes".Replace("{srId}", srId.ToString()), note).ConfigureAwait(false);
            // True only for a 2xx answer; no response gives false.
            return response != null && Common.VerifyHttpStatus(response.StatusCode);
        }

        // The tabs of Common.srDetailsTabs; -1 (no tabs) gives every field.
        public Dictionary<string, string> getSrDetailsFields(int index, ServiceRequestViewModel sr)
        {
            var tabs = new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { ["Subject"] = sr.Subject, ["Appointment"] = sr.FullDateTime, ["Address"] = sr.Address, ["Type"] = sr.CtnDescription, ["Description"] = sr.Description },
                new Dictionary<string, string> { ["Tools"] = sr.Tools, ["Materials"] = sr.Materials, ["RMA Handling"] = sr.RmaHandling, ["Overage Threshold"] = sr.OtThreshold },
                new Dictionary<string, string> { ["Notes"] = sr.Notes, ["Technical Notes"] = sr.TechNotes, ["Close Code"] = sr.CloseCode },
            };
            // Indexes follow Common.srDetailsTabs. With -1 the three tabs are merged; their keys
            // do not overlap, so ToDictionary never meets a duplicate. Any other index outside 0
            // to 2 throws ArgumentOutOfRangeException, and values may be null where the SR lacks
            // them.
            return index == -1 ? tabs.SelectMany(x => x).ToDictionary(x => x.Key, x => x.Value) : tabs[index];
        }

        public bool processDynamicButtonActions(int srId, int viewId, List<DynamicButtonAction> actions, Dictionary<int, CallbackViewModel> callbackActions, Dictionary<int, ApiCallActionModel> apiCalls)
        {
            // Later actions of the same type overwrite earlier ones for this viewId; types other
            // than callback and apiCall are skipped.
            foreach (var action in actions)
            {
                if (action.type == "callback")
                {
                    // Callback entries are built with allowCancel true, whatever the action says.
                    callbackActions[viewId] = new CallbackViewModel { srId = srId, selectedReasonId = action.selectedReasonId, showOptions = action.showOptions, Text = action.text, allowCancel = true };
                }
                else if (action.type == "apiCall")
                {
                    apiCalls[viewId] = action;
                }
            }
            // The dictionaries belong to the caller and are not cleared, so an entry for viewId
            // left from an earlier call also makes this true. Actions of only unknown types return
            // true only if such an entry exists.
            return callbackActions.ContainsKey(viewId) || apiCalls.ContainsKey(viewId);
        }

        public async Task<bool> DynamicApiCall(ApiCallActionModel model)
        {
            // Posts an empty string body to the action's url; the result is true only for a 2xx
            // answer.
            var response = await _webServices.Post<object>(model.url, "").ConfigureAwait(false);
            return response != null && Common.VerifyHttpStatus(response.StatusCode);
        }
    }
}

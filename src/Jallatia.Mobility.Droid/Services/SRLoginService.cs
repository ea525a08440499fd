/*
 * Runs the login flow for a service request (SR) and the staff-augmentation check-in and check-out
 * against the web API. allowSrLogin turns the device position into a location id, then asks the
 * server for the SR's distance from the site. It refuses only when that distance is over the
 * configured limit, and any missing data or error lets login go ahead. processSRlogin rechecks the
 * locally known SR status, reads the call-handling scenario, and either logs in and caches the
 * returned SR, or reports manual handling or failure. CheckIn and CheckOut send a login or logoff
 * PUT and then rebuild today's state through CheckInGetSRs.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Services
{
    public class SRLoginService : ISRLoginService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<WindowWatcherViewModel> _errorHandler;
        private readonly ILocationService _locationService;
        private readonly IDeviceSettings _settings;
        private readonly IServiceRequestService _srService;

        public SRLoginService(IWebServices webServices, IErrorhandler<WindowWatcherViewModel> errorHandler, ILocationService locationService,
                              IDeviceSettings settings, IServiceRequestService srService)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _locationService = locationService;
            _settings = settings;
            _srService = srService;
        }

        public async Task<bool> verifySRStatus(int SRID)
        {
            var sr = await _srService.GetMyServiceRequestBySRID(SRID);
            // True only when the locally fetched SR is Confirmed; any other status gives false.
            return sr.Status == SRStatus.Confirmed; 
        }

        public async Task<bool> allowSrLogin(int SRID, double latitude, double longitude)
        {  
          try
          {
            var locId = 0;
            // A latitude or longitude of exactly 0 is treated as no position, so locId stays 0 and
            // the check below lets login through.
            if (latitude != 0 && longitude != 0)
            {
                // Arguments go in (longitude, latitude) order to match getlocationId's parameter
                // order.
                locId = await getlocationId(longitude, latitude).ConfigureAwait(false);
            }
                if(locId == 0)
                return true;

            var url = $"srs/{SRID}/distance-from-site?locationId={locId}";
            var response = await _webServices.Get<APIDistance>(url).ConfigureAwait(false);
            // Any unusable distance response allows login rather than blocking it.
            if (response == null || response.StatusCode != HttpStatusCode.OK || response.Value == null)
                return true;

            // The comparison is strict, so a distance equal to the limit is allowed: with a limit
            // of 500, 500 passes and 501 is refused.
            if (response.Value.distance > _settings.srLoginAllowedDistance)
                return false;
                return true;
            }
            catch (Exception ex)
            {
              // Every exception, including one from the location lookup, results in login being
              // allowed.
              return true;
            }
        }

        public async Task<SRLoginReturnOptions> processSRlogin(SRLoginViewModel model)
        {
            //verify first if the SR's status hasn't been changed in the background
            var sr = await _srService.GetMyServiceRequestBySRID(model.SRID);

            // Returns InvalidState before any network call is made.
            if (sr.Status != SRStatus.Confirmed)
                return SRLoginReturnOptions.InvalidState;

            var url = "srs/{SRID}/call-handling-scenario".Replace("{SRID}", model.SRID.ToString()); 

            var result = await _webServices.Get<SRLoginResponse>(url).ConfigureAwait(false);

            if (!Common.VerifyHttpStatus(result.StatusCode) || result.Value == null)
                return SRLoginReturnOptions.Failure;

            var status = result.Value;
            // Scenarios 3 and 4 log in automatically, 1 and 2 leave it to the user (Manual), and
            // any other id falls through to Failure.
            if (status.id == 3 || status.id == 4) //Login or Sound Alarm
            {
                url = "srs/{SRID}/login".Replace("{SRID}", model.SRID.ToString());
                // The login PUT carries an empty string as its body.
                var response = await _webServices.Put<ServiceRequestResponseViewModel>(url, "").ConfigureAwait(false);
                if (!Common.VerifyHttpStatus(response.StatusCode) || response.Value == null)
                    return SRLoginReturnOptions.Failure;

                //while it's deprecated, it gets loaded locally for performance, saves us from pinging the server twice to verify status in and out
                try
                {
                    // Colors and dynamic buttons are loaded onto the translated model before it is
                    // saved. Errors here are swallowed so that Success still comes back once the
                    // server login has succeeded.
                    var autosrmodel = _srService.translateAnSR(response.Value);
                
                    await _srService.LoadColorsforSR(autosrmodel).ConfigureAwait(false);
                    await _srService.GetDynamicButtonsForSR(autosrmodel).ConfigureAwait(false);
                    _srService.SaveRecordToDatabase(autosrmodel, SRListType.None, 0);
                }
                catch { }
                
                return SRLoginReturnOptions.Success;
            }
            else if (status.id == 1 || status.id == 2)// CheckIn or Login
            {
                return SRLoginReturnOptions.Manual;
            }

            return SRLoginReturnOptions.Failure;
        }

        public async Task<CheckInViewModel> CheckInGetSRs()
        {
            var retVal = new CheckInViewModel();
            var srs = await _srService.GetMyServiceRequestStaffAug(DateTimeOffset.Now);
            // Keeps only SRs whose appointment start falls on today's date.
            var sr = srs.Where(p => p.ApptStartTime.Date.CompareTo(DateTimeOffset.Now.Date) == 0);
            ServiceRequestViewModel srModel = new ServiceRequestViewModel();

            if (!sr.Any())
            {
                retVal.status = StaffAugStatus.nosr;
                retVal.message = "There is no record for the current day";
                return retVal;
            }
            if(sr.Count() == 1)
            {
                srModel = sr.FirstOrDefault();
            }
            else
            {
                // With several SRs today the highest SRID wins, e.g. SRIDs 101 and 105 give 105.
                var max = sr.Max(p => p.SRID);
                srModel = sr.FirstOrDefault(p => p.SRID == max);
            }
            // Confirmed leads to check-in, InProgress leads to check-out, and any other status
            // counts as closed.
            if (srModel.Status == SRStatus.Confirmed)
                retVal.status = StaffAugStatus.checkin;
            else if (srModel.Status == SRStatus.InProgress) 
                retVal.status = StaffAugStatus.checkout;
            else
            {
                retVal.status = StaffAugStatus.closed;
                retVal.message = "";
            }
            retVal.SRID = srModel.SRID;
            retVal.checkIntime = "";
            if (srModel.Onsite != null)
            {
                // Produces "MM-dd-yyyy onsiteTime - offsiteTime" in local time; with no Offsite
                // value the text ends in " - ".
                retVal.checkIntime = (srModel.Onsite == null? "" : srModel.Onsite.Value.ToLocalTime().ToString("MM-dd-yyyy")+" " + srModel.Onsite.Value.ToLocalTime().toTimeDisplay()) + " - " + (srModel.Offsite==null?"": srModel.Offsite.Value.ToLocalTime().toTimeDisplay());
            }
            return retVal;
        }

        /// <summary>
        /// Resolves a position to a server location id. It returns 0 when SendLocation throws, when
        /// the status is not OK, or when no value comes back, and callers treat 0 as "no location".
        /// </summary>
        private async Task<int> getlocationId(double longitude, double latitude)
        {
            var model = new LocationViewModel(latitude, longitude);
            IServiceResponse<LocationViewModel> result;
            try
            {
                result = await _locationService.SendLocation(model);
            }
            catch
            {
                return 0;
            }

            if (result.StatusCode == HttpStatusCode.OK && result.Value!=null)
            {
                return result.Value.id;
            }
            return 0;
        }
		/// <summary>
		/// Returns the refreshed check-in state only on an exact 200 OK from the login PUT,
		/// otherwise null.
		/// </summary>
		public async Task<CheckInViewModel> CheckIn(int SRID)
		{
            string url = "srs/{SRID}/login".Replace("{SRID}", SRID.ToString());

            var result = await _webServices.Put<ServiceRequestResponseViewModel>(url, "");
            if (result.StatusCode == HttpStatusCode.OK)
            {
                var model = new CheckInViewModel();
                return await CheckInGetSRs();
            }
			return null;
		}

		public async Task<CheckInViewModel> CheckOut(int SRID)
		{
			// The logoff body marks the request as staff-augmentation; on 200 OK the state is
			// rebuilt as in CheckIn, otherwise null is returned.
			string url = "srs/{srId}/logoff".Replace("{srId}", SRID.ToString());
			var checkOutModel = new CheckOutViewModel();
			checkOutModel.staffAug = true;
			var result = await _webServices.Put<ServiceRequestResponseViewModel>(url, checkOutModel).ConfigureAwait(false);
			if (result.StatusCode == HttpStatusCode.OK)
			{
                return await CheckInGetSRs();
            }
			return null;
		}

	}
}

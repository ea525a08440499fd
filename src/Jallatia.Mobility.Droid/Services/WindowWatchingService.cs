/*
 * Turns a window-watching answer for a service request into ETA calls to the web API and reports
 * the outcome as a WindowWatchingResponseOptions value. processWindowWatching checks connectivity,
 * resolves a location id from the model's coordinates through ILocationService, and then
 * dispatches on the chosen option. Each handler ends in one of two ways: it posts an ETA through
 * sendETA, or it compares a server-calculated ETA with the appointment end time against a
 * configured threshold. Non-OK HTTP statuses become failure rather than exceptions, and the
 * model's locationId is overwritten when coordinates are present.
 */
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.ViewModels;
using System.Threading.Tasks;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using System;
using System.Net;

namespace Jallatia.Mobility.Services
{

    public class WindowWatchingService : IWindowWatcherService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<WindowWatcherViewModel> _errorHandler;
        private readonly ILocationService _locationService;
        private readonly IDeviceSettings _settings;

        public WindowWatchingService(IWebServices webServices, IErrorhandler<WindowWatcherViewModel> errorHandler, ILocationService locationService, IDeviceSettings settings)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _locationService = locationService;
            _settings = settings;
        }

        public async Task<WindowWatchingResponseOptions> processWindowWatching(WindowWatcherViewModel model)
        {
            // Offline is returned before any network call, so no location lookup or ETA post
            // happens without a connection.
            if (!_settings.IsNetworkConnected)
                return WindowWatchingResponseOptions.Offline;

            // The lookup is skipped when either coordinate is exactly zero, and locationId then
            // keeps the value the model already had. The lookup runs before the option checks, so
            // it also happens for notGoing.
            if (model.latitude != 0 && model.longitude != 0)
            {
                //location is populated on watching window view
                model.locationId = await locationId(model.longitude, model.latitude).ConfigureAwait(false);
            }

            if (model.option == WindowWatchingOptions.notGoing)
                return WindowWatchingResponseOptions.NotGoing;

            if (model.option == WindowWatchingOptions.arrivingAfter)
            {
                return await processArrivingAfter(model).ConfigureAwait(false);

            }

            if (model.option == WindowWatchingOptions.onTime)
            {
                return await processOnTime(model).ConfigureAwait(false);
            }

            if (model.option == WindowWatchingOptions.onMyWay)
            {
                return await processOnMyWay(model).ConfigureAwait(false);
            }
            // Reached only when the option matches none of the four handled values.
            return WindowWatchingResponseOptions.failure;
        }

        /// <summary>
        /// Posts the appointment end time as the ETA, attaching the location id only when one was
        /// resolved (positive).
        /// </summary>
        private async Task<WindowWatchingResponseOptions> processArrivingAfter(WindowWatcherViewModel model)
        {            
            var item = new ETAViewModel();
           
            if (model.locationId>0)
            {
            item.locationId = model.locationId;
            }

            var qStr =  model.apptEndTime.ToApiQueryString();

            item.eta = qStr;

            return await sendETA(item,model.SRID).ConfigureAwait(false);
        }

        private async Task<WindowWatchingResponseOptions> processOnTime(WindowWatcherViewModel model)
        {
            //arriving early onTime button just sendsb with location id if they have one
            if (model.locationId > 0)
            {
                // With a location, the server-calculated ETA decides. failure and OutofRange pass
                // through unchanged, and any other result is reported as success.
                var r = await sendETAOnTime(model).ConfigureAwait(false);
                if (r == WindowWatchingResponseOptions.failure || r == WindowWatchingResponseOptions.OutofRange)
                {
                    return r;
                }
                else
                    return WindowWatchingResponseOptions.success;
            }

            // Without a location, the appointment end time is posted directly as the ETA.
            var qStr = model.apptEndTime.ToApiQueryString();

            var item = new ETAViewModel { eta = qStr };
            return await sendETA(item, model.SRID).ConfigureAwait(false);
        }

        private async Task<WindowWatchingResponseOptions> processOnMyWay(WindowWatcherViewModel model)
        {
            // The locationId helper returns 0 when the lookup throws or the response is not
            // usable, so those cases end here too.
            if (model.locationId == 0)
            {
                return WindowWatchingResponseOptions.NoLocationAvailable;
            }
            return await sendETACalc(model).ConfigureAwait(false);
        }
        private async Task<WindowWatchingResponseOptions> sendETACalc(WindowWatcherViewModel model)
        {
            var item = new CalculateETAViewModel { locationId = model.locationId };

            // The location id travels both in the query string and in the posted body.
            var endUrl = "srs/{SRID}/eta-calculated?locationId={locId}".Replace("{SRID}", model.SRID.ToString());
            endUrl = endUrl.Replace("{locId}", model.locationId.ToString());

            var response = await _webServices.Post<WindowWatcherViewModel>(endUrl, item).ConfigureAwait(false);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                //get local time from api to set new eta
                var dtOffset = Common.ConvertDateTimeStringToOffset(response.Value.eta);

                // For example, a server ETA of 10:45 against an appointment end of 10:00 gives 45
                // minutes. A threshold of 30 returns OutofRange and a threshold of 60 returns
                // success. This method uses >=, while sendETAOnTime uses strict >. A difference
                // exactly equal to the threshold is therefore OutofRange here but not there.
                var timeDiff = dtOffset - model.apptEndTime;
                var minutes = timeDiff.TotalMinutes;
                // window watching if they are g.t. by the end of the city here else 
                if (minutes >= _settings.windowWatchingCallBackThreshold)
                {
                    //call back
                    return WindowWatchingResponseOptions.OutofRange;
                }
                else
                {
                    //they are on the way
                    return WindowWatchingResponseOptions.success;
                }
            }
            else
                return WindowWatchingResponseOptions.failure;

        }

        private async Task<WindowWatchingResponseOptions> sendETAOnTime(WindowWatcherViewModel model)
        {
            var item = new CalculateETAViewModel { locationId = model.locationId };

            var endUrl = "srs/{SRID}/eta-calculated?locationId={locId}".Replace("{SRID}", model.SRID.ToString());
            endUrl = endUrl.Replace("{locId}", model.locationId.ToString());

            // Same endpoint as sendETACalc, but read with GET instead of POST.
            var response = await _webServices.Get<WindowWatcherViewModel>(endUrl).ConfigureAwait(false);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                //get local time from api to set new eta
                var dtOffset = Common.ConvertDateTimeStringToOffset(response.Value.eta);

                // Within the threshold, the appointment end time, not the server ETA, is what gets
                // submitted through sendETA. Past the threshold, nothing is posted.
                var timeDiff = dtOffset - model.apptEndTime;
                var minutes = timeDiff.TotalMinutes;
                // window watching if they are g.t. by the end of the city here else 
                if (minutes > _settings.windowWatchingCallBackThreshold)
                {
                    //call back
                    return WindowWatchingResponseOptions.OutofRange;
                }
                else
                {
                    //they are on time let's just submit with mytechs eta                    
                    return await sendETA(new ETAViewModel { eta = model.apptEndTime.ToApiQueryString()}, model.SRID).ConfigureAwait(false);
                }
            }
            else
                return WindowWatchingResponseOptions.failure;

        }

        /// <summary>
        /// Only HttpStatusCode.OK counts as success; any other status, including other 2xx codes,
        /// maps to failure.
        /// </summary>
        private async Task<WindowWatchingResponseOptions> sendETA(ETAViewModel model, int SRID)
        {
            var endUrl = "srs/{SRID}/eta".Replace("{SRID}", SRID.ToString());
            
            var response = await _webServices.Post<WindowWatcherViewModel>(endUrl, model).ConfigureAwait(false);
            if(response.StatusCode == HttpStatusCode.OK)
            {
                return WindowWatchingResponseOptions.success;
            }
            else
                return WindowWatchingResponseOptions.failure;

        }

        /// <summary>
        /// Registers the coordinates through SendLocation and returns the id the server assigns.
        /// The parameters arrive as longitude, latitude, while the view model constructor takes
        /// latitude first. Any exception, a non-OK status or a null body all yield 0, which callers
        /// treat as "no location".
        /// </summary>
        private async Task<int> locationId(double longitude, double latitude)
        {
            var model = new LocationViewModel(latitude, longitude);
            
            IServiceResponse<LocationViewModel> response;
            try
            {
                 response = await _locationService.SendLocation(model);
            }
            catch
            {
                return 0;
            }

            if (response.StatusCode == HttpStatusCode.OK && response.Value != null)
            {
                return response.Value.id;
            }
            else
                return 0;

        }       
    }
}

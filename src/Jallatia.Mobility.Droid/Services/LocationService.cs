/*
 * Posts a device location to the mobility save-location endpoint and hands the server's response
 * back to the caller. When the status check fails, the response message is passed to the error
 * handler, but the same response is still returned.
 */
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Jallatia.Mobility.Helpers;

namespace Jallatia.Mobility.Services
{
    public class LocationService : ILocationService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<object> _errorHandler;

        public LocationService(IWebServices webServices , IErrorhandler<object> errorHandler)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
        }

        public async Task<IServiceResponse<LocationViewModel>> SendLocation(LocationViewModel model)
        {

            var response = await _webServices.Post<LocationViewModel>("mobility/save-location", model).ConfigureAwait(false);
            if (!Common.VerifyHttpStatus(response.StatusCode))
            {
                _errorHandler.ReportError(response.message);
            }
            // The response is returned even after an error report, so callers must check
            // StatusCode and Value themselves.
            return response;

        }

    }
}

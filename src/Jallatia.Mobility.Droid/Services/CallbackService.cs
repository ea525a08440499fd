/*
 * Fetches callback reasons from the web API into the local repo, and reads them back from that
 * repo. loadCallBack has to run first for the repo to hold any reasons. getCallbackOptions only
 * reads what is stored, passing the device's default option setting to the repo.
 */
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Repo;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jallatia.Mobility.Services
{
    public class CallbackService : ICallbackService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<CallbackViewModel> _errorHandler;
        ICallbackReasonRepo callbackRepo;
        private IDeviceSettings _settings;
        public CallbackService(IWebServices webServices, IErrorhandler<CallbackViewModel> errorHandler, ICallbackReasonRepo repo, IDeviceSettings settings)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            callbackRepo = repo;
            _settings = settings;
        }

        public List<CallbackOptionsModel> getCallbackOptions()
        {
            return callbackRepo.getAll(_settings.callbackDefaultOption);
        }

        public async Task loadCallBack()
        {
            var response = await _webServices.Get<List<CallbackOptionsModel>>("callbacks/reasons").ConfigureAwait(false);
            // On a null response or a status that VerifyHttpStatus rejects, the repo keeps its
            // current list and the message, if there is one, goes to the error handler.
            if (response == null || !Common.VerifyHttpStatus(response.StatusCode))
            {
                _errorHandler.ReportError(response?.message);
                return;
            } 
            // A successful response with no body also leaves the stored list as it was.
            if(response.Value != null)
            {
                callbackRepo.refreshList(response.Value);
            }
            
        }
    }
}

/*
 * Signs a user in by posting credentials to "sessions", stores the username, password and token,
 * then loads app settings from "mobility/settings" into the shared device settings. Login drives
 * the whole flow: an offline check, the post, status handling, SaveUserInfo, RefreshSettings, the
 * callback load and an optional device-info post. RefreshSettings can move the shared HTTP client
 * to another host, after which Login clears the token and runs again against that host. Failures
 * are reported through the error handler and also returned as a view model carrying the status
 * code and message.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Services
{
    public class AuthenticationService : IAuthenticationService
    {
                private readonly IErrorhandler<LoginResponseViewModel> _errorHandler;
        private readonly IWebServices _webServices;
        IDeviceSettings _deviceSettings;
        ICallbackService _callBack;

        public AuthenticationService(IWebServices webServices, IErrorhandler<LoginResponseViewModel> errorHandler, IDeviceSettings deviceSettings, ICallbackService callBackService)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _deviceSettings = deviceSettings;
            _callBack = callBackService;
        }

        /// <summary>
        /// Returns null only when the post yields no response. Otherwise the returned view model
        /// always has StatusCode set, and its message explains any failure.
        /// </summary>
        public async Task<LoginResponseViewModel> Login(string username, string password, bool quickLogin, DeviceInfoViewModel deviceInfo = null)
        {
            // When offline, no request is made. The result uses 500, the same status the web layer
            // gives to transport exceptions, so callers see both as a connection failure.
            if (!_deviceSettings.IsNetworkConnected) {

                var errorResponse = new LoginResponseViewModel()
                {
                    StatusCode = HttpStatusCode.InternalServerError,
                    message = "Currently offline",

                };
                _errorHandler.ReportError(errorResponse.message);
                return errorResponse;
            }

			// "sessions" is the only location the web layer posts to without a stored token, and
			// it is excluded from the 401 re-login retry. A rejected sign-in therefore never
			// starts another sign-in inside the web layer.
			var loginDetails = new LoginViewModel { username = username, password = password };
			var response = await _webServices.Post<LoginResponseViewModel>("sessions", loginDetails).ConfigureAwait(false);

            if (response == null) {
                return null;
            }

            // On success the href arrives inside the deserialized body. On failure the web layer
            // returns no Value and puts any href from the error body on the response itself, so
            // both places are checked.
            var href = "";

            if (response.Value != null)
            {
                href = response.Value.href;
            }else if(response.href != null){
                href = response.href;
            }

			switch (response.StatusCode)
			{
				// A 500 also stands for a transport exception in the web layer. The reported text
				// is that lower-level message, while the returned model says "Unable to connect".
				case HttpStatusCode.InternalServerError:
                    response.Value = new LoginResponseViewModel()
					{
						StatusCode = response.StatusCode,
						message = "Unable to connect",
                        href = href
					};
					_errorHandler.ReportError(response.message);
					return response.Value;

				case HttpStatusCode.OK:
					break;
				// Any other non-OK status is treated as rejected credentials. The token and the
				// stored username and password are all cleared. The server message loses its
				// ##...## spans, so "Bad ##ref## login" becomes "Bad  login".
				default:
					ClearCredentials(false);

                    response.Value = new LoginResponseViewModel() 
                    { 
                        StatusCode = response.StatusCode,

                        message = response.message.RemoveReference(),
                        href = href
                    };
					_errorHandler.ReportError(response.message);
					return response.Value;
			}

            // This order is needed: the web layer refuses a Get while the token is empty, so the
            // token must be saved and set on the client before settings are requested.
            SaveUserInfo(username, password, response.Value.token, quickLogin);

            int returnValue = await RefreshSettings();

            switch (returnValue) {

                // -1 means the client now points at a new host. The old token is dropped and the
                // whole login runs again there with the same arguments, and the inner call does
                // the callback load and device-info post.
                case -1:
                    ClearCredentials(true);
                    return await Login(username, password, quickLogin, deviceInfo);

                // 0 does not fail the login: the token stays saved and the flow continues. The
                // returned model keeps the "Unable to refresh App settings" message, but its
                // status is set to the HTTP status again below.
                case 0:
                    response.Value.StatusCode = response.StatusCode;
                    response.Value.message = "Unable to refresh App settings";
                    _errorHandler.ReportError(response.Value.message);
                    break;
            }


            response.Value.isStaffAug = IsFEStaffAug();

            // The callback load is awaited before the device-info post, and both happen only after
            // settings have been handled.
            await _callBack.loadCallBack();

            if (deviceInfo != null)
            {
                await _webServices.Post<DeviceInfoViewModel>("mobility/device-info", deviceInfo);
            }
            response.Value.StatusCode = response.StatusCode;


            return response.Value;
        }

        /// <summary>
        /// The result reflects only whether the server answered 204. The local token is cleared
        /// either way, while the username and password stay stored.
        /// </summary>
        public async Task<bool> Logout()
        {
            bool logout = await _webServices.Delete("sessions").ConfigureAwait(false);
            ClearCredentials(true);

            return logout;
        }

        /// <summary>
        /// Returns 1 when settings were applied, 0 when they could not be fetched or any value
        /// failed to parse, and -1 when the server named a different host.
        /// </summary>
        public async Task<int> RefreshSettings() {
            var settings = await RetrieveSettings();

            if (settings == null) {
                return 0;
            }
            /*Check if server has updated us and we need to switch the url*/
			if (HttpClientInstance.Client.BaseAddress.Host != settings.ESP_HOST && !String.IsNullOrEmpty(settings.ESP_HOST))
			{
				HttpClientInstance.updateUrl("https://" + settings.ESP_HOST + "/api/v1/");
				return -1;
			}

            // All values must parse before any is stored, so a single bad field leaves every
            // device setting unchanged. For example, MOBILITY_ARCHIVE_DAYS "30" parses, but
            // "thirty" makes the method return 0.
            if (!int.TryParse(settings.MOBILITY_UPLOAD_HOURS_BEFORE_START, out int uploadBeforeStart) ||
                !int.TryParse(settings.MOBILITY_UPLOAD_HOURS_AFTER_CLOSE, out int uploadAfterEnd) ||
                !int.TryParse(settings.MOBILITY_ADDITIONAL_TASK_TYPE, out int additionalTaskType) ||
                !int.TryParse(settings.MOBILITY_ARCHIVE_DAYS, out int archivedRequestPeriod) ||
                !int.TryParse(settings.PUSH_NOTIFICATION_DAYS, out int pushNotificationDays) ||
                !int.TryParse(settings.PUSH_NOTIFICATION_LIMIT, out int pushNotificationLimit) ||
                !int.TryParse(settings.MIN_SUPPORTED_ANDROID, out int minSupportedAndroid) ||
                !int.TryParse(settings.MIN_SUPPORTED_IOS, out int minSupportedIos) ||
                !double.TryParse(settings.MOBILITY_LOGIN_ALLOWED_DISTANCE, out double allowedLoginDistance) ||
                !double.TryParse(settings.MOST_RECENT_VERSION_ANDROID, out double mostRecentVersionAndroid) ||
                !double.TryParse(settings.MOST_RECENT_VERSION_IOS, out double mostRecentVersionIos) ||
                !bool.TryParse(settings.MOST_RECENT_VERSION_ANDROID_REQUIRED, out bool mostRecentVersionAndroidRequired) ||
                !bool.TryParse(settings.MOST_RECENT_VERSION_IOS_REQUIRED, out bool mostRecentVersionIosRequired)
                )
            {
                return 0;
            }

            _deviceSettings.UploadHoursBeforeStart = uploadBeforeStart;
            _deviceSettings.UploadHoursAfterClose = uploadAfterEnd;
            _deviceSettings.additionalTaskTypeId = additionalTaskType;
            _deviceSettings.ArchivedRequestPeriod = archivedRequestPeriod;
            _deviceSettings.pushNotificationDays = pushNotificationDays;
            _deviceSettings.pushNotificationLimit = pushNotificationLimit;
            _deviceSettings.minSupportedAndroid = minSupportedAndroid;
            _deviceSettings.minSupportedIos = minSupportedIos;
            _deviceSettings.srLoginAllowedDistance = allowedLoginDistance;
            _deviceSettings.mostRecentVersionAndroid = mostRecentVersionAndroid;
            _deviceSettings.mostRecentVersionIos = mostRecentVersionIos;
            _deviceSettings.mostRecentVersionAndroidRequired = mostRecentVersionAndroidRequired;
            _deviceSettings.mostRecentVersionIosRequired = mostRecentVersionIosRequired;

            // These strings and the function flag are copied without parsing, so they can never be
            // the cause of a 0 result.
            _deviceSettings.addtionalTaskTypeDescription = settings.MOBILITY_ADDITIONAL_TASK_TYPE_DESCRIPTION;
            _deviceSettings.addtionalTaskTypeDirections = settings.MOBILITY_ADDITIONAL_TASK_TYPE_DIRECTIONS;

            _deviceSettings.hasFunction47 = settings.HAS_FUNCTION_47;

            return 1;
        }

        private bool IsFEStaffAug() {
            return false;
        }


        private async Task<AppSettings> RetrieveSettings()
        {
            var response = await _webServices.Get<AppSettings>("mobility/settings").ConfigureAwait(false);
            // Any non-OK status becomes null, which RefreshSettings turns into 0.
            return response.StatusCode != HttpStatusCode.OK ? null : response.Value;
        }

        /// <summary>
        /// The stored username, password and quick-login flag are what WebServices.RetryLogin
        /// reuses to sign in again after a 401.
        /// </summary>
        private void SaveUserInfo(string username, string password, string token, Boolean quickLogin)
        {
            _deviceSettings.Username = username;
            _deviceSettings.Password = password;
            _deviceSettings.Token = token;
            _deviceSettings.QuickLogin = quickLogin;
            HttpClientInstance.SetToken(token);
        }

        /// <summary>
        /// tokenOnly true keeps the username and password for a later sign-in. false wipes them as
        /// well.
        /// </summary>
        private void ClearCredentials(bool tokenOnly)
        {
           

            _deviceSettings.Token = "";
            HttpClientInstance.ClearToken();
            if (!tokenOnly)
            {
                _deviceSettings.Username = "";
                _deviceSettings.Password = "";
            }
        }

        /// <summary>
        /// Throws a plain Exception on a missing or non-OK response. The web layer gives null when
        /// no token is stored, so this fails whenever the user is signed out.
        /// </summary>
        public async Task<int> getUserId()
        {
            var location = "sessions";
            var response = await _webServices.Get<SessionResponseViewModel>(location).ConfigureAwait(false);

            if (response == null || response.StatusCode != HttpStatusCode.OK) {
                throw new Exception();
            }

            return response.Value.id;
        }
    }
}

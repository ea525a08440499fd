/*
 * Wraps the shared HttpClientInstance client in typed Get, Post, Put, Patch and Delete calls that
 * return ServiceResponse objects instead of throwing. Every call except a post to "sessions" needs
 * a stored token. A 401 on any other location triggers one silent re-login with the stored
 * credentials and a single repeat of the request. GetResponse turns every HTTP reply into a
 * response: it deserializes the body on success and reads a message and href from the JSON error
 * body on failure. Transport exceptions become 500 responses carrying the exception text.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Microsoft.AppCenter.Crashes;
using Ninject;
using Newtonsoft.Json;

namespace Jallatia.Mobility.Services
{
    public class WebServices : IWebServices
    {
        IDeviceSettings _deviceSettings;
        public WebServices(IDeviceSettings deviceSettings)
        {
            _deviceSettings = deviceSettings;
        }

        #region IWebServices
        /// <summary>
        /// Returns null when no token is stored. Otherwise the request runs at most twice: once,
        /// plus one repeat after a successful re-login on 401.
        /// </summary>
        public async Task<IServiceResponse<T>> Get<T>(string location)
        {
            if (_deviceSettings.Token.Length == 0)
            {
                return null;
            }
            var response = await this.GetRequest<T>(location).ConfigureAwait(false);

            if (await shouldRetryRequest(response.StatusCode, location))
            {
                response = await this.GetRequest<T>(location).ConfigureAwait(false);
            }

            return response;
        }

        /// <summary>
        /// Succeeds only on 204 No Content. A missing token, an exception or any other status gives
        /// false, with no 401 retry.
        /// </summary>
        public async Task<bool> Delete(string location)
        {
            if (_deviceSettings.Token.Length == 0)
            {
                return false;
            }
            HttpResponseMessage message;
            try
            {
                message = await HttpClientInstance.Client.DeleteAsync(location).ConfigureAwait(false);
            }
            catch(Exception)
            {
                return false;
            }

            return (message.StatusCode == HttpStatusCode.NoContent);
        }

        /// <summary>
        /// "sessions" may be posted without a token because it is the sign-in call itself. A status
        /// equal to validErrorStatus is treated like success, so its body is deserialized into T.
        /// </summary>
        public async Task<IServiceResponse<T>> Post<T>(string location, object viewModel, bool changeToPatch = false, HttpStatusCode? validErrorStatus = null)
        {
            if (_deviceSettings.Token.Length == 0 && location != "sessions") {
                return null;
            }
            // The JSON is serialized once and reused if the request is repeated after a re-login.
            string json = JsonConvert.SerializeObject(viewModel);

            var response = await this.PostRequest<T>(location, json, changeToPatch, validErrorStatus).ConfigureAwait(false);
            
            if (await shouldRetryRequest(response.StatusCode, location))
            {
                response = await this.PostRequest<T>(location, json, changeToPatch, validErrorStatus).ConfigureAwait(false);
            }

            return response;
        }

        /// <summary>
        /// Same token check and single retry as Get, sending the model as a JSON body.
        /// </summary>
        public async Task<IServiceResponse<T>> Put<T>(string location, object viewModel)
        {
            if (_deviceSettings.Token.Length == 0)
            {
                return null;
            }

            string json = JsonConvert.SerializeObject(viewModel);
            var response = await this.PutRequest<T>(location, json).ConfigureAwait(false);

            if (await shouldRetryRequest(response.StatusCode, location))
            {
                response = await this.PutRequest<T>(location, json).ConfigureAwait(false);
            }

            return response;
        }

        /// <summary>
        /// Uses a real PATCH request, unlike Post with changeToPatch, which sends a POST that
        /// carries an override header.
        /// </summary>
        public async Task<IServiceResponse<T>> Patch<T>(string location, object viewModel)
        {
            if (_deviceSettings.Token.Length == 0)
            {
                return null;
            }

            string json = JsonConvert.SerializeObject(viewModel);
            var response = await this.PatchRequest<T>(location, json).ConfigureAwait(false);

            if (await shouldRetryRequest(response.StatusCode, location))
            {
                response = await this.PatchRequest<T>(location, json).ConfigureAwait(false);
            }

            return response;
        }

		/// <summary>
		/// A retry is allowed only for a 401 on a location other than "sessions". Because sign-in
		/// itself posts to "sessions", a failed re-login cannot start another one.
		/// </summary>
		private async Task<bool> shouldRetryRequest(HttpStatusCode statusCode, string location)
		{
			if (statusCode == HttpStatusCode.Unauthorized && location != "sessions") {

				if (await RetryLogin().ConfigureAwait(false)) {
					return true;
				}
				// When re-login fails, the failure is recorded and the caller gets the original
				// 401 response.
				returnToLogin();
				return false;
			}

			return false;
		}

		/// <summary>
		/// Resolves the concrete AuthenticationService from the app container and signs in with the
		/// stored credentials. A non-empty token in the result counts as success, and that Login
		/// call also saves the new token on the client.
		/// </summary>
		private async Task<bool> RetryLogin()
		{
			var authenticationServices = Jallatia.Mobility.Droid.App.Container.Get<AuthenticationService>();
			var loginData = await authenticationServices.Login(_deviceSettings.Username, _deviceSettings.Password, _deviceSettings.QuickLogin)
				.ConfigureAwait(false);

			return loginData != null && !string.IsNullOrEmpty(loginData.token);

		}


		private async Task<IServiceResponse<T>> GetRequest<T>(string location)
        {
            HttpResponseMessage message;
            try
            {
                message = await HttpClientInstance.Client.GetAsync(location).ConfigureAwait(false);
            }
            catch(Exception e)
            {
                // Transport failures, such as no connection or a timeout, become a 500 with the
                // exception text as the message, so callers never see the exception thrown.
                return new ServiceResponse<T>(HttpStatusCode.InternalServerError, e, e.Message);
            }            

            return await GetResponse<T>(message).ConfigureAwait(false);
        }


        private async Task<IServiceResponse<T>> PostRequest<T>(string location, string json, bool changeToPatch, HttpStatusCode? validErrorStatus = null)
        {
            HttpResponseMessage message;

            try
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                if (changeToPatch)
                {
                    // The method override header is added to the content headers, so the wire
                    // request stays a POST and the server is told to treat it as PATCH.
                    content.Headers.Add("X-HTTP-Method-Override", "PATCH");
                }

                message = await HttpClientInstance.Client.PostAsync(location, content).ConfigureAwait(false);
            }
            catch(Exception e)
            {
                return new ServiceResponse<T>(HttpStatusCode.InternalServerError, e, e.Message);
            }

            return await GetResponse<T>(message, validErrorStatus).ConfigureAwait(false);
        }

        private async Task<IServiceResponse<T>> PutRequest<T>(string location, string json)
        {
            HttpResponseMessage message;

            try
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                message = await HttpClientInstance.Client.PutAsync(location, content).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                return new ServiceResponse<T>(HttpStatusCode.InternalServerError, e, e.Message);
            }

            return await GetResponse<T>(message).ConfigureAwait(false);
        }


        private async Task<IServiceResponse<T>> PatchRequest<T>(string location, string json)
        {
            HttpResponseMessage message;

            try
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                message = await HttpClientInstance.Client.PatchAsync(location, content).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                return new ServiceResponse<T>(HttpStatusCode.InternalServerError, e, e.Message);
            }

            return await GetResponse<T>(message).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the other verbs, this call has no token check and no 401 retry, and it sends raw
        /// JPEG bytes. On an exception the message is empty.
        /// </summary>
        public async Task<IServiceResponse<T>> PutPhoto<T>(string location, byte[] photoBytes, string filename)
        {
            HttpResponseMessage message;

            var byteContent = new ByteArrayContent(photoBytes);
            byteContent.Headers.ContentType = System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("image/jpeg");

            try {
                message = await HttpClientInstance.Client.PutAsync(location, byteContent).ConfigureAwait(false);
            }
            catch (Exception e) {
                return new ServiceResponse<T>(HttpStatusCode.InternalServerError, e, "");
            }



            return await GetResponse<T>(message).ConfigureAwait(false);
        }


        /// <summary>
        /// Takes a reply and builds a response from it. The body is always read into Content first
        /// so it can be parsed either way.
        /// </summary>
        private static async Task<IServiceResponse<T>> GetResponse<T>(HttpResponseMessage response, HttpStatusCode? validErrorStatus = null)
        {
            var returnResponse = new ServiceResponse<T>(response.StatusCode);
            returnResponse.Content = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            if (!response.IsSuccessStatusCode)
            {
                // Failure path: any non-success status other than validErrorStatus. A status equal
                // to validErrorStatus falls through and is deserialized like a success.
                if (validErrorStatus == null || validErrorStatus != response.StatusCode) {

                    String href = null;
					if (!string.IsNullOrWhiteSpace(returnResponse.Content))
					{
						try
                        {
                            // The error body's message replaces the reply's ReasonPhrase, and its
                            // href is kept if it is not blank. If parsing throws, the exception
                            // text becomes the reason phrase.
                            var paresedContent = JsonConvert.DeserializeObject<FailedResponseViewModel>(returnResponse.Content);
							response.ReasonPhrase = paresedContent.message;

                            if (!String.IsNullOrWhiteSpace(paresedContent.href))
                            {
                                href = paresedContent.href;


                            }
						}
						catch (Exception e)
						{
							response.ReasonPhrase = e.Message;
						}

					}

					// The failure response is a new object, so it carries no Content or Value,
					// only the status, message and href.
					return new ServiceResponse<T>(response.StatusCode, null, loadErrorMessage(response)) { href = href };
                }
            }

            try
            {
                // If deserialization fails, the response keeps its status and Content with Value
                // at default and Error set. Callers must check Error as well as StatusCode.
                returnResponse.Value = JsonConvert.DeserializeObject<T>(returnResponse.Content);
            }
            catch (Exception e)
            {
                returnResponse.Error = e;
            }
            return returnResponse;
        }
        /// <summary>
        /// Falls back to the status name. For example, a 404 with no reason phrase and no parsable
        /// body gives "NotFound".
        /// </summary>
        static String loadErrorMessage(HttpResponseMessage returnValue)
        {
            if (!String.IsNullOrEmpty(returnValue.ReasonPhrase))
            {
                return returnValue.ReasonPhrase;
            }
            return returnValue.StatusCode.ToString();
        }

        #endregion

        #region IWebServices Image
		/// <summary>
		/// Returns the body bytes only for a success status other than 204. Any exception, failure
		/// status or empty 204 reply gives null.
		/// </summary>
		public async Task<byte[]> DownloadFile(string location)
		{
            try {
                var response = await HttpClientInstance.Client.GetAsync(location).ConfigureAwait(false);

                if (response != null && response.IsSuccessStatusCode && response.StatusCode != System.Net.HttpStatusCode.NoContent) {
                    return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                }
            } catch {
                return null;
            }
            return null;
		}
        #endregion

        /// <summary>
        /// The only action taken is recording a handled error in App Center Crashes, tagged with
        /// the stored username. The username is read from a DeviceSettings instance resolved from
        /// the container.
        /// </summary>
        private void returnToLogin()
        {
            var deviceSettings = Jallatia.Mobility.Droid.App.Container.Get<DeviceSettings>();
         
                Dictionary<String, String> properties = new Dictionary<string, string>
                {
                    { "Username", deviceSettings.Username }
                };

                Crashes.TrackError(new Exception("No longer logged in"), properties);
            


        }
    }
}

/*
 * Keeps one shared HttpClient that is built on first use. Other calls set or clear its bearer
 * token and move it to another base address.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Plugin.Settings;

namespace Jallatia.Mobility.Helpers
{
    // The one HTTP client of the app; its first address is the setting API_URL.
    public static class HttpClientInstance
    {
        private static HttpClient client;

        /// <summary>
        /// If API_URL is not set, the default address is used.
        /// </summary>
        public static HttpClient Client => client ??= Create(CrossSettings.Current.GetValueOrDefault("API_URL", "http://127.0.0.1:5080/api/v1/"));

        // A client on Android's network stack.
        private static HttpClient Create(string url) => new HttpClient(new Xamarin.Android.Net.AndroidClientHandler()) { BaseAddress = new Uri(url) };

        public static void SetToken(string token)
        {
            Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        public static void ClearToken()
        {
            Client.DefaultRequestHeaders.Authorization = null;
        }

        public static void updateUrl(string url)
        {
            // HttpClient cannot change BaseAddress once it has been used, so a new client is built
            // and the token is carried across. The token is read from the field rather than from
            // Client, so no client is created just to copy it.
            var token = client?.DefaultRequestHeaders.Authorization;
            client = Create(url);
            client.DefaultRequestHeaders.Authorization = token;
        }
    }
}

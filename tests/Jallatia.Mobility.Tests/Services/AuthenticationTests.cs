/*
 * Tests logging in and out through the services the Esp container hands out, with a server Esp
 * seeds with users, settings and callback reasons. Each test builds a fresh Esp from Seed, logs in
 * through LogIn, and then checks the result together with the server's session table and the
 * device settings. The failure cases change the setup before logging in: the server is disposed
 * first, the network flag is turned off, or a setting will not parse. Tests that read esp.State
 * must keep the Esp alive with using for the whole test.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Repositories;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Xunit;

namespace Jallatia.Mobility.Tests.Services
{
    // Logging in and out through the services the container gives, against EspServer.
    public class AuthenticationTests
    {
        /// <summary>
        /// Builds the server seed with one user and two callback reasons; settings defaults to an
        /// empty object, and srs passes its arguments through unchanged, so a call with no service
        /// requests seeds an empty array.
        /// </summary>
        internal static object Seed(object settings = null, params object[] srs) => new
        {
            settings = settings ?? new { },
            users = new[] { new { id = 1, username = "jsmith", password = "Field#2024" } },
            callbackReasons = new[] { new { id = 3, myespLabel = "Support" }, new { id = 4, myespLabel = "Running late" } },
            srs,
        };

        /// <summary>
        /// Logs in as the seeded user and passes false as the third argument; only the password
        /// changes between tests, which is enough to reach the rejected case.
        /// </summary>
        internal static Task<LoginResponseViewModel> LogIn(string password = "Field#2024") =>
            Esp.Get<AuthenticationService>().Login("jsmith", password, false);

        [Fact]
        public async Task LogIn_GivesTheTokenAndStoresSettingsAndCallbackReasons()
        {
            using var esp = new Esp(Seed(new { MOBILITY_UPLOAD_HOURS_BEFORE_START = "5" }));
            var result = await LogIn();

            var settings = Esp.Get<IDeviceSettings>();
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal(result.token, settings.Token);
            // A returned token only counts as a login if the server also holds a session under
            // that exact key.
            Assert.True(esp.State.sessions.ContainsKey(result.token));
            // The seeded string "5" must reach the device settings as the integer 5.
            Assert.Equal(5, settings.UploadHoursBeforeStart);
            Assert.True(settings.hasFunction47);
            // Both seeded reason labels come back from the local repository in seed order,
            // whatever label is passed to getAll.
            Assert.Equal(new[] { "Support", "Running late" }, new CallbackReasonRepo().getAll("Support").Select(r => r.myespLabel));
        }

        [Fact]
        public async Task LogIn_WithAWrongPasswordGivesTheServersMessage()
        {
            using var esp = new Esp(Seed());
            var result = await LogIn("wrong");

            Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
            Assert.Equal("Invalid username or password.", result.message);
        }

        [Fact]
        public async Task LogIn_WithoutServerIsUnableToConnect()
        {
            // Disposing the Esp before logging in leaves the container set up but no server to
            // answer, so the client reports a connection failure instead of an HTTP status.
            new Esp(Seed()).Dispose();
            Assert.Equal("Unable to connect", (await LogIn()).message);
        }

        [Fact]
        public async Task LogIn_OfflineSendsNothing()
        {
            using var esp = new Esp(Seed());
            // The network flag is turned off before the call, and the empty session table then
            // shows that no request reached the server.
            Esp.Get<IDeviceSettings>().IsNetworkConnected = false;

            Assert.Equal("Currently offline", (await LogIn()).message);
            Assert.Empty(esp.State.sessions);
        }

        [Fact]
        public async Task LogIn_KeepsTheTokenButNoSettingsWhenOneFailsToParse()
        {
            // "many" cannot be parsed as a number, and the test expects none of the settings to be
            // applied even though "5" would parse.
            using var esp = new Esp(Seed(new { MOBILITY_UPLOAD_HOURS_BEFORE_START = "5", PUSH_NOTIFICATION_LIMIT = "many" }));
            var result = await LogIn();

            Assert.Equal("Unable to refresh App settings", result.message);
            Assert.NotEmpty(result.token);
            // UploadHoursBeforeStart stays at 12, not 5, while the token from the same response is
            // still kept.
            Assert.Equal(12, Esp.Get<IDeviceSettings>().UploadHoursBeforeStart);
        }

        [Fact]
        public async Task ExpiredSession_LogsInAgainAndRetriesOnce()
        {
            using var esp = new Esp(Seed(null, new { id = 501, userId = 1, statusId = 3 }));
            var first = (await LogIn()).token;
            // Clearing the server's sessions under a lock on State makes the client's stored token
            // stale without the client knowing.
            lock (esp.State) esp.State.sessions.Clear();

            var srs = await Esp.Get<ServiceRequestService>().GetMyServiceRequest();

            // The request still returns SR 501, so the rejected call was followed by a new login
            // and one retry.
            Assert.Equal(501, Assert.Single(srs).SRID);
            var token = Assert.Single(esp.State.sessions.Keys);
            Assert.NotEqual(first, token);
            Assert.Equal(token, Esp.Get<IDeviceSettings>().Token);
        }

        [Fact]
        public async Task LogOut_EndsTheSession()
        {
            using var esp = new Esp(Seed());
            var token = (await LogIn()).token;

            Assert.True(await Esp.Get<AuthenticationService>().Logout());
            Assert.Equal("", Esp.Get<IDeviceSettings>().Token);
            // Putting the old token back on the shared client shows that the server ended the
            // session, not only that the app cleared its copy.
            HttpClientInstance.SetToken(token);
            Assert.Equal(HttpStatusCode.Unauthorized, (await HttpClientInstance.Client.GetAsync("srs")).StatusCode);
        }
    }
}

// Small working replacement of the myESP web API: `dotnet run --project stubs/EspServer -- --urls URL --seed FILE`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace EspServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string urls = "http://127.0.0.1:5080", seed = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--urls") urls = args[i + 1];
                else if (args[i] == "--seed") seed = args[i + 1];
            }
            if (seed == null)
            {
                Console.Error.WriteLine("usage: EspServer --seed FILE [--urls http://127.0.0.1:PORT]");
                Environment.Exit(2);
            }
            var server = Server.Start(File.ReadAllText(seed), urls);
            Console.WriteLine("EspServer listening on " + server.BaseUrl);
            server.Wait();
        }
    }

    /// <summary>A running server: its API address (ending in "/api/v1/"), its live state, Stop().</summary>
    public class Server
    {
        public string BaseUrl { get; private set; }
        public State State { get; private set; }
        WebApplication app;

        public static Server Start(string seedJson, string url = "http://127.0.0.1:0")
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var server = new Server { State = State.Load(seedJson), app = builder.Build() };
            new Api(server.State).Map(server.app);
            server.app.StartAsync().GetAwaiter().GetResult();
            var address = server.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            server.BaseUrl = address.TrimEnd('/') + "/api/v1/";
            return server;
        }

        public void Wait() => app.WaitForShutdown();

        public void Stop()
        {
            app.StopAsync().GetAwaiter().GetResult();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    /// <summary>Any request body the app sends (one class: each route reads the fields it needs).</summary>
    public class Body
    {
        public string username, password, apptStart, apptEnd, travelAmount, dateTime, comments, eta, body, option, noteOption,
            hash, phoneNumber, text, fileDate, fileName, fileType, mime, note, raw;
        public int feUserId, locationId, status, selectedReasonId, fileCount;
        public double latitude, longitude;
        public bool rescheduleIfAccepted, staffAug;
        public List<Entry> customData;
        public List<TimeEntry> timeBreakdown;
        public byte[] bytes;

        public class Entry { public Ref milestoneCustomField; public string value; }

        public class Ref { public int id; }
    }

    public class GroupItem { public int customFieldId; public string value; }

    public partial class Api
    {
        public const int NotStarted = 1, Auction = 2, Confirmed = 3, InProgress = 4, Closed = 5, ClosedUA = 6;
        public const int MsNew = 1, MsInProgress = 2, MsOnHold = 3, MsPendingReview = 4, MsPendingRework = 5, MsApproved = 6;
        static readonly string[] MsNames = { "", "New", "In Progress", "On Hold", "Pending Review", "Pending Rework", "Approved" };
        public static readonly byte[] SampleJpeg = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAgGBgcGBQgHBwcJCQgKDBQNDAsLDBkSEw8UHRofHh0aHBwgJC4nICIsIxwcKDcpLDAxNDQ0Hyc5PTgy" +
            "PC4zNDL/wAALCAACAAIBAREA/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEG" +
            "E1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJ" +
            "ipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/9oACAEBAAA/ACv/2Q==");
        static readonly JsonSerializerOptions Out = new() { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly State S;

        public Api(State state) { S = state; }

        public void Map(WebApplication app)
        {
            app.Use(Auth);
            var g = app.MapGroup("/api/v1");
            MapSessions(g);
            MapSrs(g);
            MapScheduling(g);
            MapTasks(g);
            MapMilestones(g);
        }

        /// <summary>Every route but POST sessions needs "Authorization: Bearer TOKEN" (or the bare token).</summary>
        async Task Auth(HttpContext c, RequestDelegate next)
        {
            var open = c.Request.Method == "POST" && c.Request.Path.Equals("/api/v1/sessions");
            if (!open && c.Request.Path.StartsWithSegments("/api/v1"))
            {
                User u;
                lock (S) u = S.sessions.TryGetValue(Token(c), out var id) ? S.users.First(x => x.id == id) : null;
                if (u == null)
                {
                    await Err(401, "You are not logged in.").ExecuteAsync(c);
                    return;
                }
                c.Items["user"] = u;
            }
            await next(c);
        }

        static string Token(HttpContext c)
        {
            var a = c.Request.Headers.Authorization.ToString();
            return a.StartsWith("Bearer ") ? a[7..] : a;
        }

        /// <summary>Reads the body, then runs the handler under the state's lock.</summary>
        RequestDelegate H(Func<HttpContext, User, Body, IResult> handler) => async c =>
        {
            var ms = new MemoryStream();
            await c.Request.Body.CopyToAsync(ms);
            var raw = Encoding.UTF8.GetString(ms.ToArray());
            Body b = null;
            try { b = JsonSerializer.Deserialize<Body>(raw, State.Json); } catch (JsonException) { }
            b ??= new Body();
            b.raw = raw;
            b.bytes = ms.ToArray();
            IResult r;
            lock (S) r = handler(c, c.Items["user"] as User, b);
            await r.ExecuteAsync(c);
        };

        static IResult Ok(object o) => Results.Json(o, Out);

        static IResult Err(int code, string message, string href = null) =>
            Results.Json(new { code = code.ToString(), message, href }, Out, statusCode: code);

        static int Id(HttpContext c, string key = "id") => int.Parse((string)c.Request.RouteValues[key]);

        static string Q(HttpContext c, string key) => c.Request.Query.TryGetValue(key, out var v) ? v.ToString() : null;

        static int QI(HttpContext c, string key, int def) => int.TryParse(Q(c, key), out var v) ? v : def;

        public static DateTimeOffset D(string s) => DateTimeOffset.Parse(s, CultureInfo.InvariantCulture);

        static bool TryD(string s, out DateTimeOffset v) => DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out v);

        public static string Fmt(DateTimeOffset v, TimeZoneInfo tz) =>
            TimeZoneInfo.ConvertTime(v, tz).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

        public static TimeZoneInfo Tz(Ctn c) => c?.timeZone == null ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(c.timeZone);

        static string Hash(string v) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(v ?? ""))).ToLowerInvariant();

        /// <summary>Great-circle distance in miles.</summary>
        static double Miles(double lat1, double lng1, double lat2, double lng2)
        {
            double r(double d) => d * Math.PI / 180;
            var a = Math.Pow(Math.Sin(r(lat2 - lat1) / 2), 2) + Math.Cos(r(lat1)) * Math.Cos(r(lat2)) * Math.Pow(Math.Sin(r(lng2 - lng1) / 2), 2);
            return 3958.8 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        Ctn CtnOf(Sr sr) => S.ctns.First(c => c.id == sr.ctnId);

        CtnType TypeOf(Ctn c) => S.ctnTypes.First(t => t.id == c.ctnTypeId);

        Status Stat(int id) => S.statuses.FirstOrDefault(x => x.id == id) ?? new Status { id = id, description = "Unknown", color = "#000000" };

        static bool IsClosed(Sr sr) => sr.statusId == Closed || sr.statusId == ClosedUA;

        string NowAt(Sr sr) => Fmt(DateTimeOffset.Now, Tz(CtnOf(sr)));

        int AdditionalType() => int.Parse(S.settings["MOBILITY_ADDITIONAL_TASK_TYPE"].ToString());

        /// <summary>The SR of the route's {id}: 404 when unknown, 403 when <paramref name="own"/> and not the caller's.</summary>
        IResult FindSr(HttpContext c, User u, bool own, out Sr sr)
        {
            int id = Id(c);
            sr = S.srs.FirstOrDefault(x => x.id == id);
            if (sr == null) return Err(404, $"SR{id} not found");
            return own && sr.userId != u.id ? Err(403, $"SR{id} is not assigned to you") : null;
        }

        Note AddNote(string owner, int ownerId, User u, string body, string option)
        {
            var n = new Note { id = S.NewId(), owner = owner, ownerId = ownerId, userId = u.id, body = body, option = option, postDate = Fmt(DateTimeOffset.Now, TimeZoneInfo.Local) };
            S.notes.Add(n);
            return n;
        }

        object NoteVm(Note n)
        {
            var u = S.users.FirstOrDefault(x => x.id == n.userId);
            var user = u == null ? new { id = 0, firstName = "ESP", lastName = "Reviewer" } : new { u.id, u.firstName, u.lastName };
            return new { n.id, n.body, noteOption = n.option, n.postDate, user };
        }

        static object FileVm(FileRec f) => new { f.id, f.fileDate, f.description, f.fileName, f.fileType, f.mime };
    }
}

// The back office's data: loaded from the seed JSON, then changed by what the app sends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace EspServer
{
    public class User
    {
        public int id;
        public string username, password, firstName, lastName;
        public double latitude, longitude;
        public bool passwordExpired;
        public List<int> qualifications;
    }

    public class Status { public int id; public string description, color; }

    public class Reason { public int id; public string myespLabel; }

    public class CtnType
    {
        public int id, expDuration = 120, milestoneTypeGroupId;
        public string description, defaultDescription, category, defaultTools, defaultMaterials, defaultAccessHours,
            defaultRmaHandling, defaultFeOverageThreshold;
        public bool closureOffloadingEnabled;
        public List<int> milestoneTypeIds = new(), taskTypeIds = new();
    }

    public class Ctn
    {
        public string id, subject, description, address1, address2, city, state, zip, timeZone, rate, hardDate, hardTime,
            accessHoursStart, accessHoursEnd, earliestArrival, latestArrival, pdfFileName;
        public int? accessHoursDays;
        public int ctnTypeId, callHandlingScenario = 3;
        public double latitude, longitude;
        public bool canFeSelfSchedule = true;
        public List<string> requirements = new();
    }

    public class Sr
    {
        public int id, userId, statusId = Api.NotStarted, expDuration;
        public string ctnId, apptStart, apptEnd, closeDate, onsite, offsite, troubleTicket, technicalInfo, closeCode;
        public bool staffAug, closureRequested;
        public double travelBudget;
        public List<string> reminders = new();
        public List<Button> buttons = new();
        public List<TimeEntry> timeBreakdown = new();
    }

    public class Button
    {
        public int id, clicksAllowed = 1, successClicks, selectedReasonId;
        public string buttonText, afterClickText, type = "apiCall", text;
        public bool showOptions;
    }

    public class TimeEntry { public int id; public string description, startTime, endTime; }

    public class CustomField { public int id; public string name, type = "String", mask; public bool active = true; }

    public class Link { public int id, fieldId, rank; public bool required; }

    public class MilestoneType
    {
        public int id, expectedDuration = 60, samplePhotos;
        public string name, description, directions;
        public bool active = true;
        public List<Link> fields = new();
        public List<int> samplePhotoIds = new();
    }

    public class MilestoneGroup { public int id; public string name, description; public List<Link> fields = new(); }

    public class Milestone { public int id, srId, typeId, number, statusId = Api.MsNew; }

    public class Datum { public int id, milestoneId, srId, fieldId; public string value; }

    public class Note { public int id, ownerId, userId; public string owner, body, option, postDate; }

    public class TaskType
    {
        public int id, fileTypeId = 1, minFiles = 1;
        public string description, directions;
        public bool required = true;
    }

    public class FeTask { public int id, srId, taskTypeId; public bool? required; public List<Doc> documents = new(); }

    public class Doc { public int id, expected; public string status = "Submitted", uploadDate; public List<Note> notes = new(); }

    public class FileRec
    {
        public int id, docId;
        public string fileName, fileType = ".jpg", mime = "image/jpeg", fileDate, description;
        public double latitude, longitude;
        public byte[] bytes;
    }

    public class Location { public int id, userId; public double latitude, longitude; public string at; }

    public class Callback { public int id, srId, userId, selectedReasonId; public string phoneNumber, text, at; }

    public class Bid
    {
        public int id, srId, userId, result;
        public string kind, travelAmount, dateTime, comments;
        public bool rescheduleIfAccepted;
    }

    public class Eta { public int id, srId, userId, locationId; public string eta, kind; }

    public class Notification { public int id, userId, srId, rank = 99; public string sent, message, type = "Other"; }

    /// <summary>Everything the server knows. The seed JSON has the same shape; every key is optional.</summary>
    public class State
    {
        public Dictionary<string, object> settings = new();
        public List<User> users = new();
        public List<Status> statuses = new()
        {
            new() { id = Api.NotStarted, description = "Not Started", color = "#1E88E5" },
            new() { id = Api.Auction, description = "Reverse Auction", color = "#8E24AA" },
            new() { id = Api.Confirmed, description = "Confirmed", color = "#43A047" },
            new() { id = Api.InProgress, description = "In Progress", color = "#FB8C00" },
            new() { id = Api.Closed, description = "Closed", color = "#757575" },
            new() { id = Api.ClosedUA, description = "Closed UA", color = "#6D4C41" },
        };
        public List<Reason> callbackReasons = new();
        public List<CtnType> ctnTypes = new();
        public List<Ctn> ctns = new();
        public List<Sr> srs = new();
        public List<CustomField> customFields = new();
        public List<MilestoneType> milestoneTypes = new();
        public List<MilestoneGroup> milestoneTypeGroups = new();
        public List<Milestone> milestones = new();
        public List<Datum> customData = new();
        public List<Note> notes = new();
        public List<TaskType> taskTypes = new();
        public List<FeTask> tasks = new();
        public List<FileRec> files = new();
        public List<Notification> notifications = new();
        public Dictionary<string, double[]> zips = new();
        public Dictionary<string, int> sessions = new();
        public List<Location> locations = new();
        public List<Callback> callbacks = new();
        public List<Bid> bids = new();
        public List<Eta> etas = new();
        public Dictionary<int, string> devices = new();
        public int nextId = 100000;

        public int NewId() => ++nextId;

        public static readonly JsonSerializerOptions Json = new()
        {
            IncludeFields = true, PropertyNameCaseInsensitive = true, AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip, NumberHandling = JsonNumberHandling.AllowReadingFromString,
        };

        static readonly Dictionary<string, object> Defaults = new()
        {
            ["MOBILITY_UPLOAD_HOURS_BEFORE_START"] = "2", ["MOBILITY_UPLOAD_HOURS_AFTER_CLOSE"] = "24",
            ["MOBILITY_ADDITIONAL_TASK_TYPE"] = "99", ["MOBILITY_ARCHIVE_DAYS"] = "30",
            ["PUSH_NOTIFICATION_DAYS"] = "60", ["PUSH_NOTIFICATION_LIMIT"] = "50",
            ["MIN_SUPPORTED_ANDROID"] = "21", ["MIN_SUPPORTED_IOS"] = "12", ["MOBILITY_LOGIN_ALLOWED_DISTANCE"] = "2",
            ["MOST_RECENT_VERSION_ANDROID"] = "2.71", ["MOST_RECENT_VERSION_IOS"] = "2.71",
            ["MOST_RECENT_VERSION_ANDROID_REQUIRED"] = "false", ["MOST_RECENT_VERSION_IOS_REQUIRED"] = "false",
            ["MOBILITY_ADDITIONAL_TASK_TYPE_DESCRIPTION"] = "Additional photos",
            ["MOBILITY_ADDITIONAL_TASK_TYPE_DIRECTIONS"] = "Any other photos of the work.", ["HAS_FUNCTION_47"] = true,
        };

        /// <summary>Reads a seed and fills what it leaves out: relative dates ("+1d 09:00" = tomorrow 09:00 at the
        /// site), missing sites and types, milestones of the SR's type, sample photo files.</summary>
        public static State Load(string seedJson)
        {
            var s = JsonSerializer.Deserialize<State>(seedJson, Json);
            foreach (var kv in Defaults) s.settings.TryAdd(kv.Key, kv.Value);
            foreach (var u in s.users.Where(u => u.id == 0)) u.id = s.NewId();
            int addType = int.Parse(s.settings["MOBILITY_ADDITIONAL_TASK_TYPE"].ToString());
            if (!s.taskTypes.Any(t => t.id == addType))
                s.taskTypes.Add(new TaskType
                {
                    id = addType, required = false, minFiles = 0,
                    description = s.settings["MOBILITY_ADDITIONAL_TASK_TYPE_DESCRIPTION"].ToString(),
                    directions = s.settings["MOBILITY_ADDITIONAL_TASK_TYPE_DIRECTIONS"].ToString(),
                });
            foreach (var t in s.milestoneTypes)
                for (int i = 0; i < t.samplePhotos; i++)
                {
                    var f = new FileRec { id = s.NewId(), fileName = $"sample{t.id}-{i + 1}.jpg", bytes = Api.SampleJpeg };
                    s.files.Add(f);
                    t.samplePhotoIds.Add(f.id);
                }
            foreach (var l in s.milestoneTypes.SelectMany(t => t.fields).Concat(s.milestoneTypeGroups.SelectMany(g => g.fields)))
                if (l.id == 0) l.id = s.NewId();
            foreach (var sr in s.srs)
            {
                if (sr.id == 0) sr.id = s.NewId();
                sr.ctnId ??= "CTN" + sr.id;
                if (!s.ctns.Any(c => c.id == sr.ctnId)) s.ctns.Add(new Ctn { id = sr.ctnId });
            }
            foreach (var c in s.ctns)
            {
                if (!s.ctnTypes.Any(t => t.id == c.ctnTypeId)) s.ctnTypes.Add(new CtnType { id = c.ctnTypeId });
                var tz = Api.Tz(c);
                c.earliestArrival = Abs(c.earliestArrival ?? "+0d 00:00", tz);
                c.latestArrival = Abs(c.latestArrival ?? "+30d 23:59", tz);
                if (c.hardDate != null) c.hardDate = Abs(c.hardDate, tz)[..10];
            }
            foreach (var sr in s.srs)
            {
                var c = s.ctns.First(x => x.id == sr.ctnId);
                var type = s.ctnTypes.First(t => t.id == c.ctnTypeId);
                var tz = Api.Tz(c);
                if (sr.expDuration == 0) sr.expDuration = type.expDuration;
                sr.apptStart = Abs(sr.apptStart ?? "+0d 09:00", tz);
                sr.apptEnd = Abs(sr.apptEnd, tz) ?? Api.Fmt(Api.D(sr.apptStart).AddMinutes(sr.expDuration), tz);
                sr.closeDate = Abs(sr.closeDate, tz);
                sr.onsite = Abs(sr.onsite, tz);
                sr.offsite = Abs(sr.offsite, tz);
                foreach (var t in sr.timeBreakdown)
                    (t.startTime, t.endTime) = (Abs(t.startTime, tz)[..16].Replace('T', ' '), Abs(t.endTime, tz)[..16].Replace('T', ' '));
                for (int i = 0; i < sr.buttons.Count; i++)
                    if (sr.buttons[i].id == 0) sr.buttons[i].id = i + 1;
                if (s.milestones.Any(m => m.srId == sr.id)) continue;
                for (int i = 0; i < type.milestoneTypeIds.Count; i++)
                    s.milestones.Add(new Milestone { id = s.NewId(), srId = sr.id, typeId = type.milestoneTypeIds[i], number = i + 1 });
            }
            foreach (var n in s.notifications)
            {
                if (n.id == 0) n.id = s.NewId();
                n.sent = Abs(n.sent ?? "+0d", TimeZoneInfo.Local);
            }
            foreach (var k in s.tasks)
            {
                if (k.id == 0) k.id = s.NewId();
                foreach (var d in k.documents)
                {
                    if (d.id == 0) d.id = s.NewId();
                    d.uploadDate = Abs(d.uploadDate ?? "+0d", TimeZoneInfo.Local);
                }
            }
            foreach (var n in s.notes.Concat(s.tasks.SelectMany(k => k.documents).SelectMany(d => d.notes)))
            {
                if (n.id == 0) n.id = s.NewId();
                n.postDate = Abs(n.postDate ?? "+0d", TimeZoneInfo.Local);
            }
            foreach (var d in s.customData.Where(d => d.id == 0)) d.id = s.NewId();
            return s;
        }

        /// <summary>"+Nd" (now plus N days), "+Nd HH:mm" (that day at that time in zone tz), or an absolute date.</summary>
        public static string Abs(string v, TimeZoneInfo tz)
        {
            if (string.IsNullOrEmpty(v)) return null;
            var m = Regex.Match(v, @"^([+-]\d+)d(?: (\d\d?):(\d\d))?$");
            if (!m.Success) return Api.Fmt(DateTimeOffset.Parse(v, CultureInfo.InvariantCulture), tz);
            var day = TimeZoneInfo.ConvertTime(DateTimeOffset.Now, tz).AddDays(int.Parse(m.Groups[1].Value));
            if (!m.Groups[2].Success) return Api.Fmt(day, tz);
            var local = day.Date.AddHours(int.Parse(m.Groups[2].Value)).AddMinutes(int.Parse(m.Groups[3].Value));
            return Api.Fmt(new DateTimeOffset(local, tz.GetUtcOffset(local)), tz);
        }
    }
}

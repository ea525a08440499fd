// Routes of mobile scheduling: available jobs, time zones, site requirements, scheduling reminders,
// scheduling rules, auto-schedule, best offer and reverse-auction travel bid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace EspServer
{
    public partial class Api
    {
        static bool Qualified(User u, Ctn c) => u.qualifications == null || u.qualifications.Contains(c.ctnTypeId);

        object JobVm(Sr sr, double distance, User u)
        {
            var c = CtnOf(sr);
            var t = TypeOf(c);
            return new
            {
                sr.id, sr.expDuration, sr.apptStart, sr.apptEnd, sr.closeDate,
                status = new { statusId = sr.statusId, Stat(sr.statusId).description },
                ctn = new
                {
                    c.description, c.id, c.subject, c.rate, c.hardDate, c.hardTime, c.accessHoursStart, c.accessHoursEnd,
                    c.accessHoursDays, earliestArrivalDate = c.earliestArrival, latestArrivalDate = c.latestArrival,
                    c.canFeSelfSchedule, qualified = Qualified(u, c), ctnAddress = Addr(c),
                    ctnType = new
                    {
                        t.defaultDescription, t.description, ctnTypeCategory = new { description = t.category }, t.defaultTools,
                        t.defaultMaterials, t.defaultAccessHours, t.expDuration, t.closureOffloadingEnabled,
                    },
                },
                distance = Math.Round(distance, 1), sr.troubleTicket, sr.technicalInfo,
            };
        }

        /// <summary>The site's rules an appointment of <paramref name="userId"/> breaks.</summary>
        List<string> Violations(Sr sr, int userId, DateTimeOffset start, DateTimeOffset end)
        {
            var c = CtnOf(sr);
            var tz = Tz(c);
            var ls = TimeZoneInfo.ConvertTime(start, tz);
            var le = TimeZoneInfo.ConvertTime(end, tz);
            var v = S.srs.Where(o => o.id != sr.id && o.userId == userId && !IsClosed(o) && D(o.apptStart) < end && D(o.apptEnd) > start)
                .Select(o => $"The appointment overlaps SR{o.id} ({o.apptStart[..16].Replace('T', ' ')} - {o.apptEnd[11..16]}).").ToList();
            if (((c.accessHoursDays ?? 62) & (1 << (int)ls.DayOfWeek)) == 0) v.Add($"The site cannot be accessed on {ls.DayOfWeek}.");
            if (c.accessHoursStart != null && ls.TimeOfDay < TimeSpan.Parse(c.accessHoursStart)
                || c.accessHoursEnd != null && (le.Date > ls.Date || le.TimeOfDay > TimeSpan.Parse(c.accessHoursEnd)))
                v.Add($"The site can only be accessed from {c.accessHoursStart ?? "00:00"} to {c.accessHoursEnd ?? "23:59"}.");
            if (start < D(c.earliestArrival) || start > D(c.latestArrival))
                v.Add($"The arrival must be between {c.earliestArrival[..16].Replace('T', ' ')} and {c.latestArrival[..16].Replace('T', ' ')}.");
            if (c.hardDate != null && ls.ToString("yyyy-MM-dd") != c.hardDate) v.Add($"The arrival must be on {c.hardDate}.");
            if (c.hardTime != null && ls.ToString("HH:mm") != c.hardTime) v.Add($"The arrival must be at {c.hardTime}.");
            return v;
        }

        static bool TryTimes(Body b, out DateTimeOffset start, out DateTimeOffset end)
        {
            end = default;
            return TryD(b.apptStart, out start) && TryD(b.apptEnd, out end) && end > start;
        }

        void Assign(Sr sr, User u, DateTimeOffset start, DateTimeOffset end)
        {
            var tz = Tz(CtnOf(sr));
            sr.userId = u.id;
            sr.statusId = Confirmed;
            sr.apptStart = Fmt(start, tz);
            sr.apptEnd = Fmt(end, tz);
            S.notifications.Add(new Notification
            {
                id = S.NewId(), userId = u.id, srId = sr.id, sent = Fmt(DateTimeOffset.Now, tz), type = "Scheduling", rank = 1,
                message = $"SR{sr.id} has been scheduled for {sr.apptStart[..16].Replace('T', ' ')}.",
            });
        }

        /// <summary>Best offer: 409 when the SR is taken, else 200. Travel bid: 403 when the SR is not in reverse
        /// auction, 409 above its travel budget or from an unqualified engineer, else accepted: 200 and scheduled
        /// when rescheduleIfAccepted, else 204.</summary>
        IResult Offer(HttpContext c, User u, Body b, bool auction)
        {
            if (FindSr(c, u, false, out var sr) is { } e) return e;
            if (!decimal.TryParse(b.travelAmount, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) || amount < 0 || !TryD(b.dateTime, out var at))
                return Err(400, "The travel amount or the date is not valid.");
            var bid = new Bid
            {
                id = S.NewId(), srId = sr.id, userId = u.id, kind = auction ? "travel-bid" : "best-offer", travelAmount = b.travelAmount,
                dateTime = b.dateTime, comments = b.comments, rescheduleIfAccepted = b.rescheduleIfAccepted,
            };
            S.bids.Add(bid);
            bool taken = sr.userId != 0 && sr.userId != u.id || IsClosed(sr);
            if (!auction) bid.result = taken ? 409 : 200;
            else if (taken || sr.statusId != Auction) bid.result = 403;
            else if (amount > (decimal)sr.travelBudget || !Qualified(u, CtnOf(sr))) bid.result = 409;
            else if (!b.rescheduleIfAccepted) bid.result = 204;
            else
            {
                Assign(sr, u, at, at.AddMinutes(sr.expDuration));
                bid.result = 200;
            }
            return bid.result switch
            {
                200 => Results.Ok(),
                204 => Results.NoContent(),
                403 => Err(403, $"SR{sr.id} is not open for bids."),
                _ => Err(409, auction ? "The bid was not accepted." : $"SR{sr.id} is no longer available."),
            };
        }

        void MapScheduling(RouteGroupBuilder g)
        {
            g.MapGet("ctns/available-jobs/{radius:int}", H((c, u, b) =>
            {
                double lat = u.latitude, lng = u.longitude;
                var zip = Q(c, "zip")?.Trim().ToUpperInvariant();
                if (Q(c, "latitude") != null)
                {
                    lat = double.Parse(Q(c, "latitude"), CultureInfo.InvariantCulture);
                    lng = double.Parse(Q(c, "longitude"), CultureInfo.InvariantCulture);
                }
                else if (zip != null)
                {
                    var p = S.zips.GetValueOrDefault(zip) ?? S.ctns.Where(x => x.zip == zip).Select(x => new[] { x.latitude, x.longitude }).FirstOrDefault();
                    if (p == null) return Err(400, $"Unknown postal code {zip}.");
                    (lat, lng) = (p[0], p[1]);
                }
                var jobs = from sr in S.srs
                           where (sr.userId == 0 || sr.userId == u.id) && (sr.statusId == NotStarted || sr.statusId == Auction)
                           let ctn = CtnOf(sr)
                           let d = Miles(lat, lng, ctn.latitude, ctn.longitude)
                           where d <= Id(c, "radius")
                           orderby d
                           select JobVm(sr, d, u);
                return Ok(jobs.ToList());
            }));
            g.MapGet("ctns/{ctnId}/timezone", H((c, u, b) =>
            {
                var ctn = S.ctns.FirstOrDefault(x => x.id == (string)c.Request.RouteValues["ctnId"]);
                if (ctn == null) return Err(404, "CTN not found");
                var tz = Tz(ctn);
                var now = DateTimeOffset.Now;
                var offset = tz.GetUtcOffset(now);
                var name = tz.IsDaylightSavingTime(now) ? tz.DaylightName : tz.StandardName;
                var abbr = offset == TimeSpan.Zero ? "UTC" : name.Contains(' ') ? string.Concat(name.Split(' ').Select(w => w[0])) : name;
                return Ok(new { offset = (int)offset.TotalSeconds, abbr, gmtDiffColons = (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm") });
            }));
            g.MapGet("ctns/{ctnId}/details", H((c, u, b) =>
            {
                var ctn = S.ctns.FirstOrDefault(x => x.id == (string)c.Request.RouteValues["ctnId"]);
                if (ctn == null) return Err(404, "CTN not found");
                return ctn.requirements.Count == 0 ? Results.NoContent() : Ok(ctn.requirements.ToList());
            }));
            g.MapGet("srs/{id:int}/scheduling-reminders", H((c, u, b) =>
            {
                if (FindSr(c, u, false, out var sr) is { } e) return e;
                if (sr.reminders.Count == 0) return Results.NoContent();
                return Ok(sr.reminders.Select((r, i) => new { id = i + 1, rank = i + 1, active = true, fieldName = r }).ToList());
            }));
            g.MapPost("srs/{id:int}/validate-scheduling-rules", H((c, u, b) =>
            {
                if (FindSr(c, u, false, out var sr) is { } e) return e;
                if (!TryTimes(b, out var start, out var end)) return Err(400, "The appointment times are not valid.");
                var v = Violations(sr, b.feUserId == 0 ? u.id : b.feUserId, start, end);
                return v.Count == 0 ? Results.NoContent()
                    : Results.Json(new { violations = v.Select(x => new { description = x }).ToList(), code = "409", message = "Scheduling rules violated" }, Out, statusCode: 409);
            }));
            g.MapPost("srs/{id:int}/auto-schedule", H((c, u, b) =>
            {
                if (FindSr(c, u, false, out var sr) is { } e) return e;
                if (!TryTimes(b, out var start, out var end)) return Err(400, "The appointment times are not valid.");
                if (b.feUserId != u.id) return Err(403, "You can only schedule yourself.");
                if (sr.userId != 0 && sr.userId != u.id || sr.statusId != NotStarted || !Qualified(u, CtnOf(sr)) || Violations(sr, u.id, start, end).Count > 0)
                    return Err(409, $"SR{sr.id} is no longer available for scheduling.");
                Assign(sr, u, start, end);
                return Results.NoContent();
            }));
            g.MapPost("srs/{id:int}/best-offer", H((c, u, b) => Offer(c, u, b, false)));
            g.MapPost("srs/{id:int}/travel-bid", H((c, u, b) => Offer(c, u, b, true)));
        }
    }
}

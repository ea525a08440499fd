// Routes: the caller's SRs, one SR, site history, colour, dynamic buttons, callbacks, notes, close code,
// check-in (login/logoff), distance, call-handling scenario, ETAs, time breakdown.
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
        static object Addr(Ctn c) => new { siteAddress1 = c.address1, siteAddress2 = c.address2, siteState = c.state, siteCity = c.city, siteZip = c.zip };

        object SrVm(Sr sr)
        {
            var c = CtnOf(sr);
            var t = TypeOf(c);
            var st = Stat(sr.statusId);
            var grp = S.milestoneTypeGroups.FirstOrDefault(x => x.id == t.milestoneTypeGroupId);
            return new
            {
                sr.id, sr.expDuration, sr.apptStart, sr.apptEnd, sr.closeDate,
                status = new { statusId = st.id, st.description },
                ctn = new
                {
                    c.description, c.id, c.subject, ctnAddress = Addr(c),
                    ctnType = new
                    {
                        t.defaultDescription, t.description, t.defaultTools, t.defaultMaterials, t.defaultRmaHandling,
                        t.defaultFeOverageThreshold, ctnTypeCategory = new { description = t.category },
                        milestoneTypeGroup = grp == null ? null : GroupVm(grp), t.closureOffloadingEnabled,
                    },
                },
                sr.technicalInfo, sr.onsite, sr.offsite, sr.closureRequested, srImages = new object[0], c.pdfFileName,
            };
        }

        static object ButtonVm(Sr sr, Button x) => new
        {
            x.id, x.buttonText, x.afterClickText, x.clicksAllowed, x.successClicks,
            mdb = new
            {
                actions = new[]
                {
                    x.type == "callback" ? new { type = "callback", x.showOptions, x.selectedReasonId, x.text }
                        : (object)new { type = "apiCall", method = "POST", url = $"srs/{sr.id}/dynamic-buttons/{x.id}/clicks" },
                },
            },
        };

        IResult FindLocation(HttpContext c, User u, out Location l)
        {
            int id = QI(c, "locationId", 0);
            l = S.locations.FirstOrDefault(x => x.id == id && x.userId == u.id);
            return l == null ? Err(404, $"Location {id} not found") : null;
        }

        /// <summary>ETA = now + the distance from the posted location to the site at 40 mph.</summary>
        IResult EtaCalculated(HttpContext c, User u, bool store)
        {
            if (FindSr(c, u, true, out var sr) is { } e) return e;
            if (FindLocation(c, u, out var l) is { } e2) return e2;
            var ctn = CtnOf(sr);
            var hours = Miles(l.latitude, l.longitude, ctn.latitude, ctn.longitude) / 40;
            var eta = new Eta { id = S.NewId(), srId = sr.id, userId = u.id, locationId = l.id, kind = "calculated", eta = Fmt(DateTimeOffset.Now.AddHours(hours), Tz(ctn)) };
            if (store) S.etas.Add(eta);
            return Ok(new { eta.locationId, SRID = sr.id, etaId = eta.id, eta.eta });
        }

        void MapSrs(RouteGroupBuilder g)
        {
            g.MapGet("srs", H((c, u, b) =>
            {
                var mine = S.srs.Where(x => x.userId == u.id);
                if (Q(c, "archived") == "true")
                {
                    var since = DateTimeOffset.Now.AddDays(-QI(c, "days", int.Parse(S.settings["MOBILITY_ARCHIVE_DAYS"].ToString())));
                    mine = mine.Where(x => IsClosed(x) && x.closeDate != null && D(x.closeDate) >= since);
                }
                else if (Q(c, "staffAug") == "true")
                {
                    var date = Q(c, "date") ?? DateTimeOffset.Now.ToString("yyyy-MM-dd");
                    mine = mine.Where(x => x.staffAug && x.apptStart.StartsWith(date));
                }
                else mine = mine.Where(x => !IsClosed(x));
                return Ok(mine.OrderBy(x => D(x.apptStart)).Select(SrVm).ToList());
            }));
            g.MapGet("srs/{id:int}", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Ok(SrVm(sr))));
            g.MapGet("srs/{id:int}/site-history", H((c, u, b) => FindSr(c, u, false, out var sr)
                ?? Ok(S.srs.Where(x => x.ctnId == sr.ctnId && D(x.apptStart) < D(sr.apptStart)).OrderByDescending(x => D(x.apptStart)).Select(SrVm).ToList())));
            g.MapGet("srs/{id:int}/color", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Ok(new { Stat(sr.statusId).color })));
            g.MapGet("srs/{id:int}/close-code", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Ok(new { sr.closeCode })));
            g.MapGet("srs/{id:int}/dynamic-buttons", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Ok(sr.buttons.Select(x => ButtonVm(sr, x)).ToList())));
            g.MapPost("srs/{id:int}/dynamic-buttons/{buttonId:int}/clicks", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                var x = sr.buttons.FirstOrDefault(x => x.id == Id(c, "buttonId") && x.type == "apiCall");
                if (x == null) return Err(404, "Button not found");
                if (x.successClicks >= x.clicksAllowed) return Err(409, "This button has no clicks left");
                x.successClicks++;
                return Ok(ButtonVm(sr, x));
            }));
            g.MapPost("srs/{id:int}/callbacks", H((c, u, b) =>
            {
                if (FindSr(c, u, false, out var sr) is { } e) return e;
                if (string.IsNullOrWhiteSpace(b.phoneNumber)) return Err(400, "A phone number is required.");
                var cb = new Callback { id = S.NewId(), srId = sr.id, userId = u.id, selectedReasonId = b.selectedReasonId, phoneNumber = b.phoneNumber, text = b.text, at = NowAt(sr) };
                S.callbacks.Add(cb);
                return Ok(new { cb.id });
            }));
            g.MapPost("srs/{id:int}/notes", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                if (string.IsNullOrWhiteSpace(b.body)) return Err(400, "A note needs a body.");
                return Ok(new { AddNote("sr", sr.id, u, b.body, b.noteOption).id });
            }));
            g.MapPut("srs/{id:int}/login", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                if (sr.statusId != NotStarted && sr.statusId != Confirmed) return Err(409, "This service request is not in the correct status.");
                sr.statusId = InProgress;
                sr.onsite = NowAt(sr);
                return Ok(SrVm(sr));
            }));
            g.MapPut("srs/{id:int}/logoff", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                if (sr.statusId != InProgress) return Err(409, "This service request is not in progress.");
                sr.offsite = NowAt(sr);
                if (b.staffAug)
                {
                    sr.statusId = Closed;
                    sr.closeDate = sr.offsite;
                }
                return Ok(SrVm(sr));
            }));
            g.MapGet("srs/{id:int}/distance-from-site", H((c, u, b) =>
            {
                if (FindSr(c, u, false, out var sr) is { } e) return e;
                if (FindLocation(c, u, out var l) is { } e2) return e2;
                var ctn = CtnOf(sr);
                return Ok(new { distance = Math.Round(Miles(l.latitude, l.longitude, ctn.latitude, ctn.longitude), 2) });
            }));
            g.MapGet("srs/{id:int}/call-handling-scenario", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Ok(new { id = CtnOf(sr).callHandlingScenario })));
            g.MapPost("srs/{id:int}/eta-calculated", H((c, u, b) => EtaCalculated(c, u, true)));
            g.MapGet("srs/{id:int}/eta-calculated", H((c, u, b) => EtaCalculated(c, u, false)));
            g.MapPost("srs/{id:int}/eta", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                if (!TryD(b.eta, out var at)) return Err(400, "The ETA is not a date and time.");
                var eta = new Eta { id = S.NewId(), srId = sr.id, userId = u.id, locationId = b.locationId, kind = "reported", eta = Fmt(at, Tz(CtnOf(sr))) };
                S.etas.Add(eta);
                return Ok(new { eta.locationId, SRID = sr.id, etaId = eta.id, eta.eta });
            }));
            g.MapGet("srs/{id:int}/time-breakdown", H((c, u, b) => FindSr(c, u, true, out var sr) ?? Ok(sr.timeBreakdown.ToList())));
            g.MapPost("srs/{id:int}/time-breakdown", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                var items = b.timeBreakdown ?? new List<TimeEntry>();
                foreach (var t in items)
                {
                    if (!DateTime.TryParse(t.startTime, CultureInfo.InvariantCulture, out var start) ||
                        !DateTime.TryParse(t.endTime, CultureInfo.InvariantCulture, out var end) || end < start)
                        return Err(400, $"The times of '{t.description}' are not valid.");
                    t.id = S.NewId();
                }
                sr.timeBreakdown = items;
                return Ok(new { timeBreakdown = items.ToList() });
            }));
        }
    }
}

// Routes: sessions, settings, device info, locations, push notifications, callback reasons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace EspServer
{
    public partial class Api
    {
        void MapSessions(RouteGroupBuilder g)
        {
            g.MapPost("sessions", H((c, _, b) =>
            {
                var u = S.users.FirstOrDefault(x => string.Equals(x.username, b.username, StringComparison.OrdinalIgnoreCase));
                if (u == null || u.password != b.password) return Err(401, "Invalid username or password.##AUTH-001##");
                if (u.passwordExpired)
                    return Err(403, "Your password has expired. Please set a new one.##AUTH-002##",
                        "https://portal.example/password-reset?username=" + Uri.EscapeDataString(u.username));
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                S.sessions[token] = u.id;
                return Ok(new { token });
            }));
            g.MapGet("sessions", H((c, u, b) => Ok(new { u.id, u.firstName, u.lastName })));
            g.MapDelete("sessions", H((c, u, b) =>
            {
                S.sessions.Remove(Token(c));
                return Results.NoContent();
            }));
            g.MapGet("mobility/settings", H((c, u, b) => Ok(new Dictionary<string, object>(S.settings) { ["ESP_HOST"] = c.Request.Host.Host })));
            g.MapPost("mobility/device-info", H((c, u, b) =>
            {
                S.devices[u.id] = b.raw;
                return Results.Text(b.raw, "application/json");
            }));
            g.MapPost("mobility/save-location", H((c, u, b) =>
            {
                if (Math.Abs(b.latitude) > 90 || Math.Abs(b.longitude) > 180) return Err(400, "Invalid coordinates");
                var l = new Location { id = S.NewId(), userId = u.id, latitude = b.latitude, longitude = b.longitude, at = Fmt(DateTimeOffset.Now, TimeZoneInfo.Local) };
                S.locations.Add(l);
                return Ok(new { l.id, l.latitude, l.longitude });
            }));
            g.MapGet("mobility/push-notifications", H((c, u, b) =>
            {
                var q = S.notifications.Where(n => n.userId == u.id);
                var srId = Q(c, "srId");
                q = srId != null ? q.Where(n => n.srId.ToString() == srId) : q.Where(n => D(n.sent) >= DateTimeOffset.Now.AddDays(-QI(c, "days", 60)));
                var list = q.OrderByDescending(n => D(n.sent)).Skip(QI(c, "offset", 0)).Take(QI(c, "limit", int.MaxValue))
                    .Select(n => new { n.id, sr = n.srId, sentDatetime = n.sent, n.message, myespPushNotificationType = new { shortName = n.type, n.rank } }).ToList();
                return list.Count == 0 ? Results.NoContent() : Ok(list);
            }));
            g.MapGet("callbacks/reasons", H((c, u, b) => Ok(S.callbackReasons.ToList())));
        }
    }
}

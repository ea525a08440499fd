// Routes of milestones: an SR's milestones, status changes, custom data with hashes, notes, blocked flag,
// milestone types and groups, the group's custom data and the closure request.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace EspServer
{
    public partial class Api
    {
        CustomField Field(int id) => S.customFields.FirstOrDefault(f => f.id == id) ?? new CustomField { id = id, name = "Field " + id };

        object FieldVm(int id)
        {
            var f = Field(id);
            return new { f.id, f.active, fieldName = f.name, fieldType = new { description = f.type, f.mask, milestoneCustomField = true } };
        }

        List<object> LinksVm(List<Link> links) => links.Select((l, i) => (object)new
        {
            l.id, rank = l.rank == 0 ? i + 1 : l.rank, active = true, feVisible = true, l.required, milestoneCustomField = FieldVm(l.fieldId),
        }).ToList();

        object GroupVm(MilestoneGroup grp) => new { grp.id, grp.name, grp.description, customFields = LinksVm(grp.fields) };

        MilestoneType TypeOf(Milestone m) => S.milestoneTypes.FirstOrDefault(t => t.id == m.typeId) ?? new MilestoneType { id = m.typeId, name = "Milestone " + m.typeId };

        object TypeVm(MilestoneType t) => new
        {
            t.id, t.active, t.name, t.description, t.directions, t.expectedDuration,
            samplePhotos = t.samplePhotoIds.Select((f, i) => new { file = FileVm(S.files.First(x => x.id == f)), active = true, rank = i + 1 }).ToList(),
            customFields = LinksVm(t.fields),
        };

        object MsVm(Milestone m) => new
        {
            m.id, milestoneType = TypeVm(TypeOf(m)), sr = new { id = m.srId }, milestoneNumber = m.number,
            status = new { id = m.statusId, name = MsNames[m.statusId] },
        };

        IResult FindMs(HttpContext c, out Milestone m)
        {
            int id = Id(c);
            m = S.milestones.FirstOrDefault(x => x.id == id);
            return m == null ? Err(404, "Milestone not found") : null;
        }

        /// <summary>Blocked while the SR is not in progress or an earlier milestone is not yet submitted.</summary>
        bool Blocked(Milestone m) => S.srs.First(x => x.id == m.srId).statusId != InProgress
            || S.milestones.Any(o => o.srId == m.srId && o.number < m.number && o.statusId != MsPendingReview && o.statusId != MsApproved);

        /// <summary>The custom data of a milestone, or of an SR's milestone group (milestoneId 0).</summary>
        List<Datum> Data(int milestoneId, int srId) =>
            S.customData.Where(d => d.milestoneId == milestoneId && d.srId == srId).OrderBy(d => d.fieldId).ToList();

        void Upsert(int milestoneId, int srId, int fieldId, string value)
        {
            var d = S.customData.FirstOrDefault(x => x.milestoneId == milestoneId && x.srId == srId && x.fieldId == fieldId);
            if (d == null) S.customData.Add(d = new Datum { id = S.NewId(), milestoneId = milestoneId, srId = srId, fieldId = fieldId });
            d.value = value;
        }

        static string GroupHash(List<Datum> data) => Hash(string.Join(";", data.Select(d => d.fieldId + ":" + Hash(d.value))));

        IResult DataVm(HttpContext c, List<Datum> data) => Ok(new
        {
            customData = Q(c, "hashOnly") == "true" ? new List<object>()
                : data.Select(d => (object)new { d.id, milestoneCustomField = FieldVm(d.fieldId), d.value, hash = Hash(d.value) }).ToList(),
            hash = GroupHash(data),
        });

        /// <summary>409 naming the first required field without a value, else null.</summary>
        IResult Missing(List<Link> fields, List<Datum> values) =>
            fields.FirstOrDefault(l => l.required && values.FirstOrDefault(d => d.fieldId == l.fieldId)?.value is null or "" or "[]") is { } l
                ? Err(409, $"{Field(l.fieldId).name} is required.") : null;

        /// <summary>A required field may stay empty once the engineer explained why in a "myESP exception" note.</summary>
        bool Explained(string owner, int id) => S.notes.Any(n => n.owner == owner && n.ownerId == id && n.option == "myESP exception");

        static IResult Changed(List<Datum> data, string hash) => GroupHash(data) == hash ? Results.NoContent() : Err(409, "The custom data has changed.");

        void MapMilestones(RouteGroupBuilder g)
        {
            g.MapGet("srs/{id:int}/milestones", H((c, u, b) => FindSr(c, u, false, out var sr)
                ?? Ok(S.milestones.Where(m => m.srId == sr.id).OrderBy(m => m.number).Select(MsVm).ToList())));
            g.MapGet("milestones/{id:int}", H((c, u, b) => FindMs(c, out var m) ?? Ok(MsVm(m))));
            g.MapPost("milestones/{id:int}", H((c, u, b) =>
            {
                if (FindMs(c, out var m) is { } e) return e;
                if (S.srs.First(x => x.id == m.srId).userId != u.id) return Err(403, $"SR{m.srId} is not assigned to you");
                var type = TypeOf(m);
                var data = b.customData ?? new List<Body.Entry>();
                if (data.FirstOrDefault(x => !type.fields.Any(l => l.fieldId == x.milestoneCustomField?.id)) is { } bad)
                    return Err(400, $"Field {bad.milestoneCustomField?.id} is not a field of this milestone.");
                if (b.status != 0 && b.status != m.statusId)
                {
                    string why = b.status switch
                    {
                        MsInProgress when m.statusId != MsNew && m.statusId != MsOnHold && m.statusId != MsPendingRework => "This milestone cannot be started again.",
                        MsInProgress when Blocked(m) => "This milestone is blocked.",
                        MsInProgress when S.milestones.Any(o => o.srId == m.srId && o.statusId == MsInProgress) => "Another milestone of this SR is in progress.",
                        MsInProgress => null,
                        MsOnHold or MsPendingReview => m.statusId == MsInProgress ? null : "Only a milestone in progress can be put on hold or submitted.",
                        _ => "Only the back office can set this status.",
                    };
                    if (why != null) return Err(409, why);
                }
                foreach (var x in data) Upsert(m.id, 0, x.milestoneCustomField.id, x.value);
                if (b.status == MsPendingReview && !Explained("milestone", m.id) && Missing(type.fields, Data(m.id, 0)) is { } missing) return missing;
                if (b.status != 0) m.statusId = b.status;
                return Ok(MsVm(m));
            }));
            g.MapGet("milestones/{id:int}/blocked", H((c, u, b) => FindMs(c, out var m) ?? Ok(new { blocked = Blocked(m) })));
            g.MapGet("milestones/{id:int}/custom-data", H((c, u, b) => FindMs(c, out var m) ?? DataVm(c, Data(m.id, 0))));
            g.MapPost("milestones/{id:int}/custom-data/changed", H((c, u, b) => FindMs(c, out var m) ?? Changed(Data(m.id, 0), b.hash)));
            g.MapGet("milestones/{id:int}/additional-notes", H((c, u, b) =>
            {
                if (FindMs(c, out var m) is { } e) return e;
                var n = S.notes.LastOrDefault(n => n.owner == "milestone" && n.ownerId == m.id && n.option == "additional");
                return n == null ? Err(404, "Note not found") : Ok(NoteVm(n));
            }));
            g.MapPost("milestones/{id:int}/notes", H((c, u, b) =>
            {
                if (FindMs(c, out var m) is { } e) return e;
                if (string.IsNullOrWhiteSpace(b.body)) return Err(400, "A note needs a body.");
                return Ok(new { AddNote("milestone", m.id, u, b.body, b.option).id });
            }));
            g.MapGet("milestone-types/{id:int}", H((c, u, b) =>
                S.milestoneTypes.FirstOrDefault(t => t.id == Id(c)) is { } t ? Ok(TypeVm(t)) : Err(404, "Milestone type not found")));
            g.MapGet("milestone-type-groups/{id:int}", H((c, u, b) =>
                S.milestoneTypeGroups.FirstOrDefault(x => x.id == Id(c)) is { } grp ? Ok(GroupVm(grp)) : Err(404, "Milestone type group not found")));
            g.MapGet("srs/{id:int}/milestone-group-custom-data", H((c, u, b) => FindSr(c, u, false, out var sr) ?? DataVm(c, Data(0, sr.id))));
            g.MapPost("srs/{id:int}/milestone-group-custom-data/changed", H((c, u, b) => FindSr(c, u, false, out var sr) ?? Changed(Data(0, sr.id), b.hash)));
            g.MapPost("srs/{id:int}/milestone-group-custom-data", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                var grp = S.milestoneTypeGroups.FirstOrDefault(x => x.id == TypeOf(CtnOf(sr)).milestoneTypeGroupId);
                if (grp == null) return Err(404, $"SR{sr.id} has no milestone group.");
                List<GroupItem> items;
                try { items = JsonSerializer.Deserialize<List<GroupItem>>(b.raw, State.Json) ?? new(); }
                catch (JsonException) { return Err(400, "A list of custom data is expected."); }
                if (items.FirstOrDefault(x => !grp.fields.Any(l => l.fieldId == x.customFieldId)) is { } bad)
                    return Err(400, $"Field {bad.customFieldId} is not a field of the milestone group.");
                bool closure = Q(c, "requestClosure") == "true";
                if (closure && S.milestones.Any(m => m.srId == sr.id && (m.statusId == MsInProgress || m.statusId == MsOnHold)))
                    return Err(409, "A milestone of this SR is still open.");
                foreach (var x in items) Upsert(0, sr.id, x.customFieldId, x.value);
                if (closure && !Explained("sr", sr.id) && Missing(grp.fields, Data(0, sr.id)) is { } missing) return missing;
                if (closure) sr.closureRequested = true;
                return DataVm(c, Data(0, sr.id));
            }));
        }
    }
}

// Routes of deliverables: an SR's photo tasks, task creation, file metadata, the raw JPEG upload, file download.
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace EspServer
{
    public partial class Api
    {
        static readonly string[] DocStatuses = { "Submitted", "Pending Review", "Approved", "Rejected" };

        object TaskVm(FeTask k) => new
        {
            k.id, k.required,
            documents = k.documents.Select(d => new
            {
                d.id, status = d.status == null ? null : new { id = Array.IndexOf(DocStatuses, d.status) + 1, extDesc = d.status }, d.uploadDate,
                files = S.files.Where(f => f.docId == d.id).Select(FileVm).ToList(),
                docNotes = d.notes.Select(n => new { note = NoteVm(n) }).ToList(),
            }).ToList(),
        };

        void MapTasks(RouteGroupBuilder g)
        {
            g.MapGet("srs/{id:int}/fe-tasks", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                int add = AdditionalType();
                var typeIds = TypeOf(CtnOf(sr)).taskTypeIds.Append(add).ToList();
                return Ok(S.taskTypes.Where(t => typeIds.Contains(t.id)).Select(t =>
                {
                    var tasks = S.tasks.Where(k => k.srId == sr.id && k.taskTypeId == t.id).Select(TaskVm).ToList();
                    return new
                    {
                        t.id, t.description, t.directions, fileType = new { id = t.fileTypeId, name = t.fileTypeId == 1 ? "Picture" : "Document" },
                        minFiles = t.minFiles.ToString(), required = t.required && t.id != add, createdTasks = tasks.Count == 0 ? null : tasks,
                    };
                }).ToList());
            }));
            g.MapPost("srs/{id:int}/fe-tasks/create/{typeId:int}", H((c, u, b) =>
            {
                if (FindSr(c, u, true, out var sr) is { } e) return e;
                int typeId = Id(c, "typeId"), add = AdditionalType();
                if (typeId != add && !TypeOf(CtnOf(sr)).taskTypeIds.Contains(typeId)) return Err(400, $"Task type {typeId} is not part of SR{sr.id}.");
                var k = typeId == add ? null : S.tasks.FirstOrDefault(x => x.srId == sr.id && x.taskTypeId == typeId);
                if (k == null) S.tasks.Add(k = new FeTask { id = S.NewId(), srId = sr.id, taskTypeId = typeId, required = typeId != add });
                return Ok(TaskVm(k));
            }));
            g.MapPost("fe-tasks/{id:int}/file", H((c, u, b) =>
            {
                var k = S.tasks.FirstOrDefault(x => x.id == Id(c));
                if (k == null) return Err(404, "Task not found");
                if (S.srs.First(x => x.id == k.srId).userId != u.id) return Err(403, $"SR{k.srId} is not assigned to you");
                var d = k.documents.LastOrDefault();
                if (d == null || d.status != "Submitted" || S.files.Count(f => f.docId == d.id) >= d.expected)
                {
                    if (d != null && d.status != "Rejected") return Err(409, "This task has already been submitted.");
                    k.documents.Add(d = new Doc { id = S.NewId(), expected = b.fileCount, uploadDate = Fmt(DateTimeOffset.Now, TimeZoneInfo.Local) });
                }
                if (!string.IsNullOrWhiteSpace(b.note) && !d.notes.Any(n => n.body == b.note))
                    d.notes.Add(new Note { id = S.NewId(), owner = "document", ownerId = d.id, userId = u.id, body = b.note, postDate = Fmt(DateTimeOffset.Now, TimeZoneInfo.Local) });
                if (b.fileCount == 0)
                {
                    d.status = "Pending Review";
                    return Results.Ok();
                }
                var f = new FileRec { id = S.NewId(), docId = d.id, fileName = b.fileName, fileType = b.fileType, mime = b.mime, fileDate = b.fileDate, latitude = b.latitude, longitude = b.longitude };
                S.files.Add(f);
                return Ok(FileVm(f));
            }));
            g.MapPut("files/{id:int}", H((c, u, b) =>
            {
                var f = S.files.FirstOrDefault(x => x.id == Id(c) && x.docId != 0);
                if (f == null) return Err(404, "File not found");
                if (b.bytes.Length == 0) return Err(400, "The file is empty.");
                f.bytes = b.bytes;
                var d = S.tasks.SelectMany(k => k.documents).First(x => x.id == f.docId);
                if (S.files.Count(x => x.docId == d.id && x.bytes != null) >= d.expected) d.status = "Pending Review";
                return Ok(FileVm(f));
            }));
            g.MapGet("files/{id:int}/content", H((c, u, b) =>
            {
                var f = S.files.FirstOrDefault(x => x.id == Id(c));
                if (f == null) return Err(404, "File not found");
                return f.bytes == null ? Results.NoContent() : Results.Bytes(f.bytes, f.mime);
            }));
        }
    }
}

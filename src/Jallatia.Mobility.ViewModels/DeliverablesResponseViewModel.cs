/*
 * Mirrors a nested deliverable response. A deliverable carries its file type and a list of created
 * tasks. Each task holds documents, and each document holds its files, a status and notes whose
 * authors sit in responseUser. Many values that look numeric or boolean, such as minFiles,
 * completed and disabled, stay strings, so callers must parse them. CreatedTasks and Documents
 * initialise their lists in constructors, while DeliverableResponseViewModel leaves createdTasks
 * null until it is set.
 */
using System;
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class DeliverableResponseViewModel
    {
        public string directions { get; set; }
        public int id { get; set; }
        public string description { get; set; }
        public FileType fileType { get; set; }
        /// <summary>
        /// minFiles is a string here, unlike the int minFiles on DeliverableViewModel, so copying
        /// it across needs a parse that can fail on non-numeric text.
        /// </summary>
        public string minFiles { get; set; }
        public bool required { get; set; }
        public List<CreatedTasks> createdTasks { get; set; }
    }

    public class FileType
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class CreatedTasks
    {
        public CreatedTasks()
        {
            documents = new List<Documents>();
        }
        public int id { get; set; }
        public string completed { get; set; }
        public string disabled { get; set; }
        public string disableReason { get; set; }
        /// <summary>
        /// required is nullable, so a task can leave it unset, unlike the plain bool required on
        /// the deliverable itself.
        /// </summary>
        public bool? required { get; set; }
        public List<Documents> documents { get; set; }
    }
    public class Documents
    {
        public Documents()
        {
            files = new List<DeliverableFile>();
            docNotes = new List<DeliverableResponseNotes>();
        }

        public int id { get; set; }
        public PhotoStatusResponse status { get; set; }
        public string uploadDate { get; set; }
        public List<DeliverableFile> files { get; set; }
        public List<DeliverableResponseNotes> docNotes { get; set; }
    }
    public class PhotoStatusResponse
    {
        public int id { get; set; }
        public string extDesc { get; set; }
    }

    public class DeliverableFile
    {

        public int id { get; set; }
        public string fileDate { get; set; }
        public string description { get; set; }
        public string fileName { get; set; }
        public string fileType { get; set; }
        public string mime { get; set; }
    }
    public class DeliverableResponseNotes
    {
        public ResponseNotes note { get; set; }
        public string href { get; set; }
    }
    public class ResponseNotes
    {
        public string body { get; set; }
        public string noteOption { get; set; }
        public int id { get; set; }
        /// <summary>
        /// postDate is a DateTimeOffset, while the other dates in this file, such as uploadDate and
        /// fileDate, stay strings.
        /// </summary>
        public DateTimeOffset postDate { get; set; }
        public responseUser user { get; set; }
    }

    public class responseUser
    {
        public int id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string href { get; set; }
    }
}

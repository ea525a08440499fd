/*
 * Static helpers and tables shared across screens. Lookup tables map button keys and milestone
 * statuses to an IconInfo (font file, text to draw, hex colour), and a list holds the SR detail
 * tab titles. There are also a 2xx status check, date-string parsing and two settable static
 * properties for PDF saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Interfaces;

namespace Jallatia.Mobility.Helpers
{
    public static class Common
    {
        /// <summary>
        /// Icons draw a character from the icon font, while statuses draw their words in the text
        /// font, so IconInfo.statusText can hold either.
        /// </summary>
        private const string IconFont = "fonts/fa-solid-900.ttf", TextFont = "fonts/Roboto-Medium.ttf";
        private const string Blue = "#1E88E5", Green = "#43A047", Red = "#E53935", Orange = "#FB8C00", Grey = "#757575";

        public static IPdfSaved pdfSavedInterface { get; set; }

        public static bool pdfSaveActionRequired { get; set; }

        /// <summary>
        /// Order matters: ServiceRequestService.getSrDetailsFields reads tab n from the same
        /// positions, 0 Details, 1 Tools &amp; Materials, 2 Notes.
        /// </summary>
        public static readonly List<string> srDetailsTabs = new List<string> { "Details", "Tools & Materials", "Notes" };

        public static readonly Dictionary<string, IconInfo> schedulingButtons = new Dictionary<string, IconInfo>
        {
            ["next"] = new IconInfo(IconFont, "\uf061", Blue),
            ["remindersNext"] = new IconInfo(IconFont, "\uf061", Blue),
            ["yes"] = new IconInfo(IconFont, "\uf00c", Green),
            ["no"] = new IconInfo(IconFont, "\uf00d", Red),
            ["travel"] = new IconInfo(IconFont, "\uf1b9", Blue),
            ["resubmit"] = new IconInfo(IconFont, "\uf01e", Blue),
            ["calendar"] = new IconInfo(IconFont, "\uf073", Blue),
            ["submit"] = new IconInfo(IconFont, "\uf1d8", Green),
            ["search"] = new IconInfo(IconFont, "\uf002", Blue),
        };

        public static readonly Dictionary<string, IconInfo> milestoneButtons = new Dictionary<string, IconInfo>
        {
            ["hold"] = new IconInfo(IconFont, "\uf04c", Orange),
            ["note"] = new IconInfo(IconFont, "\uf303", Blue),
            ["submit"] = new IconInfo(IconFont, "\uf1d8", Green),
        };

        public static readonly Dictionary<MilestoneStatus, IconInfo> milestoneStatuses = new Dictionary<MilestoneStatus, IconInfo>
        {
            [MilestoneStatus.New] = new IconInfo(TextFont, "New", Blue),
            [MilestoneStatus.InProgress] = new IconInfo(TextFont, "In Progress", Orange),
            [MilestoneStatus.OnHold] = new IconInfo(TextFont, "On Hold", Red),
            [MilestoneStatus.PendingReview] = new IconInfo(TextFont, "Pending Review", Blue),
            [MilestoneStatus.PendingRework] = new IconInfo(TextFont, "Pending Rework", Red),
            [MilestoneStatus.Approved] = new IconInfo(TextFont, "Approved", Green),
            [MilestoneStatus.SRClosed] = new IconInfo(TextFont, "SR Closed", Grey),
            [MilestoneStatus.SubmitForClosure] = new IconInfo(TextFont, "Submit for Closure", Blue),
            [MilestoneStatus.SubmittedForClosure] = new IconInfo(TextFont, "Submitted for Closure", Green),
        };

        public static bool VerifyHttpStatus(HttpStatusCode statusCode)
        {
            // True for 200 to 299 only: 204 passes, while 302 and 404 do not.
            return (int)statusCode >= 200 && (int)statusCode < 300;
        }

        public static DateTimeOffset ConvertDateTimeStringToOffset(string dateTime)
        {
            // Null or empty input gives default(DateTimeOffset) instead of throwing. Other text is
            // parsed with the invariant culture; a string without an offset takes the local
            // offset, and unparseable text throws FormatException.
            return string.IsNullOrEmpty(dateTime) ? default(DateTimeOffset) : DateTimeOffset.Parse(dateTime, CultureInfo.InvariantCulture);
        }

        // A stand-in number for screenshots that must not show real ids.
        public static string getScreenshotId(int digits)
        {
            // A count of 4 gives "1111"; a negative count throws.
            return new string('1', digits);
        }
    }
}

/*
 * Plain data shapes for service request API responses, grouped with a flattened
 * ServiceRequestViewModel for the screens. The API classes keep lower-case property names, and
 * nested objects such as the category and milestone group hang off APIctnType.
 * ServiceRequestViewModel holds only stored values, apart from three read-only strings derived
 * from ApptStartTime.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Jallatia.Mobility.ViewModels
{
    //===========================================================
    // GET SERVICE REQUESTS API RESPONSE MODELS
    //===========================================================
    public class APIctnType
    {
        public String defaultDescription { get; set; }
        public String description { get; set; }
        public String defaultTools { get; set; }
        public String defaultMaterials { get; set; }
        public String defaultRmaHandling { get; set; }
        public String defaultFeOverageThreshold { get; set; }
        public APIctnTypeCategory ctnTypeCategory { get; set; }
        public APImilestoneTypeGroup milestoneTypeGroup { get; set; }
        public Boolean closureOffloadingEnabled { get; set; }
    }

    public class APIctnTypeCategory
    {
        public String description { get; set; }
    }

    public class APISRColor
    {
        public String color { get; set; }
    }

    public class APISRCloseCode
    {
        public String closeCode { get; set; }
    }

    public class APISRStatus
    {
        public Int32 statusId { get; set; }
        public String description { get; set; }
        public String href { get; set; }
    }

    public class APISRImage
    {
        public Int32 revision { get; set; }
        public DeliverableFile file { get; set; }
    }

    /// <summary>
    /// Combines appointment times, descriptive text, status, close details, dynamic buttons and an
    /// HTTP status with error text on one object.
    /// </summary>
    public class ServiceRequestViewModel
    {
        public String Address { get; set; }
        public Int32 SRID { get; set; }
        public DateTimeOffset ApptStartTime { get; set; }
        /// <summary>
        /// Converts the stored offset to the device's local time zone before formatting, so the
        /// result follows the local clock and the current culture's short time pattern. For
        /// example, 14:30 +00:00 on a UTC-5 device gives 9:30 AM in en-US.
        /// </summary>
        public String srTime { get { return(ApptStartTime.LocalDateTime.ToShortTimeString()); } }
        public String srDate { get { return (ApptStartTime.LocalDateTime.ToShortDateString()); } }
        /// <summary>
        /// Uses a fixed 24-hour pattern, so 2:05 PM local renders its time part as 14:05. The "/"
        /// in the pattern is replaced by the current culture's date separator, not always a slash.
        /// </summary>
        public String FullDateTime { get { return (ApptStartTime.LocalDateTime.ToString("MM/dd/yyyy HH:mm")); } }
        public DateTimeOffset ApptWindowEndtime { get; set; }
        public String Identifier1 { get; set; }
        public String Identifier2 { get; set; }
        public String Description { get; set; }
        public String CtnDescription { get; set; }
        public String Notes { get; set; }
        public String Color { get; set; }
        public DateTimeOffset ApptEndTime { get; set; }
        /// <summary>
        /// These three are nullable, unlike the appointment times, so they can stay unset.
        /// </summary>
        public DateTimeOffset? CloseDate { get; set; }
        public DateTimeOffset? Onsite { get; set; }
        public DateTimeOffset? Offsite { get; set; }
        public String Subject { get; set; }
        public Jallatia.Mobility.Enums.SRStatus Status { get; set; }
        public String CloseCode { get; set; }
        public String TechNotes { get; set; }
        public String Tools { get; set; }
        public String Materials { get; set; }
        public String RmaHandling { get; set; }
        public String OtThreshold { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public String ErrorMessage { get; set; }
        public List<DynamicButtonResponseViewModel> dynamicButtons { get; set; }
        public Int32 milestoneTypeGroupId { get; set; }
        public Boolean closureRequested { get; set; }
        public String pdfFileName { get; set; }
        public Boolean closureOffloadingEnabled { get; set; }
    }
}

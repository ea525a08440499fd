/*
 * Mirrors a scheduling response. Each item carries appointment times as strings, an MSSRStatus, a
 * distance and an MSCTN. The MSCTN nests its address, its type and that type's category. Access
 * windows, hard ETA parts and arrival dates all arrive as strings, with accessHoursDays as a
 * nullable int, so callers must parse them before use. MSTimeZone sits beside these classes, but
 * no field here refers to it.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class MobileSchedulingResponseViewModel
    {
        public int id { get; set; }
        public int expDuration { get; set; }
        public string apptStart { get; set; }
        public string apptEnd { get; set; }
        public string closeDate { get; set; }
        public MSSRStatus status { get; set; }
        public MSCTN ctn { get; set; }
        public double distance { get; set; }
        public string troubleTicket { get; set; }
        public string technicalInfo { get; set; }
    }

    public class MSCTN
    {
        public string description { get; set; }
        public string id { get; set; }
        public string subject { get; set; }
        public MSCTNAddress ctnAddress { get; set; }
        public MSCTNType ctnType { get; set; }
        public string href { get; set; }
        public string rate { get; set; }
        /// <summary>
        /// hardEta, hardDate and hardTime are strings here but Nullable&lt;DateTimeOffset&gt; in
        /// MobileSchedulingViewModel, so moving them across needs a parse that can fail on
        /// malformed text.
        /// </summary>
        public string hardEta { get; set; }
        public string hardDate { get; set; }
        public string hardTime { get; set; }
        public string accessHoursStart { get; set; }
        public string accessHoursEnd { get; set; }
        /// <summary>
        /// accessHoursDays is nullable, so a response can leave it unstated; the code gives the int
        /// no fixed encoding.
        /// </summary>
        public int? accessHoursDays { get; set; }
        
        public string earliestArrivalDate { get; set; }
        public string latestArrivalDate { get; set; }
        public bool canFeSelfSchedule { get; set; }
        public bool qualified { get; set; }
    }

    public class MSCTNAddress
    {
        public string siteAddress1 { get; set; }
        public string siteAddress2 { get; set; }
        public string siteState { get; set; }
        public string siteCity { get; set; }
        public string siteZip { get; set; }
    }

    public class MSCTNType
    {
        public string defaultDescription { get; set; }
        public string description { get; set; }
        public MSTypeCategory ctnTypeCategory { get; set; }
        public string defaultTools { get; set; }
        public string defaultMaterials { get; set; }
        public string defaultAccessHours { get; set; }
        public int expDuration { get; set; }
        public bool closureOffloadingEnabled { get; set; }
    }

    public class MSTypeCategory
    {
        public string description { get; set; }
    }

    public class MSSRStatus
    {
        public int statusId { get; set; }
        public string description { get; set; }
        public string href { get; set; }
    }

    public class MSTimeZone
    {
        /// <summary>
        /// offset is an int kept next to the colon-formatted gmtDiffColons string; no unit is fixed
        /// for it.
        /// </summary>
        public int offset { get; set; }
        public string abbr { get; set; }
        public string gmtDiffColons { get; set; }
    }
}

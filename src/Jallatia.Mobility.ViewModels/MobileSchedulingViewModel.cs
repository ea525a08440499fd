/*
 * Holds one scheduling request in parsed form. It covers site address pieces, the description,
 * tools and materials, rate and duration, hard and arrival dates as nullable DateTimeOffset
 * values, time-zone data, the proposed appointment, validation results, and an HTTP status with
 * error text. Rule outcomes live in ruleViolations and in the siteRequirements and
 * schedulingRequirements maps of names to flags. There is no constructor, so ruleViolations and
 * both dictionaries start null until assigned.
 */
using Jallatia.Mobility.Enums;
using System;
using System.Collections.Generic;
using System.Net;

namespace Jallatia.Mobility.ViewModels
{
    public class MobileSchedulingViewModel
    {
        public string CTN { get; set; }
        /// <summary>
        /// MaxDuration is a string while expDuration is an int; both exist side by side with no
        /// conversion between them.
        /// </summary>
        public string MaxDuration { get; set; }
        public string Rate { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string AddressFull { get; set; }
        public string Description { get; set; }
        public string Tools { get; set; }
        public string Materials { get; set; }
        public string AccessHours { get; set; }
        public Nullable<DateTimeOffset> hardEta { get; set; }
        public Nullable<DateTimeOffset> hardDate { get; set; }
        public Nullable<DateTimeOffset> hardTime { get; set; }
        
        public HttpStatusCode StatusCode { get; set; }
        public string ErrorMessage { get; set; }
        public double Distance { get; set; }
        public string TroubleTicket { get; set; }
        public string shortDescription { get; set; }
        public int SRID { get; set; }
        public int expDuration { get; set; }
        public bool closureOffloadingEnabled { get; set; }

        public string accessHoursStart { get; set; }
        public string accessHoursEnd { get; set; }
        public int? accessHoursDays { get; set; }
        public Nullable<DateTimeOffset> earliestArrivalDate { get; set; }
        public Nullable<DateTimeOffset> latestArrivalDate { get; set; }
        public Nullable<DateTimeOffset> dtToScheduleStart { get; set; }
        public Nullable<DateTimeOffset> dtToScheduleEnd { get; set; }
        public bool withinWindow { get; set; }
        public bool zeroTravel { get; set; }
        public bool canFeSelfSchedule { get; set; }
        public bool qualified { get; set; }
        public long timeZoneTicks { get; set; }        
        public string timeZoneAbbr { get; set; }
        public string timeZoneGmtDiffColons { get; set; }
        public List<string> ruleViolations { get; set; }
        public Dictionary<string, bool> siteRequirements { get; set; }
        public Dictionary<string, bool> schedulingRequirements { get; set; }
        public bool reverseAuction { get; set; }
        /// <summary>
        /// apptStart and apptEnd are non-nullable DateTimeOffset, so an unset value reads as
        /// DateTimeOffset.MinValue rather than null, unlike the nullable dates above.
        /// </summary>
        public DateTimeOffset apptStart { get; set; }
        public DateTimeOffset apptEnd { get; set; }
        public BestOfferResult bestOfferResult { get; set; }
    }
}

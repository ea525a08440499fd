/*
 * Names the integer codes the app works with: statuses, list filters, weekday bits, and the states
 * and outcomes of deliverables, photos, offers and logins. [Flags] types give each member its own
 * bit, so one int can hold several choices. The other enums are single codes, numbered from zero
 * unless a member sets a start, with each later member one above the last.
 */
using System;

namespace Jallatia.Mobility.Enums
{
    // Status ids the server sends; 0 means "no status" (MilestoneService sends 0 when none is set).
    public enum MilestoneStatus
    {
        /// <summary>
        /// Later members count up by one from here, so InProgress is 2 and SubmittedForClosure is
        /// 9; inserting a member shifts every later id.
        /// </summary>
        New = 1,
        InProgress,
        OnHold,
        PendingReview,
        PendingRework,
        Approved,
        SRClosed,
        SubmitForClosure,
        SubmittedForClosure
    }

    // SR status ids the server sends; 2 is the open reverse auction (MobileSchedulingService).
    public enum SRStatus
    {
        /// <summary>
        /// Counting from 3 gives InProgress 4, Closed 5 and ClosedUA 6; an id below 3 casts to an
        /// unnamed value.
        /// </summary>
        Confirmed = 3,
        InProgress,
        Closed,
        ClosedUA
    }

    /// <summary>
    /// Each member is one bit, so kinds combine: MyRequests | SiteHistory is 5.
    /// </summary>
    [Flags]
    public enum SRListType
    {
        None = 0,
        MyRequests = 1,
        Archive = 2,
        SiteHistory = 4,
        StaffAug = 8
    }

    public enum ServiceRequestsType
    {
        MyRequests = 1
    }

    // Bits of the server's accessHoursDays (default 62 = Mon-Fri); names match DateTime.ToString("ddd").
    [Flags]
    public enum Days
    {
        /// <summary>
        /// Monday to Friday sum to 2+4+8+16+32 = 62.
        /// </summary>
        Sun = 1,
        Mon = 2,
        Tue = 4,
        Wed = 8,
        Thu = 16,
        Fri = 32,
        Sat = 64
    }

    public enum DeliverableState
    {
        New,
        PendingSubmission,
        Submitted,
        Rejected,
        Remediating
    }

    public enum DeliverableTypes
    {
        Required,
        Additional,
        Other
    }

    public enum PhotoStatus
    {
        NotCaptured,
        Captured,
        NotApplicable
    }

    public enum StaffAugStatus
    {
        checkin,
        checkout,
        closed,
        nosr
    }

    public enum WindowWatchingOptions
    {
        onMyWay,
        onTime,
        arrivingAfter,
        notGoing
    }

    public enum WindowWatchingResponseOptions
    {
        success,
        failure,
        Offline,
        NoLocationAvailable,
        OutofRange,
        NotGoing
    }

    public enum BestOfferResult
    {
        Success,
        SuccessNotRescheduled,
        TryAgain,
        Unavailable,
        Rejected
    }

    public enum SRLoginReturnOptions
    {
        Success,
        Failure,
        Manual,
        InvalidState
    }

    public enum SchedulingReminderType
    {
        SiteRequirements,
        SchedulingRequirements
    }

    public enum Devices
    {
        Android,
        iOS
    }
}

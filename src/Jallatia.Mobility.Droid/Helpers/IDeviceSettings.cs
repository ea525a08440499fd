/*
 * The app's settings as one get-and-set contract. ServiceRequestService reads several of them to
 * choose between server and cache and to time its windows.
 */
namespace Jallatia.Mobility.Helpers
{
    public interface IDeviceSettings
    {
        /// <summary>
        /// Both counts are in hours. A value of 2 before start lets deliverables show two hours
        /// ahead, and 24 after close allows uploads for a day past closing.
        /// </summary>
        int UploadHoursBeforeStart { get; set; }
        int UploadHoursAfterClose { get; set; }
        string Token { get; set; }
        bool QuickLogin { get; set; }
        bool IsNetworkConnected { get; set; }
        /// <summary>
        /// Sent as the days value of the archived SR query.
        /// </summary>
        int ArchivedRequestPeriod { get; set; }
        string Username { get; set; }
        string Password { get; set; }
        int additionalTaskTypeId { get; set; }
        string addtionalTaskTypeDescription { get; set; }
        string addtionalTaskTypeDirections { get; set; }
        int windowWatchingCallBackThreshold { get; set; }
        /// <summary>
        /// The number of hours before a confirmed SR's start when window watching begins.
        /// </summary>
        int etaHoursBeforeStart { get; set; }
        int windowWatchingDefaultCallbackOption { get; set; }
        int LoginDefaultCallbackOption { get; set; }
        int OTApprovalDefaultCallbackOption { get; set; }
        int LogoutDefaultCallbackOption { get; set; }
        double srLoginAllowedDistance { get; set; }
        string callbackDefaultOption { get; set; }
        int pushNotificationDays { get; set; }
        int pushNotificationLimit { get; set; }
        double mostRecentVersionAndroid { get; set; }
        double mostRecentVersionIos { get; set; }
        bool mostRecentVersionAndroidRequired { get; set; }
        bool mostRecentVersionIosRequired { get; set; }
        int minSupportedAndroid { get; set; }
        int minSupportedIos { get; set; }
        bool hasFunction47 { get; set; }
    }
}

/*
 * Holds the settings answer as one property per setting. Every value but HAS_FUNCTION_47 stays a
 * string, so callers parse hours, days, distances and version numbers themselves and must handle a
 * null or non-numeric string, since nothing here converts or checks them.
 */
namespace Jallatia.Mobility.ViewModels
{
    // The answer of mobility/settings: numbers and flags come as text, HAS_FUNCTION_47 as a boolean.
    public class AppSettings
    {
        public string ESP_HOST { get; set; }
        public string MOBILITY_UPLOAD_HOURS_BEFORE_START { get; set; }
        public string MOBILITY_UPLOAD_HOURS_AFTER_CLOSE { get; set; }
        public string MOBILITY_ADDITIONAL_TASK_TYPE { get; set; }
        public string MOBILITY_ADDITIONAL_TASK_TYPE_DESCRIPTION { get; set; }
        public string MOBILITY_ADDITIONAL_TASK_TYPE_DIRECTIONS { get; set; }
        public string MOBILITY_ARCHIVE_DAYS { get; set; }
        public string MOBILITY_LOGIN_ALLOWED_DISTANCE { get; set; }
        public string PUSH_NOTIFICATION_DAYS { get; set; }
        public string PUSH_NOTIFICATION_LIMIT { get; set; }
        public string MIN_SUPPORTED_ANDROID { get; set; }
        public string MIN_SUPPORTED_IOS { get; set; }
        public string MOST_RECENT_VERSION_ANDROID { get; set; }
        public string MOST_RECENT_VERSION_IOS { get; set; }
        public string MOST_RECENT_VERSION_ANDROID_REQUIRED { get; set; }
        public string MOST_RECENT_VERSION_IOS_REQUIRED { get; set; }
        /// <summary>
        /// Left unset, it is false, the bool default, while an unset string setting is null.
        /// </summary>
        public bool HAS_FUNCTION_47 { get; set; }
    }
}

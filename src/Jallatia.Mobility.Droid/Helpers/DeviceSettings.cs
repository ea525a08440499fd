/*
 * Stores the app's device-level settings as typed key/value pairs in the Plugin.Settings store,
 * which keeps them across app launches. Each property pairs one key constant with one default. The
 * getter asks the store for its key and gets the default back while nothing has been saved, and
 * the setter creates or overwrites the entry at once. No value is cached in the instance, so every
 * read goes to the store and any two instances see the same data. The type of each default chooses
 * the typed store overload, so each key is read and written with a single type.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System;


namespace Jallatia.Mobility.Helpers
{
    public class DeviceSettings: IDeviceSettings
    {

        #region Setting Constants

        /// <summary>
        /// Key strings are what the store saves under; renaming one leaves values saved under the
        /// old key unread, and the getter then falls back to its default.
        /// </summary>
        private const string UploadHoursBeforeKey = "UPLOAD_HOURS_BEFORE_START";

        /// <summary>
        /// Defaults are only returned while the key has never been written; writing a value equal
        /// to the default still stores an entry.
        /// </summary>
        private static readonly int UploadHoursBeforeDefault = 12;

        /// <summary>
        /// UploadHoursAfterClose's getter and setter both use this key, which is what lets a saved
        /// value be read back.
        /// </summary>
        private const string UploadHoursAfterKey = "UPLOAD_HOURS_AFTER_CLOSE";

        private static readonly int UploadHoursAfterCloseDefault = 12;

        private const string TokenKey = "TOKEN";

        /// <summary>
        /// Token and the other string settings with empty defaults return an empty string, not
        /// null, before anything is saved, so a null check alone does not detect an unset value.
        /// </summary>
        private static readonly string TokenDefault = string.Empty;

        private const string RememberMeKey = "REMEMBER_ME";

        private static readonly bool RememberMeDefault = false;

        private const string QuickLoginKey = "QUICK_LOGIN";

        private static readonly bool QuickLoginDefault = false;

        private const string NetworkStatusKey = "NETWORK_STATUS";

        /// <summary>
        /// Network status defaults to true, so IsNetworkConnected reports connected until something
        /// writes false.
        /// </summary>
        private static readonly bool NetworkStatusDefault = true;

        private const string PhoneNumberKey = "PHONE_NUMBER";

        private static readonly string PhoneNumberDefault = string.Empty;

        private const string ArchiveLengthKey = "ARCHIVE_DAYS";

        /// <summary>
        /// ArchivedRequestPeriod returns 30 until another value is saved.
        /// </summary>
        private static readonly int ArchiveLengthDefault = 30;

        private const string UsernameKey = "USERNAME";

        private static readonly string UsernameDefault = string.Empty;

        private const string PasswordKey = "PASSWORD";

        private static readonly string PasswordDefault = string.Empty;

        private const string AdditionalTaskTypeIdKey = "ADDITIONAL_TASK_TYPE_ID";

        /// <summary>
        /// Unlike the constants above, these defaults are instance fields; they are still fixed at
        /// construction, so every instance passes the same values.
        /// </summary>
        private readonly int additionalTaskTypeIdDefault = 0;

        private const string AdditionalTaskTypeDescriptionKey = "MOBILITY_ADDITIONAL_TASK_TYPE_DESCRIPTION";

        /// <summary>
        /// Both the description and the directions properties use this as their fallback, so both
        /// read back as an empty string until set.
        /// </summary>
        private readonly string additionalTaskTypeDescriptionDefault = string.Empty;

        private const string AdditionalTaskTypeDirectionsKey = "MOBILITY_ADDITIONAL_TASK_TYPE_DIRECTIONS";

        private const string WindowWatchingCallBackThresholdKey = "MOBILITY_WINDOW_WATCHING_CALLBACK_LATE_THRESHOLD";

        /// <summary>
        /// windowWatchingCallBackThreshold returns 15 while its key is unset.
        /// </summary>
        private readonly int windowWatchingCallBackThresholdDefault = 15; 

        private const string ETAHoursBeforeStartKey = "MOBILITY_ETA_HOURS_BEFORE_START";

        private readonly int etaHoursBeforeStartDefault = 12;

        private const string WindowWatchingDefaultCallbackOptionKey = "MOBILITY_WINDOW_WATCHING_CALLBACK_OPTION";

        /// <summary>
        /// The callback-option defaults are plain ints: 4, 1, 5 and 2 for window watching, login,
        /// OT approval and logout. The store keeps only the number, so their meaning lives with
        /// whatever reads them.
        /// </summary>
        private readonly int WindowWatchingDefaultCallbackOptionDefault = 4;


        private const string LoginDefaultCallbackOptionKey = "MOBILITY_LOGIN_CALLBACK_OPTION";

        private readonly int LoginDefaultCallbackOptionDefault = 1;


        private const string OTApprvoalDefaultCallbackOptionKey = "MOBILITY_OT_APPROVAL_CALLBACK_OPTION";

        private readonly int OTApprovalDefaultCallbackOptionDefault = 5;

        private const string LogoutDefaultCallbackOptionKey = "MOBILITY_LOGOUT_CALLBACK_OPTION";

        private readonly int LogoutDefaultCallbackOptionDefault = 2;

        private const string SRLoginAllowedDistanceKey = "MOBILITY_LOGIN_ALLOWED_DISTANCE";

        /// <summary>
        /// srLoginAllowedDistance is a double, so it is read through the double overload and
        /// returns 2.0 when unset.
        /// </summary>
        private readonly double srLoginAllowedDistanceDefault = 2;

        private const string CallBackDefaultOptionKey = "CALLBACK_DEFAULT_OPTION";

        /// <summary>
        /// The callback option name defaults to the text Support rather than to an int option.
        /// </summary>
        private readonly string CallBackDefaultOptionDefault = "Support";

        private const string pushNotificationDaysKey = "PUSH_NOTIFICATION_DAYS";

        /// <summary>
        /// pushNotificationDays and pushNotificationLimit fall back to 60 and 100.
        /// </summary>
        private readonly int pushNotificationDaysDefault = 60;

        private const string pushNotificationLimitKey = "PUSH_NOTIFICATION_LIMIT";

        private readonly int pushNotificationLimitDefault = 100;

        private const string mostRecentVersionAndroidKey = "MOST_RECENT_VERSION_ANDROID";

        /// <summary>
        /// Version numbers are stored as doubles, so they hold a single decimal number rather than
        /// a dotted version string.
        /// </summary>
        private readonly double mostRecentVersionAndroidDefault = 1.5;

        private const string mostRecentVersionIosKey = "MOST_RECENT_VERSION_IOS";

        private readonly double mostRecentVersionIosDefault = 1.5;

        private const string mostRecentVersionAndroidRequiredKey = "MOST_RECENT_VERSION_ANDROID_REQUIRED";

        /// <summary>
        /// Both required flags default to false until a value is saved.
        /// </summary>
        private readonly bool mostRecentVersionAndroidRequiredDefault = false;

        private const string mostRecentVersionIosRequiredKey = "MOST_RECENT_VERSION_IOS_REQUIRED";

        private readonly bool mostRecentVersionIosRequiredDefault = false;

        private const string minSupportedAndroidKey = "MIN_SUPPORTED_ANDROID";

        /// <summary>
        /// The minimum supported levels default to 19 for Android and 9 for iOS.
        /// </summary>
        private readonly int minSupportedAndroidDefault = 19;

        private const string minSupportedIosKey = "MIN_SUPPORTED_IOS";

        private readonly int minSupportedIosDefault = 9;

        private const string hasFunction47Key = "HAS_FUNCTION_47";

        /// <summary>
        /// hasFunction47 starts false on a device that has never saved it.
        /// </summary>
        private readonly bool hasFunction47Default = false;

        #endregion

        #region Setting Values

        /// <summary>
        /// Looked up on each access instead of being kept in a field; because it is static, every
        /// property and every instance goes through the same current settings object.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        public int UploadHoursBeforeStart {
            get
            {
                // GetValueOrDefault receives the int default, which selects the int overload; the
                // stored value comes back unless the key is missing.
                return AppSettings.GetValueOrDefault(UploadHoursBeforeKey, UploadHoursBeforeDefault);
            }
            set
            {
                // Writes immediately; nothing is batched, so each assignment is its own store
                // write.
                AppSettings.AddOrUpdateValue(UploadHoursBeforeKey, value);
            }
        }

        public int UploadHoursAfterClose {
            get
            {
                // Uses UploadHoursAfterCloseDefault, 12, which equals the before-start default but
                // is a separate constant, so the two can change independently.
                return AppSettings.GetValueOrDefault(UploadHoursAfterKey, UploadHoursAfterCloseDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(UploadHoursAfterKey, value);
            }
        }



        public string Token {
            get
            {
                return AppSettings.GetValueOrDefault(TokenKey, TokenDefault);
            }
            set
            {
                // Assigning a new token replaces the previous one under the same key.
                AppSettings.AddOrUpdateValue(TokenKey, value);
            }
        }


        public bool RememberMe
        {
            get
            {
                // RememberMe and QuickLogin are independent keys; setting one does not change the
                // other.
                return AppSettings.GetValueOrDefault(RememberMeKey, RememberMeDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(RememberMeKey, value);
            }
        }


        public bool QuickLogin
        {
            get
            {
                // Defaults to false, so quick login stays off until a true value is saved.
                return AppSettings.GetValueOrDefault(QuickLoginKey, QuickLoginDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(QuickLoginKey, value);
            }
        }



        public bool IsNetworkConnected
        {
            get
            {
                return AppSettings.GetValueOrDefault(NetworkStatusKey, NetworkStatusDefault);
            }
            set
            {
                // The stored flag only changes when code assigns it; this getter does not query
                // the network.
                AppSettings.AddOrUpdateValue(NetworkStatusKey, value);
            }
        }


        public string DefaultCallbackNumber
        {
            get
            {
                // DefaultCallbackNumber uses the PHONE_NUMBER key constant, so the key does not
                // follow the property name.
                return AppSettings.GetValueOrDefault(PhoneNumberKey, PhoneNumberDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(PhoneNumberKey, value);
            }
        }


        public int ArchivedRequestPeriod
        {
            get
            {
                return AppSettings.GetValueOrDefault(ArchiveLengthKey, ArchiveLengthDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(ArchiveLengthKey, value);
            }
        }

        //Do not reference - used for interface ONLY.
        public string Username
        {
            get
            {
                return AppSettings.GetValueOrDefault(UsernameKey, UsernameDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(UsernameKey, value);
            }
        }

        //Do not reference - used for interface ONLY.
        public string Password
        {
            get
            {
                return AppSettings.GetValueOrDefault(PasswordKey, PasswordDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(PasswordKey, value);
            }
        }

        //additional Task Type Id
        public int additionalTaskTypeId
        {
            get
            {
                // Returns 0 when no task type id has been saved, so a caller cannot tell an unset
                // id from a saved 0.
                return AppSettings.GetValueOrDefault(AdditionalTaskTypeIdKey, additionalTaskTypeIdDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AdditionalTaskTypeIdKey, value);
            }
        }

        //additional Task Type Description
        public string addtionalTaskTypeDescription
        {
            get
            {
                return AppSettings.GetValueOrDefault(AdditionalTaskTypeDescriptionKey, additionalTaskTypeDescriptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AdditionalTaskTypeDescriptionKey, value);
            }
        }

        //additional Task Type Directions
        public string addtionalTaskTypeDirections
        {
            get
            {
                // Reads its own directions key but falls back to the description default constant,
                // which is an empty string.
                return AppSettings.GetValueOrDefault(AdditionalTaskTypeDirectionsKey, additionalTaskTypeDescriptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AdditionalTaskTypeDirectionsKey, value);
            }
        }

        //Window Watching Call Back Threshold
        public int windowWatchingCallBackThreshold
        {
            get
            {
                return AppSettings.GetValueOrDefault(WindowWatchingCallBackThresholdKey, windowWatchingCallBackThresholdDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(WindowWatchingCallBackThresholdKey, value);
            }
        }

        //ETA Hours before Start
        public int etaHoursBeforeStart
        {
            get
            {
                // etaHoursBeforeStart falls back to 12 while unset, like the upload-hours
                // defaults, but through its own key.
                return AppSettings.GetValueOrDefault(ETAHoursBeforeStartKey, etaHoursBeforeStartDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(ETAHoursBeforeStartKey, value);
            }
        }

        //Default Callback Option after clicking window watching button
        public int windowWatchingDefaultCallbackOption
        {
            get
            {
                return AppSettings.GetValueOrDefault(WindowWatchingDefaultCallbackOptionKey, WindowWatchingDefaultCallbackOptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(WindowWatchingDefaultCallbackOptionKey, value);
            }
        }
        
        //Default Callback Option after clicking login button
        public int LoginDefaultCallbackOption
        {
            get
            {
                return AppSettings.GetValueOrDefault(LoginDefaultCallbackOptionKey, LoginDefaultCallbackOptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LoginDefaultCallbackOptionKey, value);
            }
        }

        //Default Callback Option after clicking OT Approval
        public int OTApprovalDefaultCallbackOption
        {
            get
            {
                // The getter and setter both go through OTApprvoalDefaultCallbackOptionKey, so
                // values written here are read back here.
                return AppSettings.GetValueOrDefault(OTApprvoalDefaultCallbackOptionKey, OTApprovalDefaultCallbackOptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(OTApprvoalDefaultCallbackOptionKey, value);
            }
        }

        //Default Callback Option after clicking logout button
        public int LogoutDefaultCallbackOption
        {
            get
            {
                return AppSettings.GetValueOrDefault(LogoutDefaultCallbackOptionKey, LogoutDefaultCallbackOptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(LogoutDefaultCallbackOptionKey, value);
            }
        }

        //sr Login Allowed Distance
        public double srLoginAllowedDistance
        {
            get
            {
                // The double default picks the double overload, so a value saved through this
                // setter is read back as a double.
                return AppSettings.GetValueOrDefault(SRLoginAllowedDistanceKey, srLoginAllowedDistanceDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SRLoginAllowedDistanceKey, value);
            }
        }

        //callback option name i.e Support, Safety etc
        public string callbackDefaultOption
        {
            get
            {
                return AppSettings.GetValueOrDefault(CallBackDefaultOptionKey, CallBackDefaultOptionDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(CallBackDefaultOptionKey, value);
            }
        }

        //The time frame that the push notifications are for (in days)
        public int pushNotificationDays
        {
            get
            {
                return AppSettings.GetValueOrDefault(pushNotificationDaysKey, pushNotificationDaysDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(pushNotificationDaysKey, value);
            }
        }

        //The limit on how many requests to return per push notification request.
        public int pushNotificationLimit
        {
            get
            {
                // Read from the store on every access, so a change takes effect on the next read
                // without restarting.
                return AppSettings.GetValueOrDefault(pushNotificationLimitKey, pushNotificationLimitDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(pushNotificationLimitKey, value);
            }
        }

        //The most recent Android version available 
        public double mostRecentVersionAndroid
        {
            get
            {
                // Returns 1.5 until a newer value is saved; the iOS property below keeps its own
                // separate key.
                return AppSettings.GetValueOrDefault(mostRecentVersionAndroidKey, mostRecentVersionAndroidDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(mostRecentVersionAndroidKey, value);
            }
        }

        //The most recent iOS version available 
        public double mostRecentVersionIos
        {
            get
            {
                return AppSettings.GetValueOrDefault(mostRecentVersionIosKey, mostRecentVersionIosDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(mostRecentVersionIosKey, value);
            }
        }

        //The most recent Android version required 
        public bool mostRecentVersionAndroidRequired
        {
            get
            {
                // Paired with mostRecentVersionAndroid but stored under its own key, so the number
                // and the flag can be updated separately.
                return AppSettings.GetValueOrDefault(mostRecentVersionAndroidRequiredKey, mostRecentVersionAndroidRequiredDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(mostRecentVersionAndroidRequiredKey, value);
            }
        }

        //The most recent iOS version required 
        public bool mostRecentVersionIosRequired
        {
            get
            {
                return AppSettings.GetValueOrDefault(mostRecentVersionIosRequiredKey, mostRecentVersionIosRequiredDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(mostRecentVersionIosRequiredKey, value);
            }
        }

        //The minimum supported Android API level
        public int minSupportedAndroid
        {
            get
            {
                // Returns 19 while unset; this key is independent of the most-recent-version keys.
                return AppSettings.GetValueOrDefault(minSupportedAndroidKey, minSupportedAndroidDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(minSupportedAndroidKey, value);
            }
        }

        //The minimum supported iOS API level
        public int minSupportedIos
        {
            get
            {
                return AppSettings.GetValueOrDefault(minSupportedIosKey, minSupportedIosDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(minSupportedIosKey, value);
            }
        }

        //Indicates if the device has the Function 47 interaction already installed
        public bool hasFunction47
        {
            get
            {
                // Reads false on a device where this key has never been written, since a missing
                // key yields the default.
                return AppSettings.GetValueOrDefault(hasFunction47Key, hasFunction47Default);
            }
            set
            {
                // Persists the flag so it survives app restarts.
                AppSettings.AddOrUpdateValue(hasFunction47Key, value);
            }
        }

        #endregion

    }

}

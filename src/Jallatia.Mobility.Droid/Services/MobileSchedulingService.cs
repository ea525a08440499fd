/*
 * Fetches the service requests available near a location from the web API and turns each one into
 * a view model that carries the site's time-zone data. The view model then drives the rest of the
 * scheduling flow. GetServiceRequest builds the query URI, and translateSR passes each response
 * item to translateAnSR, which makes one getTimezoneInfo request per item; the result is then
 * sorted by distance. getDateRanges turns the site's access hours and arrival limits into allowed
 * windows in the site's UTC offset. getDateRangeGroups and getDateTimeStrings turn those windows
 * into display text, and enteredDateTimeError checks a typed time against the same windows. The
 * requirement dictionaries and rule violations that callers store on the view model are read back
 * by getNoteComments and ableToConfirm when autoSchedule, bestOffer or reverseAuctionBid post the
 * chosen time.
 */
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Interfaces;

namespace Jallatia.Mobility.Services
{
    /// <summary>
    /// Fields are set only in the constructor, so no state is shared between calls. The scheduling
    /// helpers rely on a view model that translateAnSR has already filled, plus the fields the
    /// caller sets afterwards (dtToScheduleStart/End, requirement dictionaries, ruleViolations,
    /// withinWindow).
    /// </summary>
    public class MobileSchedulingService : IMobileSchedulingService
    {
        /// <summary>
        /// Receives the offline and HTTP failure messages that GetServiceRequest reports.
        /// </summary>
        private readonly IErrorhandler<ServiceRequestViewModel> _errorHandler;
        private readonly IServiceRequestRepo _srRepo;
        private readonly IDeliverableRepo _deliverableRepo;
        private readonly IWebServices _webServices;
        /// <summary>
        /// Checked for connectivity only in GetServiceRequest, bestOffer and reverseAuctionBid; the
        /// other web calls go out without that check.
        /// </summary>
        private Helpers.IDeviceSettings _deviceSettings;
        private readonly ICallbackReasonRepo _callbackRepo;

        public MobileSchedulingService(IWebServices webServices,
            IErrorhandler<ServiceRequestViewModel> errorHandler,
            IServiceRequestRepo srRepo,
            IDeliverableRepo deliverableRepo,
            Helpers.IDeviceSettings deviceSettings,
            ICallbackReasonRepo callbackRepo)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _srRepo = srRepo;
            _deliverableRepo = deliverableRepo;
            _deviceSettings = deviceSettings;
            _callbackRepo = callbackRepo;
        }

        /// <summary>
        /// Returns null only when the web service hands back a null response. An offline device or
        /// a failed status gives a one-item list that carries ErrorMessage and StatusCode, so
        /// callers must tell it apart from real results, which translateAnSR stamps with OK.
        /// </summary>
        public async Task<List<MobileSchedulingViewModel>> GetServiceRequest(int Radius, double latitude = 0, double longitude = 0, string zip = null)
        {
            var models = new List<MobileSchedulingViewModel>();

            // The offline check runs before any URI is built, so no request is attempted without a
            // connection.
            if (!_deviceSettings.IsNetworkConnected)
            {
                models.Add(new MobileSchedulingViewModel
                {
                    ErrorMessage = "Not available while offline",
                    StatusCode = HttpStatusCode.ServiceUnavailable
                });
                _errorHandler.ReportError("Not available while offline");
                return models;
            }

            // includeScheduled=true is always sent; the radius is inserted as a plain integer.
            var uri = ("ctns/available-jobs/{radius}?includeScheduled=true")
                .Replace("{radius}", Radius.ToString());

            // Coordinates win over zip only when both are non-zero, so a point on the equator or
            // prime meridian falls through to zip. Invariant formatting keeps the decimal point,
            // e.g. latitude=40.5 rather than 40,5 under a comma culture. When neither is given,
            // only the radius is sent.
            if (latitude != 0 && longitude != 0)
                uri = FormattableString.Invariant($"{uri}&latitude={latitude}&longitude={longitude}");
            else if (zip != null)
                uri = $"{uri}&zip={zip}";

            IServiceResponse<List<MobileSchedulingResponseViewModel>> apiResponseModel = await this._webServices.Get<List<MobileSchedulingResponseViewModel>>(uri).ConfigureAwait(false);

            // A null response yields null rather than an empty list.
            if (apiResponseModel == null)
                return null;
            // A failed status is turned into a single error entry and reported to the error
            // handler.
            if (!Common.VerifyHttpStatus(apiResponseModel.StatusCode))
            {
                models.Add(new MobileSchedulingViewModel
                {
                    ErrorMessage = apiResponseModel.message,
                    StatusCode = apiResponseModel.StatusCode
                });
                _errorHandler.ReportError(apiResponseModel.message);
                return models;
            }
            // A successful call with no body yields an empty list.
            if (apiResponseModel.Value == null)
                return models;

            models = await translateSR(apiResponseModel.Value);
            // OrderBy is stable, so items at equal distance keep the order the API returned.
            return models.OrderBy(x => x.Distance).ToList();
        }

        /// <summary>
        /// Builds one view model from one API item, or returns null when the time-zone lookup, hard
        /// date, hard time or combined hard ETA fails. translateSR drops those nulls, so one bad
        /// item never hides the others.
        /// </summary>
        private async Task<MobileSchedulingViewModel> translateAnSR(MobileSchedulingResponseViewModel SRResponse)
        {
            var model = new MobileSchedulingViewModel();

            try
            {
                // getTimezoneInfo throws on a null response or a non-OK status. A null Value
                // instead surfaces as a NullReferenceException when tz is read below, and both
                // cases are caught here.
                var tz = await getTimezoneInfo(SRResponse.ctn.id);

                // The offset arrives in seconds and is stored as ticks, e.g. -18000 s × 10,000,000
                // = -180,000,000,000 ticks.
                model.timeZoneTicks = tz.offset * TimeSpan.TicksPerSecond;
                model.timeZoneAbbr = tz.abbr;
                model.timeZoneGmtDiffColons = tz.gmtDiffColons;
            }
            catch (NullReferenceException)
            {
                Crashes.TrackError(new Exception("Null response for time zone for CTN" + SRResponse.ctn.id));
                return null;
            }
            catch (Exception)
            {
                Crashes.TrackError(new Exception("Error for time zone for CTN" + SRResponse.ctn.id));
                return null;
            }

            // The hard date is pinned to midnight at the site's offset so it stays a site-local
            // calendar day.
            if (!string.IsNullOrEmpty(SRResponse.ctn.hardDate))
            {
                try
                {
                    model.hardDate = getHardDate(SRResponse.ctn.hardDate, model.timeZoneGmtDiffColons);
                }
                catch (Exception)
                {
                    Crashes.TrackError(new Exception("Error parsing hard date " + SRResponse.ctn.hardDate + " for " + SRResponse.ctn.id));
                    return null;
                }
            }

            // Only the time of day of hardTime is used later. It is parsed onto today's device
            // date so that the offset string can be attached.
            if (!string.IsNullOrEmpty(SRResponse.ctn.hardTime))
            {
                try
                {
                    model.hardTime = getTodayWithHardTime(SRResponse.ctn.hardTime, model.timeZoneGmtDiffColons);
                }
                catch (Exception)
                {
                    Crashes.TrackError(new Exception("Error parsing hard time " + SRResponse.ctn.hardTime + " for " + SRResponse.ctn.id));
                    return null;
                }
            }

            // Rebuilds a single instant from the hard date's calendar day and the hard time's
            // clock time, e.g. "MM/dd/yyyy 02:30 PM-05:00". The ETA therefore keeps the site's
            // offset.
            if (model.hardDate != null
                && model.hardTime != null)
            {
                var hardEtaString = ((DateTimeOffset)model.hardDate).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " " + ((DateTimeOffset)model.hardTime).ToString("hh:mm tt", CultureInfo.InvariantCulture) + model.timeZoneGmtDiffColons;
                if (!DateTimeOffset.TryParse(hardEtaString, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset parsedValue))
                {
                    Crashes.TrackError(new Exception("Error parsing hard ETA " + SRResponse.ctn.hardDate + " " + SRResponse.ctn.hardTime + " " + model.timeZoneGmtDiffColons + " for " + SRResponse.ctn.id));
                    return null;
                }

                model.hardEta = parsedValue;
            }

            // OK marks this as a real result, in contrast to the error entries GetServiceRequest
            // builds.
            model.StatusCode = HttpStatusCode.OK;
            model.CTN = SRResponse.ctn.id;
            model.Address1 = SRResponse.ctn.ctnAddress.siteAddress1;
            model.Address2 = SRResponse.ctn.ctnAddress.siteAddress2;
            // Produces the last address line as "City, ST Zip".
            model.Address3 = string.Format("{0}, {1} {2}", SRResponse.ctn.ctnAddress.siteCity, SRResponse.ctn.ctnAddress.siteState, SRResponse.ctn.ctnAddress.siteZip);
            model.Distance = SRResponse.distance;
            model.TroubleTicket = SRResponse.troubleTicket;
            model.shortDescription = SRResponse.ctn.ctnType.ctnTypeCategory.description;
            model.SRID = SRResponse.id;
            // The expected duration is converted from minutes to an "HH:mm" string for display.
            model.MaxDuration = FormatToHours(SRResponse.ctn.ctnType.expDuration);
            model.Rate = SRResponse.ctn.rate;
            model.Tools = SRResponse.ctn.ctnType.defaultTools;
            model.Materials = SRResponse.ctn.ctnType.defaultMaterials;
            model.expDuration = SRResponse.expDuration;
            model.closureOffloadingEnabled = SRResponse.ctn.ctnType.closureOffloadingEnabled;
            // Missing access hours default to the whole day, 00:00 to 23:59. When the access days
            // are null, the value 62 is used as the day mask.
            model.accessHoursStart = SRResponse.ctn.accessHoursStart ?? "00:00";
            model.accessHoursEnd = SRResponse.ctn.accessHoursEnd ?? "23:59";
            model.accessHoursDays = SRResponse.ctn.accessHoursDays ?? 62;
            // Unlike the hard date and hard time steps, these parses are not wrapped in try
            // blocks. A malformed arrival date propagates out of translateSR and GetServiceRequest
            // instead of dropping the item.
            model.earliestArrivalDate = DateTimeOffset.Parse(SRResponse.ctn.earliestArrivalDate);
            model.latestArrivalDate = DateTimeOffset.Parse(SRResponse.ctn.latestArrivalDate);
            model.canFeSelfSchedule = SRResponse.ctn.canFeSelfSchedule;
            model.qualified = SRResponse.ctn.qualified;

            // The type's default description and the CTN's own description are trimmed and joined
            // with a blank line. Null or whitespace-only parts are skipped, so the result can be
            // empty.
            var descriptionList = new List<string>();
            if (!string.IsNullOrEmpty(SRResponse.ctn.ctnType.defaultDescription))
            {
                var def = SRResponse.ctn.ctnType.defaultDescription.Trim();
                if (!string.IsNullOrEmpty(def))
                {
                    descriptionList.Add(def);
                }
            }

            if (!string.IsNullOrEmpty(SRResponse.ctn.description))
            {
                var addl = SRResponse.ctn.description.Trim();
                if (!string.IsNullOrEmpty(addl))
                {
                    descriptionList.Add(addl);
                }
            }

            model.Description = string.Join("\n\n", descriptionList);

            // Address2 is left out when empty, so no stray ", ," appears.
            string fullAddress;
            if (String.IsNullOrEmpty(model.Address2))
            {
                fullAddress = string.Format("{0}, {1}", model.Address1, model.Address3);
            }
            else
            {
                fullAddress = string.Format("{0}, {1}, {2}", model.Address1, model.Address2, model.Address3);
            }
            model.AddressFull = fullAddress;
            // Uses the defaulted access values set above, so getAccessHours never sees a null day
            // mask from this path.
            model.AccessHours = getAccessHours(model.accessHoursStart, model.accessHoursEnd, model.accessHoursDays);

            // The flag is true only when the status id equals 2.
            model.reverseAuction = SRResponse.status.statusId == 2;
            // An exception from these parses also propagates uncaught.
            model.apptStart = DateTimeOffset.Parse(SRResponse.apptStart);
            model.apptEnd = DateTimeOffset.Parse(SRResponse.apptEnd);

            return model;
        }

        /// <summary>
        /// Items are translated one after another, each awaiting its own time-zone request. The
        /// output keeps the input order minus the items that failed translation. A null list throws
        /// on enumeration.
        /// </summary>
        public async Task<List<MobileSchedulingViewModel>> translateSR(List<MobileSchedulingResponseViewModel> apiResponseModel)
        {
            var model = new List<MobileSchedulingViewModel>();

            foreach (var SRResponse in apiResponseModel)
            {
                var item = await translateAnSR(SRResponse);
                if (item != null)
                {
                    model.Add(item);
                }
            }

            return model;
        }

        /// <summary>
        /// Hours are truncated from TotalHours, so values past a day keep counting up: 150 gives
        /// "02:30" and 1500 gives "25:00".
        /// </summary>
        private string FormatToHours(int Minutes)
        {
            TimeSpan t = TimeSpan.FromMinutes(Minutes);
            return ((int)t.TotalHours).ToString("00") + t.ToString(@"\:mm");

        }

        /// <summary>
        /// Trims and upper-cases before matching, so " a1b2c3 " passes as A1B2C3. Inner spaces are
        /// not removed, so "A1B 2C3" fails. Exactly five digits also pass.
        /// </summary>
        public bool validateZip(string zip)
        {
            if (zip == null)
            {
                return false;
            }

            zip = zip.Trim().ToUpper();

            return Regex.IsMatch(zip, @"^([0-9]{5}|[A-Z]{1}[0-9]{1}[A-Z]{1}[0-9]{1}[A-Z]{1}[0-9]{1})$");
        }

        /// <summary>
        /// Walks the Days values in enum order and collects runs of consecutive members whose flag
        /// is set in the mask. A run of three becomes "First-Last" and a lone member becomes its
        /// name, and runs are joined with ", ". With daysOnly false the hours are appended, giving
        /// for example "X-Z, W 08:00-17:00". Reading .Value throws if the mask is null.
        /// </summary>
        private string getAccessHours(string accessHoursStart, string accessHoursEnd, int? accessHoursDays, Boolean daysOnly = false)
        {
            var days = (Days)accessHoursDays.Value;
            var daysPerGroup = new List<Days>();
            var dayGroups = new List<List<Days>>();
            foreach (Days day in Enum.GetValues(typeof(Days)))
            {
                if ((days & day) != 0)
                {
                    daysPerGroup.Add(day);
                }
                else if (daysPerGroup.Any())
                {
                    dayGroups.Add(daysPerGroup);
                    daysPerGroup = new List<Days>();
                }
            }

            // Closes a run that reaches the last enum member, since the loop only closes a run
            // when it meets an unset day.
            if (daysPerGroup.Any())
            {
                dayGroups.Add(daysPerGroup);
            }

            var formattedDays = new string[dayGroups.Count];
            for (var i = 0; i < dayGroups.Count; i++)
            {
                var dayGroup = dayGroups[i];
                if (dayGroup.Count == 1)
                {
                    formattedDays[i] = dayGroup.First().ToString();
                }
                else
                {
                    formattedDays[i] = dayGroup.First().ToString() + "-" + dayGroup.Last().ToString();
                }
            }

            var formattedHours = " " + accessHoursStart + "-" + accessHoursEnd;
            return daysOnly ? string.Join(", ", formattedDays) : string.Join(", ", formattedDays) + formattedHours;
        }

        /// <summary>
        /// Returns null when the typed time is acceptable, and otherwise a user-facing message. The
        /// start must fall inside some allowed range, and so must the end, which is two hours later
        /// unless a hard time is set.
        /// </summary>
        public string enteredDateTimeError(string dateTime, MobileSchedulingViewModel viewModel)
        {
            // The input must match the exact pattern, e.g. "MM/dd/yyyy 02:30 PM-05:00" with the
            // offset attached directly after the designator. Current culture supplies the AM/PM
            // designators.
            if (!DateTimeOffset.TryParseExact(dateTime, "MM/dd/yyyy hh:mm ttzzz", CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTimeOffset dateTimeOut))
            {
                Crashes.TrackError(new Exception("Error parsing entered " + dateTime));
                return "An error occurred while parsing the entered date and time";
            }

            var validDateRanges = getDateRanges(viewModel);
            if (validDateRanges.Count == 0)
            {
                Crashes.TrackError(new Exception("No available scheduling dates/times for " + viewModel.CTN));
                return "An error occurred with the scheduling process, please select 'No' above to proceed";
            }

            // A hard time turns the window into a single instant, matching the zero-length ranges
            // getDateRanges builds for hard times.
            var endTime = dateTimeOut.AddHours(viewModel.hardTime == null ? 2 : 0);

            var withinWindow = false;
            var endWithinWindow = false;
            // Start and end are checked against the ranges independently, so they may fall in
            // different ranges. Bounds are inclusive, so with a range of 08:00-17:00 an entry of
            // 03:00 PM passes (end 05:00 PM) but 03:30 PM fails on the end check.
            foreach (var validDateRange in validDateRanges)
            {
                if (dateTimeOut >= validDateRange.start && dateTimeOut <= validDateRange.end)
                {
                    withinWindow = true;
                }

                if (endTime >= validDateRange.start && endTime <= validDateRange.end)
                {
                    endWithinWindow = true;
                }
            }

            if (!withinWindow)
            {
                return "Please enter a date/time that is within the listed parameters";
            }

            if (!endWithinWindow)
            {
                return "Please enter a date/time such that the end of the window is within the listed parameters";
            }

            return null;
        }

        /// <summary>
        /// Uses the device's local date, not the site's, and attaches the site offset, e.g.
        /// "MM/dd/yyyy 14:30-05:00". A failed parse throws so that translateAnSR can drop the item.
        /// </summary>
        private DateTimeOffset getTodayWithHardTime(string hardTime, string gmtDiffColons)
        {
            var gmtStr = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " " + hardTime + gmtDiffColons;
            var success = DateTimeOffset.TryParse(gmtStr, CultureInfo.InvariantCulture, DateTimeStyles.None, out var gmtValue);
            if (!success)
            {
                throw new Exception();
            }

            return gmtValue;
        }

        /// <summary>
        /// Parses with the current culture, unlike the invariant parses elsewhere, so the hard date
        /// string must match the device's date order.
        /// </summary>
        private DateTimeOffset getHardDate(string hardDateString, string gmtDiffColons)
        {
            var gmtString = hardDateString + " 00:00" + gmtDiffColons;
            var success = DateTimeOffset.TryParse(gmtString, out var gmtValue);
            if (!success)
            {
                throw new Exception();
            }

            return gmtValue;
        }

        /// <summary>
        /// Maps the date's invariant three-letter day name ("Mon", "Tue", …) onto a Days member by
        /// name. The enum names must therefore match those abbreviations, and an unmatched name is
        /// reported and treated as not allowed.
        /// </summary>
        private bool dateMatchesDayOfWeek(DateTime dateTime, Days validDays)
        {
            bool success = Enum.TryParse(dateTime.ToString("ddd", CultureInfo.InvariantCulture), out Days currentDayOfWeek);
            if (success)
            {
                if ((validDays & currentDayOfWeek) == 0)
                {
                    return false;
                }
            }
            else
            {
                Crashes.TrackError(new Exception("Error parsing ddd of " + dateTime.ToString("ddd")));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clamps the arrival limits to the access hours on their own days. The earliest arrival is
        /// raised to access start and the latest arrival is lowered to access end, both taken at
        /// the site offset. For example, an earliest arrival at 06:00-05:00 with access from 08:00
        /// gives 08:00-05:00, while 10:00 stays 10:00.
        /// </summary>
        private void getDateTimesToUse(MobileSchedulingViewModel viewModel, DateTimeOffset earliestIn, DateTimeOffset latestIn, out DateTimeOffset earliestOut, out DateTimeOffset latestOut)
        {
            var startSplit = viewModel.accessHoursStart.Split(":");
            var startTimeSpan = new TimeSpan(Convert.ToInt32(startSplit[0]), Convert.ToInt32(startSplit[1]), 0);
            var endSplit = viewModel.accessHoursEnd.Split(":");
            var endTimeSpan = new TimeSpan(Convert.ToInt32(endSplit[0]), Convert.ToInt32(endSplit[1]), 0);

            // The calendar day is read in the input's own offset and then re-anchored at midnight
            // in the site offset before the time span is added.
            var earliestValue = DateTimeOffset.Parse(earliestIn.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " 00:00" + viewModel.timeZoneGmtDiffColons, CultureInfo.InvariantCulture) + startTimeSpan;
            var latestValue = DateTimeOffset.Parse(latestIn.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " 00:00" + viewModel.timeZoneGmtDiffColons, CultureInfo.InvariantCulture) + endTimeSpan;

            earliestOut = earliestIn >= earliestValue ? earliestIn : earliestValue;
            latestOut = latestIn <= latestValue ? latestIn : latestValue;
        }

        /// <summary>
        /// Builds the allowed scheduling windows in the site's offset. A hard date gives one
        /// window. Otherwise there is one window per allowed weekday between the clamped earliest
        /// and latest arrival, and windows already ended before now are dropped.
        /// </summary>
        private List<DateRange> getDateRanges(MobileSchedulingViewModel viewModel)
        {
            var startSplit = viewModel.accessHoursStart.Split(":");
            var startTimeSpan = new TimeSpan(Convert.ToInt32(startSplit[0]), Convert.ToInt32(startSplit[1]), 0);
            var endSplit = viewModel.accessHoursEnd.Split(":");
            var endTimeSpan = new TimeSpan(Convert.ToInt32(endSplit[0]), Convert.ToInt32(endSplit[1]), 0);

            var dateRanges = new List<DateRange>();
            // This branch ignores the arrival limits, access days and the check against now. The
            // window runs from the hard date's midnight plus access start to the same midnight
            // plus access end.
            if (viewModel.hardDate != null)
            {
                // No day blocks if using a hard date
                dateRanges.Add(new DateRange((DateTimeOffset)viewModel.hardDate + startTimeSpan, (DateTimeOffset)viewModel.hardDate + endTimeSpan));
                return dateRanges;
            }

            var accessHoursDays = (Days)viewModel.accessHoursDays;
            getDateTimesToUse(viewModel, (DateTimeOffset)viewModel.earliestArrivalDate, (DateTimeOffset)viewModel.latestArrivalDate, out DateTimeOffset earliest, out DateTimeOffset latest);

            var validDateTimes = new List<DateTimeOffset>();
            // Starting one day early lets the do-while visit every date from earliest through
            // latest, both inclusive.
            var currentDate = earliest.Date.AddDays(-1);
            do
            {
                currentDate = currentDate.AddDays(1);
                if (dateMatchesDayOfWeek(currentDate, accessHoursDays))
                {
                    // Each allowed date is stored as midnight at the site offset, so adding a
                    // TimeSpan gives a site-local clock time.
                    validDateTimes.Add(DateTimeOffset.Parse(currentDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + " 00:00" + viewModel.timeZoneGmtDiffColons, CultureInfo.InvariantCulture));
                }
            } while (currentDate.Date != latest.Date);

            if (validDateTimes.Count == 0)
            {
                return dateRanges;
            }

            // A hard time replaces the access hours on every allowed date.
            TimeSpan hardTimeTimeSpan = default(TimeSpan);
            if (viewModel.hardTime != null)
            {
                hardTimeTimeSpan = ((DateTimeOffset)viewModel.hardTime).TimeOfDay;
            }

            foreach (var validDateTime in validDateTimes)
            {
                DateTimeOffset currentStart;
                // Without a hard time, the first day starts at the clamped earliest arrival rather
                // than at access start.
                if (viewModel.hardTime != null)
                {
                    currentStart = validDateTime + hardTimeTimeSpan;
                }
                else if (validDateTime.Date == earliest.Date)
                {
                    currentStart = earliest;
                }
                else
                {
                    currentStart = validDateTime + startTimeSpan;
                }

                DateTimeOffset currentEnd;
                // With a hard time, start and end are equal, giving a zero-length window at that
                // time. Without one, the last day ends at the clamped latest arrival.
                if (viewModel.hardTime != null)
                {
                    currentEnd = validDateTime + hardTimeTimeSpan;
                }
                else if (validDateTime.Date == latest.Date)
                {
                    currentEnd = latest;
                }
                else
                {
                    currentEnd = validDateTime + endTimeSpan;
                }

                // A window is kept while its end is still in the future, even if its start has
                // passed.
                if (currentEnd > DateTimeOffset.Now)
                {
                    dateRanges.Add(new DateRange(currentStart, currentEnd));
                }
            }

            return dateRanges;
        }

        /// <summary>
        /// Groups consecutive windows that share the first window's start and end clock times.
        /// newDayBlock marks where each run of back-to-back days begins, so that getDateTimeStrings
        /// can print one date span per run.
        /// </summary>
        private List<List<DateRange>> getDateRangeGroups(MobileSchedulingViewModel viewModel)
        {
            var dateRangeGroups = new List<List<DateRange>>();
            var dateRanges = getDateRanges(viewModel);

            if (dateRanges.Count == 0)
            {
                return dateRangeGroups;
            }

            // The first window always opens both a group and a run.
            dateRanges[0].newDayBlock = true;
            dateRangeGroups.Add(new List<DateRange> { dateRanges[0] });
            for (int i = 1; i < dateRanges.Count; i++)
            {
                var currentDateRange = dateRanges[i];
                // Clock times are compared with the group's first window. A clamped first or last
                // day usually differs from the others and so forms its own group.
                var lastDateRange = dateRangeGroups[dateRangeGroups.Count - 1][0];
                if (currentDateRange.start.TimeOfDay == lastDateRange.start.TimeOfDay
                    && currentDateRange.end.TimeOfDay == lastDateRange.end.TimeOfDay)
                {
                    // dateRanges[i - 1] is always the last window added to the current group. If
                    // this window's end date is not exactly the next day, a new run starts within
                    // the same group.
                    if (currentDateRange.end.Date != dateRanges[i - 1].end.Date.AddDays(1)) // day skip in group
                    {
                        currentDateRange.newDayBlock = true;
                    }

                    dateRangeGroups[dateRangeGroups.Count - 1].Add(currentDateRange);
                }
                else
                {
                    // A different clock time starts a new group, and the window opens a new run in
                    // it.
                    currentDateRange.newDayBlock = true;
                    dateRangeGroups.Add(new List<DateRange> { currentDateRange });
                }
            }

            return dateRangeGroups;
        }

        /// <summary>
        /// Maps each group's list of date spans to its shared time string. For example, one group
        /// might map ["03/04-03/06", "03/08"] to "08:00 AM-05:00 PM EST". Keys are lists, so
        /// callers enumerate the entries rather than look them up.
        /// </summary>
        public Dictionary<List<string>, string> getDateTimeStrings(MobileSchedulingViewModel viewModel)
        {
            var dateRangeStringDictionary = new Dictionary<List<string>, string>();
            var dateRangeGroups = getDateRangeGroups(viewModel);
            if (dateRangeGroups.Count == 0)
            {
                return dateRangeStringDictionary;
            }

            foreach (var dateRangeGroup in dateRangeGroups)
            {
                var dateRangeList = new List<string>();
                DateRange start = null;
                DateRange end = null;
                for (int i = 0; i < dateRangeGroup.Count; i++)
                {
                    var currentDateRange = dateRangeGroup[i];
                    // The last window in a group has no successor, which closes whatever run is
                    // open.
                    var nextDateRange = i != dateRangeGroup.Count - 1 ? dateRangeGroup[i + 1] : null;
                    // A flagged window opens a run and closes it at once when the next window also
                    // starts a run.
                    if (currentDateRange.newDayBlock)
                    {
                        start = currentDateRange;
                        if (nextDateRange == null || nextDateRange.newDayBlock)
                        {
                            end = currentDateRange;
                        }
                    }
                    else if (nextDateRange == null || nextDateRange.newDayBlock)
                    {
                        end = currentDateRange;
                    }

                    // A run becomes one string once both ends are known, and both are then reset
                    // for the next run.
                    if (start != null && end != null)
                    {
                        dateRangeList.Add(getDateRangeString(start.start, end.end));
                        start = null;
                        end = null;
                    }
                }

                // The time text comes from the group's first window, which shares its clock times
                // with every window in the group.
                var timeString = getTimeRangeString(dateRangeGroup[0].start, dateRangeGroup[0].end, viewModel.timeZoneAbbr);
                dateRangeStringDictionary.Add(dateRangeList, timeString);
            }

            return dateRangeStringDictionary;
        }

        /// <summary>
        /// Gives "MM/dd-MM/dd" for a multi-day run and a single "MM/dd" for one day. No culture is
        /// passed, so the current culture applies.
        /// </summary>
        private string getDateRangeString(DateTimeOffset start, DateTimeOffset end)
        {
            if (start.Date != end.Date)
            {
                return start.ToString("MM/dd") + "-" + end.ToString("MM/dd");
            }

            return start.ToString("MM/dd");
        }

        /// <summary>
        /// Equal clock times, as produced for hard-time windows, print as one time followed by the
        /// zone abbreviation.
        /// </summary>
        private string getTimeRangeString(DateTimeOffset start, DateTimeOffset end, string timeZoneAbbr)
        {
            if (start.TimeOfDay != end.TimeOfDay)
            {
                return start.ToString("hh:mm tt") + "-" + end.ToString("hh:mm tt") + " " + timeZoneAbbr;
            }

            return start.ToString("hh:mm tt") + " " + timeZoneAbbr;
        }

        /// <summary>
        /// Returns fixed text; the view model is not read.
        /// </summary>
        public string getDateTimeQuestion(MobileSchedulingViewModel viewModel)
        {
            return "Are you able to complete this SR within the following dates and times?";
        }

        /// <summary>
        /// Returns the active reminders ordered by rank, each keyed by field name and set to false
        /// for unconfirmed. NoContent gives an empty dictionary. A null response or any other
        /// status throws.
        /// </summary>
        public async Task<Dictionary<string, bool>> getFeSchedulingReminders(int srId)
        {
            var reminders = new Dictionary<string, bool>();
            var uri = ("srs/{id}/scheduling-reminders?audience=fe").Replace("{id}", srId.ToString());
            var apiResponseModel = await _webServices.Get<List<SrCustomFieldResponseViewModel>>(uri).ConfigureAwait(false);

            if (apiResponseModel == null)
            {
                throw new NullReferenceException();
            }

            if (apiResponseModel.StatusCode == HttpStatusCode.OK)
            {
                // A duplicate field name keeps a single key. An OK response with a null Value
                // throws here.
                apiResponseModel.Value.Where(x => x.active).OrderBy(x => x.rank).ToList().ForEach(x => reminders[x.fieldName] = false);
            }
            else if (apiResponseModel.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception();
            }

            return reminders;
        }

        /// <summary>
        /// Each returned requirement string becomes a key set to false. Duplicates collapse to one
        /// entry, and NoContent gives an empty dictionary.
        /// </summary>
        public async Task<Dictionary<string, bool>> getSiteRequirements(string ctnId)
        {
            var siteRequirements = new Dictionary<string, bool>();
            var uri = ("ctns/{id}/details?formatter=MyEsp").Replace("{id}", ctnId);
            var apiResponseModel = await _webServices.Get<List<string>>(uri).ConfigureAwait(false);

            if (apiResponseModel == null)
            {
                throw new NullReferenceException();
            }

            if (apiResponseModel.StatusCode == HttpStatusCode.OK)
            {
                apiResponseModel.Value.ForEach(x => siteRequirements[x] = false);
            }
            else if (apiResponseModel.StatusCode != HttpStatusCode.NoContent)
            {
                throw new Exception();
            }

            return siteRequirements;
        }

        /// <summary>
        /// Returns an empty list when the chosen window passes the rules. On Conflict it returns
        /// the description of each violation, and any other status throws. Both dtToScheduleStart
        /// and dtToScheduleEnd must be set, since casting a null nullable throws.
        /// </summary>
        public async Task<List<string>> validateSchedulingRules(int feUserId, MobileSchedulingViewModel viewModel)
        {
            var uri = ("srs/{id}/validate-scheduling-rules?audience=fe").Replace("{id}", viewModel.SRID.ToString());
            // The "o" round-trip format sends the full offset, e.g. "...T14:30:00.0000000-05:00".
            var content = new ValidateSchedulingViewModel() { feUserId = feUserId, apptStart = ((DateTimeOffset)viewModel.dtToScheduleStart).ToString("o"), apptEnd = ((DateTimeOffset)viewModel.dtToScheduleEnd).ToString("o") };
            var apiResponseModel = await _webServices.Post<ValidateSchedulingResponseViewModel>(uri, content, validErrorStatus: HttpStatusCode.Conflict).ConfigureAwait(false);

            if (apiResponseModel == null)
            {
                throw new NullReferenceException();
            }

            List<string> violations;
            // Conflict is passed as validErrorStatus and handled here as a result that carries
            // violations rather than as a failure.
            if (apiResponseModel.StatusCode == HttpStatusCode.OK || apiResponseModel.StatusCode == HttpStatusCode.NoContent)
            {
                violations = new List<string>();
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.Conflict)
            {
                violations = new List<string>();
                apiResponseModel.Value.violations.ForEach(x => violations.Add(x.description));
            }
            else
            {
                throw new Exception();
            }

            return violations;
        }

        /// <summary>
        /// Returns true when the booking is accepted (OK or NoContent) and false on Conflict; any
        /// other status, or a null response, throws.
        /// </summary>
        public async Task<bool> autoSchedule(int feUserId, MobileSchedulingViewModel viewModel)
        {
            string uri = ("srs/{id}/auto-schedule").Replace("{id}", viewModel.SRID.ToString());
            AutoScheduleViewModel content = new AutoScheduleViewModel() { feUserId = feUserId, apptStart = ((DateTimeOffset)viewModel.dtToScheduleStart).ToString("o"), apptEnd = ((DateTimeOffset)viewModel.dtToScheduleEnd).ToString("o") };
            IServiceResponse<string> apiResponseModel = await _webServices.Post<string>(uri, content).ConfigureAwait(false);

            if (apiResponseModel == null)
            {
                throw new NullReferenceException();
            }

            bool success;
            if (apiResponseModel.StatusCode == HttpStatusCode.OK || apiResponseModel.StatusCode == HttpStatusCode.NoContent)
            {
                success = true;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.Conflict)
            {
                success = false;
            }
            else
            {
                throw new Exception();
            }

            return success;
        }

        /// <summary>
        /// Never throws on a bad status. Offline, null or unexpected responses become TryAgain,
        /// Conflict becomes Unavailable, and OK or NoContent become Success.
        /// </summary>
        public async Task<BestOfferResult> bestOffer(MobileSchedulingViewModel viewModel, string travelAmount)
        {
            if (!_deviceSettings.IsNetworkConnected)
            {
                return BestOfferResult.TryAgain;
            }

            var uri = ("srs/{id}/best-offer").Replace("{id}", viewModel.SRID.ToString());

            // Comments are attached only when there is at least one section, so an empty note
            // leaves comments unset.
            var note = getNoteComments(viewModel);
            var content = new BestOfferViewModel() { travelAmount = travelAmount, dateTime = ((DateTimeOffset)viewModel.dtToScheduleStart).ToString("o") };

            if (note.Count > 0)
            {
                content.comments = string.Join("\n\n", note);
            }

            var apiResponseModel = await _webServices.Post<string>(uri, content).ConfigureAwait(false);

            BestOfferResult result;
            if (apiResponseModel == null)
            {
                result = BestOfferResult.TryAgain;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.Conflict)
            {
                result = BestOfferResult.Unavailable;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.NoContent || apiResponseModel.StatusCode == HttpStatusCode.OK)
            {
                result = BestOfferResult.Success;
            }
            else
            {
                result = BestOfferResult.TryAgain;
            }

            return result;
        }

        /// <summary>
        /// Like bestOffer, but posts to the travel-bid endpoint and asks for a reschedule only when
        /// ableToConfirm holds. Forbidden maps to Unavailable, Conflict to Rejected, and NoContent
        /// to SuccessNotRescheduled as distinct from OK.
        /// </summary>
        public async Task<BestOfferResult> reverseAuctionBid(MobileSchedulingViewModel viewModel, string travelAmount)
        {
            if (!_deviceSettings.IsNetworkConnected)
            {
                return BestOfferResult.TryAgain;
            }

            var uri = ("srs/{id}/travel-bid").Replace("{id}", viewModel.SRID.ToString());
            var comments = getNoteComments(viewModel);
            var content = new BestOfferViewModel()
            {
                travelAmount = travelAmount,
                dateTime = ((DateTimeOffset)viewModel.dtToScheduleStart).ToString("o"),
                rescheduleIfAccepted = ableToConfirm(viewModel)
            };

            if (comments.Count > 0)
            {
                content.comments = string.Join("\n\n", comments);
            }

            var apiResponseModel = await _webServices.Post<string>(uri, content).ConfigureAwait(false);

            BestOfferResult result;
            if (apiResponseModel == null)
            {
                result = BestOfferResult.TryAgain;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.Forbidden)
            {
                result = BestOfferResult.Unavailable;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.Conflict)
            {
                result = BestOfferResult.Rejected;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.NoContent)
            {
                result = BestOfferResult.SuccessNotRescheduled;
            }
            else if (apiResponseModel.StatusCode == HttpStatusCode.OK)
            {
                result = BestOfferResult.Success;
            }
            else
            {
                result = BestOfferResult.TryAgain;
            }

            return result;
        }

        /// <summary>
        /// Builds the note sections in a fixed order: rule violations, then failed site
        /// requirements, failed scheduling requirements, confirmed site requirements and confirmed
        /// scheduling requirements. Empty sections are left out. siteRequirements,
        /// schedulingRequirements and ruleViolations must all be non-null.
        /// </summary>
        private List<string> getNoteComments(MobileSchedulingViewModel viewModel)
        {
            var siteRequirementsFailed = viewModel.siteRequirements.Where(x => !x.Value).ToDictionary(x => x.Key, x => x.Value);
            var siteRequirementsSucceeded = viewModel.siteRequirements.Where(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            var schedulingRequirementsFailed = viewModel.schedulingRequirements.Where(x => !x.Value).ToDictionary(x => x.Key, x => x.Value);
            var schedulingRequirementsSucceeded = viewModel.schedulingRequirements.Where(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

            var note = new List<string>();
            if (viewModel.ruleViolations.Count > 0)
            {
                note.Add(getComments(viewModel.ruleViolations, "The following scheduling rules were violated"));
            }

            if (siteRequirementsFailed.Count > 0)
            {
                note.Add(getComments(new List<string>(siteRequirementsFailed.Keys), "The following site requirements were not confirmed"));
            }

            if (schedulingRequirementsFailed.Count > 0)
            {
                note.Add(getComments(new List<string>(schedulingRequirementsFailed.Keys), "The following scheduling requirements were not confirmed"));
            }

            if (siteRequirementsSucceeded.Count > 0)
            {
                note.Add(getComments(new List<string>(siteRequirementsSucceeded.Keys), "The following site requirements were confirmed"));
            }

            if (schedulingRequirementsSucceeded.Count > 0)
            {
                note.Add(getComments(new List<string>(schedulingRequirementsSucceeded.Keys), "The following scheduling requirements were confirmed"));
            }

            return note;
        }

        /// <summary>
        /// Prefixes each item with a dash under a header, e.g. "Header:\n\n-A\n-B". An empty list
        /// yields only the header and blank line.
        /// </summary>
        private string getComments(List<string> errorStrings, string header)
        {
            var tagged = new List<string>();
            foreach (var errorString in errorStrings)
            {
                tagged.Add("-" + errorString);
            }

            return header + ":\n\n" + string.Join("\n", tagged);
        }

        /// <summary>
        /// Throws NullReferenceException on a null response and a plain Exception on any non-OK
        /// status. translateAnSR catches both separately.
        /// </summary>
        private async Task<MSTimeZone> getTimezoneInfo(string ctnId)
        {
            string uri = ("ctns/{id}/timezone").Replace("{id}", ctnId);
            IServiceResponse<MSTimeZone> apiResponseModel = await _webServices.Get<MSTimeZone>(uri).ConfigureAwait(false);

            if (apiResponseModel == null)
            {
                throw new NullReferenceException();
            }

            if (apiResponseModel.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception();
            }

            return apiResponseModel.Value;
        }

        /// <summary>
        /// Confirmation needs every condition at once: the entered time within the window, no rule
        /// violations, and no site or scheduling requirement left false. Empty dictionaries count
        /// as nothing failed.
        /// </summary>
        public bool ableToConfirm(MobileSchedulingViewModel viewModel)
        {
            var siteRequirementsFailed = viewModel.siteRequirements.Where(x => !x.Value).ToDictionary(x => x.Key, x => x.Value);
            var schedulingRequirementsFailed = viewModel.schedulingRequirements.Where(x => !x.Value).ToDictionary(x => x.Key, x => x.Value);

            return viewModel.withinWindow
                && viewModel.ruleViolations.Count == 0
                && siteRequirementsFailed.Count == 0
                && schedulingRequirementsFailed.Count == 0;
        }

        /// <summary>
        /// Formats the appointment three ways. Equal start and end print as one timestamp, the same
        /// day prints the date once with two times, and different days print two full timestamps,
        /// each followed by the zone abbreviation.
        /// </summary>
        public string getReverseAuctionDateTimeString(MobileSchedulingViewModel viewModel)
        {
            if (viewModel.apptStart == viewModel.apptEnd)
            {
                return viewModel.apptStart.ToString("MM/dd/yyyy hh:mm tt") + " " + viewModel.timeZoneAbbr;
            }

            if (viewModel.apptStart.Date == viewModel.apptEnd.Date)
            {
                return viewModel.apptStart.ToString("MM/dd/yyyy hh:mm tt") + " - " + viewModel.apptEnd.ToString("hh:mm tt") + " " + viewModel.timeZoneAbbr;
            }

            return viewModel.apptStart.ToString("MM/dd/yyyy hh:mm tt") + " - " + viewModel.apptEnd.ToString("MM/dd/yyyy hh:mm tt") + " " + viewModel.timeZoneAbbr;
        }
    }
}

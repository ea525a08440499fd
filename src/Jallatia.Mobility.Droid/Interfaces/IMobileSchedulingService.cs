/*
 * Declares the scheduling operations for a field engineer: finding service requests within a
 * radius of coordinates or a zip code, validating entered dates and scheduling rules, and
 * submitting auto-schedule, best-offer or reverse-auction bids. Most calls take the same
 * MobileSchedulingViewModel, so the state of one scheduling attempt travels between them in that
 * model.
 */
namespace Jallatia.Mobility.Interfaces
{
    /// <summary>
    /// Interface File.
    /// </summary>
    using Jallatia.Mobility.Enums;
    using Jallatia.Mobility.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Processing of MobileScheduling Information.
    /// </summary>
    public interface IMobileSchedulingService
    {
        /// <summary>
        /// Latitude and longitude default to 0 and zip to null, so a caller can pass the radius
        /// plus only the location source it has.
        /// </summary>
        Task<List<MobileSchedulingViewModel>> GetServiceRequest(int Radius, double latitude = 0, double longitude = 0, string zip = null);

        bool validateZip(string zip);

        string enteredDateTimeError(string dateTime, MobileSchedulingViewModel viewModel);

        Task<Dictionary<string, bool>> getFeSchedulingReminders(int srId);

        Task<Dictionary<string, bool>> getSiteRequirements(string ctnId);

        Task<List<string>> validateSchedulingRules(
            int feUserId,
            MobileSchedulingViewModel viewModel);

        Task<bool> autoSchedule(
            int feUserId,
            MobileSchedulingViewModel viewModel);

        Task<BestOfferResult> bestOffer(
            MobileSchedulingViewModel viewModel,
            string travelAmount);

        Task<BestOfferResult> reverseAuctionBid(
            MobileSchedulingViewModel viewModel,
            string travelAmount);

        string getDateTimeQuestion(
            MobileSchedulingViewModel viewModel);

        /// <summary>
        /// Keys are lists of strings, and List does not override equality, so a lookup by key
        /// matches only the same list instance, not equal contents.
        /// </summary>
        Dictionary<List<string>, string> getDateTimeStrings(MobileSchedulingViewModel viewModel);

        bool ableToConfirm(MobileSchedulingViewModel viewModel);

        string getReverseAuctionDateTimeString(MobileSchedulingViewModel viewModel);
    }
}

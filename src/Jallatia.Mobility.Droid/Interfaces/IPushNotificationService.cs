/*
 * Fetches push notifications asynchronously from the remote API or synchronously from the local
 * database; both take a nullable service request id.
 */
namespace Jallatia.Mobility.Interfaces
{
    /// <summary>
    /// Processing of Push notifications.
    /// </summary>
    using Jallatia.Mobility.Data.Models;
    using Jallatia.Mobility.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using static Jallatia.Mobility.Constants.Constants;

    public interface IPushNotificationService
    {
        Task<List<PushNotificationDataModel>> getPushNotificationsFromApi(int? srId);

        List<PushNotificationDataModel> getPushNotificationsFromDatabase(int? srId);
    }
}

/*
 * Loads push notifications, preferring the web API and falling back to the local repo when the
 * device reports no network. A query is either for one SR or for a recent window across all SRs. A
 * fetched list is mapped from response models to data models, then reconciled into the repo by id,
 * so the repo matches what the API returned for that scope. When no SR is given, each message gets
 * its SR number appended for display, on both the API path and the database path. An srId of 0 is
 * treated the same as null throughout.
 */
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jallatia.Mobility.Services
{
    public class PushNotificationService : IPushNotificationService
    {
        private readonly IWebServices _webServices;
        private IDeviceSettings _deviceSettings;
        private readonly IPushNotificationRepo _pushNotificationRepo;
        public PushNotificationService(IWebServices webServices, IDeviceSettings deviceSettings, IPushNotificationRepo pushNotificationRepo)
        {
            _webServices = webServices;
            _deviceSettings = deviceSettings;
            _pushNotificationRepo = pushNotificationRepo;
        }

        /// <summary>
        /// Returns the API list, the database list when offline, an empty list on 204, or null for
        /// a null response or any other status.
        /// </summary>
        public async Task<List<PushNotificationDataModel>> getPushNotificationsFromApi(int? srId)
        {
            // 0 means no SR filter; turning it into null keeps the URL branch, the repo query and
            // the display step in agreement.
            if(srId == 0)
            {
                srId = null;
            }
            List<PushNotificationDataModel> notificationList = new List<PushNotificationDataModel>();
            if (_deviceSettings.IsNetworkConnected == false)
            {
                return getPushNotificationsFromDatabase(srId);
            }
            string strUrl = "mobility/push-notifications?sortBy=sentDatetime-";
            if (srId != null && srId != 0)
            {
                strUrl += $"&srId={srId}";
            }
            else
            {
                // Without an SR, the request is bounded by the device's day window and item limit,
                // starting at offset 0.
                strUrl += $"&days={_deviceSettings.pushNotificationDays}&offset=0&cache=0&limit={_deviceSettings.pushNotificationLimit}";
            }

            var response = await _webServices.Get<List<PushNotificationResponseViewModel>>(strUrl).ConfigureAwait(false);
            if(response != null)
            {
                // A 204 means nothing matched, so reconciling with the empty list deletes every
                // stored notification in this scope.
                if (response.StatusCode == System.Net.HttpStatusCode.NoContent)
                {
                    databaseRefresh(notificationList, srId);
                    return notificationList;
                }

                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    translateResponseToData(response.Value, ref notificationList);
                    databaseRefresh(notificationList, srId);
                    // This runs after databaseRefresh, so the SR suffix is added only after the
                    // models were passed to the repo.
                    if (srId == null)
                    {
                        appendSrIdsForDisplay(ref notificationList);
                    }
                    return notificationList;
                }
            }
            return null;
        }

        public List<PushNotificationDataModel> getPushNotificationsFromDatabase(int? srId)
        {
            if (srId == 0)
            {
                srId = null;
            }
            List<PushNotificationDataModel> notificationList = _pushNotificationRepo.getPushNotifications(srId);
            if (srId == null)
            {
                appendSrIdsForDisplay(ref notificationList);
            }
            return notificationList;
        }

        /// <summary>
        /// Diffs stored ids against fetched ids for the same srId scope. Ids only in storage are
        /// deleted, ids only in the response are saved, and ids in both are updated. For example,
        /// stored {1,2} and fetched {2,3} deletes 1, saves 3 and updates 2.
        /// </summary>
        private void databaseRefresh(List<PushNotificationDataModel> notificationList, int? srId)
        {
            List<PushNotificationDataModel> currentDataModels = _pushNotificationRepo.getPushNotifications(srId);
            List<int> fromDatabase = new List<int>();
            List<int> fromResponse = new List<int>();
            foreach (PushNotificationDataModel currentDataModel in currentDataModels)
            {
                fromDatabase.Add(currentDataModel.id);
            }
            foreach (PushNotificationDataModel currentModel in notificationList)
            {
                fromResponse.Add(currentModel.id);
            }
            List<int> deleteIds = fromDatabase.Except(fromResponse).ToList();
            List<int> saveIds = fromResponse.Except(fromDatabase).ToList();
            List<int> updateIds = fromResponse.Intersect(fromDatabase).ToList();
            List<PushNotificationDataModel> saveList = notificationList.Where(x => saveIds.Contains(x.id)).ToList();
            List<PushNotificationDataModel> updateList = notificationList.Where(x => updateIds.Contains(x.id)).ToList();
            _pushNotificationRepo.deleteByIds(deleteIds);
            foreach (PushNotificationDataModel model in saveList)
            {
                _pushNotificationRepo.saveToDatabase(model);
            }
            foreach (PushNotificationDataModel model in updateList)
            {
                _pushNotificationRepo.updateInDatabase(model);
            }
        }

        private void translateResponseToData(List<PushNotificationResponseViewModel> responseModels, ref List<PushNotificationDataModel> dataModels)
        {
            foreach (PushNotificationResponseViewModel model in responseModels)
            {
                PushNotificationDataModel dataModel = new PushNotificationDataModel();
                dataModel.id = model.id;
                dataModel.srId = model.sr;
                dataModel.message = model.message;
                dataModel.sentOn = model.sentDatetime;
                // The type name and rank come from the nested type object, so a response item
                // without it throws here.
                dataModel.typeDescription = model.myespPushNotificationType.shortName;
                dataModel.typeRank = model.myespPushNotificationType.rank;
                dataModels.Add(dataModel);
            }
        }

        private void appendSrIdsForDisplay(ref List<PushNotificationDataModel> notificationList)
        {
            foreach (PushNotificationDataModel notification in notificationList)
            {
                // Messages that already mention their SR are skipped, so a message containing SR42
                // does not get a second (SR42) suffix.
                if (!notification.message.Contains($"SR{notification.srId}"))
                {
                    notification.message += $" (SR{notification.srId})";
                }
            }
        }       
    }
}

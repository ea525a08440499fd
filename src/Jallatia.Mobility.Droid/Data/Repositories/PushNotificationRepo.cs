/*
 * Reads, inserts, updates and deletes push notification rows in local SQLite. Each call runs under
 * one static lock. The write methods swallow any exception, so callers get no sign that a write
 * failed.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class PushNotificationRepo : IPushNotificationRepo
    {
        private static readonly object locker = new object();
        readonly SQLiteConnection db;

        public PushNotificationRepo()
        {
            db = DbConnectionFactory.Instance;
        }

        public List<PushNotificationDataModel> getPushNotifications(int? srId)
        {
            lock (locker)
            {
                // Newest sentOn comes first. A null srId returns notifications for every SR;
                // otherwise only rows for that SR are returned.
                var query = db.Table<PushNotificationDataModel>().OrderByDescending(x => x.sentOn);
                if (srId != null)
                {
                    query = query.Where(x => x.srId == srId);
                }

                return query.ToList();
            }
        }

        public void saveToDatabase(PushNotificationDataModel notification)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(notification);
                }
                catch
                {
                }
            }
        }

        public void updateInDatabase(PushNotificationDataModel notification)
        {
            lock (locker)
            {
                try
                {
                    db.Update(notification);
                }
                catch
                {
                }
            }
        }

        public void deleteByIds(List<int> ids)
        {
            lock (locker)
            {
                try
                {
                    // An empty list skips the call. The integer ids are joined into the IN list,
                    // so [3, 7] gives "WHERE id IN (3,7)".
                    if (ids.Count > 0)
                    {
                        db.Execute($"DELETE FROM PushNotifications WHERE id IN ({string.Join(",", ids)})");
                    }
                }
                catch
                {
                }
            }
        }
    }
}

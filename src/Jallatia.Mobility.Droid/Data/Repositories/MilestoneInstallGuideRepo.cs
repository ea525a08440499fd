/*
 * Keeps MilestoneInstallGuideDataModel rows in SQLite. It reads them by id or by whether a guide
 * has been opened, and inserts or updates whole rows. Every call runs under a lock shared by all
 * instances of this class, and write failures are swallowed silently.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneInstallGuideRepo : IMilestoneInstallGuideRepo
    {
        #region Private members
        private readonly SQLiteConnection db;
        private static readonly object locker = new object();
        #endregion

        #region Constructor
        public MilestoneInstallGuideRepo()
        {
            db = DbConnectionFactory.Instance;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns null when no guide has this id.
        /// </summary>
        public MilestoneInstallGuideDataModel getInstallGuide(int id)
        {
            lock (locker)
            {
                return db.Table<MilestoneInstallGuideDataModel>()
                    .FirstOrDefault(x => x.id == id);
            }
        }

        /// <summary>
        /// A guide counts as opened once lastOpenedOn holds any value; rows where it is still null
        /// are left out, and no ordering is applied.
        /// </summary>
        public List<MilestoneInstallGuideDataModel> getOpenedInstallGuides()
        {
            lock (locker)
            {
                return db.Table<MilestoneInstallGuideDataModel>()
                    .Where(x => x.lastOpenedOn != null)
                    .ToList();
            }
        }

        public void saveToDatabase(MilestoneInstallGuideDataModel installGuide)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(installGuide);
                }
                catch
                {
                }
            }
        }

        public void updateInDatabase(MilestoneInstallGuideDataModel installGuide)
        {
            lock (locker)
            {
                try
                {
                    // Overwrites the stored row with the same primary key; if no such row exists,
                    // nothing changes.
                    db.Update(installGuide);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}

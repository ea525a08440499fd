/*
 * Loads and saves MilestoneDataModel rows under a class-wide lock. Milestones are found by id or
 * by an Sr id listed inside their forSrIds text, and an update can keep the stored customDataHash
 * instead of the caller's value.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneRepo : IMilestoneRepo
    {
        #region Private members
        private static readonly object locker = new object();
        private readonly SQLiteConnection db;
        #endregion

        #region Constructor
        public MilestoneRepo()
        {
            db = DbConnectionFactory.Instance;
        }
        #endregion

        #region Public methods
        public MilestoneDataModel getMilestone(int id)
        {
            lock (locker)
            {
                return db.Table<MilestoneDataModel>()
                    .FirstOrDefault(x => x.id == id);
            }
        }

        public List<MilestoneDataModel> getMilestonesForSr(int srId)
        {
            lock (locker)
            {
                // Commas on both sides make the match exact. For example, forSrIds "[3,12,7]"
                // becomes ",3,12,7,", which contains ",12," for srId 12 but not ",2," for srId 2,
                // so 2 cannot match inside 12.
                var srIdString = "," + srId + ",";
                return db.Table<MilestoneDataModel>()
                    .Where(x => x.forSrIds.Replace("[", ",").Replace("]", ",").Contains(srIdString))
                    .ToList();
            }
        }

        public void saveToDatabase(MilestoneDataModel milestone)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(milestone);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When retainHash is true, the hash already stored for this id replaces the caller's
        /// customDataHash before the write, so a plain update leaves the stored hash unchanged;
        /// pass false to write the caller's hash.
        /// </summary>
        public void updateInDatabase(MilestoneDataModel milestone, bool retainHash = true)
        {
            lock (locker)
            {
                try
                {
                    if (retainHash)
                    {
                        // getMilestone takes the same lock again, which C# allows for the thread
                        // that already holds it. If no row is stored, existing is null, the next
                        // line throws, and the catch skips the update.
                        var existing = getMilestone(milestone.id);
                        milestone.customDataHash = existing.customDataHash;
                    }

                    db.Update(milestone);
                }
                catch
                {
                }
            }
        }

        public void deleteMilestone(MilestoneDataModel milestone)
        {
            lock (locker)
            {
                try
                {
                    db.Delete(milestone);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}

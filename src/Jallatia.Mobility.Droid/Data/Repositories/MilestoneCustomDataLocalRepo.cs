/*
 * Reads and writes MilestoneCustomDataLocalDataModel rows in SQLite through the connection from
 * DbConnectionFactory.Instance, and wraps every query and write in one class-wide lock. Rows are
 * fetched by their id, or by the owner id plus the isMilestone flag, optionally narrowed to one
 * custom field. Inserts, updates and deletes discard any exception, so callers get no sign that a
 * write failed.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneCustomDataLocalRepo : IMilestoneCustomDataLocalRepo
    {
        #region Private members
        private readonly SQLiteConnection db;
        /// <summary>
        /// Static, so one lock serialises calls from every instance of this class; the other
        /// repository classes each hold their own lock object.
        /// </summary>
        private static readonly object locker = new object();
        #endregion

        #region Constructor
        public MilestoneCustomDataLocalRepo()
        {
            db = DbConnectionFactory.Instance;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns null when no row has this id.
        /// </summary>
        public MilestoneCustomDataLocalDataModel getMilestoneCustomData(int id)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataLocalDataModel>()
                    .FirstOrDefault(x => x.id == id);
            }
        }

        /// <summary>
        /// The owner id alone is ambiguous: isMilestone says which kind of owner it names, so id 5
        /// with true and id 5 with false select different rows. Returns an empty list, not null,
        /// when nothing matches.
        /// </summary>
        public List<MilestoneCustomDataLocalDataModel> getMilestoneCustomDataForMilestoneOrSrByCustomField(int milestoneOrSrId, bool isMilestone, int customFieldId)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataLocalDataModel>()
                    .Where(x => x.milestoneOrSrId == milestoneOrSrId && x.isMilestone == isMilestone && x.customFieldId == customFieldId)
                    .ToList();
            }
        }

        public List<MilestoneCustomDataLocalDataModel> getMilestoneCustomDataForMilestoneOrSr(int milestoneOrSrId, bool isMilestone)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataLocalDataModel>()
                    .Where(x => x.milestoneOrSrId == milestoneOrSrId && x.isMilestone == isMilestone)
                    .ToList();
            }
        }

        public void saveToDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(milestoneCustomData);
                }
                catch
                {
                }
            }
        }

        public void updateInDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData)
        {
            lock (locker)
            {
                try
                {
                    db.Update(milestoneCustomData);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Delete finds the row by the model's primary key; if nothing matches, no row is removed.
        /// </summary>
        public void deleteFromDatabase(MilestoneCustomDataLocalDataModel milestoneCustomData)
        {
            lock (locker)
            {
                try
                {
                    db.Delete(milestoneCustomData);
                }
                catch
                {
                }
            }
        }

        #endregion
    }
}

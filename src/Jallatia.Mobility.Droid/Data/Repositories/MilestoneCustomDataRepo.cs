/*
 * Stores the non-local MilestoneCustomDataDataModel rows under one class-wide lock, using the
 * connection from DbConnectionFactory.Instance. Unlike the local repository, it looks a row up by
 * espId and isMilestone instead of by id, and its per-field lookup returns a single row instead of
 * a list. Writes go straight to Insert, Update or Delete, and any exception they raise is
 * swallowed.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneCustomDataRepo : IMilestoneCustomDataRepo
    {
        #region Private members
        private readonly SQLiteConnection db;
        private static readonly object locker = new object();
        #endregion

        #region Constructor
        public MilestoneCustomDataRepo()
        {
            db = DbConnectionFactory.Instance;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// espId is matched together with isMilestone; the first match is returned, or null if
        /// there is none.
        /// </summary>
        public MilestoneCustomDataDataModel getMilestoneCustomData(int espId, bool isMilestone)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataDataModel>()
                    .FirstOrDefault(x => x.espId == espId && x.isMilestone == isMilestone);
            }
        }

        /// <summary>
        /// Returns only the first match; if several rows share the same owner, flag and field, no
        /// ordering here fixes which one comes back.
        /// </summary>
        public MilestoneCustomDataDataModel getMilestoneCustomDataForMilestoneOrSrByCustomField(int milestoneOrSrId, bool isMilestone, int customFieldId)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataDataModel>()
                    .FirstOrDefault(x => x.milestoneOrSrId == milestoneOrSrId && x.isMilestone == isMilestone && x.customFieldId == customFieldId);
            }
        }

        /// <summary>
        /// Returns an empty list when the owner has no custom data.
        /// </summary>
        public List<MilestoneCustomDataDataModel> getMilestoneCustomDataForMilestoneOrSr(int milestoneOrSrId, bool isMilestone)
        {
            lock (locker)
            {
                return db.Table<MilestoneCustomDataDataModel>()
                    .Where(x => x.milestoneOrSrId == milestoneOrSrId && x.isMilestone == isMilestone)
                    .ToList();
            }
        }

        public void saveToDatabase(MilestoneCustomDataDataModel milestoneCustomData)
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

        public void updateInDatabase(MilestoneCustomDataDataModel milestoneCustomData)
        {
            lock (locker)
            {
                try
                {
                    // Update finds the row by the model's primary key and overwrites every mapped
                    // column with the model's values.
                    db.Update(milestoneCustomData);
                }
                catch
                {
                }
            }
        }

        public void deleteFromDatabase(MilestoneCustomDataDataModel milestoneCustomData)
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

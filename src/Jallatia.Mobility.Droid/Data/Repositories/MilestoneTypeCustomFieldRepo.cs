/*
 * Manages MilestoneTypeCustomFieldDataModel rows, each linking a custom field to the owner given
 * by milestoneTypeOrGroupId together with isMilestone. Lookups return one row by espId or by owner
 * and field, or all of an owner's rows in rank order. Writes run under a class-wide lock and
 * swallow exceptions, and deleteDuplicates trims an owner and field pair back to a single espId.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneTypeCustomFieldRepo : IMilestoneTypeCustomFieldRepo
    {
        private readonly SQLiteConnection db;
        private static readonly object locker = new object();

        public MilestoneTypeCustomFieldRepo()
        {
            db = DbConnectionFactory.Instance;
        }

        public MilestoneTypeCustomFieldDataModel getMilestoneTypeCustomField(int espId, bool isMilestone)
        {
            lock (locker)
            {
                return db.Table<MilestoneTypeCustomFieldDataModel>()
                    .FirstOrDefault(x => x.espId == espId && x.isMilestone == isMilestone);
            }
        }

        /// <summary>
        /// Returns the first row for this owner, flag and field, or null when there is none.
        /// </summary>
        public MilestoneTypeCustomFieldDataModel getMilestoneTypeCustomFieldByCustomFieldId(int milestoneTypeOrGroupId, bool isMilestone, int customFieldId)
        {
            lock (locker)
            {
                return db.Table<MilestoneTypeCustomFieldDataModel>()
                    .FirstOrDefault(x => x.milestoneTypeOrGroupId == milestoneTypeOrGroupId && x.isMilestone == isMilestone && x.customFieldId == customFieldId);
            }
        }

        /// <summary>
        /// Sorted by rank ascending, so the lowest rank comes first; returns an empty list when the
        /// owner has no fields.
        /// </summary>
        public List<MilestoneTypeCustomFieldDataModel> getMilestoneTypeCustomFields(int milestoneTypeOrGroupId, bool isMilestone)
        {
            lock (locker)
            {
                return db.Table<MilestoneTypeCustomFieldDataModel>()
                    .Where(x => x.milestoneTypeOrGroupId == milestoneTypeOrGroupId && x.isMilestone == isMilestone)
                    .OrderBy(x => x.rank)
                    .ToList();
            }
        }

        public void saveToDatabase(MilestoneTypeCustomFieldDataModel milestoneTypeCustomField)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(milestoneTypeCustomField);
                }
                catch
                {
                }
            }
        }

        public void updateInDatabase(MilestoneTypeCustomFieldDataModel milestoneTypeCustomField)
        {
            lock (locker)
            {
                try
                {
                    db.Update(milestoneTypeCustomField);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Removes every row for this owner, flag and field whose espId differs from keepEspId. For
        /// example, rows with espId 4, 9 and 11 and keepEspId 9 leave only row 9. If no row has
        /// keepEspId, all matching rows are deleted.
        /// </summary>
        public void deleteDuplicates(int milestoneTypeOrGroupId, bool isMilestone, int customFieldId, int keepEspId)
        {
            lock (locker)
            {
                try
                {
                    // The four arguments bind in order to the four ? marks; sqlite-net binds the
                    // bool as 1 or 0, which is how it stores bool columns.
                    db.Execute("DELETE FROM MilestoneTypeCustomFields WHERE milestoneTypeOrGroupId = ? AND isMilestone = ? AND customFieldId = ? AND espId != ?",
                        milestoneTypeOrGroupId, isMilestone, customFieldId, keepEspId);
                }
                catch
                {
                }
            }
        }
    }
}

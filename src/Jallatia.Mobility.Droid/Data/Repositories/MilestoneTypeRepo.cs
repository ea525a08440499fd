/*
 * Reads MilestoneTypeDataModel rows by id and inserts or updates them, with each call serialised
 * by a lock shared across instances of this class. Insert and update errors are caught and dropped
 * without any report.
 */
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class MilestoneTypeRepo : IMilestoneTypeRepo
    {
        #region Private members
        private readonly SQLiteConnection db;
        private static readonly object locker = new object();
        #endregion

        #region Constructor
        public MilestoneTypeRepo()
        {
            db = DbConnectionFactory.Instance;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns null when no type has this id.
        /// </summary>
        public MilestoneTypeDataModel getMilestoneType(int id)
        {
            lock (locker)
            {
                return db.Table<MilestoneTypeDataModel>()
                    .FirstOrDefault(x => x.id == id);
            }
        }

        /// <summary>
        /// Insert only adds a new row. A clash on the primary key raises an exception that the
        /// catch discards, so an existing type is not replaced.
        /// </summary>
        public void saveToDatabase(MilestoneTypeDataModel milestoneType)
        {
            lock (locker)
            {
                try
                {
                    db.Insert(milestoneType);
                }
                catch
                {
                }
            }
        }

        public void updateInDatabase(MilestoneTypeDataModel milestoneType)
        {
            lock (locker)
            {
                try
                {
                    db.Update(milestoneType);
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}

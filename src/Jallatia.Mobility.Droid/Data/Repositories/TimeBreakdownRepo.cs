/*
 * Keeps time breakdown entries per SR in local SQLite and returns them as view models.
 * RefreshDataFromAPI replaces an SR's entries inside a transaction, then rereads that SR.
 * SaveTimeBreakdown updates when the Id matches a stored row and inserts otherwise. A static lock
 * shared by instances of this class guards each database call. The reread in RefreshDataFromAPI
 * happens after its lock block ends, and GetAllForSR takes the lock again itself.
 */
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.ViewModels;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class TimeBreakdownRepo : ITimeBreakdownRepo
    {
        readonly SQLiteConnection db;
        public TimeBreakdownRepo()
        {
            db = DbConnectionFactory.Instance;
        }

        private static object locker = new object();


        public List<TimeBreakdownViewModel> GetAllForSR(int srid)
        {
            lock (locker)
            {
                var tempResult = Translate(db.Table<TimeBreakdownDataModel>().Where(x => x.SRID == srid).ToList());
                // Sorted in memory by EndTime, then StartTime. For example, entries ending 10:00
                // and 09:00 come back with 09:00 first, and ties go to the earlier start.
                return tempResult.OrderBy(o => o.EndTime).ThenBy(o => o.StartTime).ToList();
            }
        }

        public TimeBreakdownViewModel GetById(int id)
        {
            lock (locker)
            {
                var model = db.Table<TimeBreakdownDataModel>().FirstOrDefault(x => x.Id == id);
                // Returns null when nothing matches, unlike Translate, which never returns null.
                return model == null ? null : Translate(model);
            }
        }

        public void DeleteById(int id)
        {
            lock (locker)
            {
                try
                {
                    db.Delete<TimeBreakdownDataModel>(id);
                }
                catch
                {
                }
            }
        }

        //for when we are deleting and refreshing when updating the SR
        public void DeleteBySrId(int srId)
        {
            lock (locker)
            {
                try
                {
                    // Parameterised delete of every entry for the SR. Errors are swallowed.
                    db.Execute("DELETE FROM TimeBreakdown WHERE SRID = ?", srId);
                }
                catch
                {
                }
            }
        }

        public List<TimeBreakdownViewModel> RefreshDataFromAPI(List<TimeBreakdownViewModel> models, int SRID)
        {
            lock (locker)
            {
                try
                {
                    // The delete and all inserts form one transaction, so they either all apply
                    // or, on an exception, none do.
                    db.BeginTransaction();
                    var deletes = $"Delete from TimeBreakdown Where SRID = {SRID}";

                    db.Execute(deletes);
                    foreach (TimeBreakdownViewModel model in models)
                    {
                        // Each incoming model is given the SRID argument, which overwrites the
                        // caller's object.
                        model.SRID = SRID;
                        db.Insert(translateToDataModel(model));
                    }

                    db.Commit();
                }
                catch
                {
                    // After the rollback the exception is dropped, the old entries remain, and the
                    // method still returns the SR's current rows.
                    db.Rollback();
                }
            }

            // The reread returns the stored rows, including their local Ids, in GetAllForSR order.
            return GetAllForSR(SRID);
        }

        public void SaveTimeBreakdown(TimeBreakdownViewModel model)
        {
            // An Id of 0 skips the lookup and goes straight to insert. A non-zero Id with no
            // stored row also inserts.
            TimeBreakdownViewModel dataModel = null;
            var m = translateToDataModel(model);
            if (m.Id != 0)
            {
                // GetById takes the lock on its own, so the lookup and the later write are
                // separate locked steps.
                dataModel = GetById(m.Id);
            }

            if (dataModel != null)
            {
                lock (locker)
                {
                    db.Update(m);
                }
            }
            else
            {
                lock (locker)
                {
                    db.Insert(m);
                }
            }
        }

        #region private
        /// <summary>
        /// Copies every field one to one, including Id, so the view model's Id decides which row
        /// Update targets.
        /// </summary>
        private TimeBreakdownDataModel translateToDataModel(TimeBreakdownViewModel model)
        {
            TimeBreakdownDataModel item = new TimeBreakdownDataModel();
            item.Id = model.Id;
            item.SRID = model.SRID;
            item.ApiId = model.ApiId;
            item.StartTime = model.StartTime;
            item.EndTime = model.EndTime;
            item.Description = model.Description;

            return item;
        }

        private TimeBreakdownViewModel Translate(TimeBreakdownDataModel model)
        {
            TimeBreakdownViewModel item = new TimeBreakdownViewModel();
            item.Id = model.Id;
            item.SRID = model.SRID;
            item.ApiId = model.ApiId;
            item.StartTime = model.StartTime;
            item.EndTime = model.EndTime;
            item.Description = model.Description;

            return item;
        }

        private List<TimeBreakdownViewModel> Translate(List<TimeBreakdownDataModel> models)
        {
            List<TimeBreakdownViewModel> listItems = new List<TimeBreakdownViewModel>();
            foreach (var item in models)
            {
                listItems.Add(Translate(item));
            }

            return listItems;
        }
        #endregion
    }
}

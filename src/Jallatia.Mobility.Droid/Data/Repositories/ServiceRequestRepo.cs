/*
 * Reads and writes service request rows and their parent/child links in RelatedSr through the
 * shared DbConnectionFactory connection. A single static lock guards the database calls.
 * srListType is a bit set of SRListType flags: SaveServiceRequest ORs a list's flag into an SR.
 * updateExistingDbSrsOfType visits SRs missing from a new id list. It clears that list's flag on
 * them, or reports an SR whose only flag is that list by local Id and SRID so the caller can
 * remove it. Errors in the delete and update-sweep methods are printed or swallowed rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Enums;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
    public class ServiceRequestRepo : IServiceRequestRepo
    {
        private readonly SQLiteConnection db;

        /// <summary>
        /// Static, so every repo instance locks the same object around the one shared connection.
        /// </summary>
        private static readonly object locker = new object();

        public ServiceRequestRepo()
        {
            db = DbConnectionFactory.Instance;
        }

        #region Service Requests

        /// <summary>
        /// When parentSr is non-zero, returns only SRs linked as children of that parent. The list
        /// flag is then filtered in memory.
        /// </summary>
        public List<ServiceRequestDataModel> GetServiceRequestsFromDatabase(SRListType srListType, int parentSr = 0)
        {
            lock (locker)
            {
                string join = "";
                if (parentSr != 0)
                {
                    join = $" JOIN RelatedSr rs ON rs.ChildSr = sr.SRID WHERE rs.ParentSr = {parentSr}"; // childSr
                }
                String sqlCmd = $"SELECT sr.* FROM ServiceRequest sr{join}";
                var fetchedSrs = db.Query<ServiceRequestDataModel>(sqlCmd);

                // HasFlag tests bits: a row stored as 1|4 = 5 matches a request for the value 4. A
                // request for 0 matches every row.
                return fetchedSrs
                    .Where(x => ((SRListType)x.srListType)
                    .HasFlag(srListType))
                    .ToList();
            }
        }

        public ServiceRequestDataModel GetServiceRequestFromDatabase(int srid)
        {
            lock (locker)
            {
                // Returns null when no row has this SRID.
                return db.Table<ServiceRequestDataModel>().FirstOrDefault(x => x.SRID == srid);
            }
        }

        public RelatedSrDataModel GetRelatedSrsFromDatabase(int parentSr, int childSr)
        {
            lock (locker)
            {
                return db.Table<RelatedSrDataModel>().FirstOrDefault(x => x.ParentSr == parentSr && x.ChildSr == childSr);
            }
        }

        public List<RelatedSrDataModel> GetParentSrsFromDatabase(int childSr)
        {
            lock (locker)
            {
                return db.Table<RelatedSrDataModel>().Where(x => x.ChildSr == childSr).ToList();
            }
        }

        public List<RelatedSrDataModel> GetChildSrsFromDatabase(int parentSr)
        {
            lock (locker)
            {
                return db.Table<RelatedSrDataModel>().Where(x => x.ParentSr == parentSr).ToList();
            }
        }

        /// <summary>
        /// Despite the name, this removes rows from Deliverables, not ServiceRequest, and only rows
        /// with action = 0. For ids [3,7] it selects rows whose SRID is NOT IN (3,7).
        /// </summary>
        public void DeleteBySRIdNotInList(List<int> srId)
        {
            lock (locker)
            {
                try
                {
                    string sqlCmd;
                    // With an empty list the SRID filter is dropped, so every deliverable with
                    // action = 0 is removed.
                    if (srId.Count > 0)
                    {
                        sqlCmd = "Select * from Deliverables Where action = 0 and SRID NOT IN (" + string.Join(",", srId) + ")";
                    }
                    else
                    {
                        sqlCmd = "Select * from Deliverables Where action = 0";
                    }


                    var deliverablesToRemove = db.Query<DeliverableDataModel>(sqlCmd);


                    foreach (var item in deliverablesToRemove)
                    {
                        db.Delete<DeliverableDataModel>(item.Id);
                    }

                }
                catch (System.Exception ex)
                {
                    // Failures are only printed; rows deleted before the failure stay deleted.
                    System.Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Deletes by the local primary key Id, not by SRID; any exception is swallowed.
        /// </summary>
        public void DeleteById(int id)
        {
            lock (locker)
            {
                try
                {
                    db.Delete<ServiceRequestDataModel>(id);
                }
                catch
                {

                }
            }
        }

        // Updates all existing DB SRs w/ new list info
        public Dictionary<int, int> updateExistingDbSrsOfType(List<int> srIds, SRListType srListType, int parentSr = 0)
        {
            // For srIds [10,11] and parentSr 4, this yields WHERE SRID NOT IN (10,11) AND SRID IN
            // (SELECT ChildSr FROM RelatedSr WHERE ParentSr = 4). With no ids and parentSr 0,
            // every SR is selected.
            string notIds = srIds.Count > 0 ? " WHERE SRID NOT IN (" + string.Join(",", srIds) + ")" : "";
            if (parentSr != 0)
            {
                string subQuery = string.Format("SRID IN (SELECT ChildSr FROM RelatedSr WHERE ParentSr = {0})", parentSr);
                if (notIds.Length == 0)
                {
                    notIds = " WHERE " + subQuery;
                }
                else
                {
                    notIds += " AND " + subQuery;
                }
            }
            string cmd = "SELECT * FROM ServiceRequest" + notIds;

            Dictionary<int, int> updatedRecords = new Dictionary<int, int>();

            lock (locker)
            {
                try
                {
                    var updatables = db.Query<ServiceRequestDataModel>(cmd);

                    foreach (var item in updatables)
                    {
                        // Under a parent, the link to that parent is removed first. An SR still
                        // linked to some other parent is left unchanged.
                        if (parentSr != 0)
                        {
                            // remove existing relationship
                            db.Execute("DELETE FROM RelatedSr WHERE ParentSr = ? AND ChildSr = ?", parentSr, item.SRID);

                            // skip from update if this sr isn't related to any other sr
                            List<RelatedSrDataModel> otherSrRelations = GetParentSrsFromDatabase(item.SRID);
                            // GetParentSrsFromDatabase takes the same lock again, which the
                            // re-entrant C# lock allows on the same thread.
                            if (otherSrRelations.Count > 0)
                            {
                                continue;

                            }
                        }

                        // The stored value equals exactly this list, so the SR belongs to nothing
                        // else. Its local Id and SRID are reported, and its child links are
                        // dropped.
                        if (item.srListType == (int)srListType)
                        {
                            updatedRecords.Add(item.Id, item.SRID);
                            List<RelatedSrDataModel> childRelations = GetChildSrsFromDatabase(item.SRID);
                            db.Execute("DELETE FROM RelatedSr WHERE ParentSr = ?", item.SRID);

                            if (childRelations.Count > 0)
                            {
                                // remove child SR's if no other child SR's are linked to it
                                List<int> toDelete = new List<int>();
                                foreach (RelatedSrDataModel relation in childRelations)
                                {
                                    toDelete.Add(relation.ChildSr);
                                }
                                // Runs after the links are deleted, so a child is removed only if
                                // no parent still links to it and its srListType is exactly
                                // SiteHistory.
                                db.Execute(string.Format("DELETE FROM ServiceRequest WHERE SRID IN ({0}) " +
                                        "AND SRID NOT IN (SELECT ChildSr FROM RelatedSr) AND srListType = {1}",
                                        string.Join(",", toDelete), (int)SRListType.SiteHistory
                                    ));
                            }
                        }
                        // Update ListType flags if targeting srListType specific List
                        else if (((SRListType)item.srListType).HasFlag(srListType))
                        {
                            // Example: stored 5 with list flag 4 gives 5 & ~4 = 1, and the row is
                            // written back still present in the other list.
                            item.srListType = item.srListType & ~(int)srListType; // unset the list flag
                            db.Update(item);
                        }
                    }

                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }
            // If an exception stops the loop, the entries gathered so far are returned, and
            // changes already made stay applied.
            return updatedRecords;
        }

        // upsert a sr record plus its child SRs  to the database
        // if parentSr is provided, adds the given sr as a child to the parentSr record
        public void SaveServiceRequest(ServiceRequestDataModel item, SRListType srListType = SRListType.None, int parentSr = 0, bool retainHash = true)
        {
            // The link is inserted only if this parent/child pair is not already present, so
            // repeated saves add no duplicate rows.
            if (parentSr != 0)
            {
                RelatedSrDataModel existing = GetRelatedSrsFromDatabase(parentSr, item.SRID);
                if (existing == null)
                {
                    RelatedSrDataModel relationship = new RelatedSrDataModel();
                    relationship.ParentSr = parentSr;
                    relationship.ChildSr = item.SRID;
                    lock (locker)
                    {
                        db.Insert(relationship);
                    }
                }
            }

            // Save the SR
            ServiceRequestDataModel existingSr = GetServiceRequestFromDatabase(item.SRID);
            if (existingSr != null)
            {
                // Update matches on the primary key, so the incoming item takes over the stored
                // row's local Id.
                item.Id = existingSr.Id;
                // Adds the new list's bit to the existing ones: stored 1 saved with 4 becomes 5.
                item.srListType = existingSr.srListType | (int)srListType;
                // When retainHash is true, the stored hash overwrites whatever hash the incoming
                // item carries.
                if (retainHash)
                {
                    item.milestoneGroupCustomDataHash = existingSr.milestoneGroupCustomDataHash;
                }
                lock (locker)
                {
                    db.Update(item);
                }
            }
            else
            {
                // A new row gets exactly the given flag, which is 0 when the default None is
                // passed.
                item.srListType = (int)srListType;
                lock (locker)
                {
                    db.Insert(item);
                }
            }
        }
        #endregion
    }
}

/*
 * Stores deliverables in a local SQLite table and uses the Action flag to mark queued work. Saves
 * choose which row to update in one of three ways. A non-zero local Id is used first, then
 * DeliverableId, then the TaskTypeid and SRID pair. When nothing matches, the item is inserted.
 * The queue methods set Action to true before saving, LoadQueue returns the rows still flagged,
 * and UpdateActionAfterProcess clears the flag. Every database call takes one static lock, but a
 * lookup and the write after it lock separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.ViewModels;
using SQLite;

namespace Jallatia.Mobility.Data.Repositories
{
	public class DeliverableRepo : IDeliverableRepo
	{
		readonly SQLiteConnection db;

		public DeliverableRepo()
		{
			db = DbConnectionFactory.Instance;
		}

		private static object locker = new object();

		public List<DeliverableDataModel> GetDeliverablesForSRIDFromDatabase(int SRID)
		{
			lock (locker)
			{
				return db.Table<DeliverableDataModel>().Where(p => p.SRID == SRID).Select(i => i).ToList();
			}
		}

		public DeliverableDataModel GetDeliverableFromDatabaseById(int Id)
		{
			lock (locker)
			{
				return db.Table<DeliverableDataModel>().FirstOrDefault(x => x.Id == Id);
			}
		}

		public DeliverableDataModel GetDeliverableFromDatabase(int deliverableId)
		{
			lock (locker)
			{
				return db.Table<DeliverableDataModel>().FirstOrDefault(x => x.DeliverableId == deliverableId);
			}
		}

		public DeliverableDataModel GetDeliverableFromDatabase(int taskTypeId, int SRID)
		{
			lock (locker)
			{
				return db.Table<DeliverableDataModel>().FirstOrDefault(x => x.TaskTypeid == taskTypeId && x.SRID == SRID);
			}
		}

		/// <summary>
		/// Returns the number of rows deleted, or 0 when no row has that local Id.
		/// </summary>
		public int DeleteById(int id)
		{
			int i = 0;

			var deliverableToDelete = GetDeliverableFromDatabaseById(id);
			if (deliverableToDelete != null)
			{
				lock (locker)
				{
					System.Console.WriteLine("Deleting Deliverable: " + id);
					i = db.Delete<DeliverableDataModel>(deliverableToDelete.Id);
				}
			}
			else
			{
				return 0;
			}

			return i;
		}

		public int UpdateDeliverableId(DeliverableDataModel item)
		{
			return UpdateInsertDBBySRIDAndTaskId(item);
		}

		/// <summary>
		/// Uses the global ID that is part of the datamodel - else it will check and make sure there are not duplicates based on SR and DeliverableId
		/// </summary>
		public void SaveDeliverable(DeliverableDataModel item)
		{
			if (item.Id != 0)
			{
				UpdateInsertByDBId(item);
			}
			else
			{
				// With neither id set, the TaskTypeid and SRID pair decides between update and
				// insert.
				if (item.DeliverableId == 0)
				{
					UpdateInsertDBBySRIDAndTaskId(item);
					return;
				}

				var d = GetDeliverableFromDatabase(item.DeliverableId);
				if (d != null)
				{
					// Update matches rows by the item's Id, so the stored row's Id is copied onto
					// the item first.
					item.Id = d.Id;
					lock (locker)
					{
						db.Update(item);
					}
				}
				else
				{
					lock (locker)
					{
						db.Insert(item);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row's local Id. That is the item's own Id after an update, or
		/// last_insert_rowid after an insert. The update count put into i is not returned.
		/// </summary>
		private int UpdateInsertByDBId(DeliverableDataModel item)
		{
			var i = 0;
			var deliverableToEdit = GetDeliverableFromDatabaseById(item.Id);
			if (deliverableToEdit != null)
			{
				lock (locker)
				{
					i = db.Update(item);
				}

				return item.Id;
			}

			lock (locker)
			{
				i = db.Insert(item);
				// Read inside the same lock as the insert, so another insert through this repo
				// cannot run in between.
				i = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
			}

			return i;
		}

		/// <summary>
		/// Same return rule as UpdateInsertByDBId, matching on TaskTypeid and SRID. If several rows
		/// share that pair, the first match wins.
		/// </summary>
		private int UpdateInsertDBBySRIDAndTaskId(DeliverableDataModel item)
		{
			var i = 0;
			var deliverableToEdit = GetDeliverableFromDatabase(item.TaskTypeid, item.SRID);
			if (deliverableToEdit != null)
			{
				item.Id = deliverableToEdit.Id;
				lock (locker)
				{
					i = db.Update(item);
				}

				return item.Id;
			}

			lock (locker)
			{
				i = db.Insert(item);
				i = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
			}

			return i;
		}

		/// <summary>
		/// Makes the same three-way choice as SaveDeliverable, but for a view model. It returns the
		/// model with DBID set to the stored row's local Id.
		/// </summary>
		public DeliverableViewModel SaveDeliverableQueue(DeliverableViewModel model)
		{
			// Set before translation, so both the Action column and the serialized jsonData carry
			// true.
			model.Action = true;
			var m = translateViewModelToDataModel(model);
			if (m.Id != 0)
			{
				model.DBID = UpdateInsertByDBId(m);
				return model;
			}

			if (m.DeliverableId == 0)
			{
				model.DBID = UpdateInsertDBBySRIDAndTaskId(m);
				return model;
			}

			//confirm its not already in
			var d = GetDeliverableFromDatabase(m.DeliverableId);
			if (d != null)
			{
				m.Id = d.Id;
				lock (locker)
				{
					db.Update(m);
				}

				model.DBID = m.Id;
				return model;
			}

			lock (locker)
			{
				db.Insert(m);
				model.DBID = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
			}

			return model;
		}

		/// <summary>
		/// Always inserts a new queued row without looking for an existing one, and returns the new
		/// row id.
		/// </summary>
		public int AddDeliverableQueue(DeliverableViewModel model)
		{
			model.Action = true;
			int rowId = 0;
			var m = translateViewModelToDataModel(model);
			lock (locker)
			{
				db.Insert(m);
				rowId = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
			}

			return rowId;
		}

		public List<DeliverableDataModel> LoadQueue()
		{
			lock (locker)
			{
				return db.Table<DeliverableDataModel>().Where(x => x.Action == true).ToList();
			}
		}

		public bool UpdateActionAfterProcess(int Id)
		{
			var deliverableToEdit = GetDeliverableFromDatabaseById(Id);
			if (deliverableToEdit != null)
			{
				deliverableToEdit.Action = false;
				lock (locker)
				{
					db.Update(deliverableToEdit);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Only meant for SRs - remvoes the ones in action = 0 which means there is not an active job on them
		/// </summary>
		/// <param name="SRSToSave">SR ids whose deliverables are kept</param>
		/// <returns>Deliverables that can be removed</returns>
		public List<DeliverableDataModel> FilesToDelete(List<int> SRSToSave)
		{
			lock (locker)
			{
				// The integer ids are joined into the SQL. For example, [12, 40] gives "SRID NOT
				// IN (12,40)". With an empty list, every row with Action 0 is returned.
				string q = "";
				if(SRSToSave.Count > 0)
				{
					q = $"Select * from Deliverables Where action = 0 and SRID NOT IN ({string.Join(",", SRSToSave)})";
				}
				else
				{
					q = $"Select * from Deliverables Where action = 0";
				}

				return db.Query<DeliverableDataModel>(q);
			}
		}

		#region Data Translations

		/// <summary>
		/// jsonData holds the whole view model as indented JSON, and Lastupdated is stamped with
		/// the current time on every call. Id comes from DBID, so a DBID of 0 is treated as a new
		/// row by the save methods.
		/// </summary>
		public DeliverableDataModel translateViewModelToDataModel(DeliverableViewModel d)
		{
			return new DeliverableDataModel()
			{
				SRID = d.SRID,
				DeliverableId = d.deliverableId,
				Lastupdated = DateTimeOffset.Now,
				TaskTypeid = d.TaskTypeid,
				minFiles = d.minFiles,
				directions = d.Instructions,
				FileTypeId = d.FileTypeId,
				FileTypeName = d.FileTypeName,
				Action = d.Action,
				Id = d.DBID,
				Name = d.Name,
				jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(d, Newtonsoft.Json.Formatting.Indented)
			};
		}

		/// <summary>
		/// The reverse map does not carry back Lastupdated or jsonData.
		/// </summary>
		public DeliverableViewModel translateDataModelToViewModel(DeliverableDataModel d)
		{
			return new DeliverableViewModel()
			{
				SRID = d.SRID,
				deliverableId = d.DeliverableId,
				TaskTypeid = d.TaskTypeid,
				minFiles = d.minFiles,
				Instructions = d.directions,
				FileTypeId = d.FileTypeId,
				FileTypeName = d.FileTypeName,
				Action = d.Action,
				DBID = d.Id,
				Name = d.Name
			};
		}

		#endregion
	}
}

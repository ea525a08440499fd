/*
 * Keeps a local SQLite copy of callback reason options and hands them out as CallbackOptionsModel
 * lists. refreshList replaces the whole table. It deletes each stored row one at a time, then
 * inserts the converted incoming items. If an exception escapes during that work it is swallowed,
 * so the table can be left partly emptied or partly filled. getAll and getAPIKeyByLabel read from
 * the same table and translate rows back, carrying both the local row Id and the ApiId.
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
	public class CallbackReasonRepo : ICallbackReasonRepo
	{
		readonly SQLiteConnection db;
		public CallbackReasonRepo()
		{
			db = DbConnectionFactory.Instance;
		}


		/// <summary>
		/// Static, so every instance of this class shares one lock. Each repo class here has its
		/// own lock object.
		/// </summary>
		private static object locker = new object();

		public void refreshList(List<CallbackOptionsModel> model)
		{
			try
			{
				List<CallReasonDataModel> allReasons = db.Table<CallReasonDataModel>().ToList();
				foreach (CallReasonDataModel a in allReasons)
				{
					// DeleteById swallows its own errors, so a row that fails to delete stays and
					// the loop moves on.
					DeleteById(a.Id);
				};
				// The incoming id becomes ApiId and the local Id is left unset.
				List<CallReasonDataModel> converted = TranslateToDataModel(model);
				foreach (CallReasonDataModel cc in converted)
				{
					SaveOptions(cc);
				}
			}
			catch { }
		}

		public List<CallbackOptionsModel> getAll(string defaultOption)
		{
			// With no default label, rows come back ordered by ApiId.
			if (string.IsNullOrEmpty(defaultOption))
			{
				lock (locker)
				{
					return Translate(db.Table<CallReasonDataModel>().OrderBy(o => o.ApiId).ToList());
				}
			}
			else
			{
				// The first row whose label exactly equals the default goes first, then every row
				// with a different label in table order. Extra rows sharing the default label are
				// dropped. Example: labels A, B, C with default "B" give B, A, C.
				var temp = new List<CallbackOptionsModel>();
				var reason = db.Table<CallReasonDataModel>().FirstOrDefault(p => p.myespLabel == defaultOption);
				if (reason != null)
				{
					temp.Add(Translate(reason));
				}

				var a = db.Table<CallReasonDataModel>().Where(p => p.myespLabel != defaultOption);

				foreach (CallReasonDataModel m in a)
				{

					if (m != null)
					{
						temp.Add(Translate(m));
					}

				}

				return temp;
			}
		}

		public void DeleteById(int id)
		{
			lock (locker)
			{
				try
				{
					db.Delete<CallReasonDataModel>(id);
				}
				catch
				{
				}
			}
		}

		public int getAPIKeyByLabel(string label)
		{
			lock (locker)
			{
				// The label match ignores case because both sides are lowered.
				var item = Translate(db.Table<CallReasonDataModel>().FirstOrDefault(p => p.myespLabel.ToLower() == label.ToLower()));
				if (item == null)
				{
					return 0;
				}

				return item.ApiId;
			}
		}

		private void SaveOptions(CallReasonDataModel item)
		{
			lock (locker)
			{
				db.Insert(item);
			}
		}

		private List<CallReasonDataModel> TranslateToDataModel(List<CallbackOptionsModel> models)
		{
			List<CallReasonDataModel> reasons = new List<CallReasonDataModel> { };
			foreach (var item in models)
			{
				reasons.Add(translateToDataModel(item));
			}
			return reasons;
		}
		/// <summary>
		/// Maps the reverse way from Translate: model.id goes into ApiId. A null model yields an
		/// empty row.
		/// </summary>
		private CallReasonDataModel translateToDataModel(CallbackOptionsModel model)
		{
			var item = new CallReasonDataModel();
			if (model != null)
			{
				item.ApiId = model.id;
				item.myespLabel = model.myespLabel;
			}
			return item;
		}

		/// <summary>
		/// Copies the local row Id into id and keeps ApiId separately. A null row yields an empty
		/// model, not null.
		/// </summary>
		private CallbackOptionsModel Translate(CallReasonDataModel model)
		{
			var item = new CallbackOptionsModel();
			if (model != null)
			{
				item.id = model.Id;
				item.ApiId = model.ApiId;
				item.myespLabel = model.myespLabel;
			}
			return item;
		}

		private List<CallbackOptionsModel> Translate(List<CallReasonDataModel> models)
		{
			List<CallbackOptionsModel> reasons = new List<CallbackOptionsModel> { };
			foreach (var item in models)
			{
				reasons.Add(Translate(item));
			}
			return reasons;
		}

	}

}

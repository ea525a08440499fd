/*
 * Stores photos queued for upload and tracks whether each has been uploaded. SavePhotos turns view
 * models into PhotoQueueDataModel rows, updating a stored row with the same Id or inserting a new
 * one, and writes the row id back onto the view model. Rows are then read per deliverable,
 * filtered to those not yet uploaded, marked uploaded, and deleted. A static lock guards each
 * database call; methods that read and then write take it twice rather than once around both
 * steps.
 */
using Jallatia.Mobility.Data.Models;
using System.Collections.Generic;
using System.Linq;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Data.Interfaces;
using System;

namespace Jallatia.Mobility.Data.Repositories
{
    public class PhotoRepo : IPhotoQueueRepo
    {
        private static object locker = new object();

        private readonly SQLite.SQLiteConnection db;

        public PhotoRepo()
        {
            db = DbConnectionFactory.Instance;
        }

        /// <summary>
        /// Filters on DeliverableId, whereas GetPhotosNotUploaded and DeleteByDeliverableId use
        /// DeliverableDataModelId, which is the DBID given to SavePhotos.
        /// </summary>
        public List<PhotoQueueDataModel> GetPhotos(int DeliverableId)
        {
            lock (locker)
            {
                return db.Table<PhotoQueueDataModel>().Where(p => p.DeliverableId == DeliverableId).Select(i => i).ToList();
            }

        }

        public List<PhotoQueueDataModel> GetPhotosNotUploaded(int DBID)
        {
            lock (locker)
            {
                return db.Table<PhotoQueueDataModel>().Where(p => p.Uploaded == false && p.DeliverableDataModelId == DBID).Select(i => i).ToList();
            }
        }

        /// <summary>
        /// Returns null both when no row has this Id and when the query throws; the exception's
        /// message is only written to the console.
        /// </summary>
        public PhotoQueueDataModel GetPhoto(int Id)
        {
            lock (locker)
            {
                try
                {
                    return db.Table<PhotoQueueDataModel>().FirstOrDefault(x => x.Id == Id);
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the number of rows deleted by primary key: 1 after a successful delete, or 0
        /// when GetPhoto found nothing.
        /// </summary>
        public int DeleteById(int id)
        {
            PhotoQueueDataModel photo = GetPhoto(id);
            if (photo != null)
            {
                lock (locker)
                {
                    return db.Delete<PhotoQueueDataModel>(photo.Id);
                }
            }
            return 0;
        }

        public void DeleteByDeliverableId(int deliverableId)
        {
            lock (locker)
            {
                try
                {
                    db.Execute("DELETE FROM Photo WHERE DeliverableDataModelId = ?", deliverableId);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Update the photo upload status
        /// </summary>
        /// <param name="Id">The ID of the photo in the photo queue table</param>
        public void UpdatePhotoUploadSuccess(int Id)
        {
            // Reads the row, sets Uploaded and writes the whole row back; an unknown Id does
            // nothing.
            var photoItem = GetPhoto(Id);
            if (photoItem != null)
            {
                photoItem.Uploaded = true;
                lock (locker)
                {
                    db.Update(photoItem);
                }
            }
        }

        public List<ViewModels.DeliverablePhotoViewModel> SavePhotos(List<ViewModels.DeliverablePhotoViewModel> items, int DBID)
        {
            var models = new List<ViewModels.DeliverablePhotoViewModel>();
            foreach (var i in items)
            {
                var model = translateViewModelToDataModel(i, DBID);
                // A view model whose Id matches a stored row updates that row; any other Id
                // inserts a new one.
                var exisitingPhoto = GetPhoto(model.Id);
                if (exisitingPhoto != null)
                {
                    model.Id = exisitingPhoto.Id;
                    // The stored Uploaded flag is carried over because
                    // translateViewModelToDataModel never sets Uploaded, so re-saving an uploaded
                    // photo keeps it marked as uploaded.
                    model.Uploaded = exisitingPhoto.Uploaded;
                    lock (locker)
                    {
                        db.Update(model);
                    }
                    i.Id = model.Id;
                }
                else
                {
                    lock (locker)
                    {
                        db.Insert(model);
                        // Read inside the same lock as the insert, so no other insert made through
                        // this lock can change last_insert_rowid in between.
                        i.Id = db.ExecuteScalar<int>("SELECT last_insert_rowid()");
                    }
                }
                models.Add(i);
            }
            return models;
        }

        public Models.PhotoQueueDataModel translateViewModelToDataModel(ViewModels.DeliverablePhotoViewModel d, int DBID)
        {
            Models.PhotoQueueDataModel T = new Models.PhotoQueueDataModel();
            T.Id = d.Id;
            T.PhotoId = d.photoId;
            T.DeliverableDataModelId = DBID;
            T.DeliverableId = d.DeliverableId;
            // Lastupdated is stamped with the current local time on every save, not taken from the
            // view model.
            T.Lastupdated = DateTimeOffset.Now;
            T.Latitude = d.Latitude;
            T.Longitude = d.Longitude;
            T.Name = d.Name;
            T.FileType = d.FileType;
            T.Mime = d.Mime;
            T.PhotoData = d.Photo;
            T.Note = d.Note;
            
            return T;
        }
    }
}

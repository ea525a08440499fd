/*
 * Manages a service request's photo tasks: their list, their photos, and their upload to the web
 * API, with a local store as the offline fallback. When the device has no network, lists come from
 * the local store and new or edited tasks are queued there with Action set to true. When the
 * network is back, ProcessQueue feeds each queued item through SaveDeliverable. SaveDeliverable
 * creates the task on the server if it has no server id yet, then uploads any photos not yet
 * marked uploaded. Fetched task lists are flattened into view models by translateDeliverable and
 * written back to the local store, so the offline reads show the last server state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Dictionaries;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;

namespace Jallatia.Mobility.Services
{
    public class DeliverablesService : IDeliverablesService
    {
        private readonly IDeliverableRepo _deliverableRepo;
        private readonly IErrorhandler<DeliverableResponseViewModel> _errorHandler;
        private readonly IWebServices _webServices;
        private readonly IServiceRequestService _srService;

        /// <summary>
        /// Besides network state, supplies the task type id, name and directions used for
        /// user-added "additional" tasks.
        /// </summary>
        private IDeviceSettings _deviceSettings;
        private IPhotoQueueRepo _photoRepo;

        public DeliverablesService(
            IWebServices webServices,
            IErrorhandler<DeliverableResponseViewModel> errorHandler,
            IDeliverableRepo deliverableRepo,
            IServiceRequestService srService,
            IDeviceSettings deviceSettings,
            IPhotoQueueRepo photoRepo)
        {
            _webServices = webServices;
            _errorHandler = errorHandler;
            _deliverableRepo = deliverableRepo;
            _srService = srService;
            _deviceSettings = deviceSettings;
            _photoRepo = photoRepo;
        }

        /// <summary>
        /// Offline, or when the fetch fails or returns a non-success status, this returns the
        /// cached list with err set, so the caller still has something to show. Only a successful
        /// fetch refreshes the cache.
        /// </summary>
        public async Task<DeliverablesViewModel> GetDeliverableBySRID(int SRID)
        {
            DeliverablesViewModel retVal = new DeliverablesViewModel();
            retVal.err = false;
            if (!_deviceSettings.IsNetworkConnected)
            {
                retVal.Deliverables = LoadDeliverablesFromDatabase(SRID);
                return retVal;
            }
            else
            {
                var path = "srs/{SRID}/fe-tasks".Replace("{SRID}", SRID.ToString());
                var result = await _webServices.Get<List<DeliverableResponseViewModel>>(path).ConfigureAwait(false);
                if (result == null)
                {
                    retVal.err = true;
                    retVal.ErrorMessage = "Could not obtain deliverable list from the server. Data shown here may be out of date.";
                    retVal.Deliverables = LoadDeliverablesFromDatabase(SRID);
                    return retVal;
                }
                if (!Common.VerifyHttpStatus(result.StatusCode))
                {
                    retVal.err = true;
                    retVal.ErrorMessage = result.message;
                    _errorHandler.ReportError(result.message);
                    retVal.Deliverables = LoadDeliverablesFromDatabase(SRID);
                    return retVal;

                }
                // A success with a null body leaves Deliverables as the new view model holds it,
                // and that same list is what SaveToDatabase then writes back.
                if(result.Value != null)
                {
                    retVal.Deliverables = translateDeliverable(result.Value, SRID);
                }
                SaveToDatabase(retVal.Deliverables);
            }
            return retVal;
        }

        public DeliverableViewModel GetDeliverableFromDb(int id)
        {
            return LoadDeliverableByID(id);
        }

        /// <summary>
        /// Returns the local path of the photo, downloading it first when needed, or an empty
        /// string if the name resolves outside the personal folder or the download gives no bytes.
        /// </summary>
        public async Task<string> DownloadImage(DeliverablePhotoViewModel photoModel)
        {
            string retVal = string.Empty;
            var webservicePath = "files/{PhotoId}/content".Replace("{PhotoId}", photoModel.photoId.ToString());
            var localFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            var localPath = photoModel.Name;
            var filePath = System.IO.Path.Combine(localFolder, localPath);
            // photoModel.Name comes from server data, so a name such as "../x" would resolve
            // outside the folder. Such names are refused before any read or write.
            if (!IsWithinFolder(localFolder, filePath))
            {
                return string.Empty;
            }
            // A file already at the path is treated as a cached copy and returned without
            // contacting the server.
            if(System.IO.File.Exists(filePath))
            {
                return filePath;
            }
            byte[] fileData = await _webServices.DownloadFile(webservicePath).ConfigureAwait(false);
            if (fileData != null)
            {
                System.IO.File.WriteAllBytes(filePath, fileData);
            }
            else
            {
                filePath = string.Empty;
            }
            return filePath;
        }

        /// <summary>
        /// Queues the model locally, then stores the photos of its latest submission under the row
        /// id returned by the repo. Earlier submissions are not re-saved. Any exception is turned
        /// into err and errorMsg rather than thrown.
        /// </summary>
        private DeliverableViewModel saveQueue(DeliverableViewModel model)
        {
            try
            {
                model = _deliverableRepo.SaveDeliverableQueue(model);
                if (model.photoSubmissions.Count > 0)
                {
                    model.photoSubmissions.Last().Photos  = _photoRepo.SavePhotos(model.photoSubmissions.Last().Photos, model.DBID);
                }
            }
            catch
            {
                model.err = true;
                model.errorMsg = "Unable to save deliverables!";
            }
            return model;
        }

        /// <summary>
        /// Rejects the save when the request is outside its window or the last submission is
        /// locked. Otherwise it queues the model locally, and when online it syncs it to the
        /// server. Upload failures come back in err and errorMsg, not as exceptions.
        /// </summary>
        public async Task<DeliverableViewModel> SaveDeliverable(DeliverableViewModel model)
        {
            model.err = false;
            if (!CanAddNewPhoto(model))
            {
                model.err = true;
                model.errorMsg = "Current task is ouside window to add photos.";
                return model;
            }
            // Action marks the model as pending sync, so the copy saved to the queue is still
            // marked for a later ProcessQueue if the network is down.
            model.Action = true;
            if (!_deviceSettings.IsNetworkConnected)
            {
                return saveQueue(model);
            }
            // A deliverableId of 0 means the server has no task yet, as with tasks created offline
            // by getNewDeliverable. The server id must exist before the upload path below can be
            // built.
            if (model.deliverableId == 0)
            {
                var result = await getNewDeliverable(model.SRID, model.TaskTypeid).ConfigureAwait(false);
                if (result.err)
                {
                    model.err = true;
                    model.errorMsg = result.errorMsg;
                    return model;
                }
                model.deliverableId = result.deliverableId;
                // Unlike saveQueue, this branch has no try/catch, so repo exceptions reach the
                // caller. The photos are then tagged with the new server id.
                model = _deliverableRepo.SaveDeliverableQueue(model);
                if (model.photoSubmissions.Count > 0)
                {
                    model.photoSubmissions.Last().Photos = _photoRepo.SavePhotos(model.photoSubmissions.Last().Photos, model.DBID);
                    model.photoSubmissions.Last().Photos.ForEach(p => p.DeliverableId = model.deliverableId);
                }
            }
            else
            {
                model = saveQueue(model);
            }
            var path = "fe-tasks/{task_id}/file"
                    .Replace("{task_id}", model.deliverableId.ToString());
            // Photos are looked up by local row id, so this also picks up photos left from earlier
            // failed uploads of the same deliverable.
            var filetobeUploaded = _photoRepo.GetPhotosNotUploaded(model.DBID);
            if(filetobeUploaded.Any())
            {
                foreach(PhotoQueueDataModel p in filetobeUploaded.Where(p=>!p.Uploaded))
                {
                    PhotoPostViewModel photoData = new PhotoPostViewModel()
                    {
                        fileDate = p.Lastupdated.ToApiQueryString(),
                        fileName = p.Name,
                        fileType = p.FileType,
                        mime = p.Mime,
                        latitude = p.Latitude,
                        longitude = p.Longitude,
                        uploadIp = getIpAddress(),
                        note = p.Note,
                    };
                    // With a single pending entry, fileCount is 1 if it carries image bytes and 0
                    // if it is only metadata. With several, every post reports the total: for 3
                    // pending photos, each of the 3 posts sends fileCount 3.
                    if (filetobeUploaded.Count() == 1)
                    {
                        if (p.PhotoData == null)
                        {
                            photoData.fileCount = 0;
                        }
                        else
                        {
                            photoData.fileCount = 1;
                        }
                    }
                    else
                    {
                        photoData.fileCount = filetobeUploaded.Count();
                    }
                    // Each photo takes two calls: a POST of its metadata that returns a file
                    // record, then a PUT of the bytes to files/{id}.
                    var result = await _webServices.Post<DeliverableFile>(path, photoData, false).ConfigureAwait(false);
                    if(result == null || !Common.VerifyHttpStatus(result.StatusCode))
                    {
                        model.err = true;
                        if (result != null)
                        {
                            model.errorMsg = "Unable to upload photo data: " + result.StatusCode.ToString();
                        }
                        else
                        {
                            model.errorMsg = "Could not communicate with server.";
                        }
                        // A failed metadata post stops the loop, and the photos not yet sent stay
                        // unmarked so a later save retries them.
                        return model;
                    }
                    else
                    {
                        // Clears the pending flag on the in-memory model only. The queued copy was
                        // saved before this and is updated separately by ProcessQueue.
                        model.Action = false;
                        if (result.Value != null)
                        {
                            var s3 = result.Value;
                            string photoPath = "files/" + s3.id;
                            var res = await _webServices.PutPhoto<DeliverableFile>(photoPath, p.PhotoData, p.Name).ConfigureAwait(false);
                            if (res.StatusCode == HttpStatusCode.OK)
                            {
                                _photoRepo.UpdatePhotoUploadSuccess(p.Id);
                            }
                            else
                            {
                                // A failed byte upload records an error but the loop goes on, so
                                // the remaining photos are still attempted and the failed one
                                // stays unmarked.
                                model.err = true;
                                model.errorMsg = "Some photos were not uploaded: " + res.StatusCode.ToString();
                            }
                        }
                        else
                        {
                            // When the server returns no file record, only an entry with no image
                            // bytes counts as done, since there is nothing left to send for it.
                            if (p.PhotoData == null)
                            {
                                _photoRepo.UpdatePhotoUploadSuccess(p.Id);
                            }
                        }
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// Creates a user-added task using the additional task type from device settings.
        /// </summary>
        public async Task<DeliverableViewModel> addDeliverable(int SRID)
        {
            int taskTypeId = _deviceSettings.additionalTaskTypeId;
            return await getNewDeliverable(SRID, taskTypeId).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds a picture task with the additional task's name and directions. Offline it is only
        /// queued, keeping deliverableId at 0 and Action true, so SaveDeliverable creates it on the
        /// server later. Online it is created at once with an empty POST body.
        /// </summary>
        public async Task<DeliverableViewModel> getNewDeliverable(int SRID, int taskTypeId)
        {
            DeliverableViewModel model = new DeliverableViewModel();
            model.TaskTypeid = taskTypeId;
            model.FileTypeId = 1;
            model.SRID = SRID;
            model.Type = DeliverableTypes.Other;
            model.Name = _deviceSettings.addtionalTaskTypeDescription;
            model.Instructions = _deviceSettings.addtionalTaskTypeDirections;
            model.FileTypeName = "Picture";
            if (!_deviceSettings.IsNetworkConnected)
            {
                model.Action = true;
                model.DBID = _deliverableRepo.AddDeliverableQueue(model);
                return model;
            }
            var response = await _webServices.Post<CreatedTasks>(
                "srs/{srId}/fe-tasks/create/{taskTypeId}".Replace("{srId}", SRID.ToString())
                .Replace("{taskTypeId}", taskTypeId.ToString()), "");

            // A missing body counts as failure too, since the new task id is read from it below.
            if(response == null || response.Value == null || !Common.VerifyHttpStatus(response.StatusCode))
            {
                model.err = true;
                if (response != null)
                {
                    model.errorMsg = "Unable to create a new task: " + response.StatusCode.ToString();
                }
                else
                {
                    model.errorMsg = "An error occured attempting to create a new task.";
                }
                return model;
            }
            // The server id is written back through the repo. On this path DBID is not set on the
            // returned model.
            model.deliverableId = response.Value.id;
            var translatedModel = _deliverableRepo.translateViewModelToDataModel(model);
            _deliverableRepo.UpdateDeliverableId(translatedModel);
            return model;
        }

        public void UpdateDeliverable(DeliverableViewModel deliverable)
        {
            var deliverableData = _deliverableRepo.translateViewModelToDataModel(deliverable);
            _deliverableRepo.SaveDeliverable(deliverableData);
        }

        /// <summary>
        /// Photos may be added only while the service request is in its window. Then, if the last
        /// submission has a status description, only the New or Rejected states allow another one.
        /// No submissions, or a null description, allow it.
        /// </summary>
        public bool CanAddNewPhoto(DeliverableViewModel model)
        {
            bool verifyServiceRequestWindow = _srService.IsServiceRequestInWindow(model.SRID);
            if(!verifyServiceRequestWindow)
            {
                return false;
            }
            if(model.photoSubmissions.Count > 0)
            {
                PhotoSubmissionViewModel lastPhotoSubmission = model.photoSubmissions.Last();
                if(lastPhotoSubmission.status.extDesc != null)
                {
                    var state = DeliverableStateDictionary.getDeliverableState(lastPhotoSubmission.status.extDesc);
                    if(state == DeliverableState.Rejected || state == DeliverableState.New)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }

        public bool CanAddNewDeliverable(int SRID)
        {
            return _srService.IsServiceRequestInWindow(SRID);

        }

        /// <summary>
        /// Sends each queued deliverable through SaveDeliverable in the order LoadQueue returns
        /// them and stops at the first failure. Items before the failure stay processed and the
        /// rest remain queued for the next call.
        /// </summary>
        public async Task<ProcessQueueViewModel> ProcessQueue()
        {
            var queue = _deliverableRepo.LoadQueue();
            ProcessQueueViewModel retVal = new ProcessQueueViewModel();
            foreach (DeliverableDataModel d in queue)
            {
                DeliverableViewModel model = _deliverableRepo.translateDataModelToViewModel(d);
                DeliverableViewModel result = await SaveDeliverable(model).ConfigureAwait(false);
                if(result.err)
                {
                    retVal.err = result.err;
                    retVal.errMessage = result.errorMsg;
                    return retVal;
                }
                // The queue entry is cleared only after its sync succeeded. If clearing fails,
                // processing stops so the entry is not counted as done.
                if(!_deliverableRepo.UpdateActionAfterProcess(d.Id))
                {
                    retVal.err = true;
                    retVal.errMessage = "Unable to update offline queue";
                    return retVal;
                }
                Console.WriteLine("retVal: " + retVal.errMessage);
            }
            return retVal;
        }

        private string getIpAddress()
        {
            return string.Empty;
        }

        /// <summary>
        /// Both paths are made absolute and compared ordinally, with a trailing separator added to
        /// the base. This way "/data/app" does not accept "/data/apple/x", while "/data/app/x"
        /// passes. An empty folder is treated as the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            var basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            var separator = System.IO.Path.DirectorySeparatorChar.ToString();
            if (!basePath.EndsWith(separator, StringComparison.Ordinal))
            {
                basePath += separator;
            }
            var fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Writes each model through the repo's translation, one SaveDeliverable call per item.
        /// </summary>
        private void SaveToDatabase(List<DeliverableViewModel> deliverables)
        {
            foreach (DeliverableViewModel d in deliverables)
            {
                var deliverable = _deliverableRepo.translateViewModelToDataModel(d);
                _deliverableRepo.SaveDeliverable(deliverable);
            }
        }

        /// <summary>
        /// Each stored row holds the view model as JSON. Rows that deserialize to null are dropped.
        /// A deserialization error instead returns a one-item list whose only model carries err and
        /// the exception message.
        /// </summary>
        public List<DeliverableViewModel> LoadDeliverablesFromDatabase(int SRID)
        {
            var deliverableList = _deliverableRepo.GetDeliverablesForSRIDFromDatabase(SRID);
            try
            {
                return deliverableList.Select(d => JsonConvert.DeserializeObject<DeliverableViewModel>(d.jsonData))
                    .Where(model => model != null)
                    .ToList();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return new List<DeliverableViewModel>() { new DeliverableViewModel() { err = true, errorMsg = e.Message} };
            }
        }

        /// <summary>
        /// Looks up by local row id. DBID is set from the row so later saves target the same row.
        /// Returns null when the row is missing or its JSON is null.
        /// </summary>
        public DeliverableViewModel LoadDeliverableByDBID(int Id)
        {
            var dl = _deliverableRepo.GetDeliverableFromDatabaseById(Id);
            var d = dl != null ? JsonConvert.DeserializeObject<DeliverableViewModel>(dl.jsonData) : null;
            if (d != null)
            {
                d.DBID = dl.Id;
            }
            return d;
        }

        /// <summary>
        /// Same as LoadDeliverableByDBID but looked up through GetDeliverableFromDatabase with the
        /// server deliverable id.
        /// </summary>
        private DeliverableViewModel LoadDeliverableByID(int deliverableId)
        {
            var dl = _deliverableRepo.GetDeliverableFromDatabase(deliverableId);
            var d = dl != null ? JsonConvert.DeserializeObject<DeliverableViewModel>(dl.jsonData) : null;
            if (d != null)
            {
                d.DBID = dl.Id;
            }
            return d;
        }

        /// <summary>
        /// This overload assumes a row exists: the row and its JSON are used without a null check.
        /// </summary>
        public DeliverableViewModel LoadDeliverableByID(int taskTypeId, int SRID)
        {
            var dl = _deliverableRepo.GetDeliverableFromDatabase(taskTypeId, SRID);
            var d = JsonConvert.DeserializeObject<DeliverableViewModel>(dl.jsonData);
            d.DBID = dl.Id;
            return d;
        }

        /// <summary>
        /// Turns the API's task types into one view model per actual task. Only photo file types
        /// are kept.
        /// </summary>
        private List<DeliverableViewModel> translateDeliverable(List<DeliverableResponseViewModel> apiResponseModel, int SRID)
        {
            List<DeliverableViewModel> retVal = new List<DeliverableViewModel>();
            foreach(DeliverableResponseViewModel s in apiResponseModel)
            {
                if (APIPhoto.isPhoto(s.fileType.id))
                {
                    // A task type with no created tasks yields one template model, except the
                    // additional task type, which only appears once tasks of it have been created.
                    if(s.createdTasks == null)
                    {
                        if (s.id != _deviceSettings.additionalTaskTypeId)
                        {
                            var retModel = setUpDeliverableModel(s, SRID);
                            retVal.Add(retModel);
                        }
                    }
                    else
                    {
                        int additionalDeliverableTask = 1;
                        foreach (CreatedTasks ct in s.createdTasks)
                        {
                            var retModel = setUpDeliverableModel(s, SRID);
                            if(ct.required != null)
                            {
                                // A non-null required flag on the created task overrides the type
                                // taken from the task type.
                                retModel.Type = ct.required == true ? DeliverableTypes.Required : DeliverableTypes.Additional;
                            }
                            retModel.deliverableId = ct.id;
                            // Additional tasks share one name, so they get numbered in order:
                            // "Extra 1", "Extra 2", and so on.
                            if(retModel.TaskTypeid == _deviceSettings.additionalTaskTypeId)
                            {
                                retModel.Name = String.Format("{0} {1}", retModel.Name, additionalDeliverableTask.ToString());
                                ++additionalDeliverableTask;
                            }
                            foreach (Documents d in ct.documents)
                            {
                                PhotoSubmissionViewModel photoSubmission = new PhotoSubmissionViewModel();
                                photoSubmission.id = d.id;
                                photoSubmission.status.id = d.status?.id ?? 0;
                                photoSubmission.status.extDesc = d.status?.extDesc;
                                photoSubmission.uploadDate = Helpers.Common.ConvertDateTimeStringToOffset(d.uploadDate);
                                // Each document with a status overwrites RejectionReason and
                                // State, so the model ends up with the values of the last such
                                // document in the list.
                                if (d.status != null)
                                {
                                    retModel.RejectionReason = d.status.extDesc;
                                    retModel.State = DeliverableStateDictionary.getDeliverableState(d.status.extDesc);
                                }
                                foreach (DeliverableFile file in d.files)
                                {
                                    DeliverablePhotoViewModel p = new DeliverablePhotoViewModel()
                                    {
                                        DeliverableId = ct.id,
                                        photoId = file.id,
                                        Name = file.fileName,
                                        Status = PhotoStatus.Captured,
                                        TimeStamp = Helpers.Common.ConvertDateTimeStringToOffset(file.fileDate)
                                    };
                                    photoSubmission.Photos.Add(p);
                                }
                                foreach (DeliverableResponseNotes rn in d.docNotes)
                                {
                                    // Notes entries without a note body are skipped.
                                    if (rn.note != null)
                                    {
                                        DeliverableNotesViewModel n = new DeliverableNotesViewModel();
                                        n.Note = rn.note.body;
                                        n.CreatedBy = String.Format("{0} {1}", rn.note.user.firstName, rn.note.user.lastName);
                                        n.CreatedAt = rn.note.postDate.toTextDisplay();
                                        photoSubmission.Notes.Add(n);
                                    }
                                }
                                retModel.photoSubmissions.Add(photoSubmission);
                            }
                            retVal.Add(retModel);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Copies the task type's fields into a fresh model. deliverableId stays 0 until a created
        /// task supplies one.
        /// </summary>
        private DeliverableViewModel setUpDeliverableModel(DeliverableResponseViewModel response, int SRID)
        {
            DeliverableViewModel retModel = new DeliverableViewModel();
            retModel.SRID = SRID;
            retModel.Instructions = response.directions;
            retModel.Name = response.description;
            // minFiles arrives as a string: "3" gives 3 and null or "" gives 0. Any other text
            // makes int.Parse throw.
            retModel.minFiles = string.IsNullOrEmpty(response.minFiles) ? 0 : int.Parse(response.minFiles);
            retModel.TaskTypeid = response.id;
            retModel.FileTypeId = response.fileType == null ? 0 : response.fileType.id;
            retModel.FileTypeName = response.fileType.name;
            retModel.Type = response.required ? DeliverableTypes.Required : DeliverableTypes.Additional;
            return retModel;
        }
    }
}

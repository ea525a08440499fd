using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using Newtonsoft.Json;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Enums;
using System.Threading.Tasks;
using System.IO;
using Plugin.Media.Abstractions;
using System.Linq;
using Microsoft.AppCenter.Crashes;

namespace Jallatia.Mobility.Services
{
    /// <summary>
    /// Holds no state of its own beyond the injected services and repositories, so every result
    /// comes from either the API or the repositories at call time.
    /// </summary>
    public class MilestoneService : IMilestoneService
    {
        private readonly IWebServices _webServices;
        /// <summary>
        /// Only IsNetworkConnected is read. The milestone, milestone type and save paths check it
        /// and either fall back to the database or return null; milestoneIsBlocked treats offline
        /// as blocked. The custom-data, group and note calls do not check it.
        /// </summary>
        private IDeviceSettings _deviceSettings;
        private readonly IMilestoneRepo _milestoneRepo;
        private readonly IMilestoneTypeRepo _milestoneTypeRepo;
        private readonly IMilestoneInstallGuideRepo _milestoneInstallGuideRepo;
        private readonly IMilestoneTypeCustomFieldRepo _milestoneTypeCustomFieldRepo;
        /// <summary>
        /// Rows here carry espId, customFieldId and hash for each custom data record, but no value;
        /// the editable value lives in the local repo below.
        /// </summary>
        private readonly IMilestoneCustomDataRepo _milestoneCustomDataRepo;
        /// <summary>
        /// Rows here hold the value the user edits, an optional component for two-part fields, and
        /// the valueChanged flag that decides what gets posted back.
        /// </summary>
        private readonly IMilestoneCustomDataLocalRepo _milestoneCustomDataLocalRepo;

        /// <summary>
        /// All collaborators are injected; nothing is created or fetched lazily, so every field is
        /// set once the constructor returns.
        /// </summary>
        public MilestoneService(
            IWebServices webServices,
            IDeviceSettings deviceSettings,
            IMilestoneRepo milestoneRepo,
            IMilestoneTypeRepo milestoneTypeRepo,
            IMilestoneInstallGuideRepo milestoneInstallGuideRepo,
            IMilestoneTypeCustomFieldRepo milestoneTypeCustomFieldRepo,
            IMilestoneCustomDataRepo milestoneCustomDataRepo,
            IMilestoneCustomDataLocalRepo milestoneCustomDataLocalRepo
        )
        {
            _webServices = webServices;
            _deviceSettings = deviceSettings;
            _milestoneRepo = milestoneRepo;
            _milestoneTypeRepo = milestoneTypeRepo;
            _milestoneInstallGuideRepo = milestoneInstallGuideRepo;
            _milestoneTypeCustomFieldRepo = milestoneTypeCustomFieldRepo;
            _milestoneCustomDataRepo = milestoneCustomDataRepo;
            _milestoneCustomDataLocalRepo = milestoneCustomDataLocalRepo;
        }

        /// <summary>
        /// Returns null when the request fails while online, not the cached list; only when offline
        /// does it return what the database already holds for the SR.
        /// </summary>
        public async Task<List<MilestoneDataModel>> getMilestonesFromApi(int srId)
        {
            // Read before the API result is saved so the list still holds milestones the API may
            // no longer return; saveRetrievedMilestones would otherwise add the new ones and hide
            // which old ones disappeared.
            var milestonesFromDatabase = getMilestonesFromDatabase(srId);
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "srs/{srId}/milestones".Replace("{srId}", srId.ToString());
                var response = await _webServices.Get<List<MilestoneResponseViewModel>>(path).ConfigureAwait(false);
                if (response == null || response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                // Each milestone is upserted together with its embedded milestone type and install
                // guide, and the returned list keeps the API order.
                var milestones = saveRetrievedMilestones(response.Value, srId);
                
                //removing milestones that are no longer assigned to this SR
                foreach (var milestone in milestonesFromDatabase)
                {
                    // Compares by id: with stored ids 5 and 7 and API ids 5 and 9, milestone 7 is
                    // removed along with its custom data and files, while 9 has just been inserted
                    // by the save above.
                    if(!milestones.Exists(x => x.id == milestone.id))
                    {
                        deleteMilestoneData(milestone.id);
                    }
                }
                
                return milestones;
            }
            return milestonesFromDatabase;
        }

        /// <summary>
        /// srId is only passed on to saveRetrievedMilestone for the forSrIds list; offline it
        /// returns the stored row, which may be null.
        /// </summary>
        public async Task<MilestoneDataModel> getMilestoneFromApi(int id, int srId)
        {
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "milestones/{id}".Replace("{id}", id.ToString());
                var response = await _webServices.Get<MilestoneResponseViewModel>(path).ConfigureAwait(false);


                if (response == null)
                {
                    return null;
                } else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    // The local copy is dropped before throwing so screens that catch
                    // MilestoneNotFoundException no longer find it in the database.
                    deleteMilestoneData(id);
                    throw new MilestoneNotFoundException();
                }
                else if (response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                return saveRetrievedMilestone(response.Value, srId);
            }
            return getMilestoneFromDatabase(id);
        }

        /// <summary>
        /// Unlike saveRetrievedMilestone, this path stores the full milestone type, including
        /// description, directions and sample photos, and syncs sample photo files on disk.
        /// </summary>
        public async Task<MilestoneTypeDataModel> getMilestoneTypeFromApi(int id)
        {
            // Captured before the refresh below so the previously stored samplePhotos JSON can be
            // compared with the new list to find files to delete.
            var milestoneTypeFromDatabase = getMilestoneTypeFromDatabase(id);
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "milestone-types/{id}".Replace("{id}", id.ToString());
                var response = await _webServices.Get<MilestoneTypeResponseViewModel>(path).ConfigureAwait(false);
                if (response == null || response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                // Inactive photos are dropped before serialising, so they are neither stored in
                // samplePhotos nor downloaded, and any stored earlier get their files removed by
                // the cleanup loop below.
                response.Value.samplePhotos.RemoveAll(x => !x.active);
                var milestoneTypeData = translateMilestoneTypeResponseToData(response.Value);
                // partial is false, so description, directions and samplePhotos from the API
                // overwrite what was stored.
                milestoneTypeDatabaseRefresh(milestoneTypeData, false);

                if(response.Value.milestoneTypeInstallGuide != null)
                {
                    var installGuideData = translateMilestoneInstallGuideResponseToData(response.Value.milestoneTypeInstallGuide);
                    milestoneInstallGuideDatabaseRefresh(installGuideData);
                }

                // Duplicate definitions for the same custom field are collapsed to the one with
                // the highest id before being stored with isMilestone true.
                var customFields = getMostRecentCustomFieldList(response.Value.customFields);
                foreach (APImilestoneTypeMilestoneCustomField customField in customFields)
                {
                    var customFieldData = translateMilestoneTypeCustomFieldResponseToData(
                        customField,
                        milestoneTypeData.id,
                        true
                    );
                    milestoneTypeCustomFieldDatabaseRefresh(customFieldData);
                }

                foreach(var samplePhoto in response.Value.samplePhotos)
                {
                    // File names are the file id plus its type with the dot stripped, e.g. id 42
                    // with fileType ".jpg" becomes "42.jpg"; this must match the naming used by
                    // the cleanup loop below.
                    String filename = String.Format("{0}.{1}", samplePhoto.file.id, samplePhoto.file.fileType.Replace(".", ""));
                    String fileWithPath = Path.Combine(ConfigSettings.PersonalFolder, filename);
                    // Only missing files are downloaded, one at a time; a failed download returns
                    // false, which is ignored here, so the photo is simply absent on disk until
                    // the next call.
                    if (!File.Exists(fileWithPath))
                    {
                        await downloadSamplePhotoOrInstallGuide(samplePhoto.file.id, true, filename);
                    }
                }

                // Photos present in the old stored list but not in the new active list get both
                // the main file and its "_t" thumbnail deleted, e.g. "42.jpg" and "42_t.jpg".
                if(milestoneTypeFromDatabase != null && milestoneTypeFromDatabase.samplePhotos != null)
                {
                    // The old JSON was written by translateMilestoneTypeResponseToData, so it
                    // deserialises back to the same sample photo type.
                    var oldSamplePhotos = JsonConvert.DeserializeObject<List<APImilestoneTypeSamplePhoto>>(milestoneTypeFromDatabase.samplePhotos);
                    foreach(var samplePhoto in oldSamplePhotos)
                    {
                        if (!response.Value.samplePhotos.Exists(x => x.file.id == samplePhoto.file.id)) {
                            String filename = String.Format("{0}.{1}", samplePhoto.file.id, samplePhoto.file.fileType.Replace(".", ""));
                            String fileWithPath = Path.Combine(ConfigSettings.PersonalFolder, filename);
                            String filenameT = String.Format("{0}_t.{1}", samplePhoto.file.id, samplePhoto.file.fileType.Replace(".", ""));
                            String fileWithPathT = Path.Combine(ConfigSettings.PersonalFolder, filenameT);
                            try
                            {
                                if (File.Exists(fileWithPath))
                                {
                                    File.Delete(fileWithPath);
                                }
                                if (File.Exists(fileWithPathT))
                                {
                                    File.Delete(fileWithPathT);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed delete is reported to App Center and the loop moves on
                                // to the next stale photo.
                                Crashes.TrackError(ex);
                            }
                        }
                    }
                }

                return milestoneTypeData;
            }
            return milestoneTypeFromDatabase;
        }

        /// <summary>
        /// Stores only the group's custom field definitions, keyed by the group id with isMilestone
        /// false; it has no network check, returns nothing and silently does nothing when the
        /// request fails.
        /// </summary>
        public async Task getMilestoneTypeGroupFromApi(int id)
        {
            String path = "milestone-type-groups/{id}".Replace("{id}", id.ToString());
            var response = await _webServices.Get<MilestoneTypeGroupResponseViewModel>(path).ConfigureAwait(false);
            if (response == null || response.StatusCode != HttpStatusCode.OK)
            {
                return;
            }

            var milestoneTypeGroupData = response.Value;

            var customFields = getMostRecentCustomFieldList(milestoneTypeGroupData.customFields);
            foreach (APImilestoneTypeMilestoneCustomField customField in customFields)
            {
                var customFieldData = translateMilestoneTypeCustomFieldResponseToData(
                    customField,
                    id,
                    false
                );
                milestoneTypeCustomFieldDatabaseRefresh(customFieldData);
            }
        }

        /// <summary>
        /// With hashOnly the response is returned straight away with no writes; otherwise each
        /// active field's record is upserted and its value copied into local rows. A 404 clears
        /// local data only when the id is a milestone; for an SR group it just returns null.
        /// </summary>
        public async Task<APImilestoneCustomDataGroup> getMilestoneCustomDataFromApi(int milestoneOrSrId, bool isMilestone, bool separateDateAndTime, bool hashOnly = false)
        {
            String path = "";
            if (isMilestone)
            {
                path = "milestones/{id}/custom-data".Replace("{id}", milestoneOrSrId.ToString());
            } else
            {
                path = "srs/{id}/milestone-group-custom-data".Replace("{id}", milestoneOrSrId.ToString());
            }
            // The query flag asks only for the hash, which refreshMilestoneCustomData and
            // saveMilestoneToApi use to detect later changes cheaply.
            if (hashOnly)
            {
                path += "?hashOnly=true";
            }
            var response = await _webServices.Get<APImilestoneCustomDataGroup>(path).ConfigureAwait(false);

            if (response == null)
            {
                return null;
            } else if (response.StatusCode == HttpStatusCode.NotFound && isMilestone)
            {
                deleteMilestoneData(milestoneOrSrId);
                throw new MilestoneNotFoundException();
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }
            else if (hashOnly)
            {
                return response.Value;
            }

            var customDataList = response.Value.customData;
            List<MilestoneCustomDataDataModel> cdDataObjects = new List<MilestoneCustomDataDataModel>();
            foreach (APImilestoneCustomData customData in customDataList)
            {
                // Records for inactive custom fields are skipped, so neither their stored record
                // nor their local values are touched.
                if (customData.milestoneCustomField.active)
                {
                    var customDataData = translateMilestoneCustomDataResponseToData(
                        customData, milestoneOrSrId, isMilestone
                    );
                    milestoneCustomDataDatabaseRefresh(customDataData);
                    cdDataObjects.Add(customDataData);

                    // Goes through saveCustomDataLocal with fromApi true, so a differing API value
                    // marks the local row as changed only if that row already held a non-null
                    // value.
                    updateCustomDataLocalWithApiValue(milestoneOrSrId, isMilestone, customData, separateDateAndTime);
                }
            }

            return response.Value;
        }

        /// <summary>
        /// The two flags pick one of four endpoints: isCustomField selects custom-field-data versus
        /// custom-data, and isMilestone selects the milestone versus SR group route. With
        /// isCustomField true, isMilestone false, ids 12 and 300, the path is
        /// "srs/300/milestone-group-custom-field-data/12".
        /// </summary>
        public async Task<MilestoneCustomDataDataModel> getMilestoneCustomDatumFromApi(int customFieldOrDataId, bool isCustomField, int milestoneOrSrId, bool isMilestone, bool separateDateAndTime, string hash = null)
        {
            String path = "";

            if (isCustomField)
            {
                if (isMilestone)
                {
                    path = "milestones/{milestoneId}/custom-field-data/{customFieldId}".Replace("{milestoneId}", milestoneOrSrId.ToString());
                }
                else
                {
                    path = "srs/{srId}/milestone-group-custom-field-data/{customFieldId}".Replace("{srId}", milestoneOrSrId.ToString());
                }
                path = path.Replace("{customFieldId}", customFieldOrDataId.ToString());
            } else
            {
                if (isMilestone)
                {
                    path = "milestones/{milestoneId}/custom-data/{customDataId}".Replace("{milestoneId}", milestoneOrSrId.ToString());
                }
                else
                {
                    path = "srs/{srId}/milestone-group-custom-data/{customDataId}".Replace("{srId}", milestoneOrSrId.ToString());
                }
                path = path.Replace("{customDataId}", customFieldOrDataId.ToString());
            }

            // The hash is appended as given, with no URL encoding.
            if(hash != null)
            {
                path += "?hash=" + hash;
            }

            var response = await _webServices.Get<APImilestoneCustomData>(path).ConfigureAwait(false);

            if (response == null)
            {
                return null;
            } else if (response.StatusCode == HttpStatusCode.NotFound && isMilestone && response.message.ToLower().Contains("milestone not found"))
            {
                // Only a 404 whose message contains "milestone not found" in any case clears the
                // milestone; a 404 for a single missing datum falls to the branch below and
                // returns null.
                deleteMilestoneData(milestoneOrSrId);
                throw new MilestoneNotFoundException();
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            var customDataData = translateMilestoneCustomDataResponseToData(
                response.Value, milestoneOrSrId, isMilestone
            );
            milestoneCustomDataDatabaseRefresh(customDataData);

            updateCustomDataLocalWithApiValue(milestoneOrSrId, isMilestone, response.Value, separateDateAndTime);
            
            return customDataData;
        }

        /// <summary>
        /// A 404 whose message mentions "note" means there is no note and returns null; any other
        /// 404 is taken as the milestone being gone.
        /// </summary>
        public async Task<String> getAdditionalNoteFromApi(int milestoneId)
        {
            String path = "milestones/{id}/additional-notes".Replace("{id}", milestoneId.ToString());
            var response = await _webServices.Get<ResponseNotes>(path).ConfigureAwait(false);

            if (response == null)
            {
                return null;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound && !response.message.ToLower().Contains("note"))
            {
                // Runs before the throw so the milestone, its custom data and files are gone by
                // the time the caller handles MilestoneNotFoundException.
                deleteMilestoneData(milestoneId);
                throw new MilestoneNotFoundException();
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            //save data for milestone
            MilestoneDataModel milestone = getMilestoneFromDatabase(milestoneId);
            // The note is cached only when the milestone row already exists; no row is created
            // here.
            if(milestone != null)
            {
                // keepSavedDurationValues true keeps the local inProgress, onSiteMinutes and
                // submitted values. The stored note is trimmed, but the return below hands back
                // the untrimmed body.
                milestone.additionalNote = response.Value.body.Trim();
                milestoneDatabaseRefresh(milestone, true);
            }

            return response.Value.body;
        }

        /// <summary>
        /// isFile chooses the file-content endpoint for a sample photo id or the install-guide
        /// endpoint for a milestone id; the bytes are written under fileName in the personal
        /// folder, replacing any existing file.
        /// </summary>
        private async Task<bool> downloadSamplePhotoOrInstallGuide(int fileOrMilestoneId, bool isFile, String fileName)
        {
            String path = default(String);
            if(isFile)
            {
                path = "files/{id}/content?storageEngine=DefaultStorageEngine".Replace("{id}", fileOrMilestoneId.ToString());
            } else
            {
                path = "milestones/{id}/install-guide".Replace("{id}", fileOrMilestoneId.ToString());
            }

            try
            {
                byte[] response = await _webServices.DownloadFile(path).ConfigureAwait(false);
                // A null download returns false without touching the target file, so a previous
                // copy stays in place.
                if (response == null) return false;
                
                // Any exception here or in the download is reported to App Center and turned into
                // false, so callers only ever see success or failure.
                File.WriteAllBytes(Path.Combine(ConfigSettings.PersonalFolder, fileName), response);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Three results: null when the change check says the data is unchanged, the fresh hash
        /// after a full reload, or "" when the reload fails or carries no hash. Callers should tell
        /// null from "" because only null means nothing was fetched.
        /// </summary>
        public async Task<String> refreshMilestoneCustomData(int milestoneOrSrId, bool isMilestone, bool separateDateAndTime, int milestoneTypeOrGroupId, string existingHash)
        {
            // Hash here is the custom data hash for the milestone itself
            if (existingHash != null && existingHash.Count() > 0)
            {
                // Check if custom data has changed - if it hasn't then we don't need to hit /custom-data for the full list
                var shouldRefreshCustomData = await hasMilestoneCustomDataChanged(milestoneOrSrId, isMilestone, existingHash);
                // With no stored hash the change check is skipped and the full list is always
                // fetched.
                if (!shouldRefreshCustomData)
                {
                    return null;
                }                
            }
            
            // Fetch the full custom data list, which also returns the fresh hash
            var response = await getMilestoneCustomDataFromApi(milestoneOrSrId, isMilestone, separateDateAndTime, false);
            // The full fetch also writes every active field's value into local rows, so the
            // returned hash matches what is now stored.
            if (response != null && response.hash != null)
            {
                return response.hash;
            }

            return "";
        }

        /// <summary>
        /// Posts a status change, custom data, or both, depending on which arguments are set, then
        /// stores the returned milestone. Returns null offline, on any failed request, or when
        /// there is neither a status nor custom data to send.
        /// </summary>
        private async Task<MilestoneDataModel> saveMilestoneToApi(MilestoneViewModel milestone, MilestoneStatus? status = null, List<MilestoneCustomDataLocalDataModel> customData = null)
        {
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "milestones/{id}".Replace("{id}", milestone.id.ToString());

                //compile list of custom data
                var customDataToSave = new List<MilestoneCustomDataLocalDataModel>();
                var customDataToSend = new List<CustomDataEntry>();

                // hasCustomData is decided from the list passed in, before filtering, so a list
                // with no changed values still chooses a custom-data body, just with an empty
                // entry list.
                Boolean hasStatus = status.HasValue;
                Boolean hasCustomData = customData != null && customData.Count > 0;

                // The enum's integer value is what the API receives; it stays 0 when no status is
                // given, but then no status body is built.
                int apiStatus = 0;
                if(status != null)
                {
                    apiStatus = (int) status.Value;
                }

                if (hasCustomData)
                {
                    // Maps each half of a two-part field to its partner: photos with description,
                    // and date with time.
                    Dictionary<string, string> otherComponent = new Dictionary<string, string>();
                    otherComponent.Add("images", "description");
                    otherComponent.Add("description", "images");
                    otherComponent.Add("date", "time");
                    otherComponent.Add("time", "date");

                    //keep both component values together
                    foreach (var datum in customData)
                    {
                        string otherComponentType;
                        MilestoneCustomDataLocalDataModel otherComponentDatum = null;
                        // Only rows with a known component look up a partner; ordinary single-row
                        // fields skip the repo call.
                        if(datum.component != null && otherComponent.TryGetValue(datum.component, out otherComponentType))
                        {
                            // Reads every local row for the same milestone and custom field
                            // straight from the repo, so the partner's stored valueChanged flag is
                            // used even when it is not in the list passed in.
                            List<MilestoneCustomDataLocalDataModel> otherComponentDatumList = _milestoneCustomDataLocalRepo.getMilestoneCustomDataForMilestoneOrSrByCustomField(
                                milestone.id,
                                true,
                                datum.customFieldId
                            );
                            otherComponentDatum = otherComponentDatumList.Find(
                                x => x.component == otherComponentType
                            );
                        }

                        // A datum is sent when it or its partner changed, so editing only the time
                        // of a date-time pair still sends the field.
                        if (datum.valueChanged || (otherComponentDatum != null && otherComponentDatum != null && otherComponentDatum.valueChanged))
                        {
                            var customDatum = new CustomDataEntry();
                            customDatum.milestoneCustomField = new MilestoneCustomFieldUpdate();
                            customDatum.milestoneCustomField.id = datum.customFieldId;
                            // The value sent is the row's current in-memory value, so paired
                            // fields must already hold the combined API value;
                            // getCustomDataToSubmit merges each pair into one row before this
                            // runs.
                            customDatum.value = datum.value;
                            customDataToSend.Add(customDatum);
                            customDataToSave.Add(datum);

                            // The partner is queued too so its valueChanged flag is also cleared
                            // once the save succeeds.
                            if(otherComponentDatum != null)
                            {
                                customDataToSave.Add(otherComponentDatum);
                            }
                        }
                    }
                }

                // Exactly one of the three request shapes below is built; the endpoint is the same
                // milestone path in each case.
                IServiceResponse<MilestoneResponseViewModel> response;
                if (hasStatus && !hasCustomData)
                {
                    //status set - no custom data to submit
                    var statusData = new MilestoneUpdateStatusOnly();
                    statusData.status = apiStatus;
                    response = await _webServices.Post<MilestoneResponseViewModel>(
                        path,
                        statusData
                    ).ConfigureAwait(false);
                }
                else if(!hasStatus && hasCustomData)
                {
                    //no status - custom data submitted
                    var customDataData = new MilestoneUpdateCustomDataOnly();
                    customDataData.customData = customDataToSend;
                    response = await _webServices.Post<MilestoneResponseViewModel>(
                        path,
                        customDataData
                    ).ConfigureAwait(false);
                }
                else if (hasStatus && hasCustomData)
                {
                    //status set and custom data submitted
                    var statusAndCustomData = new MilestoneUpdateStatusAndCustomData();
                    statusAndCustomData.status = apiStatus;
                    statusAndCustomData.customData = customDataToSend;
                    response = await _webServices.Post<MilestoneResponseViewModel>(
                        path,
                        statusAndCustomData
                    ).ConfigureAwait(false);
                } else
                {
                    // Nothing to change, so no request is made and the caller sees the same null
                    // as a failure.
                    return null;
                }

                // A null response or a non-OK status other than 404 leaves every valueChanged flag
                // set, so the same data is sent again on the next attempt.
                if (response == null)
                {
                    return null;
                } else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    deleteMilestoneData(milestone.id);
                    throw new MilestoneNotFoundException();
                }
                else if (response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }

                // Called with resetValueChangedOnly, which reloads the stored row and clears only
                // its flag; the formatted values getCustomDataToSubmit put on these objects are
                // never written back to local storage.
                foreach(MilestoneCustomDataLocalDataModel datum in customDataToSave)
                {
                    milestoneCustomDataLocalDatabaseRefresh(datum, true);
                }
                // Stores the server's view of the milestone while keeping the local timing fields,
                // which the attempt* callers then adjust.
                var updatedMilestone = saveRetrievedMilestone(response.Value, milestone.srId);

                // Get and refresh custom field data hashes - response.Value.hash would be the hash BEFORE update
                if (hasCustomData && customDataToSend.Count > 0)
                {
                    // A second, hash-only request is needed because the hash in the POST response
                    // is from before the update; its custom data is not reloaded.
                    var customFieldData = await getMilestoneCustomDataFromApi(milestone.id, true, false, true);

                    if (customFieldData != null)
                    {
                        // The stored hash is updated so a later refreshMilestoneCustomData sees no
                        // change for edits made on this device.
                        updatedMilestone = updateCustomDataHash(milestone.id, customFieldData.hash);
                    }
                }

                return updatedMilestone;
            }

            return null;
        }

        /// <summary>
        /// Group-level counterpart of saveMilestoneToApi for an SR: sends changed values as a list
        /// of customFieldId and value pairs and requests closure in the same call. The request is
        /// sent even when no value changed, and only the hash comes back.
        /// </summary>
        private async Task<APImilestoneCustomDataGroup> saveMilestoneGroupToApi(int srId, List<MilestoneCustomDataLocalDataModel> customData)
        {
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "srs/{id}/milestone-group-custom-data".Replace("{id}", srId.ToString());
                // requestClosure asks the API to close the SR along with the save, and hashOnly
                // keeps the reply down to the new hash.
                path += "?requestClosure=true&hashOnly=true";

                //compile list of custom data
                var customDataToSend = new List<Dictionary<string, string>>();
                // Uses the same pairing rules as saveMilestoneToApi, but partners are looked up by
                // SR id with isMilestone false.
                var customDataToSave = new List<MilestoneCustomDataLocalDataModel>();

                Dictionary<string, string> otherComponent = new Dictionary<string, string>();
                otherComponent.Add("images", "description");
                otherComponent.Add("description", "images");
                otherComponent.Add("date", "time");
                otherComponent.Add("time", "date");

                //keep both component values together
                foreach (var datum in customData)
                {
                    string otherComponentType;
                    MilestoneCustomDataLocalDataModel otherComponentDatum = null;
                    if (datum.component != null && otherComponent.TryGetValue(datum.component, out otherComponentType))
                    {
                        List<MilestoneCustomDataLocalDataModel> otherComponentDatumList = _milestoneCustomDataLocalRepo.getMilestoneCustomDataForMilestoneOrSrByCustomField(
                            srId,
                            false,
                            datum.customFieldId
                        );
                        otherComponentDatum = otherComponentDatumList.Find(
                            x => x.component == otherComponentType
                        );
                    }

                    // A row is sent when it or its stored partner has valueChanged set; unchanged
                    // rows are left out of the body.
                    if (datum.valueChanged || (otherComponentDatum != null && otherComponentDatum != null && otherComponentDatum.valueChanged))
                    {
                        // Each entry is a plain two-key dictionary, so customFieldId travels as a
                        // string.
                        Dictionary<string, string> customDatum = new Dictionary<string, string>();
                        customDatum.Add("customFieldId", datum.customFieldId.ToString());
                        customDatum.Add("value", datum.value);
                        customDataToSend.Add(customDatum);
                        customDataToSave.Add(datum);

                        if (otherComponentDatum != null)
                        {
                            customDataToSave.Add(otherComponentDatum);
                        }
                    }
                }

                var response = await _webServices.Post<APImilestoneCustomDataGroup>(
                    path, customDataToSend, false
                ).ConfigureAwait(false);

                if (response == null || response.StatusCode != HttpStatusCode.OK)
                {
                    return null;
                }
                else {
                    // Flags are cleared only after an OK response, leaving failed submissions
                    // marked for the next try.
                    foreach (MilestoneCustomDataLocalDataModel datum in customDataToSave)
                    {
                        milestoneCustomDataLocalDatabaseRefresh(datum, true);
                    }
                }

                return response.Value;
            }

            return null;
        }

        /// <summary>
        /// Posts a note with a body and option; unlike most calls here it has no network check and
        /// no ConfigureAwait.
        /// </summary>
        public async Task<MilestoneNoteResponseViewModel> addMilestoneNote(int milestoneId, string body, string option)
        {
            String path = "milestones/{id}/notes".Replace("{id}", milestoneId.ToString());

            var milestoneNote = new MilestoneNoteSubmitViewModel { body = body, option = option};

            // A 404 below is treated as the milestone no longer existing and clears local data
            // before throwing.
            var response = await _webServices.Post<MilestoneNoteResponseViewModel>(
                path,
                milestoneNote,
                false
            );

            if (response == null)
            {
                return null;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound)
            {
                deleteMilestoneData(milestoneId);
                throw new MilestoneNotFoundException();
            }
            else if (response.StatusCode != HttpStatusCode.OK)
            {
                return null;
            }

            return response.Value;
        }

        /// <summary>
        /// Merges a milestone row with its type row into one view model: ids, status and timing
        /// come from the milestone, while name, description, directions, duration, sample photos
        /// and install guide id come from the type.
        /// </summary>
        public MilestoneViewModel translateMilestoneDataToView(MilestoneDataModel milestoneData, MilestoneTypeDataModel milestoneTypeData)
        {
            // forSrIds and samplePhotos are stored as JSON strings and decoded here; samplePhotos
            // stays null when the type has none stored. The status enum is cast straight from
            // statusId.
            var milestone = new MilestoneViewModel
            {
                id = milestoneData.id,
                milestoneTypeId = milestoneTypeData.id,
                milestoneNumber = milestoneData.milestoneNumber,
                status = (MilestoneStatus) milestoneData.statusId,
                statusName = milestoneData.statusName,
                dispositionId = milestoneData.dispositionId,
                dispositionName = milestoneData.dispositionName,
                forSrIds = JsonConvert.DeserializeObject<List<int>>(milestoneData.forSrIds),
                srId = milestoneData.srId,
                active = milestoneTypeData.active,
                name = milestoneTypeData.name,
                description = milestoneTypeData.description,
                directions = milestoneTypeData.directions,
                expectedDuration = milestoneTypeData.expectedDuration,
                samplePhotos = milestoneTypeData.samplePhotos != null ?
                    JsonConvert.DeserializeObject<List<APImilestoneTypeSamplePhoto>>(milestoneTypeData.samplePhotos) : null,
                inProgress = milestoneData.inProgress,
                onSiteMinutes = milestoneData.onSiteMinutes,
                submitted = milestoneData.submitted,
                additionalNote = milestoneData.additionalNote,
                customDataHash = milestoneData.customDataHash,
                installGuideId = milestoneTypeData.installGuideId
            };
            return milestone;
        }

        /// <summary>
        /// forSrIds starts as just the srId argument; milestoneDatabaseRefresh later unions it with
        /// the stored list, so a milestone fetched for several SRs accumulates all of them.
        /// </summary>
        private MilestoneDataModel translateMilestoneResponseToData(MilestoneResponseViewModel responseModel, int srId)
        {
            var milestoneData = new MilestoneDataModel
            {
                id = responseModel.id,
                milestoneTypeId = responseModel.milestoneType.id,
                milestoneNumber = responseModel.milestoneNumber,
                statusId = responseModel.status.id,
                statusName = responseModel.status.name
            };
            // Without a disposition the data model keeps its default disposition fields.
            if(responseModel.disposition != null)
            {
                milestoneData.dispositionId = responseModel.disposition.id;
                milestoneData.dispositionName = responseModel.disposition.name;
            }
            milestoneData.forSrIds = JsonConvert.SerializeObject(new List<int> { srId });
            // srId is taken from the response's own SR, which can differ from the srId argument
            // that went into forSrIds.
            milestoneData.srId = responseModel.sr.id;

            return milestoneData;
        }

        /// <summary>
        /// samplePhotos is stored as a JSON string of the response list; installGuideId is 0 when
        /// the type has no install guide, which deleteMilestoneCustomDataLocalAndFiles-style checks
        /// treat as none.
        /// </summary>
        private MilestoneTypeDataModel translateMilestoneTypeResponseToData(MilestoneTypeResponseViewModel responseModel)
        {
            var milestoneData = new MilestoneTypeDataModel
            {
                id = responseModel.id,
                active = responseModel.active,
                name = responseModel.name,
                description = responseModel.description,
                directions = responseModel.directions != null ? responseModel.directions : null,
                expectedDuration = responseModel.expectedDuration,
                samplePhotos = JsonConvert.SerializeObject(responseModel.samplePhotos),
                installGuideId = responseModel.milestoneTypeInstallGuide != null ? responseModel.milestoneTypeInstallGuide.id : 0
            };
            
            return milestoneData;
        }

        /// <summary>
        /// Only id and lastUpdatedOn are taken; lastOpenedOn is carried over from the stored row by
        /// milestoneInstallGuideDatabaseRefresh.
        /// </summary>
        private MilestoneInstallGuideDataModel translateMilestoneInstallGuideResponseToData(MilestoneInstallGuideResponseViewModel responseModel)
        {
            var dataModel = new MilestoneInstallGuideDataModel();
            dataModel.id = responseModel.id;
            dataModel.lastUpdatedOn = responseModel.lastUpdatedOn;

            return dataModel;
        }

        /// <summary>
        /// The same table holds definitions for milestone types and milestone type groups;
        /// isMilestone records which one milestoneTypeId refers to.
        /// </summary>
        private MilestoneTypeCustomFieldDataModel translateMilestoneTypeCustomFieldResponseToData(APImilestoneTypeMilestoneCustomField responseModel, int milestoneTypeId, bool isMilestone)
        {
            var milestoneTypeCustomFieldData = new MilestoneTypeCustomFieldDataModel
            {
                espId = responseModel.id,
                rank = responseModel.rank,
                active = responseModel.active,
                feVisible = responseModel.feVisible,
                required = responseModel.required,
                customFieldId = responseModel.milestoneCustomField.id,
                customFieldActive = responseModel.milestoneCustomField.active,
                fieldName = responseModel.milestoneCustomField.fieldName,
                fieldTypeDescription = responseModel.milestoneCustomField.fieldType.description,
                fieldTypeMask = responseModel.milestoneCustomField.fieldType.mask,
                milestoneTypeOrGroupId = milestoneTypeId,
                isMilestone = isMilestone
            };

            return milestoneTypeCustomFieldData;
        }

        /// <summary>
        /// Only identifiers and the hash are kept here; the field value goes to the local repo
        /// through updateCustomDataLocalWithApiValue.
        /// </summary>
        private MilestoneCustomDataDataModel translateMilestoneCustomDataResponseToData(APImilestoneCustomData responseModel, int milestoneOrSrId, bool isMilestone)
        {
            var milestoneCustomDataData = new MilestoneCustomDataDataModel
            {
                espId = responseModel.id,
                customFieldId = responseModel.milestoneCustomField.id,
                hash = responseModel.hash,
                milestoneOrSrId = milestoneOrSrId,
                isMilestone = isMilestone
            };

            return milestoneCustomDataData;
        }

        /// <summary>
        /// Builds the API photo list for one local row by reading each referenced file and
        /// embedding it as a data URI, e.g. mimeType "image/jpeg" gives "data:image/jpeg;base64,"
        /// followed by the file bytes.
        /// </summary>
        private List<MilestonePhotoApi> translateLocalPhotoToApi(MilestoneCustomDataLocalDataModel imageData)
        {
            List<MilestonePhotoApi> apiObjects = new List<MilestonePhotoApi>();

            // Empty values and an empty JSON array skip deserialising and give an empty list.
            if(imageData.value == null || imageData.value.Length == 0 || imageData.value == "[]")
            {
                return apiObjects;
            }

            // Local entries point at files by name; entries whose file is missing are left out of
            // the result without error.
            var localObjects = JsonConvert.DeserializeObject<List<MilestonePhotoLocal>>(imageData.value);
            foreach(var local in localObjects)
            {
                String fileWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, local.fileName);
                if (System.IO.File.Exists(fileWithPath))
                {
                    string fileAsString;
                    using (FileStream f = File.Open(fileWithPath, FileMode.Open))
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            f.CopyTo(memoryStream);

                            var fileArray = memoryStream.ToArray();

                            // The whole file is held in memory and base64 encoded, so large photos
                            // enlarge the request by about a third.
                            fileAsString = System.Convert.ToBase64String(fileArray);
                        }
                    }

                    // name falls back to the file name, and exif, stored as a JSON string, is
                    // parsed back into an object so it is sent as nested JSON rather than a quoted
                    // string.
                    var api = new MilestonePhotoApi
                    {
                        id = local.guid,
                        src = "data:" + local.mimeType + ";base64," + fileAsString,
                        name = local.name != null ? local.name : local.fileName,
                        exif = local.exif != null && local.exif.Length > 0 ? JsonConvert.DeserializeObject(local.exif) : null,
                        type = local.mimeType,
                        active = local.active,
                        customerVisible = local.customerVisible,
                        description = local.description
                    };

                    apiObjects.Add(api);
                }
            }

            return apiObjects;
        }

        /// <summary>
        /// Same data-URI conversion as translateLocalPhotoToApi, but the stored value is a single
        /// document, so the list holds at most one entry.
        /// </summary>
        private List<FillableDocumentApi> translateLocalFillableDocumentToApi(MilestoneCustomDataLocalDataModel docData)
        {
            List<FillableDocumentApi> apiObjects = new List<FillableDocumentApi>();

            if (docData.value == null || docData.value.Length == 0)
            {
                return apiObjects;
            }

            // An empty list comes back when there is no value or the file is gone, and
            // getCustomDataToSubmit then removes the row from the submission.
            var local = JsonConvert.DeserializeObject<FillableDocumentLocal>(docData.value);
            
            String fileWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, local.fileName);
            if (!System.IO.File.Exists(fileWithPath))
            {
                return apiObjects;
            }

            string fileAsString;
            using (FileStream f = File.Open(fileWithPath, FileMode.Open))
            {
                using (var memoryStream = new MemoryStream())
                {
                    f.CopyTo(memoryStream);

                    var fileArray = memoryStream.ToArray();

                    fileAsString = System.Convert.ToBase64String(fileArray);
                }
            }

            var api = new FillableDocumentApi
            {
                id = local.guid,
                src = "data:" + local.mimeType + ";base64," + fileAsString,
                name = local.name != null ? local.name : local.fileName,
                type = local.mimeType,
                active = local.active,
                customerVisible = local.customerVisible
            };

            apiObjects.Add(api);

            return apiObjects;
        }

        /// <summary>
        /// The getters from here on are direct repo pass-throughs with no API call or caching.
        /// </summary>
        public MilestoneDataModel getMilestoneFromDatabase(int id)
        {
            return _milestoneRepo.getMilestone(id);
        }

        public List<MilestoneDataModel> getMilestonesFromDatabase(int srId)
        {
            return _milestoneRepo.getMilestonesForSr(srId);
        }

        public MilestoneTypeDataModel getMilestoneTypeFromDatabase(int id)
        {
            return _milestoneTypeRepo.getMilestoneType(id);
        }

        public MilestoneInstallGuideDataModel getInstallGuideFromDatabase(int id)
        {
            return _milestoneInstallGuideRepo.getInstallGuide(id);
        }

        public MilestoneTypeCustomFieldDataModel getMilestoneTypeCustomFieldFromDatabase(int espId, Boolean isMilestone)
        {
            return _milestoneTypeCustomFieldRepo.getMilestoneTypeCustomField(espId, isMilestone);
        }

        public List<MilestoneTypeCustomFieldDataModel> getMilestoneTypeCustomFieldsFromDatabase(int milestoneTypeOrGroupId, Boolean isMilestone)
        {
            return _milestoneTypeCustomFieldRepo.getMilestoneTypeCustomFields(milestoneTypeOrGroupId, isMilestone);
        }

        public MilestoneCustomDataDataModel getMilestoneCustomDataFromDatabase(int espId, Boolean isMilestone)
        {
            return _milestoneCustomDataRepo.getMilestoneCustomData(espId, isMilestone);
        }

        public List<MilestoneCustomDataDataModel> getMilestoneCustomDataForMilestoneFromDatabase(int milestoneOrSrId, Boolean isMilestone)
        {
            return _milestoneCustomDataRepo.getMilestoneCustomDataForMilestoneOrSr(milestoneOrSrId, isMilestone);
        }

        public MilestoneCustomDataLocalDataModel getMilestoneCustomDataLocalFromDatabase(int id)
        {
            return _milestoneCustomDataLocalRepo.getMilestoneCustomData(id);
        }

        public List<MilestoneCustomDataLocalDataModel> getMilestoneCustomDataLocalForMilestoneFromDatabase(int milestoneOrSrId, Boolean isMilestone)
        {
            return _milestoneCustomDataLocalRepo.getMilestoneCustomDataForMilestoneOrSr(milestoneOrSrId, isMilestone);
        }

        /// <summary>
        /// Built only from the database: each milestone is paired with its stored type, so callers
        /// wanting current statuses must refresh with getMilestonesFromApi first, as
        /// attemptMilestoneLogin does.
        /// </summary>
        public List<MilestoneViewModel> getMilestonesForSr(int srId)
        {
            var milestoneDataList = _milestoneRepo.getMilestonesForSr(srId);
            var milestoneList = new List<MilestoneViewModel>();
            foreach (var milestoneData in milestoneDataList)
            {
                var milestoneType = _milestoneTypeRepo.getMilestoneType(milestoneData.milestoneTypeId);
                var milestone = translateMilestoneDataToView(milestoneData, milestoneType);
                milestoneList.Add(milestone);
            }
            return milestoneList;
        }

        /// <summary>
        /// Upserts each milestone in the order given and returns the stored models in that same
        /// order.
        /// </summary>
        private List<MilestoneDataModel> saveRetrievedMilestones(List<MilestoneResponseViewModel> milestones, int srId)
        {
            List<MilestoneDataModel> milestoneDataList = new List<MilestoneDataModel>();
            foreach (var milestone in milestones)
            {
                milestoneDataList.Add(saveRetrievedMilestone(milestone, srId));
            }
            return milestoneDataList;
        }

        /// <summary>
        /// Shared by the single and list fetches and by saveMilestoneToApi; the embedded milestone
        /// type is stored partially so fields only the milestone-type endpoint loads are not
        /// overwritten.
        /// </summary>
        private MilestoneDataModel saveRetrievedMilestone(MilestoneResponseViewModel responseModel, int srId)
        {
            var milestoneData = translateMilestoneResponseToData(responseModel, srId);
            milestoneDatabaseRefresh(milestoneData, true);
            var milestoneTypeData = translateMilestoneTypeResponseToData(responseModel.milestoneType);
            // partial true keeps the stored description, directions and samplePhotos, which only
            // getMilestoneTypeFromApi refreshes.
            milestoneTypeDatabaseRefresh(milestoneTypeData, true);
            // Refreshing the install guide may delete its cached PDF when lastUpdatedOn has
            // changed.
            if (responseModel.milestoneType.milestoneTypeInstallGuide != null)
            {
                var installGuideData = translateMilestoneInstallGuideResponseToData(responseModel.milestoneType.milestoneTypeInstallGuide);
                milestoneInstallGuideDatabaseRefresh(installGuideData);
            }

            return milestoneData;
        }

        /// <summary>
        /// Public entry for saving a local row; fromApi decides whether a first value arriving from
        /// the API counts as a user change.
        /// </summary>
        public void saveCustomDataLocal(MilestoneCustomDataLocalDataModel milestoneCustomData, Boolean fromApi = false)
        {
            milestoneCustomDataLocalDatabaseRefresh(milestoneCustomData, false, fromApi);
        }

        /// <summary>
        /// Inserts or updates a milestone row. With keepSavedDurationValues true, the stored
        /// inProgress, onSiteMinutes and submitted values replace the caller's; with false, the
        /// caller's values win, which the attempt* methods need when they change timing.
        /// </summary>
        private void milestoneDatabaseRefresh(MilestoneDataModel milestone, Boolean keepSavedDurationValues)
        {
            var existingMilestone = getMilestoneFromDatabase(milestone.id);
            if(existingMilestone != null)
            {
                if (keepSavedDurationValues)
                {
                    milestone.inProgress = existingMilestone.inProgress;
                    milestone.onSiteMinutes = existingMilestone.onSiteMinutes;
                    milestone.submitted = existingMilestone.submitted;
                }
                try
                {
                    // Union keeps stored order and drops duplicates, e.g. stored [3] with new [8]
                    // gives [3,8], and new [3] leaves [3]. If either JSON fails to parse, the
                    // exception is swallowed and the new list is stored as is.
                    var newSrIdList = JsonConvert.DeserializeObject<List<int>>(milestone.forSrIds);
                    var savedSrIdList = JsonConvert.DeserializeObject<List<int>>(existingMilestone.forSrIds);
                    milestone.forSrIds = JsonConvert.SerializeObject(savedSrIdList.Union(newSrIdList));
                }
                catch { }

                _milestoneRepo.updateInDatabase(milestone, true);
            } else
            {
                _milestoneRepo.saveToDatabase(milestone);
            }
        }

        /// <summary>
        /// With partial true the stored description, directions and samplePhotos are copied onto
        /// the incoming model before the update, so only the other fields change.
        /// </summary>
        private void milestoneTypeDatabaseRefresh(MilestoneTypeDataModel milestoneType, Boolean partial)
        {
            var existingMilestoneType = getMilestoneTypeFromDatabase(milestoneType.id);
            if (existingMilestoneType != null)
            {
                if (partial)
                {
                    milestoneType.description = existingMilestoneType.description;
                    milestoneType.directions = existingMilestoneType.directions;
                    milestoneType.samplePhotos = existingMilestoneType.samplePhotos;
                }
                _milestoneTypeRepo.updateInDatabase(milestoneType);
            }
            else
            {
                _milestoneTypeRepo.saveToDatabase(milestoneType);
            }
        }

        /// <summary>
        /// When the server's lastUpdatedOn differs from the stored one, the cached PDF is deleted
        /// so getInstallGuide downloads the new version on next open.
        /// </summary>
        private void milestoneInstallGuideDatabaseRefresh(MilestoneInstallGuideDataModel installGuide)
        {
            var existingInstallGuide = getInstallGuideFromDatabase(installGuide.id);
            if (existingInstallGuide != null)
            {
                if(existingInstallGuide.lastUpdatedOn != installGuide.lastUpdatedOn)
                {
                    // installGuideExists also deletes and ignores a zero-length file, so a partial
                    // download is never kept as the cached guide.
                    if(installGuideExists(existingInstallGuide.id))
                    {
                        String fileWithPath = getInstallGuideFile(existingInstallGuide.id);
                        try
                        {
                            File.Delete(fileWithPath);
                        } catch (Exception ex)
                        {
                            Crashes.TrackError(ex);
                        }
                    }
                }

                // lastOpenedOn is local-only; copying it keeps installGuideCleanup's 30-day clock
                // running across refreshes.
                installGuide.lastOpenedOn = existingInstallGuide.lastOpenedOn;

                _milestoneInstallGuideRepo.updateInDatabase(installGuide);
            }
            else
            {
                _milestoneInstallGuideRepo.saveToDatabase(installGuide);
            }
        }

        /// <summary>
        /// Matches by espId and isMilestone, copies the local id so the update hits the same row,
        /// then asks the repo to remove other rows for the same type or group and custom field that
        /// have a different espId.
        /// </summary>
        private void milestoneTypeCustomFieldDatabaseRefresh(MilestoneTypeCustomFieldDataModel milestoneTypeCustomField)
        {
            var existingMilestoneTypeCustomField = getMilestoneTypeCustomFieldFromDatabase(milestoneTypeCustomField.espId, milestoneTypeCustomField.isMilestone);
            if (existingMilestoneTypeCustomField != null)
            {
                milestoneTypeCustomField.id = existingMilestoneTypeCustomField.id;

                _milestoneTypeCustomFieldRepo.updateInDatabase(milestoneTypeCustomField);
            }
            else
            {
                _milestoneTypeCustomFieldRepo.saveToDatabase(milestoneTypeCustomField);
            }

            // Runs after every upsert, so after a full refresh each custom field has one stored
            // definition per milestone type or group.
            _milestoneTypeCustomFieldRepo.deleteDuplicates(milestoneTypeCustomField.milestoneTypeOrGroupId, milestoneTypeCustomField.isMilestone, milestoneTypeCustomField.customFieldId, milestoneTypeCustomField.espId);
        }

        /// <summary>
        /// Same espId match as the custom field refresh, without duplicate removal.
        /// </summary>
        private void milestoneCustomDataDatabaseRefresh(MilestoneCustomDataDataModel milestoneCustomData)
        {
            var existingMilestoneCustomData = getMilestoneCustomDataFromDatabase(milestoneCustomData.espId, milestoneCustomData.isMilestone);
            if (existingMilestoneCustomData != null)
            {
                milestoneCustomData.id = existingMilestoneCustomData.id;
                _milestoneCustomDataRepo.updateInDatabase(milestoneCustomData);
            }
            else
            {
                _milestoneCustomDataRepo.saveToDatabase(milestoneCustomData);
            }
        }

        /// <summary>
        /// Three modes: a normal save compares values and can set valueChanged;
        /// resetValueChangedOnly clears the flag on the stored row and nothing else; a missing row
        /// is inserted only on a normal save.
        /// </summary>
        private void milestoneCustomDataLocalDatabaseRefresh(MilestoneCustomDataLocalDataModel milestoneCustomData, Boolean resetValueChangedOnly = false, Boolean fromApi = false)
        {
            var existingMilestoneCustomData = getMilestoneCustomDataLocalFromDatabase(milestoneCustomData.id);
            // The incoming object's valueChanged is never set to false here, so a flag already set
            // stays set until a successful post resets it.
            if (existingMilestoneCustomData != null && !resetValueChangedOnly)
            {
                if (milestoneCustomData.value != existingMilestoneCustomData.value)
                {
                    // With fromApi, a stored null value does not count as a change, so the first
                    // API fill of a new placeholder row is not sent back; stored "4" replaced by
                    // API "5" is flagged, as is any differing user edit.
                    if((!fromApi) || (fromApi && existingMilestoneCustomData.value != null))
                    {
                        milestoneCustomData.valueChanged = true;
                    }
                }

                _milestoneCustomDataLocalRepo.updateInDatabase(milestoneCustomData);
            }
            else if (existingMilestoneCustomData != null & resetValueChangedOnly)
            {
                // The stored copy, not the caller's object, is updated, so in-memory values such
                // as formatted submission values are not persisted.
                existingMilestoneCustomData.valueChanged = false;
                _milestoneCustomDataLocalRepo.updateInDatabase(existingMilestoneCustomData);
            }
            else
            {
                // A reset for a row that does not exist does nothing.
                if (!resetValueChangedOnly)
                {
                    _milestoneCustomDataLocalRepo.saveToDatabase(milestoneCustomData);
                }
            }
        }

        public void deleteMilestone(MilestoneDataModel milestone)
        {
            _milestoneRepo.deleteMilestone(milestone);
        }

        public void deleteMilestoneCustomData(MilestoneCustomDataDataModel customData)
        {
            _milestoneCustomDataRepo.deleteFromDatabase(customData);
        }

        public void deleteMilestoneCustomDataLocal(MilestoneCustomDataLocalDataModel customData)
        {
            _milestoneCustomDataLocalRepo.deleteFromDatabase(customData);
        }

        /// <summary>
        /// Removes the SR from both the view model's list and the stored JSON, then persists the
        /// row; other SRs stay listed.
        /// </summary>
        public void removeSrFromMilestone(int srToRemove, MilestoneViewModel milestone, MilestoneDataModel milestoneData)
        {
            milestone.forSrIds.RemoveAll(x => x == srToRemove);
            milestoneData.forSrIds = JsonConvert.SerializeObject(milestone.forSrIds);
            _milestoneRepo.updateInDatabase(milestoneData, true);
        }

        /// <summary>
        /// Loads the stored row and replaces only its hash; the row must exist because it is used
        /// without a null check.
        /// </summary>
        public MilestoneDataModel updateCustomDataHash(int milestoneId, string hash)
        {
            MilestoneDataModel milestoneData = getMilestoneFromDatabase(milestoneId);            
            milestoneData.customDataHash = hash;
            _milestoneRepo.updateInDatabase(milestoneData, false);

            return milestoneData;
        }

        /// <summary>
        /// Same pattern for a single custom data record, looked up by espId and isMilestone.
        /// </summary>
        public MilestoneCustomDataDataModel updateCustomDatumHash(int espId, bool isMilestone, string hash)
        {
            MilestoneCustomDataDataModel customData = getMilestoneCustomDataFromDatabase(espId, isMilestone);
            customData.hash = hash;
            _milestoneCustomDataRepo.updateInDatabase(customData);

            return customData;
        }

        /// <summary>
        /// Cascading removal used wherever the API reports a milestone missing: the milestone row,
        /// its custom data records, then its local rows with their photo or PDF files.
        /// </summary>
        private void deleteMilestoneData(int milestoneId)
        {
            var milestone = getMilestoneFromDatabase(milestoneId);

            // An id of 0 is treated the same as no row, so nothing is deleted.
            if (milestone == null || milestone.id == 0)
            {
                return;
            }

            deleteMilestone(milestone);
            var cdDataObjects = getMilestoneCustomDataForMilestoneFromDatabase(milestone.id, true);
            foreach (MilestoneCustomDataDataModel cdDataObject in cdDataObjects)
            {
                deleteMilestoneCustomData(cdDataObject);
            }
            // The milestone's type id is passed so each local row's field type can be found and
            // its files removed.
            var cdObjects = getMilestoneCustomDataLocalForMilestoneFromDatabase(milestone.id, true);
            foreach (MilestoneCustomDataLocalDataModel cdObject in cdObjects)
            {
               deleteMilestoneCustomDataLocalAndFiles(cdObject, milestone.milestoneTypeId, true);
            }
        }

        /// <summary>
        /// The row is removed first; files are removed only when the field definition tells whether
        /// the value is a photo list or a document.
        /// </summary>
        public void deleteMilestoneCustomDataLocalAndFiles(MilestoneCustomDataLocalDataModel datum, int milestoneTypeOrGroupId, Boolean isMilestone)
        {
            deleteMilestoneCustomDataLocal(datum);

            // Empty values, an empty array, or a type or group id of 0 leave nothing to delete on
            // disk.
            if (datum.value == null || datum.value.Length == 0 || datum.value == "[]" || milestoneTypeOrGroupId == 0)
            {
                return;
            }

            // Without a matching definition or field type the value's format is unknown, so files
            // are left in place.
            var customFields = getMilestoneTypeCustomFieldsFromDatabase(milestoneTypeOrGroupId, isMilestone);
            var customField = customFields.Find(x => x.customFieldId == datum.customFieldId);

            if (customField == null || customField.fieldTypeDescription == null)
            {
                return;
            }

            deleteFiles(customField, datum);
        }

        /// <summary>
        /// Only New, Pending Rework and On Hold milestones can be started. The milestone is left
        /// unchanged when blocked or when another milestone on the same SR is in progress; null is
        /// returned only when the status post fails.
        /// </summary>
        public async Task<MilestoneViewModel> attemptMilestoneLogin(MilestoneViewModel currentMilestone, MilestoneTypeDataModel milestoneTypeData)
        {
            List<MilestoneStatus> okStatuses = new List<MilestoneStatus>();
            okStatuses.Add(MilestoneStatus.New);
            okStatuses.Add(MilestoneStatus.PendingRework);
            okStatuses.Add(MilestoneStatus.OnHold);
            if (okStatuses.Contains(currentMilestone.status))
            {
                //check if blocked first

                bool milestoneBlocked = await milestoneIsBlocked(currentMilestone.id);
                // milestoneIsBlocked returns true when offline or on error, so a milestone cannot
                // be started without a confirmed unblocked answer.
                if (milestoneBlocked == true) {
                    return currentMilestone;
                }

                // The result is ignored; the refresh is for its side effect of updating stored
                // statuses, which the database read below then uses. If it fails, the previously
                // stored statuses are checked instead.
                await getMilestonesFromApi(currentMilestone.srId);
                var milestones = getMilestonesForSr(currentMilestone.srId);

                var okToSetInProgress = true;
                // One in-progress milestone per SR: any other milestone with InProgress status
                // blocks the change.
                foreach (var milestone in milestones)
                {
                    if (milestone.id != currentMilestone.id && milestone.srId == currentMilestone.srId && milestone.status == MilestoneStatus.InProgress)
                    {
                        okToSetInProgress = false;
                        break;
                    }
                }

                if (okToSetInProgress)
                {
                    var milestoneData = await saveMilestoneToApi(currentMilestone, MilestoneStatus.InProgress);
                    if (milestoneData == null)
                    {
                        return null;
                    }
                    else if (!milestoneData.submitted)
                    {
                        // The local timer starts at the device's current time; refreshing with
                        // false is needed because saveMilestoneToApi restored the old timing
                        // values.
                        milestoneData.inProgress = DateTime.Now;
                        milestoneDatabaseRefresh(milestoneData, false);
                    }
                    // The view model is rebuilt from the stored row, so it reflects the server's
                    // new status.
                    currentMilestone = translateMilestoneDataToView(milestoneData, milestoneTypeData);
                }
            }

            return currentMilestone;
        }

        /// <summary>
        /// Checks the server status first (or the stored row when offline) and refuses unless it is
        /// In Progress, then posts On Hold and stops the local timer.
        /// </summary>
        public async Task<Boolean> attemptMilestonePlaceOnHold(MilestoneViewModel milestone)
        {
            var milestoneData = await getMilestoneFromApi(milestone.id, milestone.srId);
            if (milestoneData == null || milestoneData.statusId != (int)MilestoneStatus.InProgress)
            {
                return false;
            }

            milestoneData = await saveMilestoneToApi(milestone, MilestoneStatus.OnHold);
            if(milestoneData == null)
            {
                return false;
            }

            if(milestoneData.inProgress != null && !milestoneData.submitted)
            {
                // Elapsed time is added to the running total, e.g. 30 stored minutes plus a start
                // 25 minutes ago gives 55, and inProgress is cleared so the next start begins a
                // new interval.
                TimeSpan ts = DateTime.Now.Subtract((DateTime)milestoneData.inProgress);
                milestoneData.onSiteMinutes += ts.TotalMinutes;
                milestoneData.inProgress = null;
                milestoneDatabaseRefresh(milestoneData, false);
            }

            return true;
        }

        /// <summary>
        /// Posts Pending Review together with the changed custom data, then marks the milestone
        /// submitted locally; submitted milestones no longer track duration.
        /// </summary>
        public async Task<Boolean> attemptMilestoneSubmit(MilestoneViewModel milestone, List<MilestoneCustomDataLocalDataModel> customDataLocal)
        {
            var milestoneData = await getMilestoneFromApi(milestone.id, milestone.srId);
            if (milestoneData == null || milestoneData.statusId != (int)MilestoneStatus.InProgress)
            {
                return false;
            }

            // customDataLocal should come from getCustomDataToSubmit, since values are posted
            // exactly as they stand in the list.
            milestoneData = await saveMilestoneToApi(milestone, MilestoneStatus.PendingReview, customData: customDataLocal);
            if (milestoneData == null)
            {
                return false;
            }
            // submitted is only ever set to true here, so a stored submitted flag is left as it
            // is.
            if (!milestoneData.submitted)
            {
                milestoneData.submitted = true;
                milestoneDatabaseRefresh(milestoneData, false);
            }
            return true;
        }

        /// <summary>
        /// Returns null when the SR is missing, has id 0, already requested closure, or the post
        /// fails; otherwise the new group hash, or "" if none came back.
        /// </summary>
        public async Task<String> attemptSubmitForClosure(ServiceRequestViewModel sr, List<MilestoneCustomDataLocalDataModel> customDataLocal)
        {
            if (sr == null || sr.SRID == 0 || sr.closureRequested)
            {
                return null;
            }

            var response = await saveMilestoneGroupToApi(sr.SRID, customDataLocal);
            if (response == null)
            {
                return null;
            }

            return response.hash != null ? response.hash : "";

        }

        /// <summary>
        /// Errs towards blocked: offline, a null response and any non-OK status other than 404 all
        /// return true.
        /// </summary>
        private async Task<Boolean> milestoneIsBlocked(int id)
        {
            if (_deviceSettings.IsNetworkConnected)
            {
                String path = "milestones/{id}/blocked".Replace("{id}", id.ToString());
                var response = await _webServices.Get<Dictionary<String, Boolean>>(path).ConfigureAwait(false);

                if (response == null)
                {
                    return true;
                }
                else if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    deleteMilestoneData(id);
                    throw new MilestoneNotFoundException();
                }
                else if (response.StatusCode != HttpStatusCode.OK)
                {
                    return true;
                }

                // The answer is read from the "blocked" key of the JSON object.
                return response.Value["blocked"];
            }
            return true;
        }

        /// <summary>
        /// An expectedDuration of 0 means no limit, and submitted milestones never exceed. Minutes
        /// are compared directly with expectedDuration, e.g. 10 stored minutes plus 8 running gives
        /// 18, which exceeds 15.
        /// </summary>
        public bool exceededExpectedDuration(MilestoneViewModel milestone)
        {
            var exceeded = false;
            if (!milestone.submitted && milestone.expectedDuration != 0)
            {
                var durationMinutes = milestone.onSiteMinutes;
                if (milestone.inProgress != null)
                {
                    TimeSpan ts = DateTime.Now.Subtract((DateTime) milestone.inProgress);
                    durationMinutes += ts.TotalMinutes;
                }
                if(durationMinutes > milestone.expectedDuration)
                {
                    exceeded = true;
                }
            }

            return exceeded;
        }

        /// <summary>
        /// Posts the stored hash to the change endpoint; a 409 Conflict means the data has changed.
        /// Any other status, including errors, reads as unchanged, so refreshMilestoneCustomData
        /// then skips the full fetch.
        /// </summary>
        public async Task<bool> hasMilestoneCustomDataChanged(int milestoneOrSrId, Boolean isMilestone, string hash)
        {
            String path = "";
            
            if (isMilestone)
            {
                path = "milestones/{id}/custom-data/changed".Replace("{id}", milestoneOrSrId.ToString());
            }
            else
            {
                path = "srs/{id}/milestone-group-custom-data/changed".Replace("{id}", milestoneOrSrId.ToString());
            }
            
            Dictionary<string, string> body = new Dictionary<string, string>();
            body.Add("hash", hash);

            // The third argument is passed through to the web service layer as the other POST
            // calls here do.
            var response = await _webServices.Post<String>(path, body, false).ConfigureAwait(false);

            if (response == null)
            {
                return false;
            }
            else if (response.StatusCode == HttpStatusCode.NotFound && isMilestone)
            {
                deleteMilestoneData(milestoneOrSrId);
                throw new MilestoneNotFoundException();
            }
            else if (response.StatusCode == HttpStatusCode.Conflict)
            {
                // Only Conflict signals a change; an OK reply means the hashes match.
                return true;
            }

            return false;                
        }

        /// <summary>
        /// Makes the local rows match the field definitions: rows for inactive or hidden fields are
        /// removed with their files, and active fields with no local row get empty placeholder
        /// rows. Rows that already exist are left as they are.
        /// </summary>
        public void createMissingCustomDataLocal(int milestoneOrSrId, Boolean isMilestone, List<MilestoneTypeCustomFieldDataModel> customFields, Boolean separateDateAndTime)
        {
            var cdDataObjects = getMilestoneCustomDataForMilestoneFromDatabase(milestoneOrSrId, isMilestone);
            var cdObjects = getMilestoneCustomDataLocalForMilestoneFromDatabase(milestoneOrSrId, isMilestone);
            foreach (MilestoneTypeCustomFieldDataModel customField in customFields)
            {
                // A field is dropped if the field itself, its link to the type, or its front-end
                // visibility is off.
                if(!customField.customFieldActive || !customField.active || !customField.feVisible)
                {
                    //a customField that's no longer active shouldn't have custom data
                    var cdDataForCustomField = cdDataObjects.FindAll(x => x.customFieldId == customField.customFieldId);
                    // Both stored records and local rows for the field are removed; files are
                    // deleted only for local rows that hold a value.
                    var cdForCustomField = cdObjects.FindAll(x => x.customFieldId == customField.customFieldId);
                    foreach(MilestoneCustomDataDataModel dataModel in cdDataForCustomField)
                    {
                        _milestoneCustomDataRepo.deleteFromDatabase(dataModel);
                    }
                    foreach (MilestoneCustomDataLocalDataModel dataModel in cdForCustomField)
                    {
                        _milestoneCustomDataLocalRepo.deleteFromDatabase(dataModel);
                        if (dataModel.value != null && dataModel.value != "")
                        {
                            deleteFiles(customField, dataModel);
                        }
                    }
                    continue;
                }

                // Any existing row for the field, whatever its component, counts as present, so a
                // pair with only one half stored is not completed.
                var cdObjectForCustomField = cdObjects.Find(x => x.customFieldId == customField.customFieldId);

                if (cdObjectForCustomField == null)
                {
                    //no custom data exists for the customField
                    if (customField.fieldTypeDescription.Contains("Picture"))
                    {
                        // Contains("Picture") covers both "Picture" and "Picture w/Description";
                        // the first row gets component "images" only for the second type.
                        cdObjectForCustomField = new MilestoneCustomDataLocalDataModel
                        {
                            customFieldId = customField.customFieldId,
                            milestoneOrSrId = milestoneOrSrId,
                            isMilestone = isMilestone
                        };
                        if (customField.fieldTypeDescription == "Picture w/Description")
                        {
                            cdObjectForCustomField.component = "images";
                        }

                        saveCustomDataLocal(cdObjectForCustomField);

                        // Rows are created images then description;
                        // updateCustomDataLocalWithApiValue writes the photo list to the first row
                        // the repo returns and the description to the second.
                        if(customField.fieldTypeDescription == "Picture w/Description")
                        {
                            cdObjectForCustomField = new MilestoneCustomDataLocalDataModel
                            {
                                customFieldId = customField.customFieldId,
                                milestoneOrSrId = milestoneOrSrId,
                                isMilestone = isMilestone
                            };
                            cdObjectForCustomField.component = "description";

                            saveCustomDataLocal(cdObjectForCustomField);
                        }
                    }
                    else if (customField.fieldTypeDescription.Contains("Date and Time") & separateDateAndTime)
                    {
                        // Only when separateDateAndTime is set does a date-time field get separate
                        // date and time rows, created in that order to match the first and second
                        // positions updateCustomDataLocalWithApiValue writes to; otherwise it
                        // falls to the single-row case below.
                        cdObjectForCustomField = new MilestoneCustomDataLocalDataModel
                        {
                            customFieldId = customField.customFieldId,
                            milestoneOrSrId = milestoneOrSrId,
                            isMilestone = isMilestone
                        };
                        cdObjectForCustomField.component = "date";

                        saveCustomDataLocal(cdObjectForCustomField);

                        cdObjectForCustomField = new MilestoneCustomDataLocalDataModel
                        {
                            customFieldId = customField.customFieldId,
                            milestoneOrSrId = milestoneOrSrId,
                            isMilestone = isMilestone
                        };
                        cdObjectForCustomField.component = "time";
                        saveCustomDataLocal(cdObjectForCustomField);
                    }
                    else
                    {
                        // Every other field type gets one row with no component; editablePdf is
                        // set to -1 only on these rows.
                        cdObjectForCustomField = new MilestoneCustomDataLocalDataModel
                        {
                            customFieldId = customField.customFieldId,
                            milestoneOrSrId = milestoneOrSrId,
                            isMilestone = isMilestone,
                            editablePdf = -1
                        };

                        saveCustomDataLocal(cdObjectForCustomField);
                    }

                }
            }
        }

        /// <summary>
        /// Knows two value formats: a JSON list of photos for "Picture" and for the images half of
        /// "Picture w/Description", and a single document for "FormDocument" and "SR Document".
        /// Other field types have no files.
        /// </summary>
        private void deleteFiles(MilestoneTypeCustomFieldDataModel customField, MilestoneCustomDataLocalDataModel datum)
        {
            try
            {
                if (customField.fieldTypeDescription == "Picture" || (customField.fieldTypeDescription == "Picture w/Description" && datum.component == "images"))
                {
                    //iterate over image files
                    var photos = JsonConvert.DeserializeObject<List<MilestonePhotoLocal>>(datum.value);
                    // Each photo's main file and thumbnail are removed by deleteCustomDataPhoto.
                    foreach (var photo in photos)
                    {
                        deleteCustomDataPhoto(photo);
                    }
                } else if (customField.fieldTypeDescription == "FormDocument" || customField.fieldTypeDescription == "SR Document")
                {
                    //delete pdf
                    var pdf = JsonConvert.DeserializeObject<FillableDocumentLocal>(datum.value);
                    deleteCustomDataPdf(pdf);
                }
            }
            catch (Exception ex)
            {
                // A value that fails to parse is reported to App Center and no files are removed.
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Writes one API custom data value into the local rows for that field, reshaping it into
        /// the format the edit screens read. Photos and documents are decoded from data URIs to
        /// files in the personal folder and replaced by local file references; dates are
        /// reformatted for display.
        /// </summary>
        private void updateCustomDataLocalWithApiValue(int milestoneOrSrId, Boolean isMilestone, APImilestoneCustomData customData, Boolean separateDateAndTime)
        {
            var localData = _milestoneCustomDataLocalRepo.getMilestoneCustomDataForMilestoneOrSrByCustomField(milestoneOrSrId, isMilestone, customData.milestoneCustomField.id);
            // Returns without creating anything when there are no local rows, so
            // createMissingCustomDataLocal must run first for the value to land.
            if(localData == null || localData.Count == 0)
            {
                return;
            }

            // A missing value becomes "", which clears the local row in every branch below.
            var apiValue = customData != null && customData.value != null ? customData.value.Trim() : "";
            var type = customData.milestoneCustomField.fieldType.description;
            var customFieldId = customData.milestoneCustomField.id;

            // "Picture" carries a bare photo list; the with-description type wraps it in an object
            // that also holds the description text.
            if (type.Contains("Picture"))
            {
                var photos = new List<MilestonePhotoApi>();
                string description = null;
                if(type == "Picture")
                {
                    if(apiValue.Length > 0)
                    {
                        photos = JsonConvert.DeserializeObject<List<MilestonePhotoApi>>(apiValue);
                    }
                } else
                {
                    // description becomes non-null only for the with-description type, which is
                    // what later decides whether the second row is written.
                    description = "";
                    if (apiValue.Length > 0)
                    {
                        MilestonePhotoWithDescriptionApi apiData = JsonConvert.DeserializeObject<MilestonePhotoWithDescriptionApi>(apiValue);
                        photos = apiData.images;
                        description = apiData.description != null ? apiData.description : "";
                    }
                }

                var localPhotos = new List<MilestonePhotoLocal>();

                foreach(var photo in photos)
                {
                    // The data URI is split at the first comma only, e.g.
                    // "data:image/png;base64,AAAA" gives mime type "image/png" and data "AAAA".
                    String[] encoding = photo.src.Split(new char[] { ',' }, 2);
                    String mimeType = encoding[0].Replace(";base64", "").Replace("data:", "");
                    String fileData = encoding[1];

                    // The extension is the text after the last dot of the photo's name, e.g. id
                    // "abc" and name "front.view.png" give "abc.png"; a name with no dot uses the
                    // whole name as the extension.
                    String[] name = photo.name.Split('.');
                    String extension = name[name.Length - 1];

                    var filename = photo.id + "." + extension;
                    String fileWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, filename);
                    // The id comes from the response, so a path that resolves outside the personal
                    // folder is skipped; that photo is neither written nor listed locally.
                    if (!isInPersonalFolder(fileWithPath))
                    {
                        continue;
                    }

                    // An empty data part writes nothing, leaving any file already stored under
                    // that name.
                    if (!String.IsNullOrEmpty(fileData))
                    {
                        File.WriteAllBytes(fileWithPath, System.Convert.FromBase64String(fileData));
                    }

                    // Only file references and flags are kept locally; active and customerVisible
                    // keep their model defaults when the API leaves them null.
                    var localObject = new MilestonePhotoLocal
                    {
                        guid = photo.id,
                        fileName = filename,
                        mimeType = mimeType,
                        name = photo.name
                    };
                    if(photo.exif != null)
                    {
                        localObject.exif = JsonConvert.SerializeObject(photo.exif);
                    }
                    if(photo.active != null)
                    {
                        localObject.active = (Boolean)photo.active;
                    }
                    if(photo.customerVisible != null)
                    {
                        localObject.customerVisible = (Boolean)photo.customerVisible;
                    }
                    if(photo.description != null)
                    {
                        localObject.description = photo.description;
                    }
                    localPhotos.Add(localObject);
                }

                // The stored value is the local list, not the API JSON, so the base64 payload
                // never reaches the database.
                apiValue = JsonConvert.SerializeObject(localPhotos);
                localData[0].value = apiValue;
                saveCustomDataLocal(localData[0], true);

                // For the with-description type the second local row receives the description
                // text.
                if(description != null)
                {
                    localData[1].value = description;
                    saveCustomDataLocal(localData[1], true);
                }

            } else if(type == "FormDocument" || type == "SR Document")
            {
                // An empty API value skips decoding and stores "" below.
                if(apiValue.Length > 0)
                {
                    var apiList = JsonConvert.DeserializeObject<List<FillableDocumentApi>>(apiValue);
                    FillableDocumentApi apiData = null;
                    try
                    {
                        // Only the first active document is used; when none is active First
                        // throws, the error is reported and apiData stays null so the value
                        // becomes "".
                        apiData = apiList.First(x => x.active == true);
                    } catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                    }
                    if(apiData != null)
                    {
                        String[] encoding = apiData.src.Split(new char[] { ',' }, 2);
                        String mimeType = encoding[0].Replace(";base64", "").Replace("data:", "");
                        String fileData = encoding[1];

                        // A new guid names the file when the API gives no id, so each such
                        // document gets a fresh file.
                        var guid = String.IsNullOrEmpty(apiData.id) ? Guid.NewGuid().ToString() : apiData.id;

                        String[] name = apiData.name.Split('.');
                        String extension = name[name.Length - 1];

                        var filename = guid + "." + extension;
                        String fileWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, filename);

                        // A document whose path would leave the personal folder is not written and
                        // its value is cleared.
                        if (!isInPersonalFolder(fileWithPath))
                        {
                            apiValue = "";
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(fileData))
                            {
                                File.WriteAllBytes(fileWithPath, System.Convert.FromBase64String(fileData));
                            }

                            var localObject = new FillableDocumentLocal
                            {
                                guid = guid,
                                fileName = filename,
                                mimeType = mimeType,
                                name = apiData.name
                            };
                            if (apiData.active != null)
                            {
                                localObject.active = (Boolean)apiData.active;
                            }
                            if (apiData.customerVisible != null)
                            {
                                localObject.customerVisible = (Boolean)apiData.customerVisible;
                            }
                            // The stored value is one local document object rather than the API
                            // list.
                            apiValue = JsonConvert.SerializeObject(localObject);
                        }
                    } else
                    {
                        apiValue = "";
                    }
                }
                // Written even when apiValue is "", so a cleared document on the server clears the
                // local row too.
                localData[0].value = apiValue;
                saveCustomDataLocal(localData[0], true);
                
            } else if (type.Contains("Date and Time") & separateDateAndTime)
            {
                // The API value is split into display strings "MM/dd/yyyy" and "hh:mm tt", e.g. a
                // parsed time of 14:05 gives "02:05 PM"; an empty or unparseable value leaves both
                // rows empty.
                string dateString = "";
                string timeString = "";
                if (apiValue.Length > 0 && DateTime.TryParse(apiValue, out var d))
                {
                    dateString = d.ToString("MM/dd/yyyy");
                    timeString = d.ToString("hh:mm tt");
                }
                localData[0].value = dateString;
                saveCustomDataLocal(localData[0], true);

                localData[1].value = timeString;
                saveCustomDataLocal(localData[1], true);
            }
            else
            {
                // Single-row date and time fields are converted to the same display formats; other
                // field types keep the trimmed API text unchanged.
                if (type.Contains("Date") || type.Contains("Time"))
                {
                    if (apiValue.Length > 0)
                    {
                        string dateString = "";
                        string timeString = "";
                        if (DateTime.TryParse(apiValue, out var d))
                        {
                            dateString = d.ToString("MM/dd/yyyy");
                            timeString = d.ToString("hh:mm tt");
                        }
                        // "Date and Time" is checked first because it also contains "Date" and
                        // "Time". If parsing fails this branch stores a single space, while the
                        // date-only or time-only case stores "".
                        if (type.Contains("Date and Time"))
                        {
                            apiValue = dateString + " " + timeString;
                        }
                        else if (type.Contains("Date"))
                        {
                            apiValue = dateString;
                        }
                        else if (type.Contains("Time"))
                        {
                            apiValue = timeString;
                        }
                    }
                }

                localData[0].value = apiValue;
                saveCustomDataLocal(localData[0], true);
            }
        }

        /// <summary>
        /// Resolves both paths to absolute form and requires the file to sit strictly inside the
        /// folder: the trailing separator stops a sibling folder whose name starts the same from
        /// matching, and the length check rejects the folder itself. An empty PersonalFolder means
        /// the current directory.
        /// </summary>
        private static bool isInPersonalFolder(String fileWithPath)
        {
            String baseFolder = Path.GetFullPath(String.IsNullOrEmpty(ConfigSettings.PersonalFolder) ? "." : ConfigSettings.PersonalFolder);
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            String fullPath = Path.GetFullPath(fileWithPath);
            // Ordinal comparison means the match is case-sensitive.
            return fullPath.StartsWith(baseFolder, StringComparison.Ordinal) && fullPath.Length > baseFolder.Length;
        }

        /// <summary>
        /// Moves a captured photo into the personal folder under a new guid name, appends it to the
        /// photo list of the local row with id dataId and saves that row, which flags it as
        /// changed.
        /// </summary>
        public MilestonePhotoLocal processNewImage(MediaFile file, List<MilestoneCustomDataLocalDataModel> customDataLocal, int dataId, String exif)
        {
            String[] parts = file.Path.Split('.');
            String extension = parts[parts.Length - 1];
            // Only a "png" extension, in any case, gives image/png; every other extension is
            // labelled image/jpeg.
            String mimeType = extension.ToLower() == "png" ? "image/png" : "image/jpeg";

            var guid = Guid.NewGuid();

            string filename = string.Format("{0}.{1}", guid, extension);
            string newPath = Path.Combine(ConfigSettings.PersonalFolder, filename);

            try
            {
                // A move is tried first; if it fails the file is copied, overwriting any file of
                // that name, and the source is then deleted.
                File.Move(file.Path, newPath);
            }
            catch 
            {
                try
                {
                    File.Copy(file.Path, newPath, true);
                    
                }
                catch
                {
                    try
                    {
                        File.Delete(file.Path);
                    } catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                    }
                    // When the copy also fails the source is still deleted and a generic exception
                    // is thrown, so the caller must handle it and the photo is not added.
                    throw new Exception("An error occurred while adding the picture");
                }
                // A failed delete after a successful copy is only reported; the photo is still
                // added and the original file remains.
                try
                {
                    File.Delete(file.Path);
                } catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }

            // The row must be in the list passed in; its value is read without a null check.
            var customData = customDataLocal.Find(x => x.id == dataId);

            List<MilestonePhotoLocal> photos;
            // An empty or missing value starts a new list, so the first photo creates the JSON
            // array.
            if (customData.value != null && customData.value.Length > 0)
            {
                photos = JsonConvert.DeserializeObject<List<MilestonePhotoLocal>>(customData.value);
            }
            else
            {
                photos = new List<MilestonePhotoLocal>();
            }

            // New photos start active and visible to customers, with the caller's exif string
            // stored as given.
            var newPhoto = new MilestonePhotoLocal
            {
                guid = guid.ToString(),
                fileName = filename,
                mimeType = mimeType,
                active = true,
                customerVisible = true,
                exif = exif
            };

            photos.Add(newPhoto);
            customData.value = JsonConvert.SerializeObject(photos);
            // saveCustomDataLocal with fromApi false compares with the stored value, so the added
            // photo sets valueChanged and is picked up by the next submit.
            saveCustomDataLocal(customData);

            return newPhoto;
        }

        /// <summary>
        /// Returns the local rows for a milestone or SR with values rewritten in the API's formats,
        /// ready for saveMilestoneToApi or saveMilestoneGroupToApi. The rows are changed in memory
        /// only; this method does not save them. Every row's customFieldId must have a matching
        /// definition in customFields.
        /// </summary>
        public List<MilestoneCustomDataLocalDataModel> getCustomDataToSubmit(int milestoneOrSrId, Boolean isMilestone, List<MilestoneTypeCustomFieldDataModel> customFields, ServiceRequestViewModel sr, Boolean compositeDateTime)
        {
            var cdObjects = getMilestoneCustomDataLocalForMilestoneFromDatabase(milestoneOrSrId, isMilestone);
            // Records custom field ids already handled for two-row fields, so only one row of each
            // pair is kept.
            var dateCdObjectProcessed = new List<int>();

            // Walks backwards so RemoveAt(i) only shifts rows already visited.
            for (int i = (cdObjects.Count - 1); i >= 0; i--)
            {
                var datum = cdObjects[i];
                var customField = customFields.Find(x => x.customFieldId == datum.customFieldId);

                // With compositeDateTime, the date and time rows are merged into whichever row is
                // reached first from the end of the list, and the other row is removed when
                // reached later.
                if (customField.fieldTypeDescription.Contains("Date and Time") & compositeDateTime)
                {
                    //need to combine the values in date and time fields
                    if (dateCdObjectProcessed.Contains(datum.customFieldId))
                    {
                        // The partner row was already merged into the row kept earlier in the
                        // walk.
                        cdObjects.RemoveAt(i);
                        continue;
                    }

                    // The field is marked handled even when this row is empty, so its partner is
                    // removed without being merged.
                    dateCdObjectProcessed.Add(datum.customFieldId);
                    if (datum.value != null && datum.value.Length > 0)
                    {
                        // Date text is placed before time text in either case, giving a string
                        // such as the date followed by " 02:05 PM" for TryParse.
                        if (datum.component == "date")
                        {
                            var timeCdo = cdObjects.Find(y => y.customFieldId == datum.customFieldId && y.component == "time");
                            datum.value = datum.value + " " + timeCdo.value;
                        } else
                        {
                            var dateCdo = cdObjects.Find(y  => y.customFieldId == datum.customFieldId && y.component == "date");
                            datum.value = dateCdo.value + " " + datum.value;
                        }

                        // An unparseable combination is sent as ""; the row is kept, so the field
                        // is cleared on the server if it changed.
                        if (!DateTime.TryParse(datum.value, out DateTime dateTimeVal))
                        {
                            datum.value = "";
                            continue;
                        }

                        // Seconds are dropped and the kind set to Local so the "K" specifier
                        // writes the device's UTC offset, e.g. "+02:00".
                        dateTimeVal = new DateTime(dateTimeVal.Year, dateTimeVal.Month, dateTimeVal.Day, dateTimeVal.Hour, dateTimeVal.Minute, 0, DateTimeKind.Local);
                        datum.value = dateTimeVal.ToString("yyyy-MM-dd'T'HH:mm:ssK");
                    }
                } else if (customField.fieldTypeDescription.Contains("Date and Time") && !compositeDateTime && datum.value != null && datum.value.Length > 0)
                {
                    //formatting date time        
                    if (!DateTime.TryParse(datum.value, out DateTime dateTimeVal))
                    {
                        // Without compositeDateTime a date-time field has one row, which is
                        // reformatted the same way as the merged value above.
                        datum.value = "";
                        continue;
                    }

                    dateTimeVal = new DateTime(dateTimeVal.Year, dateTimeVal.Month, dateTimeVal.Day, dateTimeVal.Hour, dateTimeVal.Minute, 0, DateTimeKind.Local);
                    datum.value = dateTimeVal.ToString("yyyy-MM-dd'T'HH:mm:ssK");
                }
                else if (customField.fieldTypeDescription.Contains("Date") && datum.value != null && datum.value.Length > 0)
                {
                    //formatting date
                    if (!DateTime.TryParse(datum.value, out DateTime dateVal))
                    {
                        // "Date and Time" fields are handled before this branch, so only date-only
                        // types reach it; their values are sent as "yyyy-MM-dd" with no offset.
                        datum.value = "";
                        continue;
                    }

                    dateVal = new DateTime(dateVal.Year, dateVal.Month, dateVal.Day, 0, 0, 0, DateTimeKind.Local);
                    datum.value = dateVal.ToString("yyyy-MM-dd");
                }
                else if (customField.fieldTypeDescription.Contains("Time") && datum.value != null && datum.value.Length > 0)
                {
                    //formatting time
                    if (!DateTime.TryParse(datum.value, out DateTime timeVal))
                    {
                        datum.value = "";
                        continue;
                    }

                    // The time is placed on the SR's appointment day so the offset written by "K"
                    // is the one for that day; the result looks like "14:05:00+01:00".
                    var dateTimeVal = new DateTime(sr.ApptStartTime.Year, sr.ApptStartTime.Month, sr.ApptStartTime.Day, timeVal.Hour, timeVal.Minute, 0, DateTimeKind.Local);
                    datum.value = dateTimeVal.ToString("HH:mm:ssK");
                }
                else if (customField.fieldTypeDescription == "Picture")
                {
                    //images values need to be set translated to image objects
                    var imageObjects = translateLocalPhotoToApi(datum);
                    // The row becomes the API photo list with each file embedded as base64, so the
                    // submission can grow large.
                    datum.value = JsonConvert.SerializeObject(imageObjects);
                }
                else if (customField.fieldTypeDescription == "Picture w/Description")
                {
                    // Reuses the same handled list as date and time; the first row reached carries
                    // the description and photo list, and its partner is dropped.
                    if (dateCdObjectProcessed.Contains(datum.customFieldId))
                    {
                        cdObjects.RemoveAt(i);
                        continue;
                    }

                    dateCdObjectProcessed.Add(datum.customFieldId);

                    //value should be set to image objects with descriptions
                    var description = "";
                    List<MilestonePhotoApi> imageObjects;
                    // Whichever half is reached first, the description comes from the description
                    // row and the photos from the images row.
                    if (datum.component == "description")
                    {
                        description = datum.value;
                        var imageCds = cdObjects.Find(y => y.customFieldId == datum.customFieldId && y.component == "images");
                        imageObjects = translateLocalPhotoToApi(imageCds);
                    } else
                    {
                        var descriptionCds = cdObjects.Find(y => y.customFieldId == datum.customFieldId && y.component == "description");
                        description = descriptionCds.value;
                        imageObjects = translateLocalPhotoToApi(datum);
                    }

                    // The value becomes one object with description and images, the shape
                    // updateCustomDataLocalWithApiValue reads back.
                    var messageObject = new MilestonePhotoWithDescriptionApi
                    {
                        description = description,
                        images = imageObjects
                    };

                    datum.value = JsonConvert.SerializeObject(messageObject);
                }
                else if (customField.fieldTypeDescription == "FormDocument" || customField.fieldTypeDescription == "SR Document")
                {
                    var documentObjects = translateLocalFillableDocumentToApi(datum);

                    // Rows whose document file is missing are removed from the submission rather
                    // than sent empty.
                    if (documentObjects.Count > 0)
                    {
                        datum.value = JsonConvert.SerializeObject(documentObjects);
                    }
                    else
                    {
                        cdObjects.RemoveAt(i);
                        continue;
                    }
                }
                else if (customField.fieldTypeDescription == "DropDownMenu" && datum.value == "Select...")
                {
                    // The drop-down placeholder text is sent as an empty value.
                    datum.value = "";
                }
            }

            return cdObjects;
        }

        /// <summary>
        /// Appends a synthetic list entry with id -1 for an SR that has a milestone type group,
        /// standing for the group-level closure step; nothing is added when the group id is 0.
        /// </summary>
        public void addMilestoneTypeGroupListItem(List<MilestoneViewModel> milestones, ServiceRequestViewModel sr)
        {
            if(sr.milestoneTypeGroupId != 0)
            {
                int milestoneNumber;
                if(milestones.Count() == 0)
                {
                    milestoneNumber = 1;
                } else
                {
                    // The number follows the last entry in the list, e.g. a last milestoneNumber
                    // of 4 gives 5; an empty list starts at 1.
                    milestoneNumber = milestones.FindLast(x => true).milestoneNumber + 1;
                }

                MilestoneStatus status;
                // Closed SRs show SRClosed; otherwise the status depends on whether closure has
                // already been requested.
                if(sr.Status == SRStatus.Closed || sr.Status == SRStatus.ClosedUA)
                {
                    status = MilestoneStatus.SRClosed;
                } else if(!sr.closureRequested)
                {
                    status = MilestoneStatus.SubmitForClosure;
                } else
                {
                    status = MilestoneStatus.SubmittedForClosure;
                }

                // milestoneTypeId holds the group id and expectedDuration is fixed at 15, compared
                // with on-site minutes by exceededExpectedDuration.
                milestones.Add(new Jallatia.Mobility.ViewModels.MilestoneViewModel
                {
                    id = -1,
                    milestoneTypeId = sr.milestoneTypeGroupId,
                    milestoneNumber = milestoneNumber,
                    status = status,
                    srId = sr.SRID,
                    name = "Site cleanup and submit for review",
                    expectedDuration = 15
                });
            }
        }

        /// <summary>
        /// Keeps one entry per milestoneCustomField id, the one with the highest entry id. For
        /// entries (id 4, field 9), (id 7, field 9), (id 5, field 2) the result is (7, 9) then (5,
        /// 2); on equal ids the first one seen stays.
        /// </summary>
        private List<APImilestoneTypeMilestoneCustomField> getMostRecentCustomFieldList(List<APImilestoneTypeMilestoneCustomField> originalList)
        {
            List<APImilestoneTypeMilestoneCustomField> fixedList = new List<APImilestoneTypeMilestoneCustomField>();
            foreach (APImilestoneTypeMilestoneCustomField customField in originalList)
            {
                //check if fixed list already has it
                if (fixedList.Exists(x => x.milestoneCustomField.id == customField.milestoneCustomField.id))
                {
                    //need to add the more recent APImilestoneTypeMilestoneCustomField
                    var existingCustomField = fixedList.Find(x => x.milestoneCustomField.id == customField.milestoneCustomField.id);
                    if(existingCustomField.id >= customField.id)
                    {
                        continue;
                    }
                    // The replacement is appended at the end, so list order follows when each
                    // field's newest entry was seen.
                    fixedList.Remove(existingCustomField);
                }
                //need to add customfield to fixed list
                fixedList.Add(customField);
            }
            return fixedList;

        }

        public void deleteCustomDataPhoto(MilestonePhotoLocal photo)
        {
            String photoPath = Path.Combine(ConfigSettings.PersonalFolder, photo.fileName);
            // The thumbnail name inserts "_t" after the guid, e.g. "abc.jpg" becomes "abc_t.jpg";
            // this relies on the file name containing the guid.
            String photoThumbPath = Path.Combine(ConfigSettings.PersonalFolder, photo.fileName.Replace(photo.guid, photo.guid + "_t"));
            try
            {
                if (File.Exists(photoPath))
                {
                    File.Delete(photoPath);
                }
                if (File.Exists(photoThumbPath))
                {
                    File.Delete(photoThumbPath);
                }
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// A missing file is ignored and a failed delete is only reported.
        /// </summary>
        public void deleteCustomDataPdf(FillableDocumentLocal pdf)
        {
            String pdfPath = Path.Combine(ConfigSettings.PersonalFolder, pdf.fileName);

            if (File.Exists(pdfPath)) {
                try
                {
                    File.Delete(pdfPath);
                } catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        /// <summary>
        /// Install guides are cached as "installGuide" plus the guide id plus ".pdf", so one file
        /// is kept per guide id, not per milestone.
        /// </summary>
        private String getInstallGuideFile(int installGuideId, Boolean returnWithPath = true)
        {
            var fileName = String.Format("installGuide{0}.pdf", installGuideId);
            if (!returnWithPath) {
                return fileName;
            }
            return Path.Combine(ConfigSettings.PersonalFolder, fileName);
        }

        public Boolean installGuideExists(int installGuideId)
        {
            var path = getInstallGuideFile(installGuideId);
            if (!File.Exists(path))
            {
                return false;
            }

            var fileInfo = new FileInfo(path);
            // A zero-length file is deleted and reported as absent, so a failed earlier download
            // is retried.
            if(fileInfo.Length == 0)
            {
                try
                {
                    File.Delete(path);
                } catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Downloads through the milestone's install-guide endpoint but caches under the guide id,
        /// then stamps lastOpenedOn for cleanup. Returns "" when the download fails; the guide row
        /// must already be stored.
        /// </summary>
        public async Task<String> getInstallGuide(int milestoneId, int installGuideId)
        {
            var fileWithPath = getInstallGuideFile(installGuideId);
            if (!installGuideExists(installGuideId))
            {
                bool downloadSuccessful = await downloadSamplePhotoOrInstallGuide(
                    milestoneId, false, getInstallGuideFile(installGuideId, false)
                );
                if (!downloadSuccessful)
                {
                    return "";
                }
            }

            // The database row is updated after a cache hit or a successful download, restarting
            // the 30-day cleanup window.
            var installGuideData = getInstallGuideFromDatabase(installGuideId);
            installGuideData.lastOpenedOn = DateTime.Now;
            _milestoneInstallGuideRepo.updateInDatabase(installGuideData);

            return fileWithPath;
        }

        /// <summary>
        /// Deletes cached guides not opened for 30 days or more and clears lastOpenedOn so they are
        /// skipped until opened again. If the delete fails, lastOpenedOn is kept and the guide is
        /// retried on the next run.
        /// </summary>
        public void installGuideCleanup()
        {
            var installGuides = _milestoneInstallGuideRepo.getOpenedInstallGuides();
            foreach(MilestoneInstallGuideDataModel installGuide in installGuides)
            {
                // Only guides the repo lists as opened are checked, and their lastOpenedOn is cast
                // without a null check.
                var ts = DateTime.Now.Subtract((DateTime)installGuide.lastOpenedOn);
                if (ts.TotalDays >= 30 && installGuideExists(installGuide.id))
                {
                    var fileWithPath = getInstallGuideFile(installGuide.id);
                    try
                    {
                        File.Delete(fileWithPath);
                        installGuide.lastOpenedOn = null;
                        _milestoneInstallGuideRepo.updateInDatabase(installGuide);
                    } catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Fillable PDFs are named after their guid, with or without the personal folder path.
        /// </summary>
        public String getPdfFormFile(String guid, bool returnWithPath = true)
        {
            var fileName = guid + ".pdf";
            if (!returnWithPath)
            {
                return fileName;
            }
            return Path.Combine(ConfigSettings.PersonalFolder, fileName);
        }

        /// <summary>
        /// Records the save time on a local document row and notifies any registered listener; with
        /// no listener, pdfSaveActionRequired stays set so the screen can react later. An id of 0
        /// is ignored.
        /// </summary>
        public void pdfFileSaved(int customDataLocalId)
        {
            if(customDataLocalId == 0)
            {
                return;
            }
            var cdl = getMilestoneCustomDataLocalFromDatabase(customDataLocalId);
            var pdfData = JsonConvert.DeserializeObject<FillableDocumentLocal>(cdl.value);
            // lastSaved is stored as ticks, which getPdfSavedTexts turns back into a DateTime;
            // saving the changed value also sets valueChanged, so the document is resubmitted.
            pdfData.lastSaved = DateTime.Now.Ticks;
            cdl.value = JsonConvert.SerializeObject(pdfData);
            saveCustomDataLocal(cdl);

            if(Common.pdfSavedInterface != null)
            {
                Common.pdfSaveActionRequired = false;
                Common.pdfSavedInterface.PdfSaveSuccess();
            } else
            {
                Common.pdfSaveActionRequired = true;
            }
        }

        /// <summary>
        /// Failures are passed to the listener only; without one they are dropped.
        /// </summary>
        public void pdfFileSaveFailed(Exception ex)
        {
            if (Common.pdfSavedInterface != null)
            {
                Common.pdfSavedInterface.PdfSaveFailure(ex);
            }
        }

        /// <summary>
        /// Gives each requested id a "last saved" label, or "" when the row is missing, empty or
        /// never saved. Each id must appear once, since Dictionary.Add throws on a repeated key.
        /// </summary>
        public Dictionary<int, String> getPdfSavedTexts(List<int> customDataLocalIds, List<MilestoneCustomDataLocalDataModel> customDataLocalList)
        {
            var textDict = new Dictionary<int, string>();

            foreach(var customDataLocalId in customDataLocalIds)
            {
                var customDataLocal = customDataLocalList.Find(x => x.id == customDataLocalId);
                if(customDataLocal == null || customDataLocal.value == null || customDataLocal.value.Length == 0)
                {
                    textDict.Add(customDataLocalId, "");
                } else
                {
                    string saveText = "";
                    var pdfData = JsonConvert.DeserializeObject<FillableDocumentLocal>(customDataLocal.value);
                    if(pdfData.lastSaved > 0)
                    {
                        var savedDate = new DateTime(pdfData.lastSaved);
                        // Saves from today show only the time, e.g. "Last saved at 02:05 PM";
                        // older ones add the date in "MM/dd/yyyy".
                        if(savedDate.Date == DateTime.Today)
                        {
                            saveText = "Last saved at " + savedDate.ToString("hh:mm tt");
                        } else
                        {
                            saveText = "Last saved on " + savedDate.ToString("MM/dd/yyyy") + " at " + savedDate.ToString("hh:mm tt");
                        }
                    }
                    textDict.Add(customDataLocalId, saveText);
                }
            }

            return textDict;
        }

        /// <summary>
        /// Empty or whitespace-only values are valid and left untouched; any other value is
        /// trimmed, and only "Phone Number" fields are checked further.
        /// </summary>
        public Boolean validateCustomData(String fieldType, ref String value)
        {
            Boolean isValid = true;
            if(value == null || value.Trim().Length == 0)
            {
                return isValid;
            }

            value = value.Trim();

            if (fieldType == "Phone Number")
            {
                var numericValue = Regex.Replace(value, @"\D", "");
                // After removing every non-digit, the number must be ten digits with a first digit
                // from 2 to 9, optionally preceded by a 1; eleven digits starting with 1 pass, ten
                // starting with 0 or 1 fail.
                isValid = Regex.IsMatch(numericValue, @"^1?[2-9][0-9]{9}$");
                if (isValid)
                {
                    // A valid number is stored as digits only, keeping any leading 1; an invalid
                    // one keeps its trimmed original text.
                    value = numericValue;
                }
            }

            return isValid;
        }
    }
}

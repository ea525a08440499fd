/*
 * Keeps an SR's time-breakdown entries in a local repo and syncs them with the
 * srs/{id}/time-breakdown endpoint in both directions. refreshTimeFromAPI hands the server's
 * entries to the repo, and UploadTime posts everything stored for the SR. SaveTimeToDB and
 * DeleteById change one entry and adjust its neighbour so consecutive tasks stay contiguous. Both
 * treat the list from GetAllForSR as ordered, taking index+1 as the following task. Helper methods
 * convert between the API item shape and the view model's DateTimeOffset times.
 */
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jallatia.Mobility.Services
{
    public class TimeBreakdownService : ITimeBreakdownService
    {
        private readonly IWebServices _webServices;
        private readonly IErrorhandler<object> _errorHandler;
        private readonly ITimeBreakdownRepo _timeRepo;

        public TimeBreakdownService(IWebServices webServices, IErrorhandler<object> errorHandler, ITimeBreakdownRepo repo)
        { 
            _webServices = webServices;
            _errorHandler = errorHandler;
            _timeRepo = repo;
        }

        public List<TimeBreakdownViewModel> LoadAllTimeBreakdownFromDB(int SRID) {
            return _timeRepo.GetAllForSR(SRID);
        }

        /// <summary>
        /// Returns null on a null response, a null body or a status that VerifyHttpStatus rejects,
        /// leaving the repo untouched. Otherwise it returns what RefreshDataFromAPI gives back
        /// after receiving the translated entries.
        /// </summary>
        public async Task<List<TimeBreakdownViewModel>> refreshTimeFromAPI(int SRID)
        {
            List<TimeBreakdownViewModel> timeBreakdowns = new List<TimeBreakdownViewModel>();
            string strUrl = "srs/{SRID}/time-breakdown".Replace("{SRID}", SRID.ToString());
            var response = await _webServices.Get<List<TimeBreakdownRequestItem>>(strUrl).ConfigureAwait(false);
            if (response == null || response.Value == null || !Common.VerifyHttpStatus(response.StatusCode))
            {
                return null;
            }
            if (response.Value != null)
                timeBreakdowns = translatetoViewModels(response.Value);
            return _timeRepo.RefreshDataFromAPI(timeBreakdowns, SRID);
        }

        /// <summary>
        /// New entries (Id 0), the last entry, and any entry for an SR with nothing stored are
        /// saved as they are. Editing an earlier entry's end time also moves the next entry's start
        /// to match. For example, with A 9:00–10:00 and B 10:00–11:00, changing A's end to 10:15
        /// saves B as 10:15–11:00 and gives A a message naming B.
        /// </summary>
        public void SaveTimeToDB(TimeBreakdownViewModel model)
        {
            List<TimeBreakdownViewModel> currentModel = _timeRepo.GetAllForSR(model.SRID);
            if (!currentModel.Any() || model.Id == currentModel.Last().Id)
            {
                _timeRepo.SaveTimeBreakdown(model);
            }
            else
            {
                if (model.Id == 0)
                {
                    _timeRepo.SaveTimeBreakdown(model);
                }
                else
                {
                    // Compares with the stored copy; if the end time is unchanged, no neighbour
                    // needs updating.
                    if (model.EndTime.CompareTo(currentModel.FirstOrDefault(p => p.Id == model.Id).EndTime) == 0)
                    {
                        _timeRepo.SaveTimeBreakdown(model);
                    }
                    else
                    {
                        int index = currentModel.FindIndex(p => p.Id == model.Id);
                        TimeBreakdownViewModel next = currentModel[index + 1];
                        next.StartTime = model.EndTime;
                        _timeRepo.SaveTimeBreakdown(next);
                        model.Message = next.Description + " was updated because the previous task end time changed.";
                        _timeRepo.SaveTimeBreakdown(model);
                    }
                }
            }
        }

        /// <summary>
        /// Posts every stored entry for the SR as one request, and returns true only on 200, so any
        /// other success code counts as failure.
        /// </summary>
        public async Task<bool> UploadTime(int SRID)
        {
            var model = LoadAllTimeBreakdownFromDB(SRID);
            var requestModel = translate(model);
            string strUrl = "srs/{SRID}/time-breakdown".Replace("{SRID}", SRID.ToString());
            var responseTime = await _webServices.Post<TimeBreakdownRequestViewModel>(strUrl, requestModel).ConfigureAwait(false);
            if (responseTime.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            return false;
        }

        public TimeBreakdownViewModel GetTimeById(int Id)
        {
            return _timeRepo.GetById(Id);
        }

        /// <summary>
        /// Returns a status string instead of throwing. It returns "success" when the first or last
        /// entry is removed, a gap notice for a middle entry, and "failed" when anything throws,
        /// including Last() on an SR with no entries.
        /// </summary>
        public string DeleteById(int Id, int SRId)
        {
            
            List<TimeBreakdownViewModel> model = _timeRepo.GetAllForSR(SRId);
            try
            {
                if (Id == model.Last().Id || Id == model.First().Id)
                {
                    _timeRepo.DeleteById(Id);
                    return "success";
                }
                else
                {

                    int index = model.FindIndex(p => p.Id == Id);
                    // For a middle entry, the following entry's start is pulled back to the
                    // deleted entry's start. For example, deleting B from A 9–10, B 10–11, C 11–12
                    // leaves C as 10–12.
                    if (index > 0 && index < model.Count)
                    {
                        var current = model[index + 1];
                        current.StartTime = model[index].StartTime;
                        _timeRepo.SaveTimeBreakdown(current);
                    }

                    _timeRepo.DeleteById(Id);
                    return "The next task was updated to remove time gaps between task";
                }
            }
            catch
            {
                return "failed";
            }
        }
        /// <summary>
        /// Each iteration overwrites isSameHour, so only the last adjacent pair decides the result,
        /// and fewer than two entries gives false. A pair passes when the end and the next start
        /// share hour and minute, or when their minutes differ by 59, such as 10:59 followed by
        /// 11:00.
        /// </summary>
        private bool VerifyTimeChecks(List<TimeBreakdownViewModel> model)
        {
            bool isSameHour = false;
            for (int i = 0; i < model.Count - 1; i++)
            {
                DateTimeOffset start = model[i].EndTime;
                DateTimeOffset end = model[i + 1].StartTime;
                if (start.Hour == end.Hour)
                {
                    int difference = Math.Abs(start.Minute - end.Minute);
                    if (start.Minute == 59 && end.Minute == 59)
                    {
                        isSameHour = true;
                    }
                    else if (difference < 1 || difference == 59)
                    {
                        isSameHour = true;
                    }
                    else
                    {
                        isSameHour = false;
                    }
                }
                else
                {
                    if (Math.Abs(start.Minute - end.Minute) == 59)
                    {
                        isSameHour = true;
                    }
                    else
                    {
                        isSameHour = false;
                    }
                }
            }
            return isSameHour;
        }

        private List<TimeBreakdownViewModel> translatetoViewModels(List<TimeBreakdownRequestItem> models)
        {
            List<TimeBreakdownViewModel> translated = new List<TimeBreakdownViewModel>();
            foreach (TimeBreakdownRequestItem model in models)
            {
                translated.Add(translateToViewModel(model));
            }

            return translated;
        }

        /// <summary>
        /// Id and SRID are not set here; RefreshDataFromAPI gets the SR id as a separate argument.
        /// </summary>
        private TimeBreakdownViewModel translateToViewModel(TimeBreakdownRequestItem model)
        {
            TimeBreakdownViewModel translated = new TimeBreakdownViewModel();
            translated.Description = model.description;
            translated.StartTime = Common.ConvertDateTimeStringToOffset(model.startTime);
            translated.EndTime = Common.ConvertDateTimeStringToOffset(model.endTime);
            return translated;
        }

        /// <summary>
        /// Builds the POST body by adding each entry to the request's timeBreakdown list, in the
        /// order the repo returned them.
        /// </summary>
        private TimeBreakdownRequestViewModel translate(List<TimeBreakdownViewModel> models) {
           
            var requestModel = new TimeBreakdownRequestViewModel();

            foreach (TimeBreakdownViewModel model in models) {
                requestModel.timeBreakdown.Add(translateAnItem(model));
            }
            return requestModel;
        }

        private TimeBreakdownRequestItem translateAnItem(TimeBreakdownViewModel model) {
            TimeBreakdownRequestItem item = new TimeBreakdownRequestItem();
            item.description = model.Description;           
            // Start and end are converted with the ToLocalTimeForAPI extension for the request
            // body.
            item.startTime = model.StartTime.ToLocalTimeForAPI();
            item.endTime = model.EndTime.ToLocalTimeForAPI();
            return item;
        }
    }
}

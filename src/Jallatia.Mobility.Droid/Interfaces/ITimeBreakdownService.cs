/*
 * Manages time breakdown entries for a service request: reading, saving and deleting them in the
 * local database, uploading those for one request, and refreshing them from the API.
 */
namespace Jallatia.Mobility.Interfaces
{
    using Jallatia.Mobility.ViewModels;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Processing of TimeBreakdown Information.
    /// </summary>
    public interface ITimeBreakdownService
    {
        List<TimeBreakdownViewModel> LoadAllTimeBreakdownFromDB(int SRID);

        void SaveTimeToDB(TimeBreakdownViewModel model);

        TimeBreakdownViewModel GetTimeById(int Id);

        string DeleteById(int Id, int SRID);

        Task<bool> UploadTime(int sRId);

        Task<List<TimeBreakdownViewModel>> refreshTimeFromAPI(int SRID);
    }
}

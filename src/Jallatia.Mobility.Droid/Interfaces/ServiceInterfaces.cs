/*
 * Declares the service contracts the screens call for error reporting, login, callbacks,
 * deliverables, location and milestones.
 */
using System.Threading.Tasks;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Interfaces
{
    public interface IErrorhandler<T>
    {
        void ReportError(string errorMessage);
    }

    public interface IAuthenticationService
    {
        /// <summary>
        /// deviceInfo is optional and defaults to null.
        /// </summary>
        Task<LoginResponseViewModel> Login(string username, string password, bool quickLogin, DeviceInfoViewModel deviceInfo = null);
        Task<int> getUserId();
    }

    public interface ICallbackService
    {
        Task loadCallBack();
    }

    public interface IDeliverablesService
    {
        bool CanAddNewPhoto(DeliverableViewModel model);
        Task<string> DownloadImage(DeliverablePhotoViewModel photoModel);
        DeliverableViewModel GetDeliverableFromDb(int id);
        /// <summary>
        /// A deliverable can be loaded by its DBID alone or, in the next member, by task type and
        /// SR id together.
        /// </summary>
        DeliverableViewModel LoadDeliverableByDBID(int Id);
        DeliverableViewModel LoadDeliverableByID(int taskTypeId, int SRID);
        Task<DeliverableViewModel> SaveDeliverable(DeliverableViewModel model);
        void UpdateDeliverable(DeliverableViewModel deliverable);
    }

    public interface ILocationService
    {
        Task<IServiceResponse<LocationViewModel>> SendLocation(LocationViewModel model);
    }

    public interface IMilestoneService
    {
    }
}

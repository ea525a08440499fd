/*
 * Service request login and attendance: processing a login model, checking whether login is
 * allowed at given coordinates, verifying a request's status, and checking in or out.
 * CheckInGetSRs takes no id, while CheckIn and CheckOut each act on one request.
 */
namespace Jallatia.Mobility.Services
{
    using Jallatia.Mobility.Data.Models;
    using Jallatia.Mobility.Enums;
    using Jallatia.Mobility.Interfaces;
    using Jallatia.Mobility.ViewModels;
    using ExifLib;
    using Java.Util;
    using Xamarin.Essentials;
    using Newtonsoft.Json;
    using System.Threading.Tasks;
    using static Jallatia.Mobility.Constants.Constants;

    public interface ISRLoginService
    {
        Task<SRLoginReturnOptions> processSRlogin(SRLoginViewModel model);

        Task<bool> allowSrLogin(int SRID, double latitude, double longitude);
        Task<bool> verifySRStatus(int SRID);

        Task<CheckInViewModel> CheckInGetSRs();
        Task<CheckInViewModel> CheckIn(int SRID);
        Task<CheckInViewModel> CheckOut(int SRID);
    }
}

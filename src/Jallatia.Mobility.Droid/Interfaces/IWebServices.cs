/*
 * Generic HTTP client contract. Each verb takes a location and returns a typed IServiceResponse,
 * except Delete, which returns only a success flag, and DownloadFile, which returns raw bytes.
 */
namespace Jallatia.Mobility.Interfaces
{
    using System.Net;
    using System.Threading.Tasks;

    /// <summary>
    /// Processing of WebServices Information.
    /// </summary>
    public interface IWebServices
    {
        Task<IServiceResponse<T>> Get<T>(string location);
        /// <summary>
        /// changeToPatch defaults to false and validErrorStatus to null, so a plain post needs
        /// neither.
        /// </summary>
        Task<IServiceResponse<T>> Post<T>(string location, object viewModel, bool changeToPatch = false, HttpStatusCode? validErrorStatus = null);
        Task<IServiceResponse<T>> Put<T>(string location, object viewModel);
        Task<IServiceResponse<T>> Patch<T>(string location, object viewModel);
        Task<bool> Delete(string location);
        Task<byte[]> DownloadFile(string location);

        /// <summary>
        /// The PutPhoto method
        /// </summary>
        Task<IServiceResponse<T>> PutPhoto<T>(
            string location,
            byte[] photoBytes,
            string filename);
    }
}

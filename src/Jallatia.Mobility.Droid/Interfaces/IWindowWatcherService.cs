/*
 * Handles one window watching view model asynchronously and answers with a
 * WindowWatchingResponseOptions value for the caller to act on.
 */
namespace Jallatia.Mobility.Interfaces
{
    using Jallatia.Mobility.Enums;
    using Jallatia.Mobility.ViewModels;
    using System.Threading.Tasks;

    /// <summary>
    /// Processing of WindowWatcherService Information.
    /// </summary>
    public interface IWindowWatcherService
    {
        Task<WindowWatchingResponseOptions> processWindowWatching(WindowWatcherViewModel model);
    }
}

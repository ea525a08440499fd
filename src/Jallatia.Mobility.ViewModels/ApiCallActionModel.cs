/*
 * Holds one url, which DynamicButtonAction inherits for its apiCall actions.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class ApiCallActionModel
    {
        public string url { get; set; }
    }
}

/*
 * Pairs a local id and label with a separate ApiId number.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class CallbackOptionsModel
    {
        public int id { get; set; }
        public string myespLabel { get; set; }
        public int ApiId { get; set; }
    }
}

/*
 * Carries a single integer id and no other response data.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class SRLoginResponse
    {
        public int id { get; set; }
    }
}

/*
 * Carries an id together with a first and last name.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class SessionResponseViewModel
    {
        public int id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
    }
}

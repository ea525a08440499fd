/*
 * Carries a username and password as plain strings.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class LoginViewModel
    {
        public string username { get; set; }
        public string password { get; set; }
    }
}

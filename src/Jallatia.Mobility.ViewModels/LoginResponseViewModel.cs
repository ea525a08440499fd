/*
 * Defines the login result, with a token, an HttpStatusCode, a message, an href and an isStaffAug
 * flag, plus a separate failure shape carrying a string code, a message and an href.
 */
using System.Net;

namespace Jallatia.Mobility.ViewModels
{
    public class LoginResponseViewModel
    {
        public string token { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string message { get; set; }
        public string href { get; set; }
        public bool isStaffAug { get; set; }
    }

    public class FailedResponseViewModel
    {
        public string code { get; set; }
        public string message { get; set; }
        public string href { get; set; }
    }
}

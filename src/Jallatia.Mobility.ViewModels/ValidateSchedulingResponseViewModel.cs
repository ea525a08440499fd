/*
 * Returns scheduling validation results as a list of violation descriptions plus a code and a
 * message.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class ValidateSchedulingResponseViewModel
    {
        public List<APIviolation> violations { get; set; }
        public string code { get; set; }
        public string message { get; set; }
    }

    public class APIviolation
    {
        public string description { get; set; }
    }
}

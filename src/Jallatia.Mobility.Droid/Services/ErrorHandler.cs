/*
 * Passes error reports to a display method for the platform that DeviceType.Detect reports. Each
 * ReportError overload checks iOS and then Android as separate tests, calling Detect once per
 * test. The Exception and response overloads pass an empty message, and the string overload passes
 * its text through.
 */
using System;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;


namespace Jallatia.Mobility.Services
{
    public class Errorhandler<T> : IErrorhandler<T>
    {
        #region IErrorhandler implementation
        public void ReportError(Exception e)
        {
            var reportToUser = "";
            if (DeviceType.Detect() == Devices.iOS)
            {
                this.ShowErrortoUseriOS(reportToUser);
            }
            if (DeviceType.Detect() == Devices.Android)
            {
                this.ShowErrortoUserAndroid(reportToUser);
            }
        }


        public void ReportError(IServiceResponse<T> response)
        {
            string reportToUser = "";
            if (DeviceType.Detect() == Devices.iOS)
            {
                this.ShowErrortoUseriOS(reportToUser);
            }
            if (DeviceType.Detect() == Devices.Android)
            {
                this.ShowErrortoUserAndroid(reportToUser);
            }
        }
        
        /// <summary>
        /// AuthenticationService uses this overload, passing the message set on a failed login.
        /// </summary>
        public void ReportError(string errorMessage)
        {
            if (DeviceType.Detect() == Devices.iOS)
            {
                ShowErrortoUseriOS(errorMessage);
            }
            if (DeviceType.Detect() == Devices.Android)
            {
                ShowErrortoUserAndroid(errorMessage);
            }

        }
        #endregion
        private void ShowErrortoUserAndroid(string msg)
        {
            
        }
        private void ShowErrortoUseriOS(string msg)
        {
            
           
        }

    }
}

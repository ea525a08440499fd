/*
 * Keeps the device settings' network flag in step with connectivity broadcasts. When the
 * connection returns after being marked lost, it processes the queued deliverables.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Services;
using Ninject;
using System;

namespace Jallatia.Mobility.Droid
{
    [BroadcastReceiver(Name = "jallatia.Mobility.Droid.NetworkStatusListener")]
    [IntentFilter(new[] { Android.Net.ConnectivityManager.ConnectivityAction })]
    public class NetworkStatusReceiver : BroadcastReceiver
    {
        public override async void OnReceive(Context context, Intent intent)
        {

            // A missing extra counts as connected.
            var noConnectivity = intent.GetBooleanExtra(ConnectivityManager.ExtraNoConnectivity, false);
            var Settings = App.Container.Get<DeviceSettings>();
            if (noConnectivity)
            {
                Settings.IsNetworkConnected = false;
            }
            else
            {
                // The queue is processed only on the change from offline to online. The flag is
                // set first, so code reading it during processing sees the device as online.
                if ( !Settings.IsNetworkConnected) 
                {
                    Settings.IsNetworkConnected = true;
                    var DeliverablesService = App.Container.Get<DeliverablesService>();
                    await DeliverablesService.ProcessQueue();
                }

                Settings.IsNetworkConnected = true;

            }
        }
    }
}

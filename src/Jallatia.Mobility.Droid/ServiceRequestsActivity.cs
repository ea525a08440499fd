/*
 * Shows the signed-in user's service requests in a list. OnCreate loads them through GetRequests,
 * binds them to a ServiceRequestAdapter and wires item clicks to open a details screen. OnResume
 * reloads and rebinds the same list on later returns to the screen. The reloadData flag is shared
 * by both methods: OnCreate clears it so the resume that follows creation skips a second fetch,
 * and OnResume sets it so every later resume fetches again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Droid.ServiceRequests;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;
using static Jallatia.Mobility.Helpers.Common;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Enums;
using Android.Content;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.ServiceRequestListing")]

    public class ServiceRequestsActivity : NavigationActivity
    {
        /// <summary>
        /// Always non-null once GetRequests has finished; row positions in the list index straight
        /// into it.
        /// </summary>
        private List<ServiceRequestViewModel> _model;
        private IServiceRequestService _requestService;
        private ListView list;
        private bool reloadData = true;
        protected override async void OnCreate(Bundle bundle)
        {
            // Cleared before any await so the OnResume that follows creation does not load the
            // requests a second time.
            reloadData = false;

            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.serviceRequestListingView, ContentLayout);
            DrawerList.SetItemChecked(Position, true);
            ActionBar.Title = "Service Requests";
            
            list = FindViewById<ListView>(Resource.Id.listView);

            list.EmptyView = FindViewById(Resource.Id.empty);

            _requestService = App.Container.Get<ServiceRequestService>();
            DeviceSettings Settings = App.Container.Get<DeviceSettings>();

            await GetRequests();

            
            // An empty list here can mean either no requests or a failed fetch, because
            // GetRequests turns both into an empty list.
            if (_model.Count() == 0)
            {
                // Only when the launching intent sets "firstLoad" and the device setting allows it
                // does the screen call OpenActivity(1) instead of showing the toast.
                bool firstLoad = this.Intent.GetBooleanExtra("firstLoad", false);
                if (firstLoad && Settings.hasFunction47)
                {
                    
                    this.OpenActivity(1);
                    
                }
                else
                {
                    Toast toast = Toast.MakeText(this, "Could not find any service requests", ToastLength.Long);
                    // Clearing the empty view leaves the toast as the only notice that there is
                    // nothing to show.
                    list.EmptyView = null;
                    toast.Show();

                }
           
            }

            list.Adapter = new ServiceRequestAdapter(this, _model, false);
            list.ItemClick += ListOnItemClick;
        }

        /// <summary>
        /// The base method is not called, so the back button does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
         
        }

        private async Task GetRequests()
        {
            List<ServiceRequestViewModel> result;
            result = await _requestService.GetMyServiceRequest();

            // Only the first item's StatusCode is checked, so it stands for the whole response; an
            // empty list passes and counts as "no requests".
            if (result == null || (result.Any() && !VerifyHttpStatus(result.First().StatusCode)))
            {
                Toast toast = Toast.MakeText(this, result == null ? "There was a problem communicating with the server." : result.First().ErrorMessage, ToastLength.Long);
                toast.Show();
                result = null;
            }

            _model = result ?? new List<ServiceRequestViewModel>();
        }

        private void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            // The position is valid for _model because the adapter was built from, or refreshed
            // with, this same list.
            ServiceRequestViewModel item = _model[itemClickEventArgs.Position];
            var requestId = item.SRID;

            var activity = new Intent(this, typeof(ServiceRequestDetailsActivity));
            activity.PutExtra("requestId", requestId);
            activity.PutExtra("srListType", (int)ServiceRequestsType.MyRequests);
            this.StartActivity(activity);
        }

        protected override async void OnResume()
        {
            base.OnResume();

            if (reloadData)
            {
                // The service may not be set yet if this resume runs before OnCreate reached that
                // assignment.
                if (_requestService == null)
                {
                    _requestService = App.Container.Get<ServiceRequestService>();
                }

                await GetRequests();
                
                if (_model.Count() == 0)
                {
                    Toast toast = Toast.MakeText(this, "Could not find any service requests", ToastLength.Long);
                    list.EmptyView = null;
                    toast.Show();
                }


                // An existing adapter is refreshed in place; a new one is made only if OnCreate
                // has not yet set one.
                if (list.Adapter != null)
                {
                    var adapter = list.Adapter as ServiceRequestAdapter;
                    adapter.refreshEvents(_model);
                }
                else {
                    list.Adapter = new ServiceRequestAdapter(this, _model, false);
                        }
            }

            // Set on every resume, so each later return to the screen reloads the data.
            reloadData = true;
        }

    }
}

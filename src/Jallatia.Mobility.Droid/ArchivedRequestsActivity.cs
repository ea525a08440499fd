/*
 * Shows the user's archived service requests in a list and opens the details screen for a tapped
 * one. OnCreate fills the navigation frame's content area and awaits GetArchivedRequests, which
 * loads the list into _model. It then binds that same list to the adapter, so ListOnItemClick can
 * index _model by row position.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

using Jallatia.Mobility.Services;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Droid.ServiceRequests;
using Jallatia.Mobility.Enums;

using Ninject;

using jallatia.Mobility.Droid;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.ArchivedRequests")]
    public class ArchivedRequestsActivity : NavigationActivity
    {

        /// <summary>
        /// Never null once GetArchivedRequests has run, because any failure leaves an empty list
        /// here, so the count check needs no null test.
        /// </summary>
        private List<ServiceRequestViewModel> _model;
        private IServiceRequestService _requestService;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.ArchivedRequests, ContentLayout);

            DrawerList.SetItemChecked(Position, true);

            // Update header
            ActionBar.Title = "Archives";

            // Load main activity
            var list = FindViewById<ListView>(Resource.Id.listView);
            list.EmptyView = FindViewById(Resource.Id.emptyList);

            _requestService = App.Container.Get<ServiceRequestService>();
          
            await GetArchivedRequests();

             // Both a server reply with no items and a failed load end up as an empty list, so
             // after an error the user sees two toasts: the error and then this one.
             if (_model.Count() == 0)
             {
                var toast = Toast.MakeText(this, "Could not find any service requests", ToastLength.Long);
                list.EmptyView = null;
                toast.Show();
            }

            list.Adapter = new ServiceRequestAdapter(this, _model, false);
            list.ItemClick += ListOnItemClick;
        }



        private async System.Threading.Tasks.Task GetArchivedRequests()
        {
            List<ServiceRequestViewModel> model = await _requestService.GetServiceRequestArchives();

            // A failure is either no result at all or a non-empty list whose first item carries a
            // failing status code and its ErrorMessage; an empty list passes as success.
            if (model == null || (model.Any() && !Common.VerifyHttpStatus(model.First().StatusCode)))
            {
                var toast = Toast.MakeText(this, model == null ? "There was a problem communicating with the server." : model.First().ErrorMessage, ToastLength.Long);
                toast.Show();
                model = null;
            }

            _model = model ?? new List<ServiceRequestViewModel>();
        }


        private void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            // Position maps directly to _model because the adapter was built from this same list.
            ServiceRequestViewModel request = _model[itemClickEventArgs.Position];
            int id = request.SRID;
            Intent intent = new Intent(this, typeof(ServiceRequestDetailsActivity));
            intent.PutExtra("requestId", id);
            // Tells the details screen that the request came from the archive list, passed as the
            // enum's int value.
            intent.PutExtra("srListType", (int)SRListType.Archive);
            this.StartActivity(intent);
        }

    }
}

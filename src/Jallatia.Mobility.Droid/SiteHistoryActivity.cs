/*
 * Shows the service requests in the site history of the request given by the "requestId" extra,
 * and opens SiteHistoryDetailsActivity for the one tapped. OnCreate awaits the history from
 * ServiceRequestService before binding the list, so the adapter and click handler are attached
 * only after that call ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Ninject;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.MetaData;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.SiteHistory")]
    public class SiteHistoryActivity : NavigationActivity
    {

        /// <summary>
        /// Not null after GetSiteHistoryRequests, because a failed call leaves an empty list.
        /// </summary>
        private List<ServiceRequestViewModel> _model;
        private IServiceRequestService _requestService;
        private ListView _list;


        private int _requestId;

        protected async override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            View view = LayoutInflater.Inflate(Resource.Layout.SiteHistoryLayout, ContentLayout);
            DrawerList.SetItemChecked(Position, true);
            ActionBar.Title = "Site History";

            _list = FindViewById<ListView>(Resource.Id.siteHistoryList);
            _list.EmptyView = FindViewById(Resource.Id.emptySite);

            _requestService = App.Container.Get<ServiceRequestService>();

            _requestId = Intent.GetIntExtra("requestId", 0);
           
            await GetSiteHistoryRequests();

            // With no results, the layout's empty view is detached and a toast is shown in its
            // place.
            if (_model.Count() == 0)
            {
                Toast noResults = Toast.MakeText(this, "Could not find any service requests", ToastLength.Long);
                _list.EmptyView = null;
                noResults.Show();
            }

            _list.Adapter = new ServiceRequests.ServiceRequestAdapter(this, _model, true);
            _list.ItemClick += ListOnItemClick;

        }

        private async Task GetSiteHistoryRequests()
        {
            var results = await _requestService.GetServiceRequestSiteHistory(_requestId);

            // A non-success status on the first item marks the whole result as an error, and that
            // item's ErrorMessage is shown; since && binds tighter than ||, an empty list counts
            // as no results rather than an error.
            if (results == null || results.Any() && !Common.VerifyHttpStatus(results.First().StatusCode))
            {
                Toast error = Toast.MakeText(this, results == null ? "There was a problem communicating with the server." : results.First().ErrorMessage, ToastLength.Long);
                error.Show();
                results = null;
            }

            _model = results ?? new List<ServiceRequestViewModel>();
        }

        void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {

            // Positions map straight onto _model because the adapter was built from the same list.
            var request = _model[itemClickEventArgs.Position];

            var SRId = request.SRID;

            var intent = new Intent(this, typeof(SiteHistoryDetailsActivity));
            intent.PutExtra("requestId", SRId);

            StartActivity(intent);

        }
       
    }
}

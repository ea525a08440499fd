/*
 * Shows the milestones of one service request, whose id comes in the "requestId" extra, as a list
 * the user can tap to open details. OnCreate first fills the list from the local database so rows
 * appear at once, then calls refreshData. refreshData fetches milestones and the request from the
 * web services, reads the sorted list back from the database, adds type-group rows, and sets a new
 * adapter. OnResume and the swipe gesture run the same refresh, and taps are blocked while it runs
 * through the adapter's clicksEnabled flag. Exceptions go to trackErrorAndReturnToLogin.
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
using Android.Graphics;
using Android.Util;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.ViewModels;
using Ninject;
using AndroidX.SwipeRefreshLayout.Widget;
using Google.Android.Material.Tabs;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.Milestones")]
    public class MilestonesActivity : NavigationActivity, IMilestoneInstallGuide
    {
        /// <summary>
        /// Backs the current adapter, and item clicks index into it by position, so it must always
        /// be replaced together with the adapter, as refreshData does.
        /// </summary>
        private List<MilestoneViewModel> _milestones = new List<MilestoneViewModel>();
        private ListView _milestoneList;
        private SwipeRefreshLayout _refreshLayout;
        /// <summary>
        /// Service request id from the intent, or 0 when the extra is missing.
        /// </summary>
        private int _srId;
        private ServiceRequestViewModel _sr;
        private MilestoneService _milestoneService;
        private ServiceRequestService _requestService;

        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            View view = LayoutInflater.Inflate(Resource.Layout.MilestonesLayout, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            _milestoneService = App.Container.Get<MilestoneService>();
            _requestService = App.Container.Get<ServiceRequestService>();

            _milestoneList = FindViewById<ListView>(Resource.Id.milestoneList);
            _refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout);
            
            _srId = Intent.GetIntExtra("requestId", 0);
            ActionBar.Title = string.Format("SR{0} Milestones", _srId);

            try
            {
                _sr = _requestService.GetServiceRequestBySRID(_srId);
                // Loads the cached rows before the network refresh so the list isn't empty
                // meanwhile; _sr is read first because addMilestoneTypeGroupListItem takes it
                // together with the list.
                _milestones = _milestoneService.getMilestonesForSr(_srId); //from database, sorted
                _milestoneService.addMilestoneTypeGroupListItem(_milestones, _sr);

                _milestoneList.Adapter = new Milestones.MilestonesAdapter(this, _milestones);
                _milestoneList.ItemClick += milestoneList_ItemClick;

                _refreshLayout.SetColorSchemeResources(Resource.Color.sb_primary, Resource.Color.sb_accent2, Resource.Color.sb_accent);
                _refreshLayout.Refresh += pullToRefresh;
                // Skips the first refresh if a pull-to-refresh is already running, so two
                // refreshes don't overlap.
                if (!_refreshLayout.Refreshing)
                    await refreshData();
            }
            catch (Exception ex)
            {
                trackErrorAndReturnToLogin(ex, "Milestones", "OnCreate", 62, true, _srId, -1);
            }
        }

        protected async override void OnResume()
        {
            base.OnResume();
            try
            {
                // OnResume also runs right after OnCreate, but refreshData sets Refreshing before
                // its first await, so this check keeps a second fetch from starting while the
                // first is still waiting.
                if (!_refreshLayout.Refreshing)
                    await refreshData();
            }
            catch (Exception ex)
            {
                trackErrorAndReturnToLogin(ex, "Milestones", "OnResume", 79, true, _srId, -1);
            }
        }

        private async void pullToRefresh(object sender, EventArgs e)
        {
            try
            {
                await refreshData();
            }
            catch (Exception ex)
            {
                trackErrorAndReturnToLogin(ex, "Milestones", "pullToRefresh", 91, true, _srId, -1);
            }
        }

        private async Task refreshData()
        {
            // Set before the first await, which the Refreshing checks in OnCreate and OnResume
            // rely on; clicks are turned off on the adapter that is current at this point.
            _refreshLayout.Refreshing = true;
            enableInputs(false);

            // The list shown below is read from the database, not from what this call returns.
            await _milestoneService.getMilestonesFromApi(_srId); //retrieve milestones from web services

            _sr = await _requestService.GetMyServiceRequestBySRID(_srId, true);

            _milestones = _milestoneService.getMilestonesForSr(_srId); //from database, sorted
            _milestoneService.addMilestoneTypeGroupListItem(_milestones, _sr);
            // enableInputs below reads _milestoneList.Adapter, so it acts on this new adapter
            // rather than the one disabled above.
            _milestoneList.Adapter = new Milestones.MilestonesAdapter(this, _milestones);

            _refreshLayout.Refreshing = false;
            enableInputs();
        }

        void milestoneList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent intent;
            try
            {
                intent = new Intent(this, typeof(MilestoneDetailsActivity));
                // A row with id -1 has no milestone of its own, so it is opened by its type group
                // id and milestone number instead of a milestone id.
                if (_milestones[e.Position].id != -1)
                {
                    intent.PutExtra("milestoneId", _milestones[e.Position].id);
                    intent.PutExtra("milestoneTypeId", _milestones[e.Position].milestoneTypeId);
                }
                else
                {
                    intent.PutExtra("milestoneTypeGroupId", _milestones[e.Position].milestoneTypeId);
                    intent.PutExtra("milestoneNumber", _milestones[e.Position].milestoneNumber);
                }
                // requestId comes from the row itself, while forSrId carries the SR this screen
                // was opened for.
                intent.PutExtra("requestId", _milestones[e.Position].srId);
                intent.PutExtra("forSrId", _srId);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                trackErrorAndReturnToLogin(ex, "Milestones", "milestoneList_ItemClick", 135, true, _srId, -1);
            }
        }

        /// <summary>
        /// Called with false before a refresh and with no argument after it; the cast holds because
        /// every adapter this class sets is a MilestonesAdapter.
        /// </summary>
        public void enableInputs(bool enabled = true)
        {
            ((Milestones.MilestonesAdapter)_milestoneList.Adapter).clicksEnabled = enabled;
        }
    }
}

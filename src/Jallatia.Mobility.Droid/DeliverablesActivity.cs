/*
 * Lists the deliverables of one service request, whose id comes from the requestId intent extra.
 * OnCreate wires the views and handlers, and the list is reloaded from DeliverablesService on
 * every OnResume and after each successful add. A tapped row opens DeliverableDetailsActivity with
 * that row's ids. _model is the list the current adapter was built from, which keeps positions and
 * items aligned.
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
using Jallatia.Mobility.Droid.Adapters;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.Deliverables")]
    public class DeliverablesActivity : NavigationActivity
    {
        private List<DeliverableViewModel> _model = new List<DeliverableViewModel>();
        private DeliverablesService _deliverablesService;
        private int _requestId;
        private ListView _list;
        private ProgressBar _listLoad;
        private Button _btnAddDeliverable;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.Deliverables, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            // A missing extra gives 0, which is still sent to the service and shown in the title
            // as "SR0".
            _requestId = Intent.GetIntExtra("requestId", 0);
            ActionBar.Title = string.Format("SR{0} Deliverables", _requestId);

            _deliverablesService = App.Container.Get<DeliverablesService>();

            _list = FindViewById<ListView>(Resource.Id.DeliverablesListView);
            _listLoad = FindViewById<ProgressBar>(Resource.Id.DeliverablelistLoad);
            _btnAddDeliverable = FindViewById<Button>(Resource.Id.btnAddDeliverable);

            // Hidden when the service refuses new deliverables; the click handler is still
            // attached, but a Gone button cannot be tapped.
            if (!_deliverablesService.CanAddNewDeliverable(_requestId))
            {
                _btnAddDeliverable.Visibility = ViewStates.Gone;
            }

            _btnAddDeliverable.Click += AddDeliverableOnClick;
            _list.ItemClick += ListOnItemClick;
        }

        /// <summary>
        /// async void because the lifecycle override cannot return a Task; the load finishes after
        /// OnResume has already returned.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            await GetDeliverables();
        }

        private async Task GetDeliverables()
        {
            _listLoad.Visibility = ViewStates.Visible;
            var result = await _deliverablesService.GetDeliverableBySRID(_requestId);
            _listLoad.Visibility = ViewStates.Gone;

            // Either toast is only a notice: the list and adapter are replaced below in every
            // case.
            if (result.err)
            {
                Toast.MakeText(this, result.ErrorMessage, ToastLength.Long).Show();
            }
            else if (!result.Deliverables.Any())
            {
                Toast.MakeText(this, "Could not find any deliverables", ToastLength.Long).Show();
            }

            _model = result.Deliverables;
            _list.Adapter = new DeliverablesAdapter(this, _model);
        }

        private async void AddDeliverableOnClick(object sender, EventArgs eventArgs)
        {
            // Disabled while the request runs so repeated taps cannot start a second add. It is
            // enabled again before the error check, so it comes back after a failed add too.
            _btnAddDeliverable.Enabled = false;
            var deliverable = await _deliverablesService.addDeliverable(_requestId);
            _btnAddDeliverable.Enabled = true;

            if (deliverable.err)
            {
                Toast.MakeText(this, deliverable.errorMsg, ToastLength.Long).Show();
                return;
            }

            await GetDeliverables();
        }

        private void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            // Position indexes _model, the same list the current adapter shows.
            var item = _model[itemClickEventArgs.Position];
            var intent = new Intent(this, typeof(DeliverableDetailsActivity));
            intent.PutExtra("DBId", item.DBID);
            intent.PutExtra("deliverableId", item.deliverableId);
            intent.PutExtra("taskTypeId", item.TaskTypeid);
            intent.PutExtra("requestId", _requestId);
            StartActivity(intent);
        }
    }
}

/*
 * Shows a searchable list of scheduling requests, filtered by the selected tab (zip or postal
 * code, office, or device location) and by a radius picked from a spinner. OnCreate inflates the
 * layout, wires the tab, search, editor and row-click handlers, and fills the spinner from the
 * radius dictionary. A search click checks the input that the selected tab needs, then loadInit
 * clears the list and shows the loading view before GetRequests awaits the service and hands the
 * results to the adapter. The _loading flag turns away a second search while one is running.
 * Tapping a row serializes that row's view model to JSON and opens the details screen with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using Jallatia.Mobility.Dictionaries;
using Jallatia.Mobility.Droid.MobileScheduling;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Newtonsoft.Json;
using Ninject;
using Xamarin.Essentials;
using Google.Android.Material.Tabs;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.MobileSchedulingListing")]
    public partial class MobileSchedulingActivity : NavigationActivity
    {
        /// <summary>
        /// Used by every handler to hide the soft keyboard before it moves focus to the top layout.
        /// </summary>
        private InputMethodManager _imm;
        /// <summary>
        /// ListOnItemClick indexes this by the clicked row position, so it must stay the same list
        /// the adapter was last given.
        /// </summary>
        private List<MobileSchedulingViewModel> _model;
        private IMobileSchedulingService _msService;
        /// <summary>
        /// Set at the start of GetRequests and cleared at its end; readyToLoad rejects new searches
        /// while it is true.
        /// </summary>
        private bool _loading;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            LayoutInflater.Inflate(Resource.Layout.MobileScheduling, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            ActionBar.Title = "Scheduling";

            _imm = (InputMethodManager)GetSystemService(Context.InputMethodService);

            tabLayout.SetSelectedTabIndicatorColor(ContextCompat.GetColor(this, Resource.Color.primary));
            tabLayout.TabSelected += TabLayout_TabSelected;
            addSearchButtonIcon();
            searchButton.Click += SearchButton_Click;

            MobileSchedulingListView.ItemClick += ListOnItemClick;

            _msService = App.Container.Get<MobileSchedulingService>();

            // The spinner holds only the dictionary's display strings; GetRequests maps the
            // selected string back to its int key with getEnumValue.
            IDictionary<int, string> mobileSchedulingRadius = MobileSchedulingRadius.Radius();
            List<string> dropdownItems = new List<string>();
            foreach (KeyValuePair<int, string> entry in mobileSchedulingRadius)
            {
                dropdownItems.Add(entry.Value);
            };
            var dataAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, dropdownItems);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            radiusSpinner.Adapter = dataAdapter;

            zipCode.EditorAction += ZipCode_EditorAction;
        }

        private async void SearchButton_Click(object sender, EventArgs e)
        {
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
            topLinearLayout.RequestFocus();

            // Runs after the keyboard is hidden, so a rejected search still dismisses the
            // keyboard.
            if (!readyToLoad())
            {
                return;
            }

            // The search mode is picked from the lowercased tab label: "zip" or "postal" means a
            // postal-code search, "office" means an office search, and any other label means a
            // location search. TabLayout_TabSelected and GetRequests use the same substring tests,
            // so renaming a tab changes its behaviour.
            string selectedTabText = tabLayout.GetTabAt(tabLayout.SelectedTabPosition).Text.ToLower();
            if (selectedTabText.Contains("zip") || selectedTabText.Contains("postal"))
            {
                if (!_msService.validateZip(zipCode.Text))
                {
                    Toast.MakeText(this, "Please enter a valid postal code", ToastLength.Long).Show();
                    return;
                }
            }
            else if (!selectedTabText.Contains("office"))
            {
                // A coordinate of exactly 0 counts as no GPS fix, so either value at 0 blocks the
                // search, even if the other is set.
                if (App.Latitude == 0 || App.longitude == 0)
                {
                    Toast.MakeText(this,
                        "Unable to retrieve your location, please verify that the GPS is enabled and initialized. It may take a few minutes to acquire a signal.",
                        ToastLength.Long).Show();
                    return;
                }
            }

            // Runs before the await so the old results are cleared and the loading view shows at
            // once; on the first search it also creates the adapter that GetRequests later casts.
            loadInit();

            await GetRequests(selectedTabText);
        }

        private void ZipCode_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
                topLinearLayout.RequestFocus();
            }
        }

        void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
            topLinearLayout.RequestFocus();

            string selectedTabText = e.Tab.Text.ToLower();
            if (selectedTabText.Contains("zip") || selectedTabText.Contains("postal"))
            {
                zipCodeText.Visibility = ViewStates.Visible;
                zipCode.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible keeps the field's layout space. Clearing the text means a postal code
                // from an earlier tab is not left in the hidden field.
                zipCodeText.Visibility = ViewStates.Invisible;
                zipCode.Visibility = ViewStates.Invisible;
                zipCode.Text = "";
            }
        }

        private async Task GetRequests(string selectedTabText)
        {
            _loading = true;
            // Converts the spinner's selected display text back into the numeric radius the
            // service expects.
            int radiusValue =
                MobileSchedulingRadius.getEnumValue(radiusSpinner.GetItemAtPosition(radiusSpinner.SelectedItemPosition).ToString());

            listLoad.Visibility = ViewStates.Visible;
            // While the list has no rows, the ListView shows listLoad in its place as a loading
            // indicator.
            MobileSchedulingListView.EmptyView = listLoad;

            List<MobileSchedulingViewModel> viewModel;
            // A postal search sends coordinates 0,0 with the postal code, an office search sends
            // 0,0 and no code, and a location search sends the current coordinates and no code.
            if (selectedTabText.Contains("zip") || selectedTabText.Contains("postal"))
            {
                viewModel = await _msService.GetServiceRequest(radiusValue, 0, 0, zipCode.Text);
            }
            else if (selectedTabText.Contains("office"))
            {
                viewModel = await _msService.GetServiceRequest(radiusValue, 0, 0, null);
            }
            else
            {
                viewModel = await _msService.GetServiceRequest(radiusValue, App.Latitude, App.longitude, null);
            }

            // A null result is treated as a communication failure. Otherwise the status code of
            // the first element decides for the whole result and supplies the error message. An
            // empty list passes this check and is handled by the count branch below.
            if (viewModel == null || (viewModel.Any() && !Common.VerifyHttpStatus(viewModel.First().StatusCode)))
            {
                Toast.MakeText(this, viewModel == null ? "There was a problem communicating with the server." : viewModel.First().ErrorMessage, ToastLength.Long)
                    .Show();
                viewModel = new List<MobileSchedulingViewModel>();
                // Detaching the empty view keeps the loading view from standing in for the empty
                // result.
                MobileSchedulingListView.EmptyView = null;
            }

            else if (viewModel.Count() == 0)
            {
                Toast.MakeText(this, "Could not find any appointments", ToastLength.Long)
                    .Show();
                MobileSchedulingListView.EmptyView = null;
            }

            listLoad.Visibility = ViewStates.Invisible;
            _model = viewModel;
            // Relies on loadInit having already assigned a MobileSchedulingAdapter.
            var adapter = (MobileSchedulingAdapter)MobileSchedulingListView.Adapter;
            adapter.refreshEvents(_model);

            _loading = false;
        }

        private void ListOnItemClick(object sender, AdapterView.ItemClickEventArgs itemClickEventArgs)
        {
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
            topLinearLayout.RequestFocus();

            // The row position maps straight into _model, which GetRequests last passed to the
            // adapter.
            var model = _model[itemClickEventArgs.Position];
            string json;
            try
            {
                json = JsonConvert.SerializeObject(model);
            }
            catch (JsonException ex)
            {
                // Reports the serialization failure with this request's SRID, then shows a toast
                // and stays on the list instead of opening the details screen.
                trackErrorAndReturnToLogin(ex, nameof(MobileSchedulingActivity), nameof(ListOnItemClick), 61, false, model.SRID);
                Toast.MakeText(this, "An error was encountered while loading this SR", ToastLength.Long)
                    .Show();
                return;
            }

            var detailsActivity = new Intent(this, typeof(MobileSchedulingDetailsActivity));
            // The details activity reads this JSON back from the "model" extra.
            detailsActivity.PutExtra("model", json);
            StartActivity(detailsActivity);
        }

        /// <summary>
        /// Replaces _model with an empty list and shows the loading view. It creates the adapter on
        /// first use and refreshes the existing one on later searches.
        /// </summary>
        private void loadInit()
        {
            MobileSchedulingListView.EmptyView = listLoad;
            listLoad.Visibility = ViewStates.Visible;

            _model = new List<MobileSchedulingViewModel>();
            if (MobileSchedulingListView.Adapter == null)
            {
                MobileSchedulingListView.Adapter = new MobileSchedulingAdapter(this, _model);
            }
            else
            {
                var adapter = (MobileSchedulingAdapter)MobileSchedulingListView.Adapter;
                adapter.refreshEvents(_model);
            }
        }

        /// <summary>
        /// Shows a toast and returns false while a search is in progress; otherwise returns true.
        /// </summary>
        private bool readyToLoad()
        {
            if (_loading)
            {
                Toast.MakeText(this, "Please wait for the current search to complete",
                        ToastLength.Long).Show();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The button's label is an icon glyph drawn with a font loaded from assets, with its text
        /// and colour taken from the "search" entry of the shared button table.
        /// </summary>
        private void addSearchButtonIcon()
        {
            IconInfo searchIconInfo = Common.schedulingButtons["search"];
            searchButton.Typeface = Typeface.CreateFromAsset(this.Assets, searchIconInfo.fontPath);
            searchButton.Text = searchIconInfo.statusText;
            searchButton.SetTextColor(Color.ParseColor(searchIconInfo.hexColor));
        }
    }
}

/*
 * Collects a travel amount for a scheduling request, sends it to the scheduling service and routes
 * the user according to the result. The view model arrives as JSON in the launching intent. Submit
 * validates the entry, then runs either a reverse auction bid or a best offer call while the
 * spinner shows and the inputs are disabled. It stores the result on the model and opens the
 * confirmation, resubmit or scheduling list screen. _goingToNext marks a hand-off to another
 * screen, so that OnResume re-enables the inputs when the user comes back.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Net;
using System.Net;
using Android.Content.PM;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Enums;
using AndroidX.SwipeRefreshLayout.Widget;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Helpers;
using Newtonsoft.Json;
using Jallatia.Mobility.Services;
using Binding;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.TravelBid")]
    public partial class TravelBidActivity : NavigationActivity
    {
        private MobileSchedulingViewModel _viewModel;
        private InputMethodManager _imm;
        private IMobileSchedulingService _msService;
        /// <summary>
        /// Set only on the paths that start another activity while the spinner is still showing;
        /// OnResume reads it and clears it.
        /// </summary>
        private bool _goingToNext = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            LayoutInflater.Inflate(Resource.Layout.travel_bid, ContentLayout);
            DrawerList.SetItemChecked(Position, true);

            _imm = (InputMethodManager)GetSystemService(Context.InputMethodService);

            var viewModelJson = Intent.GetStringExtra("model");
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(viewModelJson);

            ActionBar.Title = "Travel Request";
            _msService = App.Container.Get<MobileSchedulingService>();
            refreshLayout.SetColorSchemeResources(Resource.Color.refresh_3,
                                                  Resource.Color.refresh_2,
                                                  Resource.Color.refresh_1);
            // The swipe gesture is turned off; the layout serves only as a busy indicator through
            // its Refreshing flag.
            refreshLayout.Enabled = false;
            refreshLayout.Refreshing = false;

            // Reverse auction bids hide the explanatory text and set the address link's margins to
            // zero.
            if (_viewModel.reverseAuction)
            {
                topText.Visibility = Android.Views.ViewStates.Gone;
                var layoutParams = new LinearLayout.LayoutParams(
                    LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                layoutParams.SetMargins(0, 0, 0, 0);
                addressLink.LayoutParameters = layoutParams;
            }
            else if (_msService.ableToConfirm(_viewModel))
            {
                topText.Text = "Requesting travel will keep this SR from being confirmed at this time.";
            }
            else
            {
                topText.Text = "In addition to your scheduling request, please provide your travel request below.";
            }

            addressLink.Text = _viewModel.AddressFull;
            addressLink.Click += AddressLink_Click;

            travelBid.EditorAction += TravelBid_EditorAction;

            updateSubmitIcon();
            submitIcon.Click += submit;
            submitText.Click += submit;
        }

        private void TravelBid_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, 0);
                topLinearLayout.RequestFocus();
            }
        }

        private async void submit(object sender, System.EventArgs e)
        {
            // Ignores taps while a request is in flight, since the spinner stays on from
            // startRefresh until the result is handled.
            if (refreshLayout.Refreshing) return;
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, 0);
            topLinearLayout.RequestFocus();

            if (string.IsNullOrWhiteSpace(travelBid.Text))
            {
                Toast.MakeText(this, "Please enter a travel request", ToastLength.Long).Show();
                return;
            }

            // Rejects text that does not parse as a decimal in the current culture, and rejects
            // negative amounts; zero is accepted. For example, "12.50" passes, while "abc" and
            // "-3" show the toast. The raw text, not the parsed value, is what gets sent.
            if (!decimal.TryParse(travelBid.Text, out decimal result) || result < 0)
            {
                Toast.MakeText(this, "Please enter a valid travel request", ToastLength.Long).Show();
                return;
            }

            startRefresh();
            // The reverseAuction flag picks which service call submits the amount; both calls
            // return a BestOfferResult.
            BestOfferResult bestOfferResult = _viewModel.reverseAuction ? 
                                              await _msService.reverseAuctionBid(_viewModel, travelBid.Text) : 
                                              await _msService.bestOffer(_viewModel, travelBid.Text);
            // Stored on the model before any hand-off, so the next screen receives it in the
            // serialized JSON.
            _viewModel.bestOfferResult = bestOfferResult;

            if (bestOfferResult == BestOfferResult.Success || bestOfferResult == BestOfferResult.SuccessNotRescheduled)
            {
                _viewModel.zeroTravel = false;
                _goingToNext = true;
                var intent = new Intent(this, typeof(TravelBidConfirmationActivity));
                intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                StartActivity(intent);
                return;
            } else if (bestOfferResult == BestOfferResult.TryAgain)
            {
                // Only this branch ends the spinner directly; the user stays on this screen and
                // can submit again.
                endRefresh();
                Toast.MakeText(this, "Could not submit request, please try again later.", ToastLength.Short).Show();
                return;
            } else if (bestOfferResult == BestOfferResult.Unavailable)
            {
                // The spinner stays on behind the dialog. Pressing OK returns to the scheduling
                // list, and ClearTop removes the screens above it.
                var dialog = new AlertDialog.Builder(this)
                    .SetMessage($"SR{_viewModel.SRID} is no longer available for scheduling. Returning to the list of available SRs.")
                    .SetPositiveButton(Resource.String.ok, (c, d) => {
                        var intent = new Intent(this, typeof(MobileSchedulingActivity));
                        intent.AddFlags(ActivityFlags.ClearTop);
                        StartActivity(intent);
                        return;
                    })
                    .Create();
                dialog.Show();
                return;
            } else if (bestOfferResult == BestOfferResult.Rejected)
            {
                _goingToNext = true;
                // A rejected bid goes to the resubmit screen when the service says the request can
                // still be confirmed, and otherwise to the confirmation screen with the model. The
                // resubmit screen receives no model. Its resubmit choice finishes it and brings
                // the user back here, where OnResume re-enables the inputs.
                if (_msService.ableToConfirm(_viewModel))
                {
                    var intent = new Intent(this, typeof(ResubmitBidActivity));
                    StartActivity(intent);
                } else
                {
                    var intent = new Intent(this, typeof(TravelBidConfirmationActivity));
                    intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                    StartActivity(intent);
                }
            }

            
        }

        private void AddressLink_Click(object sender, EventArgs e)
        {
            if (refreshLayout.Refreshing) return;
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, 0);
            topLinearLayout.RequestFocus();
            // Builds a geo URI that searches for the URL-encoded address, where spaces become plus
            // signs. It opens the URI only if some installed app can handle it; otherwise a toast
            // is shown.
            var mapUri = Android.Net.Uri.Parse($"geo:0,0?q={WebUtility.UrlEncode(_viewModel.AddressFull)}");
            var mapIntent = new Intent(Intent.ActionView, mapUri);
            if (mapIntent.ResolveActivity(PackageManager) != null)
            {
                StartActivity(mapIntent);
            }
            else
            {
                Toast.MakeText(this, "No map/navigation application is installed on this phone.", ToastLength.Long).Show();
            }
        }

        private void updateSubmitIcon()
        {
            var info = Common.schedulingButtons["submit"];
            submitIcon.Typeface = Android.Graphics.Typeface.CreateFromAsset(Assets, info.fontPath);
            submitIcon.Text = info.statusText;
            submitIcon.SetTextColor(Android.Graphics.Color.ParseColor(info.hexColor));
        }

        private void startRefresh()
        {
            refreshLayout.Refreshing = true;
            enableInputs(false);
        }

        private void endRefresh()
        {
            refreshLayout.Refreshing = false;
            enableInputs(true);
        }

        /// <summary>
        /// Disables the bid field, the submit button and the address link together, and dims them
        /// to half opacity while a request runs.
        /// </summary>
        private void enableInputs(bool enable)
        {
            travelBid.Enabled = enable;
            submitIcon.Clickable = submitText.Clickable = addressLink.Clickable = enable;

            if (enable)
            {
                submitIcon.Alpha = submitText.Alpha = addressLink.Alpha = 1;
            } else
            {
                submitIcon.Alpha = submitText.Alpha = addressLink.Alpha = 0.5f;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Inputs are re-enabled only after returning from a screen this activity started; a
            // resume with no hand-off leaves them as they are.
            if(_goingToNext)
            {
                endRefresh();
                _goingToNext = false;
            }
        }
    }
}

/*
 * Asks the user whether to take an SR with zero travel cost. The view model arrives as JSON, and
 * the title and button labels are set from its reverse-auction flag and the service's
 * ableToConfirm check. Yes gets the user id, then either auto-schedules the SR or submits a
 * zero-amount bid through reverseAuctionBid or bestOffer. On success it forwards the updated model
 * to TravelBidConfirmationActivity. No forwards the model unchanged to TravelBidActivity. The
 * refresh layout's Refreshing flag serves as the busy lock that startRefresh and endRefresh toggle
 * along with the inputs, and _goingToNext lets OnResume restore the inputs when the user comes
 * back.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using Newtonsoft.Json;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.DataModels;
using Ninject;
using Jallatia.Mobility.Services;

namespace Jallatia.Mobility.Droid
{
    [Activity(Label = "jallatia.Mobility.Droid.ZeroTravel")]
    public partial class ZeroTravelActivity : NavigationActivity
    {
        MobileSchedulingViewModel _viewModel = null;
        IMobileSchedulingService _msService = null;
        IAuthenticationService _authService = null;
        /// <summary>
        /// Set just before leaving for the next screen, so that OnResume on return re-enables the
        /// inputs that Yes_Click left disabled.
        /// </summary>
        bool _goingToNext = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            LayoutInflater.Inflate(Resource.Layout.ZeroTravel, ContentLayout);

            DrawerList.SetItemChecked(Position, true);

            string modelString = Intent.GetStringExtra("model");
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(modelString);
            // The concrete services are resolved from the container but held through their
            // interfaces.
            _msService = App.Container.Get<MobileSchedulingService>();
            _authService = App.Container.Get<AuthenticationService>();

            refreshLayout.SetColorSchemeResources(Resource.Color.jallatiablue, Resource.Color.jallatiamediumblue, Resource.Color.jallatialightblue);
            // The refresh layout serves only as a busy spinner, so the pull gesture is turned off.
            refreshLayout.Enabled = false;
            refreshLayout.Refreshing = false;

            question.Visibility = Android.Views.ViewStates.Gone;

            if (!_viewModel.reverseAuction)
            {
                noText.Text = "Don't confirm, request travel";
            }
            else
            {
                noText.Text = "Don't submit, request travel";
            }

            // A reverse auction is always titled "Submission" whatever ableToConfirm returns.
            // Otherwise ableToConfirm picks between a direct confirmation and an availability
            // submission.
            if (_viewModel.reverseAuction)
            {
                ActionBar.Title = "Submission";
                yesText.Text = "Submit to TAC to confirm";
            }
            else if (_msService.ableToConfirm(_viewModel))
            {
                ActionBar.Title = "Confirmation";
                yesText.Text = "Confirm this SR";
            }
            else
            {
                ActionBar.Title = "Submission";
                yesText.Text = "Confirm submission of your availability";
            }

            // "yes" and "travel" are keys into the shared scheduling button icon table.
            updateButtonIcon("yes", yesIcon);
            updateButtonIcon("travel", noIcon);

            yesIcon.Click += Yes_Click;
            yesText.Click += Yes_Click;
            noIcon.Click += No_Click;
            noText.Click += No_Click;
        }

        private async void Yes_Click(object sender, System.EventArgs e)
        {
            // The handler is async, so Refreshing guards against a second tap while a request is
            // still pending.
            if (refreshLayout.Refreshing)
            {
                return;
            }

            startRefresh();

            int userId = 0;
            try
            {
                userId = await _authService.getUserId();
            }
            catch (System.Exception ex)
            {
                trackErrorAndReturnToLogin(ex, "ZeroTravelActivity", "Yes_Click", 100, true, _viewModel.SRID);
                return;
            }

            // This is the same condition TravelBidConfirmationActivity uses, together with
            // zeroTravel, to show the scheduled result.
            if (!_viewModel.reverseAuction && _msService.ableToConfirm(_viewModel))
            {
                try
                {
                    bool success = await _msService.autoSchedule(userId, _viewModel);
                    // A false result shows a dialog that cannot be cancelled, and its OK button
                    // returns to the SR list with ClearTop.
                    if (!success)
                    {
                        //SR not found, probably deleted. Tell user it was unavailable and return to list
                        (new AlertDialog.Builder(this)).SetMessage(string.Format("SR{0} is no longer available for scheduling. Returning to the list of available SRs.", _viewModel.SRID))
                            .SetPositiveButton(Resource.String.ok, (c, d) => {
                                Intent intent = new Intent(this, typeof(MobileSchedulingActivity));
                                intent.AddFlags(ActivityFlags.ClearTop);
                                StartActivity(intent);
                            })
                            .SetCancelable(false)
                            .Create().Show();

                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    // Inputs are re-enabled after the toast so the user can retry.
                    trackErrorAndReturnToLogin(ex, "ZeroTravelActivity", "Yes_Click", 127, false, _viewModel.SRID);
                    Toast.MakeText(this, "An error has occurred. Please try again.", ToastLength.Long).Show();
                    endRefresh();
                    return;
                }
            }
            else
            {
                //Best offer is also used for confirming existing assigned SRs
                BestOfferResult res;
                if (_viewModel.reverseAuction)
                {
                    //rebids are 0 travel, amount is 0
                    res = await _msService.reverseAuctionBid(_viewModel, "0.00");
                }
                else
                {
                    res = await _msService.bestOffer(_viewModel, "0.00");
                }

                // Stored so that TravelBidConfirmationActivity can choose its message from it.
                _viewModel.bestOfferResult = res;

                // Both success kinds fall through to the navigation below; the confirmation screen
                // tells them apart.
                if (res == BestOfferResult.Success || res == BestOfferResult.SuccessNotRescheduled) //success
                {
                    //continue
                }
                else if (res == BestOfferResult.TryAgain)
                {
                    endRefresh();

                    //Could not submit bid, tell the user to try again
                    Toast.MakeText(this, "Could not submit request, please try again later.", ToastLength.Short).Show();
                    return;
                }
                else if (res == BestOfferResult.Unavailable || res == BestOfferResult.Rejected)
                {
                    string errorMessage;
                    if (res == BestOfferResult.Unavailable)
                    {
                        errorMessage = string.Format("SR{0} is no longer available for scheduling. Returning to the list of available SRs.", _viewModel.SRID);
                    }
                    else 
                    {
                        errorMessage = "Bid not accepted. Returning to the list of available SRs.";
                    }

                    (new AlertDialog.Builder(this)).SetMessage(errorMessage)
                        .SetPositiveButton(Resource.String.ok, (c, d) => {
                            Intent intent = new Intent(this, typeof(MobileSchedulingActivity));
                            intent.AddFlags(ActivityFlags.ClearTop);
                            StartActivity(intent);
                        })
                        .SetCancelable(false)
                        .Create().Show();


                    return;
                }
            }

            // zeroTravel is part of the confirmed condition on the next screen. Inputs stay
            // disabled until OnResume sees _goingToNext.
            _viewModel.zeroTravel = true;
            _goingToNext = true;
            Intent i = new Intent(this, typeof(TravelBidConfirmationActivity));
            i.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
            StartActivity(i);
        }

        private void No_Click(object sender, System.EventArgs e)
        {
            // Ignored while a Yes request is pending.
            if (refreshLayout.Refreshing)
            {
                return;
            }

            // No never calls startRefresh, so the endRefresh in OnResume only confirms that the
            // inputs are enabled.
            _goingToNext = true;
            Intent i = new Intent(this, typeof(TravelBidActivity));
            i.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
            StartActivity(i);
        }

        private void updateButtonIcon(string type, TextView icon)
        {
            IconInfo info = Common.schedulingButtons[type];
            icon.Typeface = Typeface.CreateFromAsset(Assets, info.fontPath);
            icon.Text = info.statusText;

            icon.SetTextColor(Color.ParseColor(info.hexColor));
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
        /// Both the icon and the label of each choice are clickable, so all four are toggled, and
        /// disabled ones are dimmed to half opacity.
        /// </summary>
        private void enableInputs(bool enable)
        {
            yesIcon.Clickable = enable;
            yesText.Clickable = enable;
            noIcon.Clickable = enable;
            noText.Clickable = enable;

            if (enable)
            {
                yesIcon.Alpha = 1;
                yesText.Alpha = 1;
                noIcon.Alpha = 1;
                noText.Alpha = 1;
            }
            else
            {
                yesIcon.Alpha = 0.5f;
                yesText.Alpha = 0.5f;
                noIcon.Alpha = 0.5f;
                noText.Alpha = 0.5f;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // OnResume also runs on first start, but _goingToNext is false then, so the initial
            // state is left alone.
            if (_goingToNext)
            {
                endRefresh();
                _goingToNext = false;
            }
        }
    }
}

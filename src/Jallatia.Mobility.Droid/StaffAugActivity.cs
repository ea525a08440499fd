/*
 * Lets a worker check in to and out of the service request that SRLoginService picks. OnCreate
 * loads the current state from CheckInGetSRs, wires the two buttons to CheckIn and CheckOut, and
 * calls processResults, which maps the model's status to the button and labels shown. After each
 * button call the returned model replaces _model, or the old one is kept when the call returns
 * null, and the screen is redrawn from it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.MetaData;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.StaffAugActivity")]
    public class StaffAugActivity : BaseActivity
    {
      
        /// <summary>
        /// The single source for the screen; each button handler replaces it and then calls
        /// processResults.
        /// </summary>
        private CheckInViewModel _model;
        private ServiceRequestService _requestService;
        private SRLoginService _srLoginService;
        private IDeviceSettings _Settings;

        //TextViews for labels
        private TextView lblNoSR;
        private TextView lblSRID;
        private TextView lblCheckInTime;
        
        
        //Buttons
        private ImageButton btnCheckIn;
        private ImageButton btnCheckOut;

        private TextView lblSRHeader;
        private TextView lblDateTimeHeader;
        


        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.StaffAugLayout);


            _requestService = App.Container.Get<ServiceRequestService>();
            _srLoginService = App.Container.Get<SRLoginService>();
            _Settings = App.Container.Get<DeviceSettings>();

            // Replaced by the awaited result on the next line.
            _model = new CheckInViewModel();
            
            // Awaited before the views are found and the handlers attached, so the buttons only
            // act once the state has loaded.
            _model = await _srLoginService.CheckInGetSRs();

            btnCheckIn = FindViewById<ImageButton>(Resource.Id.btnCheckIn);
            btnCheckOut = FindViewById<ImageButton>(Resource.Id.btnCheckOut);
            // Both handlers use the SRID of the current model; a null result keeps the old model,
            // and the screen is redrawn from it either way.
            btnCheckIn.Click += async (s, e) => { _model = await _srLoginService.CheckIn(_model.SRID) ?? _model; processResults(); };
            btnCheckOut.Click += async (s, e) => { _model = await _srLoginService.CheckOut(_model.SRID) ?? _model; processResults(); };

           
            lblNoSR = FindViewById<TextView>(Resource.Id.lblNoSR);
            lblSRID = FindViewById<TextView>(Resource.Id.lblSRID);
            lblCheckInTime = FindViewById<TextView>(Resource.Id.lblCheckInTime);
            lblSRHeader = FindViewById<TextView>(Resource.Id.lblSRHeader);
            lblDateTimeHeader = FindViewById<TextView>(Resource.Id.lblDateTimeHeader);



            lblNoSR.Visibility = ViewStates.Gone;



            processResults();
        }


        /// <summary>
        /// Hides both buttons and the no-SR label first, then each status shows its own set; the
        /// statuses are checked one by one, and an SRID of 0 hides the SR and time labels last,
        /// whatever the status.
        /// </summary>
        protected void processResults()
        {
            btnCheckIn.Visibility = ViewStates.Gone;
            btnCheckOut.Visibility = ViewStates.Gone;
            lblNoSR.Visibility = ViewStates.Gone;

            // checkin shows only the check-in button, and the time labels are made Invisible
            // rather than Gone so the layout keeps their space.
            if (_model.status == StaffAugStatus.checkin)
            {
                btnCheckIn.Visibility = ViewStates.Visible;
                btnCheckIn.SetBackgroundResource(Resource.Drawable.checkincs);
                //hide date/time info
                lblDateTimeHeader.Visibility = ViewStates.Invisible;
                lblCheckInTime.Visibility = ViewStates.Invisible;
                lblSRHeader.Visibility = ViewStates.Visible;
            }
            if (_model.status == StaffAugStatus.checkout)
            {
                btnCheckOut.Visibility = ViewStates.Visible;
                btnCheckOut.SetBackgroundResource(Resource.Drawable.checkout);
                lblSRHeader.Visibility = ViewStates.Visible;
                lblDateTimeHeader.Visibility = ViewStates.Visible;
                lblCheckInTime.Visibility = ViewStates.Visible;
            }
            // nosr puts the service's message into the no-SR label.
            if (_model.status == StaffAugStatus.nosr)
            {
                lblNoSR.Visibility = ViewStates.Visible;
               
                lblNoSR.Text = _model.message;


            }
            // closed shows no button; the SR header gets new layout params with a 10 px top and 5
            // px left margin, which replace any rules the header had before.
            if (_model.status == StaffAugStatus.closed)
            {
                RelativeLayout.LayoutParams rllp = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

                rllp.TopMargin = 10;
                rllp.LeftMargin = 5;

                lblSRHeader.LayoutParameters = rllp;

                lblNoSR.Visibility = ViewStates.Gone; ;
                lblSRHeader.Visibility = ViewStates.Visible;
                lblDateTimeHeader.Visibility = ViewStates.Visible ;

            }

            if (_model.SRID == 0)
            {
                lblSRHeader.Visibility = ViewStates.Invisible;
                lblSRID.Visibility = ViewStates.Invisible;
                lblDateTimeHeader.Visibility = ViewStates.Invisible;
                lblCheckInTime.Visibility = ViewStates.Invisible;

            }

            // An SRID of 0 shows empty text instead of "0".
            lblSRID.Text = _model.SRID == 0 ? "" : _model.SRID.ToString();
            lblCheckInTime.Text = _model.checkIntime;


        }






    }
}

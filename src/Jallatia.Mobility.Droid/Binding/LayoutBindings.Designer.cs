#pragma warning disable 1591

namespace Binding
{
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class TimeBreakdownListRow : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __startTimeContainer;
		Android.Widget.TextView __lblDescription;
		Android.Widget.TextView __lblTimeDescription;
		Android.Widget.TextView __lbltimeStarttime;
		Android.Widget.TextView __txtStartTime;
		Android.Widget.TextView __lbltimeEndtime;
		Android.Widget.TextView __txtEndTime;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public TimeBreakdownListRow (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public TimeBreakdownListRow (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout startTimeContainer {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.startTimeContainer, ref __startTimeContainer);
			}
		}
		
		public global::Android.Widget.TextView lblDescription {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblDescription, ref __lblDescription);
			}
		}
		
		public global::Android.Widget.TextView lblTimeDescription {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblTimeDescription, ref __lblTimeDescription);
			}
		}
		
		public global::Android.Widget.TextView lbltimeStarttime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lbltimeStarttime, ref __lbltimeStarttime);
			}
		}
		
		public global::Android.Widget.TextView txtStartTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.txtStartTime, ref __txtStartTime);
			}
		}
		
		public global::Android.Widget.TextView lbltimeEndtime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lbltimeEndtime, ref __lbltimeEndtime);
			}
		}
		
		public global::Android.Widget.TextView txtEndTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.txtEndTime, ref __txtEndTime);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class TimeBreakdownEdit : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __EditTimeContainer;
		Android.Widget.TextView __lblDescription;
		Android.Widget.EditText __txtTimeDescription;
		Android.Widget.LinearLayout __timeBreakdownLinearLayout;
		Android.Widget.RelativeLayout __startTimeContainer;
		Android.Widget.TextView __lbltimeStarttime;
		Android.Widget.EditText __txtStartTime;
		Android.Widget.RelativeLayout __endTimeContainer;
		Android.Widget.TextView __lbltimeEndtime;
		Android.Widget.EditText __txtEndTime;
		Android.Widget.LinearLayout __linearLayout1;
		Android.Widget.Button __btnTimeCancel;
		Android.Widget.Button __btnTimeSave;
		Android.Widget.Button __btnTimeDelete;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public TimeBreakdownEdit (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public TimeBreakdownEdit (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout EditTimeContainer {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.EditTimeContainer, ref __EditTimeContainer);
			}
		}
		
		public global::Android.Widget.TextView lblDescription {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblDescription, ref __lblDescription);
			}
		}
		
		public global::Android.Widget.EditText txtTimeDescription {
			get {
				return FindView<global::Android.Widget.EditText> (global::Binding.Resource.Id.txtTimeDescription, ref __txtTimeDescription);
			}
		}
		
		public global::Android.Widget.LinearLayout timeBreakdownLinearLayout {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.timeBreakdownLinearLayout, ref __timeBreakdownLinearLayout);
			}
		}
		
		public global::Android.Widget.RelativeLayout startTimeContainer {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.startTimeContainer, ref __startTimeContainer);
			}
		}
		
		public global::Android.Widget.TextView lbltimeStarttime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lbltimeStarttime, ref __lbltimeStarttime);
			}
		}
		
		public global::Android.Widget.EditText txtStartTime {
			get {
				return FindView<global::Android.Widget.EditText> (global::Binding.Resource.Id.txtStartTime, ref __txtStartTime);
			}
		}
		
		public global::Android.Widget.RelativeLayout endTimeContainer {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.endTimeContainer, ref __endTimeContainer);
			}
		}
		
		public global::Android.Widget.TextView lbltimeEndtime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lbltimeEndtime, ref __lbltimeEndtime);
			}
		}
		
		public global::Android.Widget.EditText txtEndTime {
			get {
				return FindView<global::Android.Widget.EditText> (global::Binding.Resource.Id.txtEndTime, ref __txtEndTime);
			}
		}
		
		public global::Android.Widget.LinearLayout linearLayout1 {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.linearLayout1, ref __linearLayout1);
			}
		}
		
		public global::Android.Widget.Button btnTimeCancel {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.btnTimeCancel, ref __btnTimeCancel);
			}
		}
		
		public global::Android.Widget.Button btnTimeSave {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.btnTimeSave, ref __btnTimeSave);
			}
		}
		
		public global::Android.Widget.Button btnTimeDelete {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.btnTimeDelete, ref __btnTimeDelete);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MobileSchedulingListRow : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.TextView __lblCTN;
		AndroidX.AppCompat.Widget.AppCompatTextView __closureOffloading;
		Android.Widget.TextView __lblSr;
		Android.Widget.TextView __lblShortDescription;
		Android.Widget.TextView __lblAddress3;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingListRow (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingListRow (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.TextView lblCTN {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblCTN, ref __lblCTN);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView closureOffloading {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.closureOffloading, ref __closureOffloading);
			}
		}
		
		public global::Android.Widget.TextView lblSr {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblSr, ref __lblSr);
			}
		}
		
		public global::Android.Widget.TextView lblShortDescription {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblShortDescription, ref __lblShortDescription);
			}
		}
		
		public global::Android.Widget.TextView lblAddress3 {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblAddress3, ref __lblAddress3);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MobileScheduling : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.LinearLayout __topLinearLayout;
		Google.Android.Material.Tabs.TabLayout __tabLayout;
		AndroidX.AppCompat.Widget.AppCompatTextView __searchButton;
		Android.Widget.EditText __zipCode;
		Android.Widget.Spinner __radiusSpinner;
		Android.Widget.TextView __zipCodeText;
		Android.Widget.TextView __radiusText;
		Android.Widget.ListView __MobileSchedulingListView;
		Android.Widget.ProgressBar __listLoad;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileScheduling (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileScheduling (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.LinearLayout topLinearLayout {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.topLinearLayout, ref __topLinearLayout);
			}
		}
		
		public global::Google.Android.Material.Tabs.TabLayout tabLayout {
			get {
				return FindView<global::Google.Android.Material.Tabs.TabLayout> (global::Binding.Resource.Id.tabLayout, ref __tabLayout);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView searchButton {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.searchButton, ref __searchButton);
			}
		}
		
		public global::Android.Widget.EditText zipCode {
			get {
				return FindView<global::Android.Widget.EditText> (global::Binding.Resource.Id.zipCode, ref __zipCode);
			}
		}
		
		public global::Android.Widget.Spinner radiusSpinner {
			get {
				return FindView<global::Android.Widget.Spinner> (global::Binding.Resource.Id.radiusSpinner, ref __radiusSpinner);
			}
		}
		
		public global::Android.Widget.TextView zipCodeText {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.zipCodeText, ref __zipCodeText);
			}
		}
		
		public global::Android.Widget.TextView radiusText {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.radiusText, ref __radiusText);
			}
		}
		
		public global::Android.Widget.ListView MobileSchedulingListView {
			get {
				return FindView<global::Android.Widget.ListView> (global::Binding.Resource.Id.MobileSchedulingListView, ref __MobileSchedulingListView);
			}
		}
		
		public global::Android.Widget.ProgressBar listLoad {
			get {
				return FindView<global::Android.Widget.ProgressBar> (global::Binding.Resource.Id.listLoad, ref __listLoad);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MobileSchedulingDetails : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.ListView __MobileSchedulingDetailsListView;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetails (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetails (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.ListView MobileSchedulingDetailsListView {
			get {
				return FindView<global::Android.Widget.ListView> (global::Binding.Resource.Id.MobileSchedulingDetailsListView, ref __MobileSchedulingDetailsListView);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MobileSchedulingDetailsListRow : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.TextView __lblHeader;
		Android.Widget.TextView __lblBody;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetailsListRow (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetailsListRow (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.TextView lblHeader {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblHeader, ref __lblHeader);
			}
		}
		
		public global::Android.Widget.TextView lblBody {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblBody, ref __lblBody);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MobileSchedulingDetailsFooter : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.Button __btnSchedule;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetailsFooter (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MobileSchedulingDetailsFooter (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.Button btnSchedule {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.btnSchedule, ref __btnSchedule);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class PasswordReset : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.TextView __passwordMessage;
		Android.Widget.LinearLayout __linearLayout1;
		Android.Widget.Button __passwordCancel;
		Android.Widget.Button __passwordSubmit;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public PasswordReset (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public PasswordReset (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.TextView passwordMessage {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.passwordMessage, ref __passwordMessage);
			}
		}
		
		public global::Android.Widget.LinearLayout linearLayout1 {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.linearLayout1, ref __linearLayout1);
			}
		}
		
		public global::Android.Widget.Button passwordCancel {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.passwordCancel, ref __passwordCancel);
			}
		}
		
		public global::Android.Widget.Button passwordSubmit {
			get {
				return FindView<global::Android.Widget.Button> (global::Binding.Resource.Id.passwordSubmit, ref __passwordSubmit);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class WebView : Xamarin.Android.Design.LayoutBinding
	{
		Android.Webkit.WebView __LocalWebView;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public WebView (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public WebView (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Webkit.WebView LocalWebView {
			get {
				return FindView<global::Android.Webkit.WebView> (global::Binding.Resource.Id.LocalWebView, ref __LocalWebView);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class StaffAug : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __relativeLayout1;
		Android.Widget.ImageButton __StaffAugcheckin;
		Android.Widget.ImageButton __StaffAugcheckout;
		Android.Widget.TextView __lblNotFound;
		Android.Widget.TextView __lblSRHeader;
		Android.Widget.TextView __lblSRID;
		Android.Widget.TextView __SRDateHeader;
		Android.Widget.TextView __lblCheckInTime;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public StaffAug (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public StaffAug (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout relativeLayout1 {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.relativeLayout1, ref __relativeLayout1);
			}
		}
		
		public global::Android.Widget.ImageButton StaffAugcheckin {
			get {
				return FindView<global::Android.Widget.ImageButton> (global::Binding.Resource.Id.StaffAugcheckin, ref __StaffAugcheckin);
			}
		}
		
		public global::Android.Widget.ImageButton StaffAugcheckout {
			get {
				return FindView<global::Android.Widget.ImageButton> (global::Binding.Resource.Id.StaffAugcheckout, ref __StaffAugcheckout);
			}
		}
		
		public global::Android.Widget.TextView lblNotFound {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblNotFound, ref __lblNotFound);
			}
		}
		
		public global::Android.Widget.TextView lblSRHeader {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblSRHeader, ref __lblSRHeader);
			}
		}
		
		public global::Android.Widget.TextView lblSRID {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblSRID, ref __lblSRID);
			}
		}
		
		public global::Android.Widget.TextView SRDateHeader {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.SRDateHeader, ref __SRDateHeader);
			}
		}
		
		public global::Android.Widget.TextView lblCheckInTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblCheckInTime, ref __lblCheckInTime);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class StaffAugListRow : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __startTimeContainer;
		Android.Widget.TextView __lblSR;
		Android.Widget.TextView __SRDate;
		Android.Widget.TextView __lblCheckinStarttime;
		Android.Widget.TextView __txtCheckinStartTime;
		Android.Widget.TextView __lblCheckinEndTime;
		Android.Widget.TextView __txtCheckinEndTime;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public StaffAugListRow (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public StaffAugListRow (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout startTimeContainer {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.startTimeContainer, ref __startTimeContainer);
			}
		}
		
		public global::Android.Widget.TextView lblSR {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblSR, ref __lblSR);
			}
		}
		
		public global::Android.Widget.TextView SRDate {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.SRDate, ref __SRDate);
			}
		}
		
		public global::Android.Widget.TextView lblCheckinStarttime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblCheckinStarttime, ref __lblCheckinStarttime);
			}
		}
		
		public global::Android.Widget.TextView txtCheckinStartTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.txtCheckinStartTime, ref __txtCheckinStartTime);
			}
		}
		
		public global::Android.Widget.TextView lblCheckinEndTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.lblCheckinEndTime, ref __lblCheckinEndTime);
			}
		}
		
		public global::Android.Widget.TextView txtCheckinEndTime {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.txtCheckinEndTime, ref __txtCheckinEndTime);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class SiteHistoryDetails : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.LinearLayout __linearLayout1;
		Android.Widget.TextView __scopeOfWorkLabel;
		Android.Widget.TextView __scopeOfWork;
		Android.Widget.TextView __tacSummaryNoteLabel;
		Android.Widget.TextView __tacSummaryNote;
		Android.Widget.TextView __milestonesLabel;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public SiteHistoryDetails (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public SiteHistoryDetails (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.LinearLayout linearLayout1 {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.linearLayout1, ref __linearLayout1);
			}
		}
		
		public global::Android.Widget.TextView scopeOfWorkLabel {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.scopeOfWorkLabel, ref __scopeOfWorkLabel);
			}
		}
		
		public global::Android.Widget.TextView scopeOfWork {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.scopeOfWork, ref __scopeOfWork);
			}
		}
		
		public global::Android.Widget.TextView tacSummaryNoteLabel {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.tacSummaryNoteLabel, ref __tacSummaryNoteLabel);
			}
		}
		
		public global::Android.Widget.TextView tacSummaryNote {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.tacSummaryNote, ref __tacSummaryNote);
			}
		}
		
		public global::Android.Widget.TextView milestonesLabel {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.milestonesLabel, ref __milestonesLabel);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class PushNotifications : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __relativeLayout1;
		Android.Widget.LinearLayout __linearLayout1;
		Android.Widget.LinearLayout __notificationTypesContainer;
		Android.Widget.ScrollView __scrollView1;
		Android.Widget.LinearLayout __notificationList;
		Android.Widget.LinearLayout __spinnerLinearLayout;
		Android.Widget.ProgressBar __loadingSpinner;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public PushNotifications (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public PushNotifications (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout relativeLayout1 {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.relativeLayout1, ref __relativeLayout1);
			}
		}
		
		public global::Android.Widget.LinearLayout linearLayout1 {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.linearLayout1, ref __linearLayout1);
			}
		}
		
		public global::Android.Widget.LinearLayout notificationTypesContainer {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.notificationTypesContainer, ref __notificationTypesContainer);
			}
		}
		
		public global::Android.Widget.ScrollView scrollView1 {
			get {
				return FindView<global::Android.Widget.ScrollView> (global::Binding.Resource.Id.scrollView1, ref __scrollView1);
			}
		}
		
		public global::Android.Widget.LinearLayout notificationList {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.notificationList, ref __notificationList);
			}
		}
		
		public global::Android.Widget.LinearLayout spinnerLinearLayout {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.spinnerLinearLayout, ref __spinnerLinearLayout);
			}
		}
		
		public global::Android.Widget.ProgressBar loadingSpinner {
			get {
				return FindView<global::Android.Widget.ProgressBar> (global::Binding.Resource.Id.loadingSpinner, ref __loadingSpinner);
			}
		}
	}
	
	/// <summary>Fast access to Android layout resources</summary>
	internal sealed class MilestoneDetails : Xamarin.Android.Design.LayoutBinding
	{
		Android.Widget.RelativeLayout __relativeLayout;
		AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout __refreshLayout;
		Android.Widget.LinearLayout __linearLayout;
		Android.Widget.HorizontalScrollView __samplePhotosScroll;
		Android.Widget.LinearLayout __samplePhotos;
		AndroidX.ConstraintLayout.Widget.ConstraintLayout __topSection;
		AndroidX.AppCompat.Widget.AppCompatTextView __milestoneStatus;
		Android.Widget.TextView __milestoneName;
		Android.Widget.TextView __expectedDuration;
		Android.Widget.TextView __installGuideLink;
		Android.Views.View __separator1;
		Android.Widget.TextView __additionalNote;
		Android.Views.View __separator2;
		Android.Webkit.WebView __milestoneDirections;
		Android.Views.View __separator3;
		Android.Widget.LinearLayout __customFields;
		AndroidX.ConstraintLayout.Widget.ConstraintLayout __bottomSection;
		AndroidX.AppCompat.Widget.AppCompatTextView __writeNoteIcon;
		AndroidX.AppCompat.Widget.AppCompatTextView __submitIcon;
		AndroidX.AppCompat.Widget.AppCompatTextView __placeOnHoldIcon;
		Android.Widget.TextView __writeNoteText;
		Android.Widget.TextView __submitText;
		Android.Widget.TextView __placeOnHoldText;
		Android.Views.View __enlargeOverlay;
		
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MilestoneDetails (global::Android.App.Activity? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		[global::Android.Runtime.PreserveAttribute (Conditional = true)]
		public MilestoneDetails (global::Android.Views.View? client, global::Xamarin.Android.Design.OnLayoutItemNotFoundHandler? itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
		{
		}
		public global::Android.Widget.RelativeLayout relativeLayout {
			get {
				return FindView<global::Android.Widget.RelativeLayout> (global::Binding.Resource.Id.relativeLayout, ref __relativeLayout);
			}
		}
		
		public global::AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout refreshLayout {
			get {
				return FindView<global::AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout> (global::Binding.Resource.Id.refreshLayout, ref __refreshLayout);
			}
		}
		
		public global::Android.Widget.LinearLayout linearLayout {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.linearLayout, ref __linearLayout);
			}
		}
		
		public global::Android.Widget.HorizontalScrollView samplePhotosScroll {
			get {
				return FindView<global::Android.Widget.HorizontalScrollView> (global::Binding.Resource.Id.samplePhotosScroll, ref __samplePhotosScroll);
			}
		}
		
		public global::Android.Widget.LinearLayout samplePhotos {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.samplePhotos, ref __samplePhotos);
			}
		}
		
		public global::AndroidX.ConstraintLayout.Widget.ConstraintLayout topSection {
			get {
				return FindView<global::AndroidX.ConstraintLayout.Widget.ConstraintLayout> (global::Binding.Resource.Id.topSection, ref __topSection);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView milestoneStatus {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.milestoneStatus, ref __milestoneStatus);
			}
		}
		
		public global::Android.Widget.TextView milestoneName {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.milestoneName, ref __milestoneName);
			}
		}
		
		public global::Android.Widget.TextView expectedDuration {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.expectedDuration, ref __expectedDuration);
			}
		}
		
		public global::Android.Widget.TextView installGuideLink {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.installGuideLink, ref __installGuideLink);
			}
		}
		
		public global::Android.Views.View separator1 {
			get {
				return FindView<global::Android.Views.View> (global::Binding.Resource.Id.separator1, ref __separator1);
			}
		}
		
		public global::Android.Widget.TextView additionalNote {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.additionalNote, ref __additionalNote);
			}
		}
		
		public global::Android.Views.View separator2 {
			get {
				return FindView<global::Android.Views.View> (global::Binding.Resource.Id.separator2, ref __separator2);
			}
		}
		
		public global::Android.Webkit.WebView milestoneDirections {
			get {
				return FindView<global::Android.Webkit.WebView> (global::Binding.Resource.Id.milestoneDirections, ref __milestoneDirections);
			}
		}
		
		public global::Android.Views.View separator3 {
			get {
				return FindView<global::Android.Views.View> (global::Binding.Resource.Id.separator3, ref __separator3);
			}
		}
		
		public global::Android.Widget.LinearLayout customFields {
			get {
				return FindView<global::Android.Widget.LinearLayout> (global::Binding.Resource.Id.customFields, ref __customFields);
			}
		}
		
		public global::AndroidX.ConstraintLayout.Widget.ConstraintLayout bottomSection {
			get {
				return FindView<global::AndroidX.ConstraintLayout.Widget.ConstraintLayout> (global::Binding.Resource.Id.bottomSection, ref __bottomSection);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView writeNoteIcon {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.writeNoteIcon, ref __writeNoteIcon);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView submitIcon {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.submitIcon, ref __submitIcon);
			}
		}
		
		public global::AndroidX.AppCompat.Widget.AppCompatTextView placeOnHoldIcon {
			get {
				return FindView<global::AndroidX.AppCompat.Widget.AppCompatTextView> (global::Binding.Resource.Id.placeOnHoldIcon, ref __placeOnHoldIcon);
			}
		}
		
		public global::Android.Widget.TextView writeNoteText {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.writeNoteText, ref __writeNoteText);
			}
		}
		
		public global::Android.Widget.TextView submitText {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.submitText, ref __submitText);
			}
		}
		
		public global::Android.Widget.TextView placeOnHoldText {
			get {
				return FindView<global::Android.Widget.TextView> (global::Binding.Resource.Id.placeOnHoldText, ref __placeOnHoldText);
			}
		}
		
		public global::Android.Views.View enlargeOverlay {
			get {
				return FindView<global::Android.Views.View> (global::Binding.Resource.Id.enlargeOverlay, ref __enlargeOverlay);
			}
		}
	}
}
#pragma warning restore 1591

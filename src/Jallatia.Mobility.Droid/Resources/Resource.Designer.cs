#pragma warning disable 1591

namespace Jallatia.Mobility.Droid {
	
	
	/// <summary>
	///  Aapt-generated resource placeholder file for Mono Android.
	/// </summary>
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f060000
			public const int colorPrimary = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int colorPrimaryDark = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int colorTextBlack = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int jallatia_dark_orange = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int jallatia_navy = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int jallatia_orange = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int jallatiablue = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int jallatialightblue = 2131099655;
			
			// aapt resource value: 0x7f060008
			public const int jallatiamediumblue = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int primary = 2131099657;
			
			// aapt resource value: 0x7f060057
			public const int refresh_1 = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int refresh_2 = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int refresh_3 = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public const int sb_accent = 2131099738;
			
			// aapt resource value: 0x7f06005b
			public const int sb_accent2 = 2131099739;
			
			// aapt resource value: 0x7f06005c
			public const int sb_primary = 2131099740;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f080000
			public const int camera = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int checkbox_off_background = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int checkbox_on_background = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int checkincs = 2131230723;
			
			// aapt resource value: 0x7f080004
			public const int checkout = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int circle_bg = 2131230725;
			
			// aapt resource value: 0x7f080006
			public const int DM_Icon_White_HourGlass = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int ic_call = 2131230727;
			
			// aapt resource value: 0x7f080008
			public const int ic_call_black_24dp = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int ic_menu = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int ic_time_balance = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int ic_timer_black_24dp = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int list_white = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int Moreoptions = 2131230733;
			
			// aapt resource value: 0x7f08000e
			public const int rounded_white_box = 2131230734;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f0a0000
			public const int actionLayout = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int actionsContainer = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int additionalNote = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int addressLink = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int addToCalButton = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int AddToCalendar = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int approvedDateValue = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int ArrivingAfter = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int bottomSection = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int btn_addPhoto = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int btn_deletePhoto = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int btn_ms_submit = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int btn_submit = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int btnAddDeliverable = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int btnAdditionalPhoto = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int btnCheckIn = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int btnCheckOut = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int btnETASubmit = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int btnLogin = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int btnNotificationButton = 2131361811;
			
			// aapt resource value: 0x7f0a0014
			public const int btnSchedule = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int btnSRLogin = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int btnSubmit = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int btnTimeCancel = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int btnTimeDelete = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int btnTimeSave = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int btnViewDeliverables = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int buttonIcon = 2131361819;
			
			// aapt resource value: 0x7f0a001c
			public const int buttonLayout = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int buttonText = 2131361821;
			
			// aapt resource value: 0x7f0a001e
			public const int calendarIcon = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int calendarLayout = 2131361823;
			
			// aapt resource value: 0x7f0a0020
			public const int calendarText = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int callbackCancel = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int CallbackOptions = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int callbackSubmit = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int callbackWWCancel = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int callbackWWHeader = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int callbackWWLabel = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int callbackWWPhone = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int callbackWWSubmit = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int cbQuickLogin = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int CheckBoxRememberMe = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int closureOffloading = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int customFields = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int customFieldsLayout = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int dataLayout = 2131361838;
			
			// aapt resource value: 0x7f0a002f
			public const int dataTabs = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int date = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int date1 = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int dateTimeLinearLayout = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int dateTimeTable = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int deleteImg = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int deliverableDetailsInstructions = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int deliverableDetailsSubmit = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int DeliverablelistLoad = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int deliverableNoteEntry = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int DeliverablesListView = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int detailsDataLayout = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int directions = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int drawer_layout = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int dynamicButtonLayout = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int EditTimeContainer = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int empty = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int emptyList = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int emptySite = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int endTimeContainer = 2131361858;
			
			// aapt resource value: 0x7f0a0043
			public const int enlargeOverlay = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int eta = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int etaButton = 2131361861;
			
			// aapt resource value: 0x7f0a0046
			public const int etaIcon = 2131361862;
			
			// aapt resource value: 0x7f0a0047
			public const int etEndTime = 2131361863;
			
			// aapt resource value: 0x7f0a0048
			public const int etPassword = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int etUsername = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int expectedDuration = 2131361866;
			
			// aapt resource value: 0x7f0a004b
			public const int imgDeliverableStatus = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int installGuide = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int installGuideLink = 2131361869;
			
			// aapt resource value: 0x7f0a004e
			public const int instructions = 2131361870;
			
			// aapt resource value: 0x7f0a004f
			public const int lblAddress3 = 2131361871;
			
			// aapt resource value: 0x7f0a0050
			public const int lblApprovedDate = 2131361872;
			
			// aapt resource value: 0x7f0a0051
			public const int lblArrivingAfter = 2131361873;
			
			// aapt resource value: 0x7f0a0052
			public const int lblBody = 2131361874;
			
			// aapt resource value: 0x7f0a0053
			public const int lblCheckinEndTime = 2131361875;
			
			// aapt resource value: 0x7f0a0054
			public const int lblCheckinStarttime = 2131361876;
			
			// aapt resource value: 0x7f0a0055
			public const int lblCheckInTime = 2131361877;
			
			// aapt resource value: 0x7f0a0056
			public const int lblCTN = 2131361878;
			
			// aapt resource value: 0x7f0a0057
			public const int lblDateTime = 2131361879;
			
			// aapt resource value: 0x7f0a0058
			public const int lblDateTimeHeader = 2131361880;
			
			// aapt resource value: 0x7f0a0059
			public const int lblDeliverableName = 2131361881;
			
			// aapt resource value: 0x7f0a005a
			public const int lblDescription = 2131361882;
			
			// aapt resource value: 0x7f0a005b
			public const int lblETA = 2131361883;
			
			// aapt resource value: 0x7f0a005c
			public const int lblHeader = 2131361884;
			
			// aapt resource value: 0x7f0a005d
			public const int lblIdentifier1 = 2131361885;
			
			// aapt resource value: 0x7f0a005e
			public const int lblIdentifier2 = 2131361886;
			
			// aapt resource value: 0x7f0a005f
			public const int lblNoSR = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int lblNotFound = 2131361888;
			
			// aapt resource value: 0x7f0a0061
			public const int lblNotGoing = 2131361889;
			
			// aapt resource value: 0x7f0a0062
			public const int lblOnTime = 2131361890;
			
			// aapt resource value: 0x7f0a0063
			public const int lblOnTimeText = 2131361891;
			
			// aapt resource value: 0x7f0a0064
			public const int lblOnWay = 2131361892;
			
			// aapt resource value: 0x7f0a0065
			public const int lblRequiredOrScope = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int lblShortDescription = 2131361894;
			
			// aapt resource value: 0x7f0a0067
			public const int lblSR = 2131361895;
			
			// aapt resource value: 0x7f0a0068
			public const int lblSr = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int lblSRHeader = 2131361897;
			
			// aapt resource value: 0x7f0a006a
			public const int lblSRID = 2131361898;
			
			// aapt resource value: 0x7f0a006b
			public const int lblSRLogin = 2131361899;
			
			// aapt resource value: 0x7f0a006c
			public const int lblTimeDescription = 2131361900;
			
			// aapt resource value: 0x7f0a006d
			public const int lbltimeEndtime = 2131361901;
			
			// aapt resource value: 0x7f0a006e
			public const int lbltimeStarttime = 2131361902;
			
			// aapt resource value: 0x7f0a006f
			public const int left_drawer = 2131361903;
			
			// aapt resource value: 0x7f0a0070
			public const int linearLayout = 2131361904;
			
			// aapt resource value: 0x7f0a0071
			public const int linearLayout1 = 2131361905;
			
			// aapt resource value: 0x7f0a0072
			public const int List = 2131361906;
			
			// aapt resource value: 0x7f0a0073
			public const int listLoad = 2131361907;
			
			// aapt resource value: 0x7f0a0074
			public const int listView = 2131361908;
			
			// aapt resource value: 0x7f0a0075
			public const int LoadingSpinner = 2131361909;
			
			// aapt resource value: 0x7f0a0076
			public const int loadingSpinner = 2131361910;
			
			// aapt resource value: 0x7f0a0077
			public const int LocalWebView = 2131361911;
			
			// aapt resource value: 0x7f0a0078
			public const int login = 2131361912;
			
			// aapt resource value: 0x7f0a0079
			public const int loginButton = 2131361913;
			
			// aapt resource value: 0x7f0a007a
			public const int loginError = 2131361914;
			
			// aapt resource value: 0x7f0a007b
			public const int loginIcon = 2131361915;
			
			// aapt resource value: 0x7f0a007c
			public const int logo = 2131361916;
			
			// aapt resource value: 0x7f0a007d
			public const int milestoneDetailsDirections1 = 2131361917;
			
			// aapt resource value: 0x7f0a007e
			public const int milestoneDetailsExpectedDuration = 2131361918;
			
			// aapt resource value: 0x7f0a007f
			public const int milestoneDetailsName = 2131361919;
			
			// aapt resource value: 0x7f0a0080
			public const int milestoneDetailsRelativeLayout = 2131361920;
			
			// aapt resource value: 0x7f0a0081
			public const int milestoneDetailsSeparator3 = 2131361921;
			
			// aapt resource value: 0x7f0a0082
			public const int milestoneDetailsSeparator4 = 2131361922;
			
			// aapt resource value: 0x7f0a0083
			public const int milestoneDetailsStatus = 2131361923;
			
			// aapt resource value: 0x7f0a0084
			public const int milestoneDirections = 2131361924;
			
			// aapt resource value: 0x7f0a0085
			public const int milestoneList = 2131361925;
			
			// aapt resource value: 0x7f0a0086
			public const int milestoneName = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int milestonesLabel = 2131361927;
			
			// aapt resource value: 0x7f0a0088
			public const int MilestoneStatus = 2131361928;
			
			// aapt resource value: 0x7f0a0089
			public const int milestoneStatus = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int milestoneStatusLayout = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int MobileSchedulingDetailsListView = 2131361931;
			
			// aapt resource value: 0x7f0a008c
			public const int MobileSchedulingListView = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int navFrameLayout = 2131361933;
			
			// aapt resource value: 0x7f0a008e
			public const int nextIcon = 2131361934;
			
			// aapt resource value: 0x7f0a008f
			public const int nextText = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int no = 2131361936;
			
			// aapt resource value: 0x7f0a0091
			public const int noIcon = 2131361937;
			
			// aapt resource value: 0x7f0a0092
			public const int notesValue = 2131361938;
			
			// aapt resource value: 0x7f0a0093
			public const int noteText = 2131361939;
			
			// aapt resource value: 0x7f0a0094
			public const int noText = 2131361940;
			
			// aapt resource value: 0x7f0a0095
			public const int NotGoing = 2131361941;
			
			// aapt resource value: 0x7f0a0096
			public const int notification = 2131361942;
			
			// aapt resource value: 0x7f0a0097
			public const int notification_container = 2131361943;
			
			// aapt resource value: 0x7f0a0098
			public const int notificationList = 2131361944;
			
			// aapt resource value: 0x7f0a0099
			public const int notifications = 2131361945;
			
			// aapt resource value: 0x7f0a009a
			public const int notificationsList = 2131361946;
			
			// aapt resource value: 0x7f0a009b
			public const int notificationTypesContainer = 2131361947;
			
			// aapt resource value: 0x7f0a009c
			public const int Ontime = 2131361948;
			
			// aapt resource value: 0x7f0a009d
			public const int OnWay = 2131361949;
			
			// aapt resource value: 0x7f0a009e
			public const int openMapButton = 2131361950;
			
			// aapt resource value: 0x7f0a009f
			public const int passwordCancel = 2131361951;
			
			// aapt resource value: 0x7f0a00a0
			public const int passwordMessage = 2131361952;
			
			// aapt resource value: 0x7f0a00a1
			public const int passwordSubmit = 2131361953;
			
			// aapt resource value: 0x7f0a00a2
			public const int phoneNumberField = 2131361954;
			
			// aapt resource value: 0x7f0a00a3
			public const int PhotoContainer = 2131361955;
			
			// aapt resource value: 0x7f0a00a4
			public const int photoImageView = 2131361956;
			
			// aapt resource value: 0x7f0a00a5
			public const int photoList = 2131361957;
			
			// aapt resource value: 0x7f0a00a6
			public const int PhotoScroll = 2131361958;
			
			// aapt resource value: 0x7f0a00a7
			public const int placeOnHoldIcon = 2131361959;
			
			// aapt resource value: 0x7f0a00a8
			public const int placeOnHoldText = 2131361960;
			
			// aapt resource value: 0x7f0a00a9
			public const int previousNotes = 2131361961;
			
			// aapt resource value: 0x7f0a00aa
			public const int primaryLayout = 2131361962;
			
			// aapt resource value: 0x7f0a00ab
			public const int pushNotificationsButton = 2131361963;
			
			// aapt resource value: 0x7f0a00ac
			public const int question = 2131361964;
			
			// aapt resource value: 0x7f0a00ad
			public const int question1 = 2131361965;
			
			// aapt resource value: 0x7f0a00ae
			public const int question2 = 2131361966;
			
			// aapt resource value: 0x7f0a00af
			public const int radiusSpinner = 2131361967;
			
			// aapt resource value: 0x7f0a00b0
			public const int radiusText = 2131361968;
			
			// aapt resource value: 0x7f0a00b1
			public const int refreshLayout = 2131361969;
			
			// aapt resource value: 0x7f0a00b2
			public const int rejectionReason = 2131361970;
			
			// aapt resource value: 0x7f0a00b3
			public const int relativeLayout = 2131361971;
			
			// aapt resource value: 0x7f0a00b4
			public const int relativeLayout1 = 2131361972;
			
			// aapt resource value: 0x7f0a00b5
			public const int relativeLayoutOptions1 = 2131361973;
			
			// aapt resource value: 0x7f0a00b6
			public const int relativeLayoutOptions2 = 2131361974;
			
			// aapt resource value: 0x7f0a00b7
			public const int RequestsListView = 2131361975;
			
			// aapt resource value: 0x7f0a00b8
			public const int samplePhotos = 2131361976;
			
			// aapt resource value: 0x7f0a00b9
			public const int samplePhotosScroll = 2131361977;
			
			// aapt resource value: 0x7f0a00ba
			public const int scanningPrompt = 2131361978;
			
			// aapt resource value: 0x7f0a00bb
			public const int schedulingReminders = 2131361979;
			
			// aapt resource value: 0x7f0a00bc
			public const int scopeOfWork = 2131361980;
			
			// aapt resource value: 0x7f0a00bd
			public const int scopeOfWorkLabel = 2131361981;
			
			// aapt resource value: 0x7f0a00be
			public const int scrollView1 = 2131361982;
			
			// aapt resource value: 0x7f0a00bf
			public const int scrollviewLayout = 2131361983;
			
			// aapt resource value: 0x7f0a00c0
			public const int searchButton = 2131361984;
			
			// aapt resource value: 0x7f0a00c1
			public const int separator1 = 2131361985;
			
			// aapt resource value: 0x7f0a00c2
			public const int separator2 = 2131361986;
			
			// aapt resource value: 0x7f0a00c3
			public const int separator3 = 2131361987;
			
			// aapt resource value: 0x7f0a00c4
			public const int siteHistory = 2131361988;
			
			// aapt resource value: 0x7f0a00c5
			public const int siteHistoryButton = 2131361989;
			
			// aapt resource value: 0x7f0a00c6
			public const int siteHistoryList = 2131361990;
			
			// aapt resource value: 0x7f0a00c7
			public const int spinnerLinearLayout = 2131361991;
			
			// aapt resource value: 0x7f0a00c8
			public const int spinnerTextLinearLayout = 2131361992;
			
			// aapt resource value: 0x7f0a00c9
			public const int SRDate = 2131361993;
			
			// aapt resource value: 0x7f0a00ca
			public const int SRDateHeader = 2131361994;
			
			// aapt resource value: 0x7f0a00cb
			public const int srDivider3 = 2131361995;
			
			// aapt resource value: 0x7f0a00cc
			public const int srHeaderContainer = 2131361996;
			
			// aapt resource value: 0x7f0a00cd
			public const int StaffAugcheckin = 2131361997;
			
			// aapt resource value: 0x7f0a00ce
			public const int StaffAugcheckout = 2131361998;
			
			// aapt resource value: 0x7f0a00cf
			public const int startTimeContainer = 2131361999;
			
			// aapt resource value: 0x7f0a00d0
			public const int submissionNote = 2131362000;
			
			// aapt resource value: 0x7f0a00d1
			public const int submitIcon = 2131362001;
			
			// aapt resource value: 0x7f0a00d2
			public const int submitText = 2131362002;
			
			// aapt resource value: 0x7f0a00d3
			public const int swipeRefresh = 2131362003;
			
			// aapt resource value: 0x7f0a00d4
			public const int swtArrivingAfter = 2131362004;
			
			// aapt resource value: 0x7f0a00d5
			public const int swtEnroute = 2131362005;
			
			// aapt resource value: 0x7f0a00d6
			public const int swtNotGoing = 2131362006;
			
			// aapt resource value: 0x7f0a00d7
			public const int swtOntime = 2131362007;
			
			// aapt resource value: 0x7f0a00d8
			public const int tabLayout = 2131362008;
			
			// aapt resource value: 0x7f0a00d9
			public const int tabsContainer = 2131362009;
			
			// aapt resource value: 0x7f0a00da
			public const int tacSummaryNote = 2131362010;
			
			// aapt resource value: 0x7f0a00db
			public const int tacSummaryNoteLabel = 2131362011;
			
			// aapt resource value: 0x7f0a00dc
			public const int text_rejection_reason = 2131362012;
			
			// aapt resource value: 0x7f0a00dd
			public const int TextContainer = 2131362013;
			
			// aapt resource value: 0x7f0a00de
			public const int textView1 = 2131362014;
			
			// aapt resource value: 0x7f0a00df
			public const int textView2 = 2131362015;
			
			// aapt resource value: 0x7f0a00e0
			public const int time = 2131362016;
			
			// aapt resource value: 0x7f0a00e1
			public const int timeBreakdownLinearLayout = 2131362017;
			
			// aapt resource value: 0x7f0a00e2
			public const int TimeBreakdownList = 2131362018;
			
			// aapt resource value: 0x7f0a00e3
			public const int TimeBreakdownListView = 2131362019;
			
			// aapt resource value: 0x7f0a00e4
			public const int timeLoad = 2131362020;
			
			// aapt resource value: 0x7f0a00e5
			public const int topLinearLayout = 2131362021;
			
			// aapt resource value: 0x7f0a00e6
			public const int topSection = 2131362022;
			
			// aapt resource value: 0x7f0a00e7
			public const int topText = 2131362023;
			
			// aapt resource value: 0x7f0a00e8
			public const int travelBid = 2131362024;
			
			// aapt resource value: 0x7f0a00e9
			public const int txtCheckinEndTime = 2131362025;
			
			// aapt resource value: 0x7f0a00ea
			public const int txtCheckinStartTime = 2131362026;
			
			// aapt resource value: 0x7f0a00eb
			public const int txtEndTime = 2131362027;
			
			// aapt resource value: 0x7f0a00ec
			public const int txtLoginFail = 2131362028;
			
			// aapt resource value: 0x7f0a00ed
			public const int txtnotificationmessage = 2131362029;
			
			// aapt resource value: 0x7f0a00ee
			public const int txtPassword = 2131362030;
			
			// aapt resource value: 0x7f0a00ef
			public const int txtStartTime = 2131362031;
			
			// aapt resource value: 0x7f0a00f0
			public const int txtTimeDescription = 2131362032;
			
			// aapt resource value: 0x7f0a00f1
			public const int txtUsername = 2131362033;
			
			// aapt resource value: 0x7f0a00f2
			public const int viewDeliverablesButton = 2131362034;
			
			// aapt resource value: 0x7f0a00f3
			public const int viewInstallGuideButton = 2131362035;
			
			// aapt resource value: 0x7f0a00f4
			public const int webView = 2131362036;
			
			// aapt resource value: 0x7f0a00f5
			public const int writeNoteIcon = 2131362037;
			
			// aapt resource value: 0x7f0a00f6
			public const int writeNoteText = 2131362038;
			
			// aapt resource value: 0x7f0a00f7
			public const int yes = 2131362039;
			
			// aapt resource value: 0x7f0a00f8
			public const int yesIcon = 2131362040;
			
			// aapt resource value: 0x7f0a00f9
			public const int yesNo = 2131362041;
			
			// aapt resource value: 0x7f0a00fa
			public const int yesText = 2131362042;
			
			// aapt resource value: 0x7f0a00fb
			public const int zipCode = 2131362043;
			
			// aapt resource value: 0x7f0a00fc
			public const int zipCodeText = 2131362044;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f0b0000
			public const int abc_config_activityDefaultDur = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int abc_config_activityShortDur = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int app_bar_elevation_anim_duration = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int bottom_sheet_slide_duration = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int cancel_button_image_alpha = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int config_tooltipAnimTime = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int design_snackbar_text_max_lines = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int design_tab_indicator_anim_duration_ms = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int google_play_services_version = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int hide_password_duration = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int ib_anim_slide_duration = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int instabug_icon_lang_rotation = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int mtrl_btn_anim_delay_ms = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int mtrl_btn_anim_duration_ms = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public const int mtrl_chip_anim_duration = 2131427342;
			
			// aapt resource value: 0x7f0b000f
			public const int mtrl_tab_indicator_anim_duration_ms = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int show_password_duration = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int status_bar_notification_info_maxnum = 2131427345;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Interpolator {
			
			// aapt resource value: 0x7f0c0000
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131492865;
			
			// aapt resource value: 0x7f0c0002
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131492866;
			
			// aapt resource value: 0x7f0c0003
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131492867;
			
			// aapt resource value: 0x7f0c0004
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131492868;
			
			// aapt resource value: 0x7f0c0005
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131492869;
			
			// aapt resource value: 0x7f0c0006
			public const int fast_out_slow_in = 2131492870;
			
			// aapt resource value: 0x7f0c0007
			public const int mtrl_fast_out_linear_in = 2131492871;
			
			// aapt resource value: 0x7f0c0008
			public const int mtrl_fast_out_slow_in = 2131492872;
			
			// aapt resource value: 0x7f0c0009
			public const int mtrl_linear = 2131492873;
			
			// aapt resource value: 0x7f0c000a
			public const int mtrl_linear_out_slow_in = 2131492874;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0d0000
			public const int abc_action_bar_title_item = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int abc_action_bar_up_container = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int abc_action_menu_item_layout = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int abc_action_menu_layout = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int abc_action_mode_bar = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int abc_action_mode_close_item_material = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int abc_activity_chooser_view = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int abc_activity_chooser_view_list_item = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int abc_alert_dialog_button_bar_material = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int abc_alert_dialog_material = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int abc_alert_dialog_title_material = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int abc_cascading_menu_item_layout = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int abc_dialog_title_material = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int abc_expanded_menu_layout = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int abc_list_menu_item_checkbox = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int abc_list_menu_item_icon = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int abc_list_menu_item_layout = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int abc_list_menu_item_radio = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int abc_popup_menu_header_item_layout = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int abc_popup_menu_item_layout = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int abc_screen_content_include = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int abc_screen_simple = 2131558421;
			
			// aapt resource value: 0x7f0d0016
			public const int abc_screen_simple_overlay_action_mode = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int abc_screen_toolbar = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int abc_search_dropdown_item_icons_2line = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int abc_search_view = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int abc_select_dialog_material = 2131558426;
			
			// aapt resource value: 0x7f0d001b
			public const int abc_tooltip = 2131558427;
			
			// aapt resource value: 0x7f0d001c
			public const int browser_actions_context_menu_page = 2131558428;
			
			// aapt resource value: 0x7f0d001d
			public const int browser_actions_context_menu_row = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int CallbackRequest = 2131558430;
			
			// aapt resource value: 0x7f0d001f
			public const int CallbackWindowWatcherRequest = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int custom_dialog = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int DeletePhotoButton = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int DeliverableDetails = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int DeliverableNote = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int DeliverablePhotoRow = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int DeliverablePreviousNotes = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int Deliverables = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int DeliverablesListRow = 2131558439;
			
			// aapt resource value: 0x7f0d0028
			public const int design_bottom_navigation_item = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int design_bottom_sheet_dialog = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int design_layout_snackbar = 2131558442;
			
			// aapt resource value: 0x7f0d002b
			public const int design_layout_snackbar_include = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int design_layout_tab_icon = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int design_layout_tab_text = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int design_menu_item_action_area = 2131558446;
			
			// aapt resource value: 0x7f0d002f
			public const int design_navigation_item = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int design_navigation_item_header = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int design_navigation_item_separator = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int design_navigation_item_subheader = 2131558450;
			
			// aapt resource value: 0x7f0d0033
			public const int design_navigation_menu = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int design_navigation_menu_item = 2131558452;
			
			// aapt resource value: 0x7f0d0035
			public const int design_text_input_password_icon = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int drawer_list_item = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int FingerprintAuth = 2131558455;
			
			// aapt resource value: 0x7f0d0038
			public const int ib_bug_activity_bug_reporting = 2131558456;
			
			// aapt resource value: 0x7f0d0039
			public const int ib_bug_attachments_action_bar = 2131558457;
			
			// aapt resource value: 0x7f0d003a
			public const int ib_bug_fragment_annotation = 2131558458;
			
			// aapt resource value: 0x7f0d003c
			public const int ib_bug_fragment_repro_steps_list = 2131558460;
			
			// aapt resource value: 0x7f0d003b
			public const int ib_bug_fragment_repro_step_preview = 2131558459;
			
			// aapt resource value: 0x7f0d003d
			public const int ib_bug_item_edittext = 2131558461;
			
			// aapt resource value: 0x7f0d003e
			public const int ib_bug_lyt_attachment_image = 2131558462;
			
			// aapt resource value: 0x7f0d003f
			public const int ib_bug_lyt_attachment_video = 2131558463;
			
			// aapt resource value: 0x7f0d0040
			public const int ib_bug_lyt_dialog_toolbar = 2131558464;
			
			// aapt resource value: 0x7f0d0041
			public const int ib_bug_lyt_extra_field = 2131558465;
			
			// aapt resource value: 0x7f0d0042
			public const int ib_bug_lyt_extra_fields = 2131558466;
			
			// aapt resource value: 0x7f0d0043
			public const int ib_bug_lyt_thanks = 2131558467;
			
			// aapt resource value: 0x7f0d0044
			public const int ib_bug_repro_steps_item = 2131558468;
			
			// aapt resource value: 0x7f0d0045
			public const int ib_bug_vertical_separator = 2131558469;
			
			// aapt resource value: 0x7f0d0046
			public const int ib_core_lyt_dialog_fragment = 2131558470;
			
			// aapt resource value: 0x7f0d0047
			public const int ib_core_lyt_onboarding_activity = 2131558471;
			
			// aapt resource value: 0x7f0d0048
			public const int ib_core_lyt_onboarding_pager_fragment = 2131558472;
			
			// aapt resource value: 0x7f0d0049
			public const int ib_dialog_list_item = 2131558473;
			
			// aapt resource value: 0x7f0d004a
			public const int ib_fr_add_comment_fragment = 2131558474;
			
			// aapt resource value: 0x7f0d004b
			public const int ib_fr_completed_features_layout = 2131558475;
			
			// aapt resource value: 0x7f0d004c
			public const int ib_fr_feature_request_details_header = 2131558476;
			
			// aapt resource value: 0x7f0d004d
			public const int ib_fr_feature_request_item = 2131558477;
			
			// aapt resource value: 0x7f0d004e
			public const int ib_fr_features_details_fragment = 2131558478;
			
			// aapt resource value: 0x7f0d004f
			public const int ib_fr_features_list_empty_layout = 2131558479;
			
			// aapt resource value: 0x7f0d0050
			public const int ib_fr_features_list_error_layout = 2131558480;
			
			// aapt resource value: 0x7f0d0051
			public const int ib_fr_features_list_fragment = 2131558481;
			
			// aapt resource value: 0x7f0d0052
			public const int ib_fr_features_main_fragment = 2131558482;
			
			// aapt resource value: 0x7f0d0053
			public const int ib_fr_features_request_list = 2131558483;
			
			// aapt resource value: 0x7f0d0054
			public const int ib_fr_insta_toast_include = 2131558484;
			
			// aapt resource value: 0x7f0d0055
			public const int ib_fr_insta_toast_layout = 2131558485;
			
			// aapt resource value: 0x7f0d0056
			public const int ib_fr_item_admin_comment = 2131558486;
			
			// aapt resource value: 0x7f0d0057
			public const int ib_fr_item_comment = 2131558487;
			
			// aapt resource value: 0x7f0d0058
			public const int ib_fr_item_status_change = 2131558488;
			
			// aapt resource value: 0x7f0d0059
			public const int ib_fr_layout_comment_count = 2131558489;
			
			// aapt resource value: 0x7f0d005a
			public const int ib_fr_layout_no_comments = 2131558490;
			
			// aapt resource value: 0x7f0d005b
			public const int ib_fr_new_feature_fragment = 2131558491;
			
			// aapt resource value: 0x7f0d005c
			public const int ib_fr_powered_by_instabug_layout = 2131558492;
			
			// aapt resource value: 0x7f0d005d
			public const int ib_fr_progress_dialog_layout = 2131558493;
			
			// aapt resource value: 0x7f0d005e
			public const int ib_fr_pull_to_refresh_footer_view = 2131558494;
			
			// aapt resource value: 0x7f0d005f
			public const int ib_fr_pull_to_refresh_header_view = 2131558495;
			
			// aapt resource value: 0x7f0d0060
			public const int ib_fr_sort_bar_layout = 2131558496;
			
			// aapt resource value: 0x7f0d0061
			public const int ib_fr_thanks_dialog = 2131558497;
			
			// aapt resource value: 0x7f0d0062
			public const int ib_fr_toolbar_action_icon_view = 2131558498;
			
			// aapt resource value: 0x7f0d0063
			public const int ib_fr_toolbar_action_text_view = 2131558499;
			
			// aapt resource value: 0x7f0d0064
			public const int ib_fr_toolbar_action_vote_button = 2131558500;
			
			// aapt resource value: 0x7f0d0065
			public const int ib_fr_toolbar_fragment = 2131558501;
			
			// aapt resource value: 0x7f0d0066
			public const int ib_fr_toolbar_layout = 2131558502;
			
			// aapt resource value: 0x7f0d0067
			public const int ib_fr_toolbar_search_layout = 2131558503;
			
			// aapt resource value: 0x7f0d0068
			public const int ib_fr_view_separator = 2131558504;
			
			// aapt resource value: 0x7f0d0069
			public const int ib_frgament_reporting_layout = 2131558505;
			
			// aapt resource value: 0x7f0d006a
			public const int ib_lyt_activity_dialog = 2131558506;
			
			// aapt resource value: 0x7f0d006b
			public const int ib_view_edittext_phonenumber = 2131558507;
			
			// aapt resource value: 0x7f0d006c
			public const int instabug_activity = 2131558508;
			
			// aapt resource value: 0x7f0d006d
			public const int instabug_alert_dialog = 2131558509;
			
			// aapt resource value: 0x7f0d006e
			public const int instabug_annotation_view = 2131558510;
			
			// aapt resource value: 0x7f0d006f
			public const int instabug_announcement_new_feature_item = 2131558511;
			
			// aapt resource value: 0x7f0d0070
			public const int instabug_conversation_list_item = 2131558512;
			
			// aapt resource value: 0x7f0d0071
			public const int instabug_dialog_mcq_survey = 2131558513;
			
			// aapt resource value: 0x7f0d0072
			public const int instabug_dialog_nps_survey = 2131558514;
			
			// aapt resource value: 0x7f0d0073
			public const int instabug_dialog_popup_survey = 2131558515;
			
			// aapt resource value: 0x7f0d0074
			public const int instabug_dialog_survey = 2131558516;
			
			// aapt resource value: 0x7f0d0075
			public const int instabug_dialog_text_survey = 2131558517;
			
			// aapt resource value: 0x7f0d0076
			public const int instabug_dialog_version_update_announce = 2131558518;
			
			// aapt resource value: 0x7f0d0077
			public const int instabug_dialog_whats_new_announce = 2131558519;
			
			// aapt resource value: 0x7f0d0078
			public const int instabug_fragment_annotation = 2131558520;
			
			// aapt resource value: 0x7f0d0079
			public const int instabug_fragment_attachments_bottom_sheet = 2131558521;
			
			// aapt resource value: 0x7f0d007a
			public const int instabug_fragment_chat = 2131558522;
			
			// aapt resource value: 0x7f0d007b
			public const int instabug_fragment_chats = 2131558523;
			
			// aapt resource value: 0x7f0d007c
			public const int instabug_fragment_image_attachment_viewer = 2131558524;
			
			// aapt resource value: 0x7f0d007d
			public const int instabug_fragment_toolbar = 2131558525;
			
			// aapt resource value: 0x7f0d007e
			public const int instabug_lyt_annotation = 2131558526;
			
			// aapt resource value: 0x7f0d007f
			public const int instabug_lyt_disclaimer = 2131558527;
			
			// aapt resource value: 0x7f0d0080
			public const int instabug_lyt_disclaimer_details = 2131558528;
			
			// aapt resource value: 0x7f0d0081
			public const int instabug_lyt_extra_field = 2131558529;
			
			// aapt resource value: 0x7f0d0082
			public const int instabug_lyt_item_disclaimer = 2131558530;
			
			// aapt resource value: 0x7f0d0083
			public const int instabug_lyt_notification = 2131558531;
			
			// aapt resource value: 0x7f0d0084
			public const int instabug_lyt_pbi = 2131558532;
			
			// aapt resource value: 0x7f0d0085
			public const int instabug_lyt_record_audio = 2131558533;
			
			// aapt resource value: 0x7f0d0086
			public const int instabug_lyt_toolbar = 2131558534;
			
			// aapt resource value: 0x7f0d0087
			public const int instabug_lyt_video_view = 2131558535;
			
			// aapt resource value: 0x7f0d0088
			public const int instabug_message_list_item = 2131558536;
			
			// aapt resource value: 0x7f0d0089
			public const int instabug_message_list_item_img = 2131558537;
			
			// aapt resource value: 0x7f0d008a
			public const int instabug_message_list_item_img_me = 2131558538;
			
			// aapt resource value: 0x7f0d008b
			public const int instabug_message_list_item_me = 2131558539;
			
			// aapt resource value: 0x7f0d008c
			public const int instabug_message_list_item_video = 2131558540;
			
			// aapt resource value: 0x7f0d008d
			public const int instabug_message_list_item_video_me = 2131558541;
			
			// aapt resource value: 0x7f0d008e
			public const int instabug_message_list_item_voice = 2131558542;
			
			// aapt resource value: 0x7f0d008f
			public const int instabug_message_list_item_voice_me = 2131558543;
			
			// aapt resource value: 0x7f0d0090
			public const int instabug_star_rating_question = 2131558544;
			
			// aapt resource value: 0x7f0d0091
			public const int instabug_survey_activity = 2131558545;
			
			// aapt resource value: 0x7f0d0092
			public const int instabug_survey_fragment_thanks_dialog = 2131558546;
			
			// aapt resource value: 0x7f0d0093
			public const int instabug_survey_fragment_welcome_dialog = 2131558547;
			
			// aapt resource value: 0x7f0d0094
			public const int instabug_survey_mcq_item = 2131558548;
			
			// aapt resource value: 0x7f0d0095
			public const int instabug_toolbar_activity = 2131558549;
			
			// aapt resource value: 0x7f0d0096
			public const int item_close_survey_button = 2131558550;
			
			// aapt resource value: 0x7f0d0097
			public const int layout_shadow = 2131558551;
			
			// aapt resource value: 0x7f0d0098
			public const int lineSep = 2131558552;
			
			// aapt resource value: 0x7f0d0099
			public const int Login = 2131558553;
			
			// aapt resource value: 0x7f0d009a
			public const int Main = 2131558554;
			
			// aapt resource value: 0x7f0d009b
			public const int MilestoneDetails = 2131558555;
			
			// aapt resource value: 0x7f0d009c
			public const int MilestoneListRow = 2131558556;
			
			// aapt resource value: 0x7f0d009d
			public const int Milestones = 2131558557;
			
			// aapt resource value: 0x7f0d009e
			public const int MobileScheduling = 2131558558;
			
			// aapt resource value: 0x7f0d009f
			public const int MobileSchedulingDetails = 2131558559;
			
			// aapt resource value: 0x7f0d00a0
			public const int MobileSchedulingDetailsFooter = 2131558560;
			
			// aapt resource value: 0x7f0d00a1
			public const int MobileSchedulingDetailsListRow = 2131558561;
			
			// aapt resource value: 0x7f0d00a2
			public const int MobileSchedulingListRow = 2131558562;
			
			// aapt resource value: 0x7f0d00a3
			public const int mtrl_layout_snackbar = 2131558563;
			
			// aapt resource value: 0x7f0d00a4
			public const int mtrl_layout_snackbar_include = 2131558564;
			
			// aapt resource value: 0x7f0d00a5
			public const int Notification = 2131558565;
			
			// aapt resource value: 0x7f0d00a6
			public const int notification_action = 2131558566;
			
			// aapt resource value: 0x7f0d00a7
			public const int notification_action_tombstone = 2131558567;
			
			// aapt resource value: 0x7f0d00a8
			public const int notification_media_action = 2131558568;
			
			// aapt resource value: 0x7f0d00a9
			public const int notification_media_cancel_action = 2131558569;
			
			// aapt resource value: 0x7f0d00aa
			public const int notification_template_big_media = 2131558570;
			
			// aapt resource value: 0x7f0d00ab
			public const int notification_template_big_media_custom = 2131558571;
			
			// aapt resource value: 0x7f0d00ac
			public const int notification_template_big_media_narrow = 2131558572;
			
			// aapt resource value: 0x7f0d00ad
			public const int notification_template_big_media_narrow_custom = 2131558573;
			
			// aapt resource value: 0x7f0d00ae
			public const int notification_template_custom_big = 2131558574;
			
			// aapt resource value: 0x7f0d00af
			public const int notification_template_icon_group = 2131558575;
			
			// aapt resource value: 0x7f0d00b0
			public const int notification_template_lines_media = 2131558576;
			
			// aapt resource value: 0x7f0d00b1
			public const int notification_template_media = 2131558577;
			
			// aapt resource value: 0x7f0d00b2
			public const int notification_template_media_custom = 2131558578;
			
			// aapt resource value: 0x7f0d00b3
			public const int notification_template_part_chronometer = 2131558579;
			
			// aapt resource value: 0x7f0d00b4
			public const int notification_template_part_time = 2131558580;
			
			// aapt resource value: 0x7f0d00b5
			public const int NotificationButton = 2131558581;
			
			// aapt resource value: 0x7f0d00b6
			public const int nps_fragment = 2131558582;
			
			// aapt resource value: 0x7f0d00b7
			public const int PasswordReset = 2131558583;
			
			// aapt resource value: 0x7f0d00b8
			public const int PushNotifications = 2131558584;
			
			// aapt resource value: 0x7f0d00b9
			public const int ResubmitBid = 2131558585;
			
			// aapt resource value: 0x7f0d00ba
			public const int sample_layout = 2131558586;
			
			// aapt resource value: 0x7f0d00bb
			public const int SchedulingDates = 2131558587;
			
			// aapt resource value: 0x7f0d00bc
			public const int SchedulingReminders = 2131558588;
			
			// aapt resource value: 0x7f0d00bd
			public const int select_dialog_item_material = 2131558589;
			
			// aapt resource value: 0x7f0d00be
			public const int select_dialog_multichoice_material = 2131558590;
			
			// aapt resource value: 0x7f0d00bf
			public const int select_dialog_singlechoice_material = 2131558591;
			
			// aapt resource value: 0x7f0d00c0
			public const int ServiceRequestDetails = 2131558592;
			
			// aapt resource value: 0x7f0d00c1
			public const int ServiceRequestListRow = 2131558593;
			
			// aapt resource value: 0x7f0d00c2
			public const int ServiceRequests = 2131558594;
			
			// aapt resource value: 0x7f0d00c3
			public const int SiteHistoryDetails = 2131558595;
			
			// aapt resource value: 0x7f0d00c4
			public const int SRLogin = 2131558596;
			
			// aapt resource value: 0x7f0d00c5
			public const int StaffAug = 2131558597;
			
			// aapt resource value: 0x7f0d00c6
			public const int StaffAugListRow = 2131558598;
			
			// aapt resource value: 0x7f0d00c7
			public const int support_simple_spinner_dropdown_item = 2131558599;
			
			// aapt resource value: 0x7f0d00c8
			public const int survey_question_textview = 2131558600;
			
			// aapt resource value: 0x7f0d00c9
			public const int survey_rate_us_fragment = 2131558601;
			
			// aapt resource value: 0x7f0d00ca
			public const int testing_layout = 2131558602;
			
			// aapt resource value: 0x7f0d00cb
			public const int TimeBreakdownEdit = 2131558603;
			
			// aapt resource value: 0x7f0d00cc
			public const int TimeBreakdownListRow = 2131558604;
			
			// aapt resource value: 0x7f0d00cd
			public const int TimeBreakdowns = 2131558605;
			
			// aapt resource value: 0x7f0d00ce
			public const int TravelBid = 2131558606;
			
			// aapt resource value: 0x7f0d00cf
			public const int TravelBidConfirmation = 2131558607;
			
			// aapt resource value: 0x7f0d00d0
			public const int WebView = 2131558608;
			
			// aapt resource value: 0x7f0d00d1
			public const int WindowWatching = 2131558609;
			
			// aapt resource value: 0x7f0d00d2
			public const int ZeroTravel = 2131558610;
			
			// aapt resource value: 0x7f0d00d3
			public const int activity_deliverable_details = 2131558611;
			
			// aapt resource value: 0x7f0d00d4
			public const int add_photo_button = 2131558612;
			
			// aapt resource value: 0x7f0d00d5
			public const int ArchivedRequests = 2131558613;
			
			// aapt resource value: 0x7f0d00d6
			public const int divider = 2131558614;
			
			// aapt resource value: 0x7f0d00d7
			public const int fragment_notification = 2131558615;
			
			// aapt resource value: 0x7f0d00d8
			public const int Item_FingerprintDialog = 2131558616;
			
			// aapt resource value: 0x7f0d00d9
			public const int ListItem = 2131558617;
			
			// aapt resource value: 0x7f0d00da
			public const int MilestonesLayout = 2131558618;
			
			// aapt resource value: 0x7f0d00db
			public const int MobileSchedulingButton = 2131558619;
			
			// aapt resource value: 0x7f0d00dc
			public const int Navigation = 2131558620;
			
			// aapt resource value: 0x7f0d00dd
			public const int note_header_item = 2131558621;
			
			// aapt resource value: 0x7f0d00de
			public const int note_item = 2131558622;
			
			// aapt resource value: 0x7f0d00df
			public const int PushNotificationsLayout = 2131558623;
			
			// aapt resource value: 0x7f0d00e0
			public const int resubmit_bid = 2131558624;
			
			// aapt resource value: 0x7f0d00e1
			public const int scheduling_reminders = 2131558625;
			
			// aapt resource value: 0x7f0d00e2
			public const int service_request_details = 2131558626;
			
			// aapt resource value: 0x7f0d00e3
			public const int serviceRequestListingView = 2131558627;
			
			// aapt resource value: 0x7f0d00e4
			public const int SiteHistoryDetailsLayout = 2131558628;
			
			// aapt resource value: 0x7f0d00e5
			public const int SiteHistoryLayout = 2131558629;
			
			// aapt resource value: 0x7f0d00e6
			public const int StaffAugLayout = 2131558630;
			
			// aapt resource value: 0x7f0d00e7
			public const int TimeBreakdownActivity = 2131558631;
			
			// aapt resource value: 0x7f0d00e8
			public const int travel_bid = 2131558632;
			
			// aapt resource value: 0x7f0d00e9
			public const int WebviewLayout = 2131558633;
			
			// aapt resource value: 0x7f0d00ea
			public const int WindowWatcher = 2131558634;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int ib_fr_sorting_actions_pop_up = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int ib_menu_extended_reporting = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int instabug_bug_annoataion = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int instabug_bug_reporting = 2131623939;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class Mipmap {
			
			// aapt resource value: 0x7f0f0000
			public const int icon = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int icon_foreground = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int icon_round = 2131689474;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f110000
			public const int ib_core_sound_new_message = 2131820544;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class Plurals {
			
			// aapt resource value: 0x7f100000
			public const int instabug_feature_rq_str_days_ago = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int instabug_feature_rq_str_hours_ago = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int instabug_feature_rq_str_minutes_ago = 2131755010;
			
			static Plurals() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Plurals() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f120000
			public const int IBGAskQuestionHint = 2131886080;
			
			// aapt resource value: 0x7f120001
			public const int IBGPromptOptionsReportBug = 2131886081;
			
			// aapt resource value: 0x7f120002
			public const int IBGReportBugHint = 2131886082;
			
			// aapt resource value: 0x7f120003
			public const int IBGReproStepsDisclaimerBody = 2131886083;
			
			// aapt resource value: 0x7f120004
			public const int IBGReproStepsDisclaimerLink = 2131886084;
			
			// aapt resource value: 0x7f120005
			public const int IBGReproStepsListEmptyStateLabel = 2131886085;
			
			// aapt resource value: 0x7f120006
			public const int IBGReproStepsListHeader = 2131886086;
			
			// aapt resource value: 0x7f120007
			public const int IBGReproStepsListItemName = 2131886087;
			
			// aapt resource value: 0x7f120008
			public const int IBGReproStepsListTitle = 2131886088;
			
			// aapt resource value: 0x7f120009
			public const int IBGSuggestImprovementHint = 2131886089;
			
			// aapt resource value: 0x7f12000a
			public const int abc_action_bar_home_description = 2131886090;
			
			// aapt resource value: 0x7f12000b
			public const int abc_action_bar_up_description = 2131886091;
			
			// aapt resource value: 0x7f12000c
			public const int abc_action_menu_overflow_description = 2131886092;
			
			// aapt resource value: 0x7f12000d
			public const int abc_action_mode_done = 2131886093;
			
			// aapt resource value: 0x7f12000e
			public const int abc_activity_chooser_view_see_all = 2131886094;
			
			// aapt resource value: 0x7f12000f
			public const int abc_activitychooserview_choose_application = 2131886095;
			
			// aapt resource value: 0x7f120010
			public const int abc_capital_off = 2131886096;
			
			// aapt resource value: 0x7f120011
			public const int abc_capital_on = 2131886097;
			
			// aapt resource value: 0x7f120012
			public const int abc_menu_alt_shortcut_label = 2131886098;
			
			// aapt resource value: 0x7f120013
			public const int abc_menu_ctrl_shortcut_label = 2131886099;
			
			// aapt resource value: 0x7f120014
			public const int abc_menu_delete_shortcut_label = 2131886100;
			
			// aapt resource value: 0x7f120015
			public const int abc_menu_enter_shortcut_label = 2131886101;
			
			// aapt resource value: 0x7f120016
			public const int abc_menu_function_shortcut_label = 2131886102;
			
			// aapt resource value: 0x7f120017
			public const int abc_menu_meta_shortcut_label = 2131886103;
			
			// aapt resource value: 0x7f120018
			public const int abc_menu_shift_shortcut_label = 2131886104;
			
			// aapt resource value: 0x7f120019
			public const int abc_menu_space_shortcut_label = 2131886105;
			
			// aapt resource value: 0x7f12001a
			public const int abc_menu_sym_shortcut_label = 2131886106;
			
			// aapt resource value: 0x7f12001b
			public const int abc_prepend_shortcut_label = 2131886107;
			
			// aapt resource value: 0x7f12001c
			public const int abc_search_hint = 2131886108;
			
			// aapt resource value: 0x7f12001d
			public const int abc_searchview_description_clear = 2131886109;
			
			// aapt resource value: 0x7f12001e
			public const int abc_searchview_description_query = 2131886110;
			
			// aapt resource value: 0x7f12001f
			public const int abc_searchview_description_search = 2131886111;
			
			// aapt resource value: 0x7f120020
			public const int abc_searchview_description_submit = 2131886112;
			
			// aapt resource value: 0x7f120021
			public const int abc_searchview_description_voice = 2131886113;
			
			// aapt resource value: 0x7f120022
			public const int abc_shareactionprovider_share_with = 2131886114;
			
			// aapt resource value: 0x7f120023
			public const int abc_shareactionprovider_share_with_application = 2131886115;
			
			// aapt resource value: 0x7f120024
			public const int abc_toolbar_collapse_description = 2131886116;
			
			// aapt resource value: 0x7f120025
			public const int add_feature = 2131886117;
			
			// aapt resource value: 0x7f120026
			public const int app_name = 2131886118;
			
			// aapt resource value: 0x7f120027
			public const int appbar_scrolling_view_behavior = 2131886119;
			
			// aapt resource value: 0x7f120028
			public const int askAQuestionHeader = 2131886120;
			
			// aapt resource value: 0x7f120029
			public const int bottom_sheet_behavior = 2131886121;
			
			// aapt resource value: 0x7f12002a
			public const int callback = 2131886122;
			
			// aapt resource value: 0x7f12002b
			public const int cancel = 2131886123;
			
			// aapt resource value: 0x7f12002c
			public const int character_counter_content_description = 2131886124;
			
			// aapt resource value: 0x7f12002d
			public const int character_counter_pattern = 2131886125;
			
			// aapt resource value: 0x7f12002e
			public const int choose_photo = 2131886126;
			
			// aapt resource value: 0x7f12002f
			public const int close = 2131886127;
			
			// aapt resource value: 0x7f120030
			public const int common_google_play_services_enable_button = 2131886128;
			
			// aapt resource value: 0x7f120031
			public const int common_google_play_services_enable_text = 2131886129;
			
			// aapt resource value: 0x7f120032
			public const int common_google_play_services_enable_title = 2131886130;
			
			// aapt resource value: 0x7f120033
			public const int common_google_play_services_install_button = 2131886131;
			
			// aapt resource value: 0x7f120034
			public const int common_google_play_services_install_text = 2131886132;
			
			// aapt resource value: 0x7f120035
			public const int common_google_play_services_install_title = 2131886133;
			
			// aapt resource value: 0x7f120036
			public const int common_google_play_services_notification_channel_name = 2131886134;
			
			// aapt resource value: 0x7f120037
			public const int common_google_play_services_notification_ticker = 2131886135;
			
			// aapt resource value: 0x7f120038
			public const int common_google_play_services_unknown_issue = 2131886136;
			
			// aapt resource value: 0x7f120039
			public const int common_google_play_services_unsupported_text = 2131886137;
			
			// aapt resource value: 0x7f12003a
			public const int common_google_play_services_update_button = 2131886138;
			
			// aapt resource value: 0x7f12003b
			public const int common_google_play_services_update_text = 2131886139;
			
			// aapt resource value: 0x7f12003c
			public const int common_google_play_services_update_title = 2131886140;
			
			// aapt resource value: 0x7f12003d
			public const int common_google_play_services_updating_text = 2131886141;
			
			// aapt resource value: 0x7f12003e
			public const int common_google_play_services_wear_update_text = 2131886142;
			
			// aapt resource value: 0x7f12003f
			public const int common_open_on_phone = 2131886143;
			
			// aapt resource value: 0x7f120040
			public const int common_signin_button_text = 2131886144;
			
			// aapt resource value: 0x7f120041
			public const int common_signin_button_text_long = 2131886145;
			
			// aapt resource value: 0x7f120042
			public const int copy_toast_msg = 2131886146;
			
			// aapt resource value: 0x7f120043
			public const int default_web_client_id = 2131886147;
			
			// aapt resource value: 0x7f120044
			public const int drawer_close = 2131886148;
			
			// aapt resource value: 0x7f120045
			public const int drawer_open = 2131886149;
			
			// aapt resource value: 0x7f120046
			public const int existing_event = 2131886150;
			
			// aapt resource value: 0x7f120047
			public const int fab_transformation_scrim_behavior = 2131886151;
			
			// aapt resource value: 0x7f120048
			public const int fab_transformation_sheet_behavior = 2131886152;
			
			// aapt resource value: 0x7f120049
			public const int fallback_menu_item_copy_link = 2131886153;
			
			// aapt resource value: 0x7f12004a
			public const int fallback_menu_item_open_in_browser = 2131886154;
			
			// aapt resource value: 0x7f12004b
			public const int fallback_menu_item_share_link = 2131886155;
			
			// aapt resource value: 0x7f12004c
			public const int fcm_fallback_notification_channel_label = 2131886156;
			
			// aapt resource value: 0x7f12004d
			public const int feature_request_close_dialog_message = 2131886157;
			
			// aapt resource value: 0x7f12004e
			public const int feature_request_comments = 2131886158;
			
			// aapt resource value: 0x7f12004f
			public const int feature_request_comments_count = 2131886159;
			
			// aapt resource value: 0x7f120050
			public const int feature_request_go_back = 2131886160;
			
			// aapt resource value: 0x7f120051
			public const int feature_request_leave_comment = 2131886161;
			
			// aapt resource value: 0x7f120052
			public const int feature_request_owner = 2131886162;
			
			// aapt resource value: 0x7f120053
			public const int feature_request_owner_anonymous = 2131886163;
			
			// aapt resource value: 0x7f120054
			public const int feature_request_owner_anonymous_word = 2131886164;
			
			// aapt resource value: 0x7f120055
			public const int feature_request_status_changed_to = 2131886165;
			
			// aapt resource value: 0x7f120056
			public const int feature_request_str_add_comment_comment_empty = 2131886166;
			
			// aapt resource value: 0x7f120057
			public const int feature_request_str_add_comment_disclaimer = 2131886167;
			
			// aapt resource value: 0x7f120058
			public const int feature_request_str_add_comment_error = 2131886168;
			
			// aapt resource value: 0x7f120059
			public const int feature_request_str_add_comment_valid_email = 2131886169;
			
			// aapt resource value: 0x7f12005a
			public const int feature_request_str_add_feature_error = 2131886170;
			
			// aapt resource value: 0x7f12005b
			public const int feature_request_str_adding_your_comment = 2131886171;
			
			// aapt resource value: 0x7f12005c
			public const int feature_request_str_just_now = 2131886172;
			
			// aapt resource value: 0x7f12005d
			public const int feature_request_str_less = 2131886173;
			
			// aapt resource value: 0x7f12005e
			public const int feature_request_str_more = 2131886174;
			
			// aapt resource value: 0x7f12005f
			public const int feature_request_str_post_comment = 2131886175;
			
			// aapt resource value: 0x7f120060
			public const int feature_request_str_thanks = 2131886176;
			
			// aapt resource value: 0x7f120061
			public const int feature_request_str_thanks_msg = 2131886177;
			
			// aapt resource value: 0x7f120062
			public const int feature_request_votes_count = 2131886178;
			
			// aapt resource value: 0x7f120063
			public const int feature_requests_details = 2131886179;
			
			// aapt resource value: 0x7f120064
			public const int feature_requests_error_state_sub_title = 2131886180;
			
			// aapt resource value: 0x7f120065
			public const int feature_requests_error_state_title = 2131886181;
			
			// aapt resource value: 0x7f120066
			public const int feature_requests_new_adding_your_suggestion = 2131886182;
			
			// aapt resource value: 0x7f120067
			public const int feature_requests_new_appbar_title = 2131886183;
			
			// aapt resource value: 0x7f120068
			public const int feature_requests_new_bottom_hint = 2131886184;
			
			// aapt resource value: 0x7f120069
			public const int feature_requests_new_description = 2131886185;
			
			// aapt resource value: 0x7f12006a
			public const int feature_requests_new_email = 2131886186;
			
			// aapt resource value: 0x7f12006b
			public const int feature_requests_new_err_msg_email = 2131886187;
			
			// aapt resource value: 0x7f12006c
			public const int feature_requests_new_err_msg_required = 2131886188;
			
			// aapt resource value: 0x7f12006d
			public const int feature_requests_new_name = 2131886189;
			
			// aapt resource value: 0x7f12006e
			public const int feature_requests_new_positive_button = 2131886190;
			
			// aapt resource value: 0x7f12006f
			public const int feature_requests_new_title = 2131886191;
			
			// aapt resource value: 0x7f120070
			public const int feature_requests_new_toast_message = 2131886192;
			
			// aapt resource value: 0x7f120071
			public const int features_rq_main_fragment_tab1 = 2131886193;
			
			// aapt resource value: 0x7f120072
			public const int features_rq_main_fragment_tab2 = 2131886194;
			
			// aapt resource value: 0x7f120073
			public const int firebase_database_url = 2131886195;
			
			// aapt resource value: 0x7f120074
			public const int firebase_preference_file_key = 2131886196;
			
			// aapt resource value: 0x7f120075
			public const int font_fontFamily_medium = 2131886197;
			
			// aapt resource value: 0x7f120076
			public const int gcm_defaultSenderId = 2131886198;
			
			// aapt resource value: 0x7f120077
			public const int google_api_key = 2131886199;
			
			// aapt resource value: 0x7f120078
			public const int google_app_id = 2131886200;
			
			// aapt resource value: 0x7f120079
			public const int google_crash_reporting_api_key = 2131886201;
			
			// aapt resource value: 0x7f12007a
			public const int google_storage_bucket = 2131886202;
			
			// aapt resource value: 0x7f12007b
			public const int hide_bottom_view_on_scroll_behavior = 2131886203;
			
			// aapt resource value: 0x7f12007c
			public const int hockeyapp_id = 2131886204;
			
			// aapt resource value: 0x7f12007d
			public const int hockeyapp_id_qa = 2131886205;
			
			// aapt resource value: 0x7f12007e
			public const int ib_alert_phone_number_msg = 2131886206;
			
			// aapt resource value: 0x7f12007f
			public const int ib_announcement_redirect_error = 2131886207;
			
			// aapt resource value: 0x7f120080
			public const int ib_bug_report_bug_description = 2131886208;
			
			// aapt resource value: 0x7f120081
			public const int ib_bug_report_feedback_description = 2131886209;
			
			// aapt resource value: 0x7f120082
			public const int ib_bug_report_question_description = 2131886210;
			
			// aapt resource value: 0x7f120083
			public const int ib_error_phone_number = 2131886211;
			
			// aapt resource value: 0x7f120084
			public const int ib_feature_rq_status_completed = 2131886212;
			
			// aapt resource value: 0x7f120085
			public const int ib_feature_rq_status_inprogress = 2131886213;
			
			// aapt resource value: 0x7f120086
			public const int ib_feature_rq_status_maybe_later = 2131886214;
			
			// aapt resource value: 0x7f120087
			public const int ib_feature_rq_status_open = 2131886215;
			
			// aapt resource value: 0x7f120088
			public const int ib_feature_rq_status_planned = 2131886216;
			
			// aapt resource value: 0x7f120089
			public const int ib_feature_rq_str_add_your_idea = 2131886217;
			
			// aapt resource value: 0x7f12008a
			public const int ib_feature_rq_str_completed_features = 2131886218;
			
			// aapt resource value: 0x7f12008b
			public const int ib_feature_rq_str_load_more_fail_txt = 2131886219;
			
			// aapt resource value: 0x7f12008c
			public const int ib_feature_rq_str_load_more_loading_txt = 2131886220;
			
			// aapt resource value: 0x7f12008d
			public const int ib_feature_rq_str_no_ideas_are_added_yet = 2131886221;
			
			// aapt resource value: 0x7f12008e
			public const int ib_feature_rq_str_no_results = 2131886222;
			
			// aapt resource value: 0x7f12008f
			public const int ib_feature_rq_str_pull_to_refresh = 2131886223;
			
			// aapt resource value: 0x7f120090
			public const int ib_feature_rq_str_release_to_refresh = 2131886224;
			
			// aapt resource value: 0x7f120091
			public const int ib_feature_rq_str_search = 2131886225;
			
			// aapt resource value: 0x7f120092
			public const int ib_feature_rq_str_votes = 2131886226;
			
			// aapt resource value: 0x7f120093
			public const int ib_fr_request_feature_description = 2131886227;
			
			// aapt resource value: 0x7f120094
			public const int ib_hint_phone_number = 2131886228;
			
			// aapt resource value: 0x7f120095
			public const int ib_str_beta_done = 2131886229;
			
			// aapt resource value: 0x7f120096
			public const int ib_str_beta_welcome_finishing_step_content = 2131886230;
			
			// aapt resource value: 0x7f120097
			public const int ib_str_beta_welcome_finishing_step_title = 2131886231;
			
			// aapt resource value: 0x7f120098
			public const int ib_str_beta_welcome_how_to_report_step_content_floating = 2131886232;
			
			// aapt resource value: 0x7f120099
			public const int ib_str_beta_welcome_how_to_report_step_content_screenshot = 2131886233;
			
			// aapt resource value: 0x7f12009a
			public const int ib_str_beta_welcome_how_to_report_step_content_shake = 2131886234;
			
			// aapt resource value: 0x7f12009b
			public const int ib_str_beta_welcome_how_to_report_step_content_swipe = 2131886235;
			
			// aapt resource value: 0x7f12009c
			public const int ib_str_beta_welcome_how_to_report_step_title = 2131886236;
			
			// aapt resource value: 0x7f12009d
			public const int ib_str_beta_welcome_step_content = 2131886237;
			
			// aapt resource value: 0x7f12009e
			public const int ib_str_beta_welcome_step_title = 2131886238;
			
			// aapt resource value: 0x7f12009f
			public const int ib_str_live_welcome_message_title = 2131886239;
			
			// aapt resource value: 0x7f1200a0
			public const int ib_str_report_data = 2131886240;
			
			// aapt resource value: 0x7f1200a1
			public const int ibg_screen_recording_notification_title = 2131886241;
			
			// aapt resource value: 0x7f1200a2
			public const int instabug_alert_dialog_no = 2131886242;
			
			// aapt resource value: 0x7f1200a3
			public const int instabug_alert_dialog_yes = 2131886243;
			
			// aapt resource value: 0x7f1200a4
			public const int instabug_audio_recorder_permission_denied = 2131886244;
			
			// aapt resource value: 0x7f1200a5
			public const int instabug_custom_survey_thanks_subtitle = 2131886245;
			
			// aapt resource value: 0x7f1200a6
			public const int instabug_custom_survey_thanks_title = 2131886246;
			
			// aapt resource value: 0x7f1200a7
			public const int instabug_err_invalid_comment = 2131886247;
			
			// aapt resource value: 0x7f1200a8
			public const int instabug_err_invalid_email = 2131886248;
			
			// aapt resource value: 0x7f1200a9
			public const int instabug_err_invalid_extra_field = 2131886249;
			
			// aapt resource value: 0x7f1200aa
			public const int instabug_external_storage_permission_denied = 2131886250;
			
			// aapt resource value: 0x7f1200ab
			public const int instabug_store_rating_survey_thanks_subtitle = 2131886251;
			
			// aapt resource value: 0x7f1200ac
			public const int instabug_store_rating_survey_thanks_title = 2131886252;
			
			// aapt resource value: 0x7f1200ad
			public const int instabug_str_action_submit = 2131886253;
			
			// aapt resource value: 0x7f1200ae
			public const int instabug_str_actual_results = 2131886254;
			
			// aapt resource value: 0x7f1200af
			public const int instabug_str_add_attachment = 2131886255;
			
			// aapt resource value: 0x7f1200b0
			public const int instabug_str_add_photo = 2131886256;
			
			// aapt resource value: 0x7f1200b1
			public const int instabug_str_alert_message_max_attachments = 2131886257;
			
			// aapt resource value: 0x7f1200b2
			public const int instabug_str_alert_title_max_attachments = 2131886258;
			
			// aapt resource value: 0x7f1200b3
			public const int instabug_str_annotate = 2131886259;
			
			// aapt resource value: 0x7f1200b4
			public const int instabug_str_audio = 2131886260;
			
			// aapt resource value: 0x7f1200b5
			public const int instabug_str_bugreport_dismiss_cancel = 2131886261;
			
			// aapt resource value: 0x7f1200b6
			public const int instabug_str_bugreport_dismiss_discard = 2131886262;
			
			// aapt resource value: 0x7f1200b7
			public const int instabug_str_bugreport_dismiss_warning_message = 2131886263;
			
			// aapt resource value: 0x7f1200b8
			public const int instabug_str_bugreport_dismiss_warning_title = 2131886264;
			
			// aapt resource value: 0x7f1200b9
			public const int instabug_str_bugreport_file_size_limit_warning_message = 2131886265;
			
			// aapt resource value: 0x7f1200ba
			public const int instabug_str_bugreport_file_size_limit_warning_title = 2131886266;
			
			// aapt resource value: 0x7f1200bb
			public const int instabug_str_cancel = 2131886267;
			
			// aapt resource value: 0x7f1200bc
			public const int instabug_str_capturing_screenshot_error = 2131886268;
			
			// aapt resource value: 0x7f1200bd
			public const int instabug_str_conversations = 2131886269;
			
			// aapt resource value: 0x7f1200be
			public const int instabug_str_dialog_message_preparing = 2131886270;
			
			// aapt resource value: 0x7f1200bf
			public const int instabug_str_dismiss = 2131886271;
			
			// aapt resource value: 0x7f1200c0
			public const int instabug_str_email_hint = 2131886272;
			
			// aapt resource value: 0x7f1200c1
			public const int instabug_str_empty = 2131886273;
			
			// aapt resource value: 0x7f1200c2
			public const int instabug_str_error_survey_without_answer = 2131886274;
			
			// aapt resource value: 0x7f1200c3
			public const int instabug_str_expected_results = 2131886275;
			
			// aapt resource value: 0x7f1200c4
			public const int instabug_str_features_request_header = 2131886276;
			
			// aapt resource value: 0x7f1200c5
			public const int instabug_str_features_request_ptr_loading_list_text = 2131886277;
			
			// aapt resource value: 0x7f1200c6
			public const int instabug_str_feedback_header = 2131886278;
			
			// aapt resource value: 0x7f1200c7
			public const int instabug_str_hint_enter_your_answer = 2131886279;
			
			// aapt resource value: 0x7f1200c8
			public const int instabug_str_hold_to_record = 2131886280;
			
			// aapt resource value: 0x7f1200c9
			public const int instabug_str_image = 2131886281;
			
			// aapt resource value: 0x7f1200ca
			public const int instabug_str_image_loading_error = 2131886282;
			
			// aapt resource value: 0x7f1200cb
			public const int instabug_str_invocation_dialog_title = 2131886283;
			
			// aapt resource value: 0x7f1200cc
			public const int instabug_str_messages = 2131886284;
			
			// aapt resource value: 0x7f1200cd
			public const int instabug_str_next = 2131886285;
			
			// aapt resource value: 0x7f1200ce
			public const int instabug_str_notification_title = 2131886286;
			
			// aapt resource value: 0x7f1200cf
			public const int instabug_str_notifications_body = 2131886287;
			
			// aapt resource value: 0x7f1200d0
			public const int instabug_str_ok = 2131886288;
			
			// aapt resource value: 0x7f1200d1
			public const int instabug_str_pick_media_chooser_title = 2131886289;
			
			// aapt resource value: 0x7f1200d2
			public const int instabug_str_pick_media_from_gallery = 2131886290;
			
			// aapt resource value: 0x7f1200d3
			public const int instabug_str_please_wait = 2131886291;
			
			// aapt resource value: 0x7f1200d4
			public const int instabug_str_plus = 2131886292;
			
			// aapt resource value: 0x7f1200d5
			public const int instabug_str_powered_by_instabug = 2131886293;
			
			// aapt resource value: 0x7f1200d6
			public const int instabug_str_record_video = 2131886294;
			
			// aapt resource value: 0x7f1200d7
			public const int instabug_str_release_stop_record = 2131886295;
			
			// aapt resource value: 0x7f1200d8
			public const int instabug_str_reply = 2131886296;
			
			// aapt resource value: 0x7f1200d9
			public const int instabug_str_request_feature = 2131886297;
			
			// aapt resource value: 0x7f1200da
			public const int instabug_str_send = 2131886298;
			
			// aapt resource value: 0x7f1200db
			public const int instabug_str_sending_message_hint = 2131886299;
			
			// aapt resource value: 0x7f1200dc
			public const int instabug_str_shake_hint = 2131886300;
			
			// aapt resource value: 0x7f1200dd
			public const int instabug_str_steps_to_reproduce = 2131886301;
			
			// aapt resource value: 0x7f1200de
			public const int instabug_str_success_note = 2131886302;
			
			// aapt resource value: 0x7f1200df
			public const int instabug_str_survey_next = 2131886303;
			
			// aapt resource value: 0x7f1200e0
			public const int instabug_str_swipe_hint = 2131886304;
			
			// aapt resource value: 0x7f1200e1
			public const int instabug_str_take_screenshot = 2131886305;
			
			// aapt resource value: 0x7f1200e2
			public const int instabug_str_talk_to_us = 2131886306;
			
			// aapt resource value: 0x7f1200e3
			public const int instabug_str_thank_you = 2131886307;
			
			// aapt resource value: 0x7f1200e4
			public const int instabug_str_video = 2131886308;
			
			// aapt resource value: 0x7f1200e5
			public const int instabug_str_video_encoder_busy = 2131886309;
			
			// aapt resource value: 0x7f1200e6
			public const int instabug_str_video_encoding_error = 2131886310;
			
			// aapt resource value: 0x7f1200e7
			public const int instabug_str_video_length_limit_warning_message = 2131886311;
			
			// aapt resource value: 0x7f1200e8
			public const int instabug_str_video_length_limit_warning_title = 2131886312;
			
			// aapt resource value: 0x7f1200e9
			public const int instabug_str_video_player = 2131886313;
			
			// aapt resource value: 0x7f1200ea
			public const int instabug_str_video_recording_hint = 2131886314;
			
			// aapt resource value: 0x7f1200eb
			public const int instabug_survey_welcome_button = 2131886315;
			
			// aapt resource value: 0x7f1200ec
			public const int instabug_survey_welcome_feedback = 2131886316;
			
			// aapt resource value: 0x7f1200ed
			public const int instabug_survey_welcome_feedback_msg = 2131886317;
			
			// aapt resource value: 0x7f1200ee
			public const int installation_enrichment_file_key = 2131886318;
			
			// aapt resource value: 0x7f1200ef
			public const int login_fail = 2131886319;
			
			// aapt resource value: 0x7f1200f0
			public const int mtrl_chip_close_icon_content_description = 2131886320;
			
			// aapt resource value: 0x7f1200f1
			public const int ok = 2131886321;
			
			// aapt resource value: 0x7f1200f2
			public const int password_toggle_content_description = 2131886322;
			
			// aapt resource value: 0x7f1200f3
			public const int path_password_eye = 2131886323;
			
			// aapt resource value: 0x7f1200f4
			public const int path_password_eye_mask_strike_through = 2131886324;
			
			// aapt resource value: 0x7f1200f5
			public const int path_password_eye_mask_visible = 2131886325;
			
			// aapt resource value: 0x7f1200f6
			public const int path_password_strike_through = 2131886326;
			
			// aapt resource value: 0x7f1200f7
			public const int photo = 2131886327;
			
			// aapt resource value: 0x7f1200f8
			public const int photo_notes = 2131886328;
			
			// aapt resource value: 0x7f1200f9
			public const int photo_notes_reqd = 2131886329;
			
			// aapt resource value: 0x7f1200fa
			public const int photodialog_title = 2131886330;
			
			// aapt resource value: 0x7f1200fb
			public const int project_id = 2131886331;
			
			// aapt resource value: 0x7f1200fc
			public const int remove_photo = 2131886332;
			
			// aapt resource value: 0x7f1200fd
			public const int reqd_deliverable = 2131886333;
			
			// aapt resource value: 0x7f1200fe
			public const int requests_title = 2131886334;
			
			// aapt resource value: 0x7f1200ff
			public const int save = 2131886335;
			
			// aapt resource value: 0x7f120100
			public const int search_menu_title = 2131886336;
			
			// aapt resource value: 0x7f120101
			public const int sort_by_recently_updated = 2131886337;
			
			// aapt resource value: 0x7f120102
			public const int sort_by_top_rated = 2131886338;
			
			// aapt resource value: 0x7f120103
			public const int status_bar_notification_info_overflow = 2131886339;
			
			// aapt resource value: 0x7f120104
			public const int surveys_nps_btn_rate_us = 2131886340;
			
			// aapt resource value: 0x7f120105
			public const int surveys_nps_less_likely = 2131886341;
			
			// aapt resource value: 0x7f120106
			public const int surveys_nps_rate_us_message = 2131886342;
			
			// aapt resource value: 0x7f120107
			public const int surveys_nps_very_likely = 2131886343;
			
			// aapt resource value: 0x7f120108
			public const int Cancel = 2131886344;
			
			// aapt resource value: 0x7f120109
			public const int close_drawer = 2131886345;
			
			// aapt resource value: 0x7f12010a
			public const int open_drawer = 2131886346;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f130000
			public const int CustomMaterialTabs = 2131951616;
			
			// aapt resource value: 0x7f130001
			public const int Theme_AppCompat_Light_NoActionBar = 2131951617;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591

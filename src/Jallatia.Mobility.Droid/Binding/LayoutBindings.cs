/*
 * Typed access to the widgets of the app's Android layouts, with one LayoutBinding subclass per
 * layout resource. Each class is constructed around either an Activity or a View, passes that root
 * and an optional not-found handler to the LayoutBinding base, and then runs its partial
 * Initialize hook. Each widget property asks the base class for its control by a Resource.Id
 * constant, through FindView, or FindFragment for the one fragment, and hands over a matching
 * private backing field by reference so the base can write into it. Bindings share no state with
 * one another, and each instance keeps its own fields.
 */
using Android.App;
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Xamarin.Android.Design;

namespace Binding
{
    /// <summary>
    /// Binding for R.layout.login
    /// </summary>
    internal sealed partial class @Login : LayoutBinding
    {
        /// <summary>
        /// Seven backing fields, one per Login widget. Each starts out null and is passed by
        /// reference from its property to FindView, so the base class can write the located widget
        /// into it. Nothing else in this class assigns them.
        /// </summary>
        private LinearLayout __linearLayout;
        private ImageView __logo;
        private EditText __txtUsername;
        private EditText __txtPassword;
        private CheckBox __CheckBoxRememberMe;
        private TextView __txtLoginFail;
        private Button __btnLogin;

        /// <summary>
        /// Preserve(Conditional = true) tells the Xamarin linker to keep this constructor only when
        /// the Login type itself is kept. A binding that is still in use therefore does not lose
        /// its constructor just because no code calls it directly, and an unused binding is not
        /// forced into the package.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Login(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Runs after the base constructor has received the client and handler. If no other
            // part of this partial class implements Initialize, the call and the declaration are
            // both dropped and construction ends here.
            Initialize();
        }
        
        /// <summary>
        /// Overload for a View root instead of an Activity. The handler parameter again defaults to
        /// null and is passed to LayoutBinding exactly as received.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Login(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook as in the Activity overload, so custom setup written in Initialize
            // runs no matter which kind of root built the binding.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/linearLayout</summary>
        public LinearLayout linearLayout
        {
            get
            {
                // The type argument equals the backing field's declared type, as a ref argument
                // requires an exact match. Changing the widget class therefore means editing the
                // field and this call together.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.linearLayout, ref this.__linearLayout);
            }
        }
        
        /// <summary>Binding for @+id/logo</summary>
        public ImageView logo
        {
            get
            {
                // Every read of the property calls FindView again. Whether a field that is already
                // filled is reused, or a fresh search happens, is decided entirely inside FindView
                // and not here.
                return this.FindView<ImageView>(global::Jallatia.Mobility.Droid.Resource.Id.logo, ref this.__logo);
            }
        }
        
        /// <summary>Binding for @+id/txtUsername</summary>
        public EditText txtUsername
        {
            get
            {
                // txtUsername and txtPassword are both EditText but use different IDs and
                // different fields, so swapping the Resource.Id constants would silently swap
                // which box each property returns.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.txtUsername, ref this.__txtUsername);
            }
        }
        
        /// <summary>Binding for @+id/txtPassword</summary>
        public EditText txtPassword
        {
            get
            {
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.txtPassword, ref this.__txtPassword);
            }
        }
        
        /// <summary>Binding for @+id/CheckBoxRememberMe</summary>
        public CheckBox CheckBoxRememberMe
        {
            get
            {
                // Resource.Id.CheckBoxRememberMe takes its exact spelling from the ID in the
                // layout. Renaming that ID in the layout means renaming this constant reference
                // too, or the project no longer builds.
                return this.FindView<CheckBox>(global::Jallatia.Mobility.Droid.Resource.Id.CheckBoxRememberMe, ref this.__CheckBoxRememberMe);
            }
        }
        
        /// <summary>Binding for @+id/txtLoginFail</summary>
        public TextView txtLoginFail
        {
            get
            {
                // Returned as a TextView, so callers can set its text or visibility without a
                // cast. The lookup is keyed only by the ID constant.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.txtLoginFail, ref this.__txtLoginFail);
            }
        }
        
        /// <summary>Binding for @+id/btnLogin</summary>
        public Button btnLogin
        {
            get
            {
                // The global:: prefix makes name lookup start at the root namespace, so no type
                // declared inside Binding can shadow the app's Resource class or its ID constants.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnLogin, ref this.__btnLogin);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.ServiceRequestListRow
    /// </summary>
    internal sealed partial class @ServiceRequestListRow : LayoutBinding
    {
        /// <summary>
        /// Six backing fields for one list row. Every row binding is its own instance, so one row's
        /// stored widgets never leak into another row's properties.
        /// </summary>
        private ImageView __photoImageView;
        private TextView __lblSRID;
        private AndroidX.AppCompat.Widget.AppCompatTextView __closureOffloading;
        private TextView __lblDateTime;
        private TextView __lblIdentifier1;
        private TextView __lblIdentifier2;

        /// <summary>
        /// Activity overload. Both arguments go unchanged to the LayoutBinding constructor before
        /// Initialize runs.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequestListRow(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            Initialize();
        }
        
        /// <summary>
        /// View overload. The View passed here goes straight to LayoutBinding together with the
        /// handler, which stays null unless the caller supplies one.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequestListRow(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The partial hook again. It is a no-op unless another part of ServiceRequestListRow
            // implements it.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/photoImageView</summary>
        public ImageView photoImageView
        {
            get
            {
                // Typed as ImageView, matching the field, so callers can assign an image directly
                // to the returned widget.
                return this.FindView<ImageView>(global::Jallatia.Mobility.Droid.Resource.Id.photoImageView, ref this.__photoImageView);
            }
        }
        
        /// <summary>Binding for @+id/lblSRID</summary>
        public TextView lblSRID
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblSRID, ref this.__lblSRID);
            }
        }
        
        /// <summary>Binding for @+id/closureOffloading</summary>
        public AndroidX.AppCompat.Widget.AppCompatTextView closureOffloading
        {
            get
            {
                // AppCompatTextView is written with its full AndroidX namespace because there is
                // no using directive for it. The field, the property and the type argument all
                // carry that same full type, so the ref argument matches exactly.
                return this.FindView<AndroidX.AppCompat.Widget.AppCompatTextView>(global::Jallatia.Mobility.Droid.Resource.Id.closureOffloading, ref this.__closureOffloading);
            }
        }
        
        /// <summary>Binding for @+id/lblDateTime</summary>
        public TextView lblDateTime
        {
            get
            {
                // Like every getter here, this does no null check of its own. What a caller
                // receives when the ID is absent depends on FindView and the handler given at
                // construction.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblDateTime, ref this.__lblDateTime);
            }
        }
        
        /// <summary>Binding for @+id/lblIdentifier1</summary>
        public TextView lblIdentifier1
        {
            get
            {
                // lblIdentifier1 and lblIdentifier2 have the same type but separate fields and
                // IDs. Each property reads only its own pair.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblIdentifier1, ref this.__lblIdentifier1);
            }
        }
        
        /// <summary>Binding for @+id/lblIdentifier2</summary>
        public TextView lblIdentifier2
        {
            get
            {
                // The last of the six row properties. All of them follow the same pattern of one
                // ID constant, one type argument and one backing field.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblIdentifier2, ref this.__lblIdentifier2);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.ServiceRequestDetails
    /// </summary>
    internal sealed partial class @ServiceRequestDetails : LayoutBinding
    {
        /// <summary>
        /// Twelve backing fields: eight ImageButton fields for the action icons and four
        /// LinearLayout fields for the containers. Each is filled only through its own property's
        /// FindView call.
        /// </summary>
        private LinearLayout __actionLayout;
        private ImageButton __AddToCalendar;
        private ImageButton __directions;
        private ImageButton __installGuide;
        private ImageButton __eta;
        private ImageButton __login;
        private ImageButton __btnViewDeliverables;
        private ImageButton __siteHistory;
        private ImageButton __notifications;
        private LinearLayout __dynamicButtonLayout;
        private LinearLayout __tabsContainer;
        private LinearLayout __dataLayout;

        /// <summary>
        /// Activity overload. It forwards the client and the optional handler to LayoutBinding and
        /// then calls Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequestDetails(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook with no body in this class. Any implementation elsewhere in the
            // partial class runs here, after the base constructor.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding as the Activity one.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequestDetails(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Runs the same Initialize as the Activity overload, so both constructors end in an
            // identical state apart from the root they were given.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/actionLayout</summary>
        public LinearLayout actionLayout
        {
            get
            {
                // Returned as a LinearLayout, so callers can use LinearLayout members such as
                // orientation without casting.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.actionLayout, ref this.__actionLayout);
            }
        }
        
        /// <summary>Binding for @+id/AddToCalendar</summary>
        public ImageButton AddToCalendar
        {
            get
            {
                // AddToCalendar keeps its capital first letter from the layout ID. The property,
                // the field and Resource.Id.AddToCalendar must all keep that exact spelling.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.AddToCalendar, ref this.__AddToCalendar);
            }
        }
        
        /// <summary>Binding for @+id/directions</summary>
        public ImageButton directions
        {
            get
            {
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.directions, ref this.__directions);
            }
        }
        
        /// <summary>Binding for @+id/installGuide</summary>
        public ImageButton installGuide
        {
            get
            {
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.installGuide, ref this.__installGuide);
            }
        }
        
        /// <summary>Binding for @+id/eta</summary>
        public ImageButton eta
        {
            get
            {
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.eta, ref this.__eta);
            }
        }
        
        /// <summary>Binding for @+id/login</summary>
        public ImageButton login
        {
            get
            {
                // This login property is an ImageButton inside this layout and has no relation to
                // the Login binding class. Only the Resource.Id.login constant ties it to a
                // widget.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.login, ref this.__login);
            }
        }
        
        /// <summary>Binding for @+id/btnViewDeliverables</summary>
        public ImageButton btnViewDeliverables
        {
            get
            {
                // btnViewDeliverables is declared as an ImageButton, not a Button. Its field and
                // type argument agree, so a change of widget class has to update both.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.btnViewDeliverables, ref this.__btnViewDeliverables);
            }
        }
        
        /// <summary>Binding for @+id/siteHistory</summary>
        public ImageButton siteHistory
        {
            get
            {
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.siteHistory, ref this.__siteHistory);
            }
        }
        
        /// <summary>Binding for @+id/notifications</summary>
        public ImageButton notifications
        {
            get
            {
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.notifications, ref this.__notifications);
            }
        }
        
        /// <summary>Binding for @+id/dynamicButtonLayout</summary>
        public LinearLayout dynamicButtonLayout
        {
            get
            {
                // dynamicButtonLayout, tabsContainer and dataLayout are all LinearLayout
                // properties with separate fields. Each returns only the container found under its
                // own ID.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.dynamicButtonLayout, ref this.__dynamicButtonLayout);
            }
        }
        
        /// <summary>Binding for @+id/tabsContainer</summary>
        public LinearLayout tabsContainer
        {
            get
            {
                // The same lookup shape as the other container properties, keyed by
                // Resource.Id.tabsContainer.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.tabsContainer, ref this.__tabsContainer);
            }
        }
        
        /// <summary>Binding for @+id/dataLayout</summary>
        public LinearLayout dataLayout
        {
            get
            {
                // The last property of this binding. No property reads another, so the order in
                // which callers access them does not matter to this class.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.dataLayout, ref this.__dataLayout);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.ServiceRequests
    /// </summary>
    internal sealed partial class @ServiceRequests : LayoutBinding
    {
        /// <summary>
        /// Two backing fields, one for the list and one for the loading indicator. Both start out
        /// null, as every field in this file does.
        /// </summary>
        private ListView __RequestsListView;
        private ProgressBar __listLoad;

        /// <summary>
        /// Activity overload. The handler parameter is optional and defaults to null, which is
        /// passed on unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequests(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Initialize runs only after LayoutBinding's constructor has finished with both
            // arguments.
            Initialize();
        }
        
        /// <summary>
        /// View overload. Otherwise the same as the Activity constructor.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @ServiceRequests(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook call, so any custom Initialize logic applies to both overloads.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/RequestsListView</summary>
        public ListView RequestsListView
        {
            get
            {
                // Typed as ListView, so an adapter can be set on the result directly.
                return this.FindView<ListView>(global::Jallatia.Mobility.Droid.Resource.Id.RequestsListView, ref this.__RequestsListView);
            }
        }
        
        /// <summary>Binding for @+id/listLoad</summary>
        public ProgressBar listLoad
        {
            get
            {
                // The ProgressBar comes from its own ID and field, and reading it does not touch
                // RequestsListView.
                return this.FindView<ProgressBar>(global::Jallatia.Mobility.Droid.Resource.Id.listLoad, ref this.__listLoad);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeliverablesListRow
    /// </summary>
    internal sealed partial class @DeliverablesListRow : LayoutBinding
    {
        /// <summary>
        /// Four backing fields for a deliverable row. relativeLayout1 also appears in other
        /// bindings in this file, but each class has its own field, so those never share a stored
        /// value.
        /// </summary>
        private RelativeLayout __relativeLayout1;
        private ImageView __imgDeliverableStatus;
        private TextView __lblRequiredOrScope;
        private TextView __lblDeliverableName;

        /// <summary>
        /// Activity overload. It forwards both arguments and then calls Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablesListRow(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook. It does nothing unless implemented elsewhere for
            // DeliverablesListRow.
            Initialize();
        }
        
        /// <summary>
        /// View overload, forwarding the same way.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablesListRow(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call as in the Activity constructor.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/relativeLayout1</summary>
        public RelativeLayout relativeLayout1
        {
            get
            {
                // Uses the same Resource.Id.relativeLayout1 constant as Deliverables,
                // WindowWatching and SRLogin. Only the backing field of this instance is passed to
                // FindView.
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayout1, ref this.__relativeLayout1);
            }
        }
        
        /// <summary>Binding for @+id/imgDeliverableStatus</summary>
        public ImageView imgDeliverableStatus
        {
            get
            {
                // Typed as ImageView, so callers can set the status image on the returned widget
                // without a cast.
                return this.FindView<ImageView>(global::Jallatia.Mobility.Droid.Resource.Id.imgDeliverableStatus, ref this.__imgDeliverableStatus);
            }
        }
        
        /// <summary>Binding for @+id/lblRequiredOrScope</summary>
        public TextView lblRequiredOrScope
        {
            get
            {
                // A separate ID and field from lblDeliverableName, although both are TextView.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblRequiredOrScope, ref this.__lblRequiredOrScope);
            }
        }
        
        /// <summary>Binding for @+id/lblDeliverableName</summary>
        public TextView lblDeliverableName
        {
            get
            {
                // The final row property, which follows the same FindView pattern as the others.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblDeliverableName, ref this.__lblDeliverableName);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeliverablePhotoRow
    /// </summary>
    internal sealed partial class @DeliverablePhotoRow : LayoutBinding
    {
        /// <summary>
        /// Two backing fields: a layout container and a note box for the photo row.
        /// </summary>
        private LinearLayout __linearLayout1;
        private EditText __submissionNote;

        /// <summary>
        /// Activity overload that forwards both arguments to LayoutBinding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablePhotoRow(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Runs the partial Initialize hook, which is empty unless implemented elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload. The default null handler is forwarded unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablePhotoRow(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook, so both overloads share any custom setup.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/linearLayout1</summary>
        public LinearLayout linearLayout1
        {
            get
            {
                // Resource.Id.linearLayout1 is also used by Deliverables, CallbackRequest and
                // CallbackWindowWatcherRequest. Each of those bindings passes its own field.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.linearLayout1, ref this.__linearLayout1);
            }
        }
        
        /// <summary>Binding for @+id/submissionNote</summary>
        public EditText submissionNote
        {
            get
            {
                // Typed as EditText, so callers can read or set the note text without a cast.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.submissionNote, ref this.__submissionNote);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeliverableDetails
    /// </summary>
    internal sealed partial class @DeliverableDetails : LayoutBinding
    {
        /// <summary>
        /// Eight backing fields for the deliverable detail screen: a ScrollView, three
        /// LinearLayouts, two TextViews and two Buttons. Each has its own property.
        /// </summary>
        private ScrollView __PhotoScroll;
        private LinearLayout __scrollviewLayout;
        private TextView __deliverableDetailsInstructions;
        private TextView __rejectionReason;
        private LinearLayout __TextContainer;
        private LinearLayout __PhotoContainer;
        private Button __btnAdditionalPhoto;
        private Button __deliverableDetailsSubmit;

        /// <summary>
        /// Activity overload. Both arguments reach LayoutBinding before Initialize runs.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverableDetails(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook. It is a no-op unless DeliverableDetails implements it in another
            // part.
            Initialize();
        }
        
        /// <summary>
        /// View overload with identical forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverableDetails(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call as the Activity overload.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/PhotoScroll</summary>
        public ScrollView PhotoScroll
        {
            get
            {
                // Returned as a ScrollView, so scroll methods are available to callers without
                // casting.
                return this.FindView<ScrollView>(global::Jallatia.Mobility.Droid.Resource.Id.PhotoScroll, ref this.__PhotoScroll);
            }
        }
        
        /// <summary>Binding for @+id/scrollviewLayout</summary>
        public LinearLayout scrollviewLayout
        {
            get
            {
                // The inner layout has its own ID and field. Reading it does not depend on
                // PhotoScroll having been read first.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.scrollviewLayout, ref this.__scrollviewLayout);
            }
        }
        
        /// <summary>Binding for @+id/deliverableDetailsInstructions</summary>
        public TextView deliverableDetailsInstructions
        {
            get
            {
                // deliverableDetailsInstructions and rejectionReason are both TextView with
                // separate IDs. Swapping the constants would swap which text each property
                // returns.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.deliverableDetailsInstructions, ref this.__deliverableDetailsInstructions);
            }
        }
        
        /// <summary>Binding for @+id/rejectionReason</summary>
        public TextView rejectionReason
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.rejectionReason, ref this.__rejectionReason);
            }
        }
        
        /// <summary>Binding for @+id/TextContainer</summary>
        public LinearLayout TextContainer
        {
            get
            {
                // TextContainer and PhotoContainer are distinct LinearLayout properties, each tied
                // only to its own ID constant.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.TextContainer, ref this.__TextContainer);
            }
        }
        
        /// <summary>Binding for @+id/PhotoContainer</summary>
        public LinearLayout PhotoContainer
        {
            get
            {
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.PhotoContainer, ref this.__PhotoContainer);
            }
        }
        
        /// <summary>Binding for @+id/btnAdditionalPhoto</summary>
        public Button btnAdditionalPhoto
        {
            get
            {
                // btnAdditionalPhoto and deliverableDetailsSubmit are both Button with separate
                // fields, so click handlers attached through one never reach the other.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnAdditionalPhoto, ref this.__btnAdditionalPhoto);
            }
        }
        
        /// <summary>Binding for @+id/deliverableDetailsSubmit</summary>
        public Button deliverableDetailsSubmit
        {
            get
            {
                // The last property of this binding, following the same typed FindView pattern.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.deliverableDetailsSubmit, ref this.__deliverableDetailsSubmit);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.Deliverables
    /// </summary>
    internal sealed partial class @Deliverables : LayoutBinding
    {
        /// <summary>
        /// Six backing fields for the deliverables screen. relativeLayout1, linearLayout1 and
        /// textView1 share their names and ID constants with other bindings, but these fields
        /// belong to this class alone.
        /// </summary>
        private RelativeLayout __relativeLayout1;
        private LinearLayout __linearLayout1;
        private TextView __textView1;
        private Button __btnAddDeliverable;
        private ListView __DeliverablesListView;
        private ProgressBar __DeliverablelistLoad;

        /// <summary>
        /// Activity overload. It forwards the client and handler, then calls Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Deliverables(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that runs only if implemented elsewhere for Deliverables.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Deliverables(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook as the Activity constructor.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/relativeLayout1</summary>
        public RelativeLayout relativeLayout1
        {
            get
            {
                // Resource.Id.relativeLayout1 is the same constant that DeliverablesListRow uses.
                // The lookup differs only through the binding instance and the field passed here.
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayout1, ref this.__relativeLayout1);
            }
        }
        
        /// <summary>Binding for @+id/linearLayout1</summary>
        public LinearLayout linearLayout1
        {
            get
            {
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.linearLayout1, ref this.__linearLayout1);
            }
        }
        
        /// <summary>Binding for @+id/textView1</summary>
        public TextView textView1
        {
            get
            {
                // textView1 is also a property of CallbackRequest with the same ID constant. Each
                // binding stores it in its own field.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.textView1, ref this.__textView1);
            }
        }
        
        /// <summary>Binding for @+id/btnAddDeliverable</summary>
        public Button btnAddDeliverable
        {
            get
            {
                // Typed as Button, so callers can attach a click handler to the returned widget
                // directly.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnAddDeliverable, ref this.__btnAddDeliverable);
            }
        }
        
        /// <summary>Binding for @+id/DeliverablesListView</summary>
        public ListView DeliverablesListView
        {
            get
            {
                // A ListView under its own ID, separate from DeliverablelistLoad.
                return this.FindView<ListView>(global::Jallatia.Mobility.Droid.Resource.Id.DeliverablesListView, ref this.__DeliverablesListView);
            }
        }
        
        /// <summary>Binding for @+id/DeliverablelistLoad</summary>
        public ProgressBar DeliverablelistLoad
        {
            get
            {
                // DeliverablelistLoad keeps its mixed-case spelling from the layout ID. The field,
                // the property and the constant must match it exactly.
                return this.FindView<ProgressBar>(global::Jallatia.Mobility.Droid.Resource.Id.DeliverablelistLoad, ref this.__DeliverablelistLoad);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.CallbackRequest
    /// </summary>
    internal sealed partial class @CallbackRequest : LayoutBinding
    {
        /// <summary>
        /// Seven backing fields for the callback request form. The two TextViews, the EditText, the
        /// Spinner, the layout and the two Buttons each have their own field.
        /// </summary>
        private TextView __textView1;
        private TextView __textView2;
        private EditText __phoneNumberField;
        private Spinner __CallbackOptions;
        private LinearLayout __linearLayout1;
        private Button __callbackCancel;
        private Button __callbackSubmit;

        /// <summary>
        /// Activity overload. Both arguments are passed straight to LayoutBinding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @CallbackRequest(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Initialize runs after base construction and is empty unless implemented elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload. The optional handler stays null unless supplied.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @CallbackRequest(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook, so the two constructors end alike.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/textView1</summary>
        public TextView textView1
        {
            get
            {
                // textView1 and textView2 are separate IDs and fields, although both are TextView.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.textView1, ref this.__textView1);
            }
        }
        
        /// <summary>Binding for @+id/textView2</summary>
        public TextView textView2
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.textView2, ref this.__textView2);
            }
        }
        
        /// <summary>Binding for @+id/phoneNumberField</summary>
        public EditText phoneNumberField
        {
            get
            {
                // Returned as an EditText, so callers can read the entered phone number from it
                // without casting.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.phoneNumberField, ref this.__phoneNumberField);
            }
        }
        
        /// <summary>Binding for @+id/CallbackOptions</summary>
        public Spinner CallbackOptions
        {
            get
            {
                // Typed as Spinner, so an adapter and a selection listener can be set on the
                // result directly.
                return this.FindView<Spinner>(global::Jallatia.Mobility.Droid.Resource.Id.CallbackOptions, ref this.__CallbackOptions);
            }
        }
        
        /// <summary>Binding for @+id/linearLayout1</summary>
        public LinearLayout linearLayout1
        {
            get
            {
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.linearLayout1, ref this.__linearLayout1);
            }
        }
        
        /// <summary>Binding for @+id/callbackCancel</summary>
        public Button callbackCancel
        {
            get
            {
                // callbackCancel and callbackSubmit are distinct Buttons. Each property resolves
                // only its own ID.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.callbackCancel, ref this.__callbackCancel);
            }
        }
        
        /// <summary>Binding for @+id/callbackSubmit</summary>
        public Button callbackSubmit
        {
            get
            {
                // The last property of this binding, which uses the same FindView pattern.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.callbackSubmit, ref this.__callbackSubmit);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeliverableNote
    /// </summary>
    internal sealed partial class @DeliverableNote : LayoutBinding
    {
        /// <summary>
        /// The single backing field of a one-widget binding.
        /// </summary>
        private EditText __deliverableNoteEntry;

        /// <summary>
        /// Activity overload. It forwards both arguments, then calls Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverableNote(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook. It does nothing unless DeliverableNote implements it.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverableNote(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook call as the Activity overload.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/deliverableNoteEntry</summary>
        public EditText deliverableNoteEntry
        {
            get
            {
                // Typed as EditText, so the entered note can be read without a cast.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.deliverableNoteEntry, ref this.__deliverableNoteEntry);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeliverablePreviousNotes
    /// </summary>
    internal sealed partial class @DeliverablePreviousNotes : LayoutBinding
    {
        /// <summary>
        /// The one backing field of this binding, for the previous notes text.
        /// </summary>
        private TextView __previousNotes;

        /// <summary>
        /// Activity overload that forwards the client and handler to LayoutBinding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablePreviousNotes(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Runs the partial hook, which is empty unless implemented elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload, identical apart from the root type.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeliverablePreviousNotes(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/previousNotes</summary>
        public TextView previousNotes
        {
            get
            {
                // Typed as TextView, so callers can set the text directly.
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.previousNotes, ref this.__previousNotes);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.lineSep
    /// </summary>
    internal sealed partial class @lineSep : LayoutBinding
    {
        /// <summary>
        /// Declared as a plain View, the most general widget type, so only View members are
        /// available through this property.
        /// </summary>
        private View __srDivider3;

        /// <summary>
        /// Activity overload. The lower-case class name comes from the layout resource name, and
        /// the @ prefix leaves that name unchanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @lineSep(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that runs only if implemented elsewhere for lineSep.
            Initialize();
        }
        
        /// <summary>
        /// View overload with identical forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @lineSep(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook as the Activity constructor.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/srDivider3</summary>
        public View srDivider3
        {
            get
            {
                // The type argument is View to match the field. A narrower widget type here would
                // also need the field to change, as a ref argument must match exactly.
                return this.FindView<View>(global::Jallatia.Mobility.Droid.Resource.Id.srDivider3, ref this.__srDivider3);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.DeletePhotoButton
    /// </summary>
    internal sealed partial class @DeletePhotoButton : LayoutBinding
    {
        /// <summary>
        /// The single backing field, holding a Button.
        /// </summary>
        private Button __deleteImg;

        /// <summary>
        /// Activity overload. Both arguments go to LayoutBinding before Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeletePhotoButton(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook, empty unless implemented elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @DeletePhotoButton(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/deleteImg</summary>
        public Button deleteImg
        {
            get
            {
                // Typed as Button, so a click handler can be attached to the result directly.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.deleteImg, ref this.__deleteImg);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.NotificationButton
    /// </summary>
    internal sealed partial class @NotificationButton : LayoutBinding
    {
        /// <summary>
        /// The one backing field of this binding.
        /// </summary>
        private Button __btnNotificationButton;

        /// <summary>
        /// Activity overload that forwards the client and handler.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @NotificationButton(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // Runs the partial hook, a no-op without an implementation.
            Initialize();
        }
        
        /// <summary>
        /// View overload, identical apart from the root type.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @NotificationButton(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook as the Activity overload.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/btnNotificationButton</summary>
        public Button btnNotificationButton
        {
            get
            {
                // Typed as Button, keyed by Resource.Id.btnNotificationButton.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnNotificationButton, ref this.__btnNotificationButton);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.Notification
    /// </summary>
    internal sealed partial class @Notification : LayoutBinding
    {
        /// <summary>
        /// Two backing fields: a LinearLayout and an Android.App.Fragment. The fragment field is
        /// the only one in this file that is resolved through FindFragment instead of FindView.
        /// </summary>
        private LinearLayout __notification_container;
        /// <summary>
        /// Android.App.Fragment is the framework fragment type, not an AndroidX one. The global::
        /// prefix keeps names inside Binding from shadowing it.
        /// </summary>
        private global::Android.App.Fragment __notification;

        /// <summary>
        /// Activity overload. It forwards both arguments and then runs Initialize.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Notification(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that runs only if Notification implements it elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload with identical forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @Notification(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook call as the Activity constructor.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/notification_container</summary>
        public LinearLayout notification_container
        {
            get
            {
                // A LinearLayout resolved in the same way as the containers in the other bindings.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.notification_container, ref this.__notification_container);
            }
        }
        
        /// <summary>Binding for @+id/notification</summary>
        public global::Android.App.Fragment notification
        {
            get
            {
                // Unlike FindView, FindFragment receives the backing field twice: its current
                // value as an argument and the field itself by reference. The ref copy is what the
                // base class can write into.
                return this.FindFragment<global::Android.App.Fragment>(global::Jallatia.Mobility.Droid.Resource.Id.notification, this.__notification, ref this.__notification);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.WindowWatching
    /// </summary>
    internal sealed partial class @WindowWatching : LayoutBinding
    {
        /// <summary>
        /// Fifteen backing fields for this screen: four ImageButtons, each with its own TextView
        /// label, plus the layouts, the ETA icon and label, an end-time EditText and a submit
        /// Button.
        /// </summary>
        private RelativeLayout __relativeLayout1;
        private ImageView __etaIcon;
        private TextView __lblETA;
        private RelativeLayout __relativeLayoutOptions1;
        private ImageButton __OnWay;
        private TextView __lblOnWay;
        private ImageButton __Ontime;
        private TextView __lblOnTimeText;
        private RelativeLayout __relativeLayoutOptions2;
        private ImageButton __ArrivingAfter;
        private TextView __lblArrivingAfter;
        private ImageButton __NotGoing;
        private TextView __lblNotGoing;
        private EditText __txtEndTime;
        private Button __btnETASubmit;

        /// <summary>
        /// Activity overload. Both arguments are passed unchanged to LayoutBinding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @WindowWatching(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that is empty unless WindowWatching implements it elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @WindowWatching(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call, so both constructors end alike.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/relativeLayout1</summary>
        public RelativeLayout relativeLayout1
        {
            get
            {
                // Also shares Resource.Id.relativeLayout1 with other bindings. This instance's own
                // field is the one passed.
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayout1, ref this.__relativeLayout1);
            }
        }
        
        /// <summary>Binding for @+id/etaIcon</summary>
        public ImageView etaIcon
        {
            get
            {
                return this.FindView<ImageView>(global::Jallatia.Mobility.Droid.Resource.Id.etaIcon, ref this.__etaIcon);
            }
        }
        
        /// <summary>Binding for @+id/lblETA</summary>
        public TextView lblETA
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblETA, ref this.__lblETA);
            }
        }
        
        /// <summary>Binding for @+id/relativeLayoutOptions1</summary>
        public RelativeLayout relativeLayoutOptions1
        {
            get
            {
                // relativeLayoutOptions1 and relativeLayoutOptions2 are separate RelativeLayout
                // properties with their own IDs.
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayoutOptions1, ref this.__relativeLayoutOptions1);
            }
        }
        
        /// <summary>Binding for @+id/OnWay</summary>
        public ImageButton OnWay
        {
            get
            {
                // OnWay and lblOnWay are separate widgets: the button is an ImageButton and its
                // label is a TextView, each with its own ID.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.OnWay, ref this.__OnWay);
            }
        }
        
        /// <summary>Binding for @+id/lblOnWay</summary>
        public TextView lblOnWay
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblOnWay, ref this.__lblOnWay);
            }
        }
        
        /// <summary>Binding for @+id/Ontime</summary>
        public ImageButton Ontime
        {
            get
            {
                // The ID is spelled Ontime while its label is lblOnTimeText. The code keeps each
                // spelling exactly as the constants have it.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.Ontime, ref this.__Ontime);
            }
        }
        
        /// <summary>Binding for @+id/lblOnTimeText</summary>
        public TextView lblOnTimeText
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblOnTimeText, ref this.__lblOnTimeText);
            }
        }
        
        /// <summary>Binding for @+id/relativeLayoutOptions2</summary>
        public RelativeLayout relativeLayoutOptions2
        {
            get
            {
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayoutOptions2, ref this.__relativeLayoutOptions2);
            }
        }
        
        /// <summary>Binding for @+id/ArrivingAfter</summary>
        public ImageButton ArrivingAfter
        {
            get
            {
                // ArrivingAfter is paired with lblArrivingAfter, with the same button-and-label
                // split as the other options.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.ArrivingAfter, ref this.__ArrivingAfter);
            }
        }
        
        /// <summary>Binding for @+id/lblArrivingAfter</summary>
        public TextView lblArrivingAfter
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblArrivingAfter, ref this.__lblArrivingAfter);
            }
        }
        
        /// <summary>Binding for @+id/NotGoing</summary>
        public ImageButton NotGoing
        {
            get
            {
                // NotGoing is the fourth ImageButton option, with its own ID and field.
                return this.FindView<ImageButton>(global::Jallatia.Mobility.Droid.Resource.Id.NotGoing, ref this.__NotGoing);
            }
        }
        
        /// <summary>Binding for @+id/lblNotGoing</summary>
        public TextView lblNotGoing
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblNotGoing, ref this.__lblNotGoing);
            }
        }
        
        /// <summary>Binding for @+id/txtEndTime</summary>
        public EditText txtEndTime
        {
            get
            {
                // Returned as an EditText, so the entered end time can be read as text without a
                // cast.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.txtEndTime, ref this.__txtEndTime);
            }
        }
        
        /// <summary>Binding for @+id/btnETASubmit</summary>
        public Button btnETASubmit
        {
            get
            {
                // The last property of this binding, a Button under its own ID.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnETASubmit, ref this.__btnETASubmit);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.SRLogin
    /// </summary>
    internal sealed partial class @SRLogin : LayoutBinding
    {
        /// <summary>
        /// Four backing fields for the SR login panel. relativeLayout1 again has its own field
        /// here.
        /// </summary>
        private RelativeLayout __relativeLayout1;
        private ImageView __loginIcon;
        private TextView __lblSRLogin;
        private Button __btnSRLogin;

        /// <summary>
        /// Activity overload that forwards the client and handler.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @SRLogin(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that runs only if implemented elsewhere for SRLogin.
            Initialize();
        }
        
        /// <summary>
        /// View overload with identical forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @SRLogin(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/relativeLayout1</summary>
        public RelativeLayout relativeLayout1
        {
            get
            {
                // Uses the shared Resource.Id.relativeLayout1 constant with this binding's own
                // field.
                return this.FindView<RelativeLayout>(global::Jallatia.Mobility.Droid.Resource.Id.relativeLayout1, ref this.__relativeLayout1);
            }
        }
        
        /// <summary>Binding for @+id/loginIcon</summary>
        public ImageView loginIcon
        {
            get
            {
                // Typed as ImageView to match its field.
                return this.FindView<ImageView>(global::Jallatia.Mobility.Droid.Resource.Id.loginIcon, ref this.__loginIcon);
            }
        }
        
        /// <summary>Binding for @+id/lblSRLogin</summary>
        public TextView lblSRLogin
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.lblSRLogin, ref this.__lblSRLogin);
            }
        }
        
        /// <summary>Binding for @+id/btnSRLogin</summary>
        public Button btnSRLogin
        {
            get
            {
                // Typed as Button, so a click handler can be attached to it directly.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.btnSRLogin, ref this.__btnSRLogin);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.CallbackWindowWatcherRequest
    /// </summary>
    internal sealed partial class @CallbackWindowWatcherRequest : LayoutBinding
    {
        /// <summary>
        /// Six backing fields for the second callback form, parallel to CallbackRequest but without
        /// a Spinner and with its own ID names.
        /// </summary>
        private TextView __callbackWWHeader;
        private TextView __callbackWWLabel;
        private EditText __callbackWWPhone;
        private LinearLayout __linearLayout1;
        private Button __callbackWWCancel;
        private Button __callbackWWSubmit;

        /// <summary>
        /// Activity overload. Both arguments go to LayoutBinding, then Initialize runs.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @CallbackWindowWatcherRequest(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook, empty unless CallbackWindowWatcherRequest implements it.
            Initialize();
        }
        
        /// <summary>
        /// View overload with the same forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @CallbackWindowWatcherRequest(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same hook as the Activity overload.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/callbackWWHeader</summary>
        public TextView callbackWWHeader
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.callbackWWHeader, ref this.__callbackWWHeader);
            }
        }
        
        /// <summary>Binding for @+id/callbackWWLabel</summary>
        public TextView callbackWWLabel
        {
            get
            {
                return this.FindView<TextView>(global::Jallatia.Mobility.Droid.Resource.Id.callbackWWLabel, ref this.__callbackWWLabel);
            }
        }
        
        /// <summary>Binding for @+id/callbackWWPhone</summary>
        public EditText callbackWWPhone
        {
            get
            {
                // Returned as an EditText, so the phone number can be read without casting.
                return this.FindView<EditText>(global::Jallatia.Mobility.Droid.Resource.Id.callbackWWPhone, ref this.__callbackWWPhone);
            }
        }
        
        /// <summary>Binding for @+id/linearLayout1</summary>
        public LinearLayout linearLayout1
        {
            get
            {
                // Shares Resource.Id.linearLayout1 with other bindings but stores the result only
                // in this instance's field.
                return this.FindView<LinearLayout>(global::Jallatia.Mobility.Droid.Resource.Id.linearLayout1, ref this.__linearLayout1);
            }
        }
        
        /// <summary>Binding for @+id/callbackWWCancel</summary>
        public Button callbackWWCancel
        {
            get
            {
                // callbackWWCancel and callbackWWSubmit are distinct Buttons under separate IDs.
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.callbackWWCancel, ref this.__callbackWWCancel);
            }
        }
        
        /// <summary>Binding for @+id/callbackWWSubmit</summary>
        public Button callbackWWSubmit
        {
            get
            {
                return this.FindView<Button>(global::Jallatia.Mobility.Droid.Resource.Id.callbackWWSubmit, ref this.__callbackWWSubmit);
            }
        }
    }
    
    /// <summary>
    /// Binding for R.layout.TimeBreakdowns
    /// </summary>
    internal sealed partial class @TimeBreakdowns : LayoutBinding
    {
        /// <summary>
        /// Two backing fields: a list and its loading indicator.
        /// </summary>
        private ListView __TimeBreakdownListView;
        private ProgressBar __timeLoad;

        /// <summary>
        /// Activity overload that forwards the client and optional handler.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @TimeBreakdowns(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // A partial hook that runs only if implemented elsewhere.
            Initialize();
        }
        
        /// <summary>
        /// View overload with identical forwarding.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [Preserve(Conditional = true)]
        public @TimeBreakdowns(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler = null) : base (client, itemNotFoundHandler)
        {
            // The same Initialize call as the Activity constructor.
            Initialize();
        }
        
        /// <summary>Use this to insert custom initialization logic for your binding object.</summary>
        partial void Initialize();
        
        /// <summary>Binding for @+id/TimeBreakdownListView</summary>
        public ListView TimeBreakdownListView
        {
            get
            {
                // Typed as ListView, so an adapter can be assigned to it directly.
                return this.FindView<ListView>(global::Jallatia.Mobility.Droid.Resource.Id.TimeBreakdownListView, ref this.__TimeBreakdownListView);
            }
        }
        
        /// <summary>Binding for @+id/timeLoad</summary>
        public ProgressBar timeLoad
        {
            get
            {
                // A ProgressBar under its own ID. Reading it does not touch TimeBreakdownListView.
                return this.FindView<ProgressBar>(global::Jallatia.Mobility.Droid.Resource.Id.timeLoad, ref this.__timeLoad);
            }
        }
    }
}

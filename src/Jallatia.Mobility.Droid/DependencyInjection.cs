/*
 * Declares the Ninject module that maps the app's settings, service and repository interfaces to
 * concrete classes for the Android app. When the module is loaded into a kernel, Ninject calls
 * Load. After that, each request for one of these interfaces is answered by building the bound
 * class. The device settings binding is the only one kept as a single shared instance.
 */
using AndroidX.Fragment.App;
using Jallatia.Mobility.Data.Interfaces;
using Jallatia.Mobility.Data.Repositories;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Ninject;
using Ninject.Modules;

namespace Jallatia.Mobility.Droid
{
    public class NinjectLoader : NinjectModule
    {
        public override void Load()
        {
            // InSingletonScope makes every IDeviceSettings request from this kernel return the
            // same object, so a setting written through the interface is seen by every other
            // holder of it.
            Bind<IDeviceSettings>().To<DeviceSettings>().InSingletonScope();

            // Bindings without a scope are transient in Ninject, so each resolution builds a new
            // instance.
            Bind<IWebServices>().To<WebServices>();
            Bind<IServiceResponse<object>>().To<ServiceResponse<object>>();
            // Open generic binding: a request for IErrorhandler<T> with any T is answered with
            // Errorhandler<T>, e.g. IErrorhandler<string> yields Errorhandler<string>.
            Bind(typeof(IErrorhandler<>)).To(typeof(Errorhandler<>));

            Bind<IAuthenticationService>().To<AuthenticationService>();
            Bind<IServiceRequestService>().To<ServiceRequestService>();
            Bind<IServiceRequestRepo>().To<ServiceRequestRepo>();
            Bind<IDeliverablesService>().To<DeliverablesService>();
            Bind<IPhotoQueueRepo>().To<PhotoRepo>();
            Bind<IDeliverableRepo>().To<DeliverableRepo>();
            // Inside namespace Jallatia.Mobility.Droid, the bare name LocationService would mean
            // the Jallatia.Mobility.Droid.LocationService namespace, so the Services prefix is
            // needed to reach the class in Jallatia.Mobility.Services.
            Bind<ILocationService>().To<Services.LocationService>();
            Bind<ITimeBreakdownRepo>().To<TimeBreakdownRepo>();
            Bind<ITimeBreakdownService>().To<TimeBreakdownService>();
            Bind<ICallbackReasonRepo>().To<CallbackReasonRepo>();
            Bind<ICallbackService>().To<CallbackService>();
            Bind<IMobileSchedulingService>().To<MobileSchedulingService>();
            Bind<IPushNotificationRepo>().To<PushNotificationRepo>();
            Bind<IPushNotificationService>().To<PushNotificationService>();
            Bind<IMilestoneRepo>().To<MilestoneRepo>();
            Bind<IMilestoneTypeRepo>().To<MilestoneTypeRepo>();
            Bind<IMilestoneInstallGuideRepo>().To<MilestoneInstallGuideRepo>();
            Bind<IMilestoneTypeCustomFieldRepo>().To<MilestoneTypeCustomFieldRepo>();
            Bind<IMilestoneCustomDataRepo>().To<MilestoneCustomDataRepo>();
            Bind<IMilestoneCustomDataLocalRepo>().To<MilestoneCustomDataLocalRepo>();
            Bind<IMilestoneService>().To<MilestoneService>();
        }
    }
}

using Android.App;
using Ninject;

namespace Jallatia.Mobility.Droid
{
    public static class App
    {
        /// <summary>
        /// Assigned in MobilityApp.OnCreate, which Android runs before any activity, so activities
        /// can resolve services from it.
        /// </summary>
        public static IKernel Container { get; set; }
        public static string PushTags { get; set; }
        public static double Latitude { get; set; }
        public static double longitude { get; set; }
    }

    // Created when the app process starts: builds the container and Instabug (placeholder token, no real key).
    [Application]
    public class MobilityApp : Application
    {
        public override void OnCreate()
        {
            base.OnCreate();
            // The container is built before Instabug, so the kernel is already in place when the
            // first activity resolves its services.
            App.Container = new StandardKernel(new NinjectLoader());
            new Com.Instabug.Library.Instabug.Builder(this, "YOUR_INSTABUG_TOKEN").Build();
        }
    }
}

// Part of the Android stand-in: the activity stack and lifecycle, and the camera and gallery that answer the app.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Views;

namespace AndroidStub
{
    public static partial class Phone
    {
        // As on Android, the new activity comes later on the main thread; an intent for another app is only recorded.
        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            Intents.Add(intent);
            if (intent.Component != null) Post(() => Create(intent));
            else if (from is Activity activity && requestCode >= 0) Answer(activity, intent, requestCode);
        }

        internal static void Finish(Activity activity)
        {
            activity.Finishing = true;
            Post(() =>
            {
                if (!Activities.Contains(activity)) return;
                bool top = activity == Top;
                Destroy(activity);
                if (top) Resume(Top);
            });
        }

        static void Create(Intent intent)
        {
            // A covered activity is paused but never stopped, unlike Android.
            Pause(Top);
            var flags = intent.Flags;
            int clear = flags.HasFlag(ActivityFlags.ClearTask) ? 0 : flags.HasFlag(ActivityFlags.ClearTop) ? Activities.FindLastIndex(a => a.GetType() == intent.Component) : -1;
            if (clear >= 0) Activities.Skip(clear).Reverse().ToList().ForEach(Destroy);
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.OnCreate(null);
            if (activity.Finishing) return;
            // OnStart is never called, though Destroy calls OnStop; Android calls OnStart before
            // OnPostCreate.
            activity.OnPostCreate(null);
            Resume(activity);
        }

        // After OnResume the window is shown: the options menu is made once, and the window gets the focus.
        static void Resume(Activity activity)
        {
            if (activity == null || activity.Resumed) return;
            activity.Resumed = true;
            activity.OnResume();
            Post(() =>
            {
                if (!activity.Resumed) return;
                if (activity.Menu == null) activity.OnCreateOptionsMenu(activity.Menu = new Menu());
                activity.OnWindowFocusChanged(true);
            });
        }

        static void Pause(Activity activity)
        {
            if (activity?.Resumed != true) return;
            activity.Resumed = false;
            activity.OnPause();
        }

        static void Destroy(Activity activity)
        {
            Pause(activity);
            activity.OnStop();
            activity.OnDestroy();
            Activities.Remove(activity);
            Dialogs.RemoveAll(d => d.Context == activity);
        }

        // The camera writes DeviceState.PictureFile where the app asked; the gallery (behind a chooser) hands back its uri.
        static void Answer(Activity activity, Intent intent, int requestCode)
        {
            var target = intent.Extras.Get("android.intent.extra.INTENT", intent);
            var file = DeviceState.PictureFile;
            Post(() =>
            {
                Pause(activity);
                Intent data = null;
                var result = Result.Ok;
                if (file != null && target.Action == MediaStore.ActionImageCapture)
                    File.Copy(file, target.Extras.Get<Android.Net.Uri>(MediaStore.ExtraOutput, null).Path, true);
                else if (file != null && target.Action == Intent.ActionGetContent)
                    data = new Intent(target.Action, Android.Net.Uri.Parse("file://" + Path.GetFullPath(file)));
                else
                    result = Result.Canceled;
                activity.OnActivityResult(requestCode, result, data);
                Resume(activity);
            });
        }
    }
}

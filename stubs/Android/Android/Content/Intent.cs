// Part of the Android stand-in: Intent, which stores its target class, action, data, type, flags and typed extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { ClearTask = 32768, ClearTop = 67108864, NewTask = 268435456 }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        internal readonly Bundle Extras = new Bundle();
        readonly HashSet<string> categories = new HashSet<string>();

        public Intent(Context packageContext, System.Type type) { Component = type; }

        public Intent(string action, Android.Net.Uri uri = null) { Action = action; Data = uri; }

        /// <summary>The activity class the intent starts; null for an intent to another app.</summary>
        public System.Type Component { get; }
        public virtual string Action { get; private set; }
        public virtual Android.Net.Uri Data { get; private set; }
        public virtual string Type { get; private set; }
        public virtual ActivityFlags Flags { get; private set; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent("android.intent.action.CHOOSER").PutExtra("android.intent.extra.INTENT", target).PutExtra("android.intent.extra.TITLE", title);

        public virtual Intent AddCategory(string category) { categories.Add(category); return this; }
        public virtual bool HasCategory(string category) => categories.Contains(category);
        public virtual Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public virtual Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public virtual Intent SetAction(string action) { Action = action; return this; }
        /// <summary>
        /// Keeps any Type already set, unlike Android, where SetData clears the type and SetType
        /// clears the data.
        /// </summary>
        public virtual Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public virtual Intent SetType(string type) { Type = type; return this; }

        // The phone has an app for every intent the app sends (maps, dialer, calendar, browser, store, camera, gallery).
        public virtual ComponentName ResolveActivity(PM.PackageManager pm) => new ComponentName();

        public virtual Intent PutExtra(string name, bool value) => Put(name, value);
        public virtual Intent PutExtra(string name, int value) => Put(name, value);
        public virtual Intent PutExtra(string name, long value) => Put(name, value);
        public virtual Intent PutExtra(string name, string value) => Put(name, value);
        public virtual Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public virtual bool GetBooleanExtra(string name, bool defaultValue) => Extras.Get(name, defaultValue);
        public virtual int GetIntExtra(string name, int defaultValue) => Extras.Get(name, defaultValue);
        public virtual string GetStringExtra(string name) => Extras.Get<string>(name, null);

        Intent Put(string name, object value) { Extras.Values[name] = value; return this; }
    }

    public class ComponentName : Java.Lang.Object { }
}

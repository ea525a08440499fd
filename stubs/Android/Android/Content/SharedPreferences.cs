// Part of the Android stand-in: shared preferences, kept as a JSON file in the app's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using AndroidStub;

namespace Android.Content
{
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutString(string key, string value);
    }

    // Edits go straight into the values; Commit writes the file.
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, string> values;

        SharedPreferences(string file)
        {
            this.file = file;
            values = System.IO.File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        internal static SharedPreferences Open(string name) => new SharedPreferences(Path.Combine(Phone.DataDir, "shared_prefs", name + ".json"));

        public bool Contains(string key) => values.ContainsKey(key);
        public ISharedPreferencesEditor Edit() => this;
        public bool GetBoolean(string key, bool defValue) => values.TryGetValue(key, out var v) ? bool.Parse(v) : defValue;
        public string GetString(string key, string defValue) => values.TryGetValue(key, out var v) ? v : defValue;
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { values[key] = value.ToString(); return this; }
        public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, JsonSerializer.Serialize(values));
            // Always true here; a failed write throws instead of returning false as Android does.
            return true;
        }
    }
}

// The console device: runs the app on the Android stand-in, reads one command a line and prints the screen after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidStub;
using Com.Instabug.Library;
using Plugin.Settings;
using WindowsAzure.Messaging;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: Device <api-url> [<data-folder>]");
    return 1;
}
// The app's data folder is the Personal folder, HOME/Documents.
var home = Path.GetFullPath(args.Length > 1 ? args[1] : "device-data");
Directory.CreateDirectory(Path.Combine(home, "Documents"));
Environment.SetEnvironmentVariable("HOME", home);
CrossSettings.Current.AddOrUpdateValue("API_URL", args[0]);

int toasts = 0, intents = 0, feedback = 0, pushes = 0;
Do(() => Phone.Start(Assembly.Load("Jallatia.Mobility.Droid")));
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    var parts = line.Trim().Split(' ', 2);
    if (parts[0] == "") continue;
    Console.WriteLine("> " + line);
    Do(() => Command(parts[0], parts.Length > 1 ? parts[1] : ""));
}
return 0;

void Command(string name, string rest)
{
    var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (name)
    {
        case "type": Phone.Type(words[0], rest.Substring(words[0].Length).Trim()); break;
        case "click": case "check": case "dialog": Phone.Click(rest); break;
        case "hold": Phone.Hold(rest); break;
        case "pull": Phone.Pull(rest); break;
        case "item": Phone.Item(words[0], int.Parse(words[1])); break;
        case "select": Phone.Select(words[0], int.Parse(words[1])); break;
        case "menu": Phone.Menu(rest); break;
        case "back": Phone.Back(); break;
        case "start": Phone.Launch(StartIntent(words)); break;
        case "location": Phone.MoveTo(double.Parse(words[0], CultureInfo.InvariantCulture), double.Parse(words[1], CultureInfo.InvariantCulture)); break;
        case "network": Phone.Network(words[0] == "on"); break;
        case "finger": Phone.Finger(words[0] == "ok"); break;
        case "photo": DeviceState.PictureFile = Path.GetFullPath(rest); break;
        default: throw new ArgumentException("commands: type ID TEXT, click ID|TEXT, hold ID|TEXT, pull ID, check ID, item LIST POS, select SPINNER POS, menu TITLE, back, dialog TEXT, start ACTIVITY [key=value...], location LAT LON, network on|off, finger ok|fail, photo FILE, quit");
    }
}

// The activity by class name or manifest name; each extra an int, a bool or a string by its look.
Intent StartIntent(string[] words)
{
    var type = Phone.App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (t.Name == words[0] || t.FullName == words[0] || t.GetCustomAttribute<ActivityAttribute>()?.Name == words[0]))
        ?? throw new ArgumentException("No activity " + words[0]);
    var intent = new Intent(Phone.Application, type);
    foreach (var pair in words.Skip(1).Select(w => w.Split('=', 2)))
    {
        if (int.TryParse(pair[1], out var i)) intent.PutExtra(pair[0], i);
        else if (bool.TryParse(pair[1], out var b)) intent.PutExtra(pair[0], b);
        else intent.PutExtra(pair[0], pair[1]);
    }
    return intent;
}

// Runs a step; a crash of the app or a wrong command is shown, then the screen.
void Do(Action step)
{
    try
    {
        step();
    }
    catch (Exception e)
    {
        Console.Error.WriteLine(e);
        Console.WriteLine("error: " + e.GetBaseException().Message);
    }
    Print();
}

void Print()
{
    var top = Phone.Top;
    Console.WriteLine(top == null ? "== (no activity)" : $"== {top.GetType().Name}{(top.ActionBar.IsShowing && top.ActionBar.Title != null ? ": " + top.ActionBar.Title : "")}");
    if (Phone.MenuItems.Any()) Console.WriteLine("  menu: " + string.Join(" | ", Phone.MenuItems));
    Views(top?.Window.DecorView);
    switch (Phone.Dialog)
    {
        case AlertDialog d:
            Console.WriteLine($"-- dialog {d.Title} {d.Message}".TrimEnd());
            Views(d.View);
            foreach (var button in new[] { -1, -3, -2 }.Select(d.GetButton).Where(b => b != null)) Console.WriteLine($"  [{button.Text}]{(button.Enabled ? "" : " disabled")}");
            break;
        case AndroidX.Fragment.App.DialogFragment f:
            Console.WriteLine("-- dialog " + f.Tag);
            Views(f.View);
            break;
    }
    foreach (var toast in Phone.Toasts.Skip(toasts)) Console.WriteLine("toast: " + toast);
    foreach (var intent in Phone.Intents.Skip(intents).Where(i => i.Component == null)) Console.WriteLine($"intent: {intent.Action} {intent.Data} {intent.Type}".TrimEnd()
        + string.Concat(Phone.Extras(intent).Select(e => $"\n  {e.Key}={(e.Value is long ms ? DateTimeOffset.FromUnixTimeMilliseconds(ms).ToLocalTime().ToString("yyyy-MM-dd HH:mm") : e.Value)}")));
    if (Instabug.Shown > feedback) Console.WriteLine("instabug: feedback screen");
    foreach (var r in NotificationHub.Registrations.Skip(pushes)) Console.WriteLine($"push: registered {r.PNSHandle} [{string.Join(", ", r.Tags)}]");
    (toasts, intents, feedback, pushes) = (Phone.Toasts.Count, Phone.Intents.Count, Instabug.Shown, NotificationHub.Registrations.Count);
}

// Each visible view with an id, a text or input: id (or handle of an input made in code), type, text, state; lists with their rows.
void Views(View root)
{
    foreach (var view in Phone.Views(root))
    {
        var id = Phone.Name("id", view.Id);
        if (id == null && string.IsNullOrEmpty(Phone.Shown(view)) && view is not (AdapterView or EditText)) continue;
        bool input = view is EditText or CompoundButton or AdapterView or ImageView;
        var line = $"  {id ?? (input ? Phone.Handle(view, Phone.Views(root)) : "-")} {view.GetType().Name}";
        if (view is TextView t) line += $" \"{t.Text}\"" + (t.Text == "" && t.Hint != null ? $" ({t.Hint})" : "");
        if (view is Android.Webkit.WebView w) line += " " + w.Url;
        if (view is not TextView && Phone.Shown(view) is string shown) line += " " + shown;
        if (view is CompoundButton c) line += c.Checked ? " checked" : " unchecked";
        if (view.BackgroundColor is Android.Graphics.Color bg) line += $" #{bg & 0xFFFFFF:X6}";
        if (!view.Enabled) line += " disabled";
        Console.WriteLine(line);
        if (view is AdapterView list)
        {
            int i = 0;
            foreach (var row in Phone.Rows(list)) Console.WriteLine($"    {(view is AbsSpinner && list.SelectedItemPosition == i ? ">" : " ")}{i++}: {row}");
        }
    }
}

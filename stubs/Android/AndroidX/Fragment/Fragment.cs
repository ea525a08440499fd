// Part of the Android stand-in: AndroidX fragments. DialogFragment.Show registers the fragment by tag and creates its view.
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using AndroidStub;

namespace AndroidX.Fragment.App
{
    // On Android it derives from Activity through two ComponentActivity classes the app never names.
    public class FragmentActivity : global::Android.App.Activity
    {
        FragmentManager fragments;

        public virtual FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this);
    }

    public class FragmentManager : Java.Lang.Object
    {
        public IList<Fragment> Fragments { get; } = new List<Fragment>();
        internal readonly FragmentActivity Activity;

        internal FragmentManager(FragmentActivity activity) { Activity = activity; }

        public virtual Fragment FindFragmentByTag(string tag) => Fragments.LastOrDefault(f => f.Tag == tag);
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public string Tag { get; internal set; }
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class DialogFragment : Fragment
    {
        FragmentManager manager;
        global::Android.App.Dialog dialog;

        public bool Cancelable { get; set; } = true;

        /// <summary>Adds the fragment to the manager at once; its OnCreate, then OnCreateDialog or OnCreateView, run on the main thread.</summary>
        public virtual void Show(FragmentManager manager, string tag)
        {
            this.manager = manager;
            Activity = manager.Activity;
            Tag = tag;
            manager.Fragments.Add(this);
            Phone.Post(() =>
            {
                OnCreate(null);
                // With a dialog, OnCreateView is never called and View stays null; AndroidX calls
                // it and uses any view it returns as the dialog's content.
                dialog = OnCreateDialog(null);
                if (dialog == null)
                {
                    View = OnCreateView(Activity.LayoutInflater, null, null);
                    return;
                }
                dialog.SetCancelable(Cancelable);
                dialog.Canceled = () => OnCancel(dialog);
                dialog.Dismissed = () => manager?.Fragments.Remove(this);
                dialog.Show();
            });
        }

        public virtual global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => null;
        public virtual void OnCancel(global::Android.Content.IDialogInterface dialog) { }

        /// <summary>The back key: a cancelable fragment is cancelled.</summary>
        internal void Cancel()
        {
            if (!Cancelable) return;
            Dismiss();
            // OnCancel gets null here, not the dialog.
            OnCancel(null);
        }

        public virtual void Dismiss()
        {
            manager?.Fragments.Remove(this);
            manager = null;
            dialog?.Dismiss();
        }
    }
}

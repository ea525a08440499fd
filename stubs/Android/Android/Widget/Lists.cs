// Part of the Android stand-in: adapter views (list, spinner) and adapters. Rows come from the adapter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }

    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
        public virtual bool IsEnabled(int position) => true;
    }

    public abstract class ArrayAdapter : BaseAdapter
    {
        public abstract int GetPosition(Java.Lang.Object item);
        public virtual void SetDropDownViewResource(int resource) { }
    }

    /// <summary>Items shown as text views with the item's text.</summary>
    public class ArrayAdapter<T> : ArrayAdapter
    {
        readonly Context context;
        readonly IList<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            this.objects = objects;
        }

        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }

        public override int Count => objects.Count;
        public override Java.Lang.Object GetItem(int position) => From(objects[position]);
        public override long GetItemId(int position) => position;
        /// <summary>
        /// A new TextView is built on each call; Android's ArrayAdapter inflates the given resource
        /// and reuses convertView.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent) => new TextView(context) { Text = objects[position]?.ToString() };
        public override int GetPosition(Java.Lang.Object item)
        {
            for (int i = 0; i < Count; i++)
                if (Equals(GetItem(i), item)) return i;
            return -1;
        }
    }

    public class AdapterView : ViewGroup
    {
        internal IAdapter adapter;
        View emptyView;
        int selection;

        public AdapterView(Context context) : base(context) { }

        /// <summary>Shown instead of the list while the adapter has no rows.</summary>
        public View EmptyView { get => emptyView; set { emptyView = value; UpdateEmpty(); } }
        public virtual int SelectedItemPosition => adapter == null || adapter.Count == 0 ? -1 : selection;
        public Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : adapter.GetItem(SelectedItemPosition);

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public virtual Java.Lang.Object GetItemAtPosition(int position) => adapter.GetItem(position);
        public virtual void SetSelection(int position) => selection = position;

        /// <summary>A tap on the row at position.</summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            if (adapter is BaseAdapter rows && !rows.IsEnabled(position)) return false;
            ItemClick?.Invoke(this, new ItemClickEventArgs(position));
            return ItemClick != null;
        }

        internal void UpdateEmpty()
        {
            if (emptyView == null) return;
            bool empty = adapter == null || adapter.Count == 0;
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }

            public int Position { get; }
        }
    }

    public class AdapterView<T> : AdapterView where T : IAdapter
    {
        public AdapterView(Context context) : base(context) { }

        public T Adapter
        {
            get => (T)adapter;
            set
            {
                adapter = value;
                if (value is BaseAdapter b) b.Changed += UpdateEmpty;
                UpdateEmpty();
            }
        }
    }

    public class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }

        /// <summary>
        /// The checked state is not kept here; Android records it for the list's choice mode.
        /// </summary>
        public virtual void SetItemChecked(int position, bool value) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }

        // Footers are kept as children, so their views are found by id.
        public virtual void AddFooterView(View v) => AddView(v);
    }

    public class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        public AbsSpinner(Context context) : base(context) { }
    }

    public enum SpinnerMode { Dropdown = 1 }

    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }

        public Spinner(Context context, SpinnerMode mode) : base(context) { }
    }
}

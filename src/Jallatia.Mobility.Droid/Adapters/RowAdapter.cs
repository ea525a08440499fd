/*
 * Gives the app's list adapters one shared base that keeps the activity, a row layout id and the
 * item list. It inflates a row only when the ListView passes no row to recycle, then calls the
 * subclass's Bind with the item at that position. refreshEvents swaps the list and notifies the
 * ListView so it redraws.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Jallatia.Mobility.Droid.Adapters
{
    /// <summary>
    /// A list of items shown one row layout each; the subclass fills a row from its item.
    /// </summary>
    public abstract class RowAdapter<T> : BaseAdapter
    {
        protected readonly Activity _context;
        private readonly int _rowLayout;
        private List<T> _items;

        protected RowAdapter(Activity context, List<T> items, int rowLayout)
        {
            _context = context;
            _items = items;
            _rowLayout = rowLayout;
        }

        public void refreshEvents(List<T> items)
        {
            _items = items;
            NotifyDataSetChanged();
        }

        public override int Count => _items.Count;

        /// <summary>
        /// GetItem always returns null, so rows take their item from _items by position instead.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? _context.LayoutInflater.Inflate(_rowLayout, parent, false);
            Bind(view, _items[position]);
            return view;
        }

        protected abstract void Bind(View view, T item);
    }
}

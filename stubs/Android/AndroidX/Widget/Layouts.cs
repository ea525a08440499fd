// Part of the Android stand-in: the AndroidX layouts (swipe-to-refresh, drawer, constraint, coordinator).
using System;
using Android.Content;
using Android.Views;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }

        public virtual bool Refreshing { get; set; }

        public event EventHandler Refresh;

        /// <summary>The user's pull-down: shows the spinner and raises Refresh.</summary>
        public void PerformRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        public virtual void SetColorSchemeResources(params int[] colorResIds) { }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }

        /// <summary>
        /// Both drawer calls do nothing here; in AndroidX, listeners hear slides and state changes,
        /// and CloseDrawer shuts the drawer.
        /// </summary>
        public virtual void AddDrawerListener(IDrawerListener listener) { }
        public virtual void CloseDrawer(View drawerView) { }

        public interface IDrawerListener : Android.Runtime.IJavaObject { }
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
    }
}

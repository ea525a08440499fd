// Part of the Android stand-in: Material tabs; selecting a tab (AddTab(tab, true), Tab.Select) raises TabSelected.
using System;
using System.Collections.Generic;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : global::Android.Widget.HorizontalScrollView
    {
        public const int ModeScrollable = 0;
        readonly List<Tab> tabs = new List<Tab>();
        Tab selected;

        public TabLayout(global::Android.Content.Context context) : base(context) { }

        public int TabMode { get; set; }
        public int TabCount => tabs.Count;
        public int SelectedTabPosition => tabs.IndexOf(selected);

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab() => new Tab(this);
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        /// <summary>
        /// The colour is ignored here; Material repaints the indicator with it.
        /// </summary>
        public void SetSelectedTabIndicatorColor(int color) { }

        public void AddTab(Tab tab, bool setSelected)
        {
            tabs.Add(tab);
            if (setSelected) tab.Select();
        }

        /// <summary>A TabItem from the layout becomes a tab; the first one is selected.</summary>
        public override void AddView(global::Android.Views.View child)
        {
            if (child is TabItem item) AddTab(NewTab().SetText(item.Text), TabCount == 0);
            else base.AddView(child);
        }

        public void RemoveAllTabs()
        {
            tabs.Clear();
            selected = null;
        }

        void Select(Tab tab)
        {
            // Reselecting the current tab does nothing here, where Material calls its reselected
            // listeners, and no unselected event reaches the previous tab.
            if (tab == selected) return;
            selected = tab;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;

            internal Tab(TabLayout parent) { this.parent = parent; }

            public string Text { get; private set; }
            public Java.Lang.Object Tag { get; private set; }

            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }
            public void Select() => parent.Select(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }

            public Tab Tab { get; }
        }
    }

    /// <summary>A tab declared in a layout.</summary>
    public class TabItem : global::Android.Widget.TextView
    {
        public TabItem(global::Android.Content.Context context) : base(context) { }
    }
}

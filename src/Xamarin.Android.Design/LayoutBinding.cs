/*
 * Finds views for layout bindings tied to either an Activity or a View, caching each result in a
 * field the caller owns. When a lookup fails, an optional handler may supply the object. If the
 * handler gives nothing the lookup throws, so a successful call never returns null.
 */
using System;
using Android.App;
using Android.Views;

namespace Xamarin.Android.Design
{
    abstract class LayoutBinding
    {
        readonly Activity boundActivity;
        readonly View boundView;
        readonly OnLayoutItemNotFoundHandler onLayoutItemNotFound;

        /// <summary>
        /// Only one of boundActivity and boundView is set, depending on the constructor used;
        /// FindView checks boundActivity first.
        /// </summary>
        protected LayoutBinding(Activity client, OnLayoutItemNotFoundHandler itemNotFoundHandler)
        {
            boundActivity = client;
            onLayoutItemNotFound = itemNotFoundHandler;
        }

        protected LayoutBinding(View client, OnLayoutItemNotFoundHandler itemNotFoundHandler)
        {
            boundView = client;
            onLayoutItemNotFound = itemNotFoundHandler;
        }

        protected T FindView<T>(int resourceId, ref T cachedField) where T : View
        {
            // Once cachedField is non-null it is returned without another search; a handler result
            // of the wrong type throws InvalidCastException.
            return cachedField ??= (boundActivity != null ? boundActivity.FindViewById<T>(resourceId) : boundView.FindViewById<T>(resourceId))
                ?? (T)onLayoutItemNotFound?.Invoke(resourceId, typeof(T))
                ?? throw new InvalidOperationException($"View not found (Resource ID: {resourceId})");
        }

        // The stand-in's Android.App.Activity has no FragmentManager, so only the handler can supply the fragment.
        protected T FindFragment<T>(int resourceId, Fragment __ignoreMe, ref T cachedField) where T : Fragment
        {
            return cachedField ??= (T)onLayoutItemNotFound?.Invoke(resourceId, typeof(T))
                ?? throw new InvalidOperationException($"Fragment not found (ID: {resourceId}; Type: {typeof(T)})");
        }
    }
}

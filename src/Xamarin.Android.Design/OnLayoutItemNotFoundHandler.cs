/*
 * Delegate for a callback that receives a resource id and the .NET type of view expected, and
 * answers with a Java object for that item.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Annotation;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Java.Lang.Ref;
using Java.Util;
using AndroidX.Core.Util;
using AndroidX.Core.Widget;
using Android.Widget;
using String = Java.Lang.String;
using static AndroidX.CoordinatorLayout.Widget.CoordinatorLayout;


namespace Xamarin.Android.Design
{
    public delegate Java.Lang.Object OnLayoutItemNotFoundHandler(int resourceId, Type expectedViewType);
}

namespace Binding
{
    // The ids the layout code-behind classes name are the app's.
    class Resource : Jallatia.Mobility.Droid.Resource { }
}

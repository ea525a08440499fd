namespace Jallatia.Mobility.Droid.Dialogs
{
    /// <summary>Told when the user cancels a date or time picker.</summary>
    public interface IDialogCancelListener
    {
        void handleDialogCancel();
    }
}

namespace Jallatia.Mobility.Droid
{
    // Implemented by MilestonesActivity; nothing is called through it.
    public interface IMilestoneInstallGuide
    {
    }
}

/*
 * Declares the Constants namespace with one static class that has no members.
 */
namespace Jallatia.Mobility.Constants
{
    public static class Constants
    {
    }
}

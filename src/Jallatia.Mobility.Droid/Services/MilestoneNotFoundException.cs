/*
 * An exception type that adds no message, fields or members beyond Exception.
 */
using System;

namespace Jallatia.Mobility.Services
{
    public class MilestoneNotFoundException : Exception
    {
    }
}

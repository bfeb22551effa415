// Part of the ad SDK stand-ins: the NO_FILL setting, a comma-separated list of the ad unit ids, placements
// and locations that have no ad to give. Every other one loads.
using System;
using System.Linq;

internal static class no_fill
{
    public static bool has_ad(string id)
    {
        return !(Environment.GetEnvironmentVariable("NO_FILL") ?? string.Empty).Split(',').Select(s => s.Trim()).Contains(id);
    }
}

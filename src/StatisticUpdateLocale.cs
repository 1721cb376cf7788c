// Disable unused data warnings: A lot of class propertyTo maintain an isomorphic interface to the server
#pragma warning disable 0067
#pragma warning disable 0169
#pragma warning disable 0219
#pragma warning disable 0649

using System;

/// <summary>
/// Carries one statistic update: the statistic name, the new value, and an optional version. A null
/// Version leaves the version unspecified.
/// </summary>
public class StatisticUpdateLocale
{
    public string StatisticName;
    public int Value;
    public uint? Version;
}
#pragma warning restore 0067
#pragma warning restore 0169
#pragma warning restore 0219
#pragma warning restore 0649

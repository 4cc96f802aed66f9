/*
 * Two static string-to-int maps shared across the assembly; both stay null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using ArtManagedLibrary.OldDXF;

internal class LookupTables
{
    internal static Dictionary<string, int> FirstMap;
    internal static Dictionary<string, int> SecondMap;
}

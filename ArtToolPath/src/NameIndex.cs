/*
 * One static string-to-int dictionary, shared by all callers and null until some code assigns it.
 */
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Collections.Generic;
using SettingsData;
using ArtDataSet;
using CaldaRen;
using DataTools;
using ArtMathLibrary;
using ArtGeometry;


internal sealed class NameIndex
{
    internal static Dictionary<string, int> Lookup;
}

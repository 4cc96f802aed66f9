/*
 * Declares two enums with no explicit values, so members number from zero in declaration order.
 */
using CaldaRen;
using ArtDataSet;
using ArtGeometry;
using DataTools;
using SettingsData;
using System.Xml.Serialization;


namespace ArtToolPath
{
    public enum StartPointSortType
    {
        ByColumns,
        ByRows,
        ByPath,
        MinDist
    }


    public enum ToolpathDialogType
    {
        Normal,
        EditToolpath,
        EditTemplate,
        NewTemplate,
    }
}

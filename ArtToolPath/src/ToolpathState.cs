/*
 * A sealed class of public mutable fields with no methods; nothing ties Index, Count, Row and
 * Column together.
 */
using ArtDataSet;
using CaldaRen;
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;


internal sealed class ToolpathState
{
    public Polygon StartPoint;
    public Polygon EndPoint;
    public ArtGeometry.Vector3D Origin;
    public ArtGeometry.Vector3D Offset;
    public int Index;
    public int Count;
    public int Row;
    public int Column;
    /// <summary>
    /// All four flags start false, IsEnabled and IsVisible included, until set.
    /// </summary>
    public bool IsClosed;
    public bool IsSelected;
    public bool IsEnabled;
    public bool IsVisible;
}

/*
 * Two sealed classes that only hold public, mutable fields; neither has methods, so nothing keeps
 * their fields consistent.
 */
using ArtGeometry;
using SettingsData;
using System;


internal sealed class EntityBinding
{
    public ArtDataSet.Entity Source;
    public int Id;
    public SettingsData.Bridge Connection;
    public ArtGeometry.DPoint2D Position;
    public bool IsActive;
}

internal sealed class ShapeAnchor
{
    public ArtDataSet.ClosedShape Outline;
    public int Index;
    public ArtGeometry.DPoint3D Anchor;
}

/*
 * Mutable record pairing an entity and index with a bridge, a location and an active flag.
 */
using System;
internal sealed class EntityBridgeLink
{
    public ArtDataSet.Entity Target;
    public int Index;
    public SettingsData.Bridge Bridge;
    public ArtGeometry.DPoint2D Location;
    public bool IsActive;
}

/*
 * Orders toolbar settings sections first by ascending ToolStripContainer number, then by position
 * inside the container, with a different rule for each container. Containers 1 and 4 order by
 * ascending Y, then by descending X. Containers 2 and 3 order by ascending X, then by descending
 * Y.
 */
using System.Collections.Generic;
using System.Configuration;
using SettingsData;

#region Class ToolbarPositionComparer
internal sealed class ToolbarPositionComparer : IComparer<ConfigurationSection>
{
    #region IComparer<ConfigurationSection> Members
    public int Compare(ConfigurationSection a, ConfigurationSection b)
    {
        // Both arguments are cast directly, so any section that is not a ToolbarSettingsData
        // throws InvalidCastException.
        ToolbarSettingsData at = (ToolbarSettingsData)a, an = (ToolbarSettingsData)b;
        if (at.ToolStripContainer > an.ToolStripContainer)
            return 1;
        if (at.ToolStripContainer < an.ToolStripContainer)
            return -1;
        // They are in the same ToolStripContainer
        if (at.ToolStripContainer == 1 && an.ToolStripContainer == 1)
        {
            // Ties on Y put the larger X first: with a at (10,0) and b at (40,0), the result is 1,
            // so b sorts ahead of a.
            if (at.Location.Y > an.Location.Y)
                return 1;
            if (at.Location.Y < an.Location.Y)
                return -1;
            if (at.Location.X < an.Location.X)
            {
                return 1;
            }
            if (at.Location.X > an.Location.X)
            {
                return -1;
            }
            if (at.Location.X == an.Location.X)
            {
                return 0;
            }
        }
        if (at.ToolStripContainer == 2 && an.ToolStripContainer == 2)
        {
            // Ties on X put the larger Y first: with a at (0,5) and b at (0,20), the result is 1,
            // so b comes first.
            if (at.Location.X > an.Location.X)
            {
                return 1;
            }
            if (at.Location.X < an.Location.X)
            {
                return -1;
            }
            if (at.Location.X == an.Location.X)
            {
                if (at.Location.Y < an.Location.Y)
                    return 1;
                if (at.Location.Y > an.Location.Y)
                    return -1;
                if (at.Location.Y == an.Location.Y)
                    return 0;
            }
        }
        if (at.ToolStripContainer == 3 && an.ToolStripContainer == 3)
        {
            // Same ordering as container 2.
            if (at.Location.X > an.Location.X)
            {
                return 1;
            }
            if (at.Location.X < an.Location.X)
            {
                return -1;
            }
            if (at.Location.X == an.Location.X)
            {
                if (at.Location.Y < an.Location.Y)
                    return 1;
                if (at.Location.Y > an.Location.Y)
                    return -1;
                if (at.Location.Y == an.Location.Y)
                    return 0;
            }
        }
        if (at.ToolStripContainer == 4 && an.ToolStripContainer == 4)
        {
            // Same ordering as container 1.
            if (at.Location.Y > an.Location.Y)
            {
                return 1;
            }
            if (at.Location.Y < an.Location.Y)
            {
                return -1;
            }
            if (at.Location.Y == an.Location.Y)
            {
                if (at.Location.X < an.Location.X)
                    return 1;
                if (at.Location.X > an.Location.X)
                    return -1;
                if (at.Location.X == an.Location.X)
                    return 0;
            }
        }
        // Reached when both sections share a container number outside 1 to 4; they then compare as
        // equal whatever their locations.
        return 0;
    }
    #endregion
}
#endregion Class ToolbarPositionComparer

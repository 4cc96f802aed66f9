using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;
using Bridge = SettingsData.Bridge;

namespace DataTools
{
    public static partial class Methods
    {
        /// <summary>
        /// As FindBridge, leaving out the entities on the given (hidden) layers; bridgeIndex is the
        /// index of the bridge found in its toolpath's bridges, -1 when none was found.
        /// </summary>
        public static Bridge FindBridge(IEnumerable<Entity> entities, IList<string> excludedLayers, double x, double y,
            double tolerance, bool includeCleanupPaths, out int toolPathIndex, out int segmentIndex, out double position,
            out DPoint2D location, out Entity entity, out int bridgeIndex)
        {
            List<Entity> visible = new List<Entity>();
            foreach (Entity e in entities)
            {
                if (excludedLayers == null || !excludedLayers.Contains(e.Layer))
                    visible.Add(e);
            }
            Bridge bridge = FindBridge(visible, x, y, tolerance, includeCleanupPaths, out toolPathIndex, out segmentIndex,
                out position, out location, out entity);
            bridgeIndex = -1;
            if (bridge != null && entity != null && toolPathIndex >= 0)
            {
                LinearToolPath toolPath;
                IComplexShape complex = entity as IComplexShape;
                if (complex != null)
                    toolPath = complex.AdditionalToolpaths[toolPathIndex] as LinearToolPath;
                else
                    toolPath = entity.GetToolPath(toolPathIndex) as LinearToolPath;
                if (toolPath != null)
                    bridgeIndex = toolPath.Bridges.IndexOf(bridge);
            }
            return bridge;
        }
    }
}

using System;
using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;

namespace ArtToolPath
{
    public partial class SortingTool
    {
        /// <summary>
        /// Orders the paths so that each starts as near as it can to where the one before ends:
        /// the first is the one starting nearest the sheet origin. Cleanup passes are put back
        /// with their shapes as for the other sorts.
        /// </summary>
        private static List<List<KeyValuePair<Entity, int>>> SortByMinDistance(List<KeyValuePair<Entity, int>> pathList)
        {
            List<KeyValuePair<Entity, int>> paths;
            List<KeyValuePair<Entity, int>> cleanupPaths;
            SplitCleanupPasses(pathList, out paths, out cleanupPaths);
            List<KeyValuePair<Entity, int>> ordered = new List<KeyValuePair<Entity, int>>();
            DPoint3D at = new DPoint3D(0, 0, 0);
            while (paths.Count > 0)
            {
                int nearest = 0;
                double nearestDistance = double.MaxValue;
                for (int i = 0; i < paths.Count; i++)
                {
                    DPoint3D start = paths[i].Key.GetToolPath(paths[i].Value).StartPoint;
                    double distance = Math.Sqrt((start.X - at.X) * (start.X - at.X) + (start.Y - at.Y) * (start.Y - at.Y));
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearest = i;
                    }
                }
                ordered.Add(paths[nearest]);
                at = paths[nearest].Key.GetToolPath(paths[nearest].Value).EndPoint;
                paths.RemoveAt(nearest);
            }
            return GroupByOutsideShape(ordered, cleanupPaths);
        }
    }
}

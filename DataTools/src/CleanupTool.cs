/*
 * Merges open contours whose endpoints meet within Globals.CleanUpTolerance, and rounds sharp
 * corners in entity outlines. Both jobs work through edits made by an ArtTSDataBase.
 * OpenContourJoining consumes the list it is given and feeds each joined open result back in for
 * more matching. ArcCleanup first flattens complex shapes into their parts, plus the holes and
 * open contours of closed shapes. Then, for each entity, it clears tool paths on that entity and
 * on every entity reachable through closed tool path links, before replacing its segments with
 * corner-rounded ones.
 */
using System;
using System.Collections.Generic;

using ArtDataSet;
using ArtGeometry;

using SettingsData;

namespace DataTools
{
    public static class CleanupTool
    {
        /// <summary>
        /// Join open contours that have endpoints that align within a tolerance.
        /// </summary>
        /// <param name="openContours">An initial list of open contours to consider.</param>
        /// <returns>The final list of entities we determined to be closed.</returns>
        /// <remarks>After this method is completed, there will be no remaining open contours that need merging.</remarks>
        public static IList<Entity> OpenContourJoining(ArtTSDataBase database, IList<OpenContour> openContours)
        {
            // The input list is emptied as the loop runs. Each pass either merges the last element
            // with an earlier one on the same layer or moves it into this result, so contours that
            // never find a partner are returned here along with the truly closed ones.
            List<Entity> closedList = new List<Entity>();

            // Keep checking and joining open contours until we don't find any more matches.
            for (int x = openContours.Count - 1; x >= 0; x--)
            {
                bool matchFound = false;
                // x is always the last remaining element at this point, so scanning downward from
                // x - 1 covers every other contour still in the pool.
                for (int y = x - 1; y >= 0; y--)
                {
                    if (openContours[x].Layer != openContours[y].Layer) 
                        continue;

                    Entity joinedEntity = null;
                    // The four cases match end-to-start, start-to-end, start-to-start and
                    // end-to-end; the first two choose the join order that puts the touching ends
                    // together.
                    if (openContours[x].P2.IsWithinDistance(openContours[y].P1, Globals.CleanUpTolerance))
                    {
                        joinedEntity = database.Join(openContours[x], openContours[y], Globals.CleanUpTolerance);
                    }
                    else if (openContours[x].P1.IsWithinDistance(openContours[y].P2, Globals.CleanUpTolerance))
                    {
                        joinedEntity = database.Join(openContours[y], openContours[x], Globals.CleanUpTolerance);
                    }
                    else if (openContours[x].P1.IsWithinDistance(openContours[y].P1, Globals.CleanUpTolerance))
                    {
                        // Start meets start: reversing x moves the shared point to x's end, which
                        // turns this into the end-to-start case. For example, x from (0,0) to
                        // (5,0) becomes (5,0) to (0,0) and then meets y starting at (0,0).
                        database.Reverse(openContours[x]);
                        joinedEntity = database.Join(openContours[x], openContours[y], Globals.CleanUpTolerance);
                    }
                    else if (openContours[x].P2.IsWithinDistance(openContours[y].P2, Globals.CleanUpTolerance))
                    {
                        // End meets end: after reversing x, its start sits on y's end, so y is
                        // passed first.
                        database.Reverse(openContours[x]);
                        joinedEntity = database.Join(openContours[y], openContours[x], Globals.CleanUpTolerance);
                    }
                    // A null result is treated as no match, and the scan moves on to the next
                    // lower y.
                    if (joinedEntity != null)
                    {
                        // If we joined with a closed contour, then we now have at least one new closed contour.
                        matchFound = true;
                        // x is larger than y, so removing x first leaves y's index unchanged.
                        openContours.RemoveAt(x);
                        openContours.RemoveAt(y);
                        // An open result goes back into the pool to be matched again; any other
                        // result counts as closed.
                        if (joinedEntity is OpenContour)
                        {
                            openContours.Add((OpenContour)joinedEntity);
                        }
                        else
                        {
                            closedList.Add(joinedEntity);
                        }
                        // The loop's decrement turns this into Count - 1, which restarts the scan
                        // from the end, where a newly added open contour now sits.
                        x = openContours.Count;
                        break;
                    }
                }
                if (!matchFound)
                {
                    // With no partner on this layer within tolerance, the contour leaves the pool
                    // unchanged and is returned as it is.
                    closedList.Add(openContours[x]);
                    openContours.RemoveAt(x);
                }
            }
            return closedList;
        }


        /// <summary>
        /// Compare adjecent points along a closed shape to see if there are any sharp corners created by a radius less than 
        /// the CleanUpTolerance.  If so, then we replace the adjecent segments with a suitable circular arc.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="entities"></param>
        public static void ArcCleanup(ArtTSDataBase database, IList<Entity> entities)
        {
            // Works on a copy, so the caller's list is left untouched while complex shapes are
            // expanded.
            List<Entity> initialList = new List<Entity>(entities);
            // A flat list of every entity that will be rounded; a closed shape's holes and open
            // contours are listed ahead of the shape itself.
            List<Entity> masterList = new List<Entity>();
            while (initialList.Count > 0)
            {
                Entity currentEntity = initialList[0];
                initialList.RemoveAt(0);
                IComplexShape currentShape = currentEntity as IComplexShape;
                if (currentShape == null)
                {
                    ClosedShape closedShape = currentEntity as ClosedShape;
                    if (closedShape != null)
                    {
                        foreach (Entity hole in closedShape.Holes)
                        {
                            masterList.Add(hole);
                        }
                        foreach (Entity open in closedShape.OpenContours)
                        {
                            masterList.Add(open);
                        }
                    }
                    masterList.Add(currentEntity);
                }
                else
                {
                    // Components are queued at the end rather than added to the master list
                    // directly, so nested complex shapes are also expanded, breadth first.
                    initialList.AddRange(currentShape.ComponentShapes);
                }
            }

            foreach (Entity entity in masterList)
            {
                // Serves as a visited set of entities linked to this one through tool paths; the
                // int values are never read.
                Dictionary<Entity, int> dependentEntities = new Dictionary<Entity, int>();
                dependentEntities.Add(entity, 0);
                List<Entity> pendingEntities = new List<Entity>();
                pendingEntities.Add(entity);

                while (pendingEntities.Count > 0)
                {
                    Entity dependentEntity = pendingEntities[0];
                    pendingEntities.RemoveAt(0);

                    // Following the previous and next links of closed tool paths collects the
                    // whole chain. For example, if A links to B and B links to C, starting from
                    // any of the three gathers all three.
                    foreach (ToolPath path in dependentEntity.GetToolPaths())
                    {
                        ClosedToolPath closedPath = path as ClosedToolPath;
                        if (closedPath != null)
                        {
                            if ((closedPath.PreviousLink != null) && (dependentEntities.ContainsKey(closedPath.PreviousLink.Source) == false))
                            {
                                dependentEntities.Add(closedPath.PreviousLink.Source, 0);
                                pendingEntities.Add(closedPath.PreviousLink.Source);
                            }
                            if ((closedPath.NextLink != null) && (dependentEntities.ContainsKey(closedPath.NextLink.Destination) == false))
                            {
                                dependentEntities.Add(closedPath.NextLink.Destination, 0);
                                pendingEntities.Add(closedPath.NextLink.Destination);
                            }
                        }
                    }
                }

                // Tool paths are removed from the whole linked chain before the geometry changes,
                // not only from the entity being rounded.
                foreach (Entity dependentEntity in dependentEntities.Keys)
                {
                    database.RemoveToolPaths(dependentEntity);
                }

                // The last argument tells the rounding to treat the outline as closed only for
                // ClosedShape entities.
                IList<DSegment2D> segments = DSegment2D.RoundCorners(entity.RawSegments, Globals.CleanUpTolerance, (entity is ClosedShape));

                database.ModifySegments(entity, segments);
            }
        }

    }
}

using System;
using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;
using Bridge = SettingsData.Bridge;

namespace DataTools
{
    public static partial class Methods
    {
        #region PublicMethods
        ///<summary>The least significant difference between doubles used in 2D geometry calculations.</summary>
        public static double PrecisionTolerance = 0.00001;

	    /// <summary>
	    /// In this file it only serves as the starting value of spiralAccuracy; the double is read
	    /// once when the type initializes, so changing CleanupTolerance later does not change
	    /// SpiralAccuracy.
	    /// </summary>
	    public static double CleanupTolerance = 0.001;
 
        /// <summary>
        /// Point-in-shape test on the shape's processed Segments; IsWithinRawShape2D below makes
        /// the same test against RawSegments instead.
        /// </summary>
        public static bool IsWithin2D(ClosedShape closedShape, double x, double y)
        {
            return ArtGeometry.Methods.IsWithin2D(closedShape.Segments, x, y);
        }

        /// <summary>
        /// Dispatches on the runtime types of both arguments to the typed overloads. Complex shapes
        /// on either side are broken into their ComponentShapes recursively, and the first
        /// component that intersects returns true. The tests run in the order OpenContour,
        /// ClosedShape, IComplexShape, so an object matching more than one is handled by the first
        /// match. Any other type throws ArgumentException naming the offending argument.
        /// </summary>
        public static bool Intersects(Entity entity1, Entity entity2)
        {
            if (entity1 == null) throw new ArgumentNullException("entity1");
            if (entity2 == null) throw new ArgumentNullException("entity2");

            OpenContour oc1 = entity1 as OpenContour;
            if (oc1 != null)
            {
                OpenContour oc2 = entity2 as OpenContour;
                if (oc2 != null) return Intersects(oc1, oc2);

                ClosedShape cs = entity2 as ClosedShape;
                if (cs != null) return Intersects(oc1, cs);

                // A complex second argument counts as intersecting if any one component does; a
                // complex shape with no components yields false.
                IComplexShape comp = entity2 as IComplexShape;
                if (comp != null)
                {
                    foreach (Entity e in comp.ComponentShapes)
                    {
                        if (Intersects(oc1, e)) return true;
                    }
                    return false;
                }
                throw new ArgumentException("Unknown entity type: " + entity2.GetType().Name, "entity2");
            }

            ClosedShape cs1 = entity1 as ClosedShape;
            if (cs1 != null)
            {
                OpenContour oc2 = entity2 as OpenContour;
                if (oc2 != null) return Intersects(cs1, oc2);

                ClosedShape cs2 = entity2 as ClosedShape;
                if (cs2 != null) return Intersects(cs1, cs2);

                IComplexShape comp = entity2 as IComplexShape;
                if (comp != null)
                {
                    foreach (Entity e in comp.ComponentShapes)
                    {
                        if (Intersects(cs1, e)) return true;
                    }
                    return false;
                }
                throw new ArgumentException("Unknown entity type: " + entity2.GetType().Name, "entity2");
            }

            // A complex first argument is split here and each component is tested against the
            // whole of entity2, so a complex entity2 is split on the next level of recursion.
            IComplexShape comp1 = entity1 as IComplexShape;
            if (comp1 != null)
            {
                foreach (Entity e in comp1.ComponentShapes)
                {
                    if (Intersects(e, entity2)) return true;
                }
                return false;
            }
            throw new ArgumentException("Unknown entity type: " + entity1.GetType().Name, "entity1");
        }

        /// <summary>
        /// Three stages, cheapest first. A bounding-box reject comes first. Next, a start vertex of
        /// either shape lying inside the other counts as intersecting, which catches one shape
        /// wholly inside the other where no edges cross. Last comes a pairwise edge test, which
        /// costs about n·m calls for shapes with n and m segments.
        /// </summary>
        public static bool Intersects(ClosedShape shape1, ClosedShape shape2)
        {
            Bounds b1 = shape1.Bounds;
            Bounds b2 = shape2.Bounds;
            if (!b1.Intersects2D(b2)) return false;

            // Testing one vertex of each edge (P1) is enough, because a shape completely inside
            // the other has every vertex inside.
            foreach (DSegment2D s1 in shape1.Segments)
            {
                if (IsWithin2D(shape2, s1.P1.X, s1.P1.Y)) return true;
            }

            foreach (DSegment2D s2 in shape2.Segments)
            {
                if (IsWithin2D(shape1, s2.P1.X, s2.P1.Y)) return true;
            }

            // Reached only when neither shape has a vertex inside the other, so only crossing
            // edges remain to be found.
            foreach (DSegment2D s1 in shape1.Segments)
            {
                foreach (DSegment2D s2 in shape2.Segments)
                {
                    if (Intersections.Intersect(s1, s2).Count > 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Swaps the arguments so that the containment logic exists only in the (OpenContour,
        /// ClosedShape) overload.
        /// </summary>
        public static bool Intersects(ClosedShape cs, OpenContour oc)
        {
            return Intersects(oc, cs);
        }

        /// <summary>
        /// An open contour encloses no area, so only its own vertices are tested for lying inside
        /// the closed shape, never the reverse. After that, any edge crossing counts.
        /// </summary>
        public static bool Intersects(OpenContour oc, ClosedShape cs)
        {
            Bounds b1 = oc.Bounds;
            Bounds b2 = cs.Bounds;
            if (!b1.Intersects2D(b2)) return false;

            foreach (DSegment2D s1 in oc.Segments)
            {
                if (IsWithin2D(cs, s1.P1.X, s1.P1.Y)) return true;
            }

            foreach (DSegment2D s1 in oc.Segments)
            {
                foreach (DSegment2D s2 in cs.Segments)
                {
                    if (Intersections.Intersect(s1, s2).Count > 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Two open contours can only meet where their edges cross, so after the bounding-box
        /// reject only the pairwise segment test is left.
        /// </summary>
        public static bool Intersects(OpenContour oc1, OpenContour oc2)
        {
            Bounds b1 = oc1.Bounds;
            Bounds b2 = oc2.Bounds;
            if (!b1.Intersects2D(b2)) return false;

            foreach (DSegment2D s1 in oc1.Segments)
            {
                foreach (DSegment2D s2 in oc2.Segments)
                {
                    if (Intersections.Intersect(s1, s2).Count > 0) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test as IsWithin2D, but against RawSegments rather than Segments.
        /// </summary>
        public static bool IsWithinRawShape2D(ClosedShape closedShape, double x, double y)
        {
            return ArtGeometry.Methods.IsWithin2D(closedShape.RawSegments, x, y);
        }

        /// <summary>
        /// Reports whether e2 lies inside e1. An open contour e1 encloses nothing and gives false.
        /// Any other e1 is cast to ClosedShape, so a type other than those two throws
        /// InvalidCastException. An open e2 counts as inside if any sampled point is inside. A
        /// closed e2 needs every sampled point (start, end and midpoint of each segment) to be
        /// inside. A closed e2 with no segments passes the loop and returns true.
        /// </summary>
        public static bool IsWithinEntity2D(Entity e1, Entity e2)
        {
            if (e1 is OpenContour) return false;

            Bounds b1 = e1.Bounds;
            Bounds b2 = e2.Bounds;
            // The bounding-box overlap test is written out inline; boxes that only touch at an
            // edge still pass on to the full test.
            if (b1.XMax < b2.XMin || b1.XMin > b2.XMax || b1.YMax < b2.YMin || b1.YMin > b2.YMax) return false;

            ClosedShape cs1 = (ClosedShape)e1;

            // For an open e2, partial containment is enough: one start, end or midpoint inside e1
            // returns true.
            if (e2 is OpenContour)
            {
                foreach (DSegment2D s21 in e2.Segments)
                {
                    if (IsWithin2D(cs1, s21.P1.X, s21.P1.Y)
                        || IsWithin2D(cs1, s21.P2.X, s21.P2.Y)
                        || IsWithin2D(cs1, s21.Midpoint.X, s21.Midpoint.Y)) return true;
                }
                return false;
            }
            // For a closed e2, one sampled point outside e1 returns false at once.
            foreach (DSegment2D s21 in e2.Segments)
            {
                if (!IsWithin2D(cs1, s21.P1.X, s21.P1.Y)
                    || !IsWithin2D(cs1, s21.P2.X, s21.P2.Y)
                    || !IsWithin2D(cs1, s21.Midpoint.X, s21.Midpoint.Y)) return false;
            }
            return true;
        }

        /// <summary>
        /// A cheaper approximation of IsWithinEntity2D. An open e2 is judged by the single point
        /// halfway along its length. A closed e2 is judged by its first vertex being inside e1 and
        /// its area being smaller. A closed e2 with no segments gives false here, unlike the full
        /// version. Example: e1 area 100, e2 area 25 and e2's first point inside e1 gives true.
        /// </summary>
        public static bool IsWithinEntity2DFast(Entity e1, Entity e2)
        {
            if (e1 is OpenContour) return false;

            Bounds b1 = e1.Bounds;
            Bounds b2 = e2.Bounds;
            if (b1.XMax < b2.XMin || b1.XMin > b2.XMax || b1.YMax < b2.YMin || b1.YMin > b2.YMax) return false;

            ClosedShape cs1 = (ClosedShape)e1;

            if (e2 is OpenContour)
            {
                // Half of the total 2D length, so GetPoint2D returns the point at the middle of
                // the contour's path, not at the midpoint of its bounding box.
                double length = 0.5 * ArtGeometry.Methods.Length2D(e2.Segments);
                DPoint2D p = ArtGeometry.Methods.GetPoint2D(e2.Segments, length);
                return IsWithin2D(cs1, p.X, p.Y);
            }
            if (e2.Segments.Count == 0)
                return false;

            DPoint2D p2 = e2.Segments[0].P1;
            if (!IsWithin2D(cs1, p2.X, p2.Y)) return false;

            // Math.Abs removes any sign the area carries, so the comparison does not depend on
            // which way either outline is wound.
            return Math.Abs(DSegment2D.Area(e2.Segments)) < Math.Abs(DSegment2D.Area(e1.Segments));
        }

        ///<summary>Determines the link that will be used for a given location.</summary>
        /// <param name="tp">The toolpath for which to find the nearest leadin.</param>
        /// <param name="x">The x coord of the location that will be considered.</param>
        /// <param name="y">The y coord of the location that will be considered.</param>
        /// <param name="preserveLength">Whether or not the leadin should be recalculated in order to
        /// preserve the length of the leadin.</param>
        /// <param name="leadinIndex">Index of the segment on which the location is found.</param>
        /// <param name="positionOnSegment">Position along the segment where the location is found.</param>
        ///<returns>The nearest leadin to (x, y) on the ClosedToolPath tp, in the direction it is being followed.</returns>
        public static DSegment2D FindNearestLeadin(ClosedToolPath tp, double x, double y,
            bool preserveLength, out int leadinIndex, out double positionOnSegment)
        {
            // Scans every segment for the point closest to (x, y). The strict less-than keeps the
            // earliest segment when distances tie. The winning index and offset are then passed to
            // tp.CalculateLeadin.
            DSegment2D nearest = null;
            int nearestIndex = 0;
            int currentSegIndex = 0;
            double minDist = 0.0;
            DPoint2D nearestPoint = null;
            positionOnSegment = 0;
            foreach (DSegment2D s in tp)
            {
                double posOnSeg;
                double dist;
                DPoint2D p = ArtGeometry.Methods.FindNearestPoint2D(s, x, y, out dist, out posOnSeg);
                if (nearest == null || dist < minDist)
                {
                    nearest = s;
                    minDist = dist;
                    nearestPoint = p;
                    nearestIndex = currentSegIndex;
                    positionOnSegment = posOnSeg;
                }
                currentSegIndex++;
            }
            leadinIndex = nearestIndex;

            // prams is built from tp.Leadin only when the path has a leadin, and its Length is
            // changed below instead of tp.Leadin's.
            SettingsData.Toolpathing.LeadinParameters prams = tp.Leadin == null ? null :
                new SettingsData.Toolpathing.LeadinParameters(tp.Leadin);
            // prams is null when the path has no leadin, in which case there is no length to set.
            if (!preserveLength && prams != null) prams.Length = minDist;
            
            // The tool's ReverseDirection parameter decides the direction in which the leadin is
            // built; if the parameter is absent it counts as false.
            object revDirObj = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(tp.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof(bool));
            bool reverse = false;
            if (revDirObj != null) reverse = (bool)revDirObj;
            DSegment2D leadin = prams == null ? null : tp.CalculateLeadin(prams, nearestIndex, positionOnSegment, reverse);
            // When no leadin can be calculated, a zero-length line at the nearest point is
            // returned, so callers still receive a segment located on the path.
            if (leadin == null) leadin = new DLine2D(nearestPoint, nearestPoint);
            return leadin;
        }

        ///<summary>Takes an input command line, usually the input to or output from a macro function,
        ///and spits it up. The command line may be in the form:
        ///[toolpathing:]toolpath [, X,Y]</summary>
        ///<param name="commandLine">Some command that is input to a macro.</param>
        ///<param name="module">The module from which the command line came, if it is known.</param>
        ///<param name="command">The command within the module.</param>
        ///<param name="parameters">The parameters to that command.</param>
        ///<exception cref="ArgumentNullException">commandLine is null.</exception>
        ///<exception cref="ArgumentException">commandLine does not match the expected form,
        /// but a command line was expected.</exception>
        public static void ProcessCommand(string commandLine, out string module, out string command,
            out string[] parameters)
        {
            // Example: "toolpathing:toolpath 1.5, 2" gives module "toolpathing", command
            // "toolpath" and parameters ["1.5", "2"]. The first colon separates the module.
            // Everything up to the first whitespace is the command. The rest is split on commas,
            // and each piece is trimmed.
            commandLine = commandLine.Trim();
            int i = commandLine.IndexOf(':');
            if (i < 0)
            {
                module = null;
            }
            else
            {
                module = commandLine.Substring(0, i).Trim();
                commandLine = commandLine.Substring(i + 1).Trim();
            }

            int j = -1;
            // Looks for the first character for which Char.IsWhiteSpace is true, so tabs also end
            // the command name, not only spaces.
            for (int k = 0; k < commandLine.Length; k++)
            {
                if (Char.IsWhiteSpace(commandLine[k]))
                {
                    j = k;
                    break;
                }
            }
            // With no whitespace the whole remaining text is the command and parameters is an
            // empty array, never null.
            if (j < 0)
            {
                command = commandLine;
                parameters = new string[] { };
                return;
            }
            command = commandLine.Substring(0, j);
            commandLine = commandLine.Substring(j + 1).Trim();
            // Adjacent commas give empty strings, so "a,,b" yields ["a", "", "b"].
            i = commandLine.IndexOf(',');
            List<string> l = new List<string>();
            while (i >= 0)
            {
                l.Add(commandLine.Substring(0, i).Trim());
                commandLine = commandLine.Substring(i + 1).Trim();
                i = commandLine.IndexOf(',');
            }
            // The text after the last comma, or the whole text when there is no comma, is always
            // added, so a command followed by anything yields at least one parameter.
            l.Add(commandLine);
            parameters = l.ToArray();
        }

        /// <summary>
        /// Brute-force minimum over all segment pairs. A pair's bounding-box distance is never more
        /// than its true distance, so the exact segment distance is only computed when the box
        /// distance could beat the current minimum. If either entity has no segments the result is
        /// PositiveInfinity. Complex shapes are not split here; their Segments are used directly.
        /// </summary>
        public static double MinDistance2D(Entity entity1, Entity entity2)
        {
            double min = double.PositiveInfinity;
            foreach (DSegment2D s in entity1.Segments)
            {
                Bounds b = s.Bounds;
                foreach (DSegment2D st in entity2.Segments)
                {
                    Bounds b2 = st.Bounds;
                    if (ArtGeometry.Methods.MinDistance2D(b, b2) < min)
                        min = Math.Min(min, ArtGeometry.Methods.MinDistance2D(s, st));
                }
            }
            return min;
        }

        /// <summary>
        /// Returns true as soon as any pair of segments is closer than distance. The whole-bounds
        /// test rejects only when the gap is strictly greater than distance, but the final segment
        /// test needs strictly less, so entities exactly distance apart give false. Complex shapes
        /// on either side are split into components recursively.
        /// </summary>
        public static bool IsWithinDistance2D(Entity entity1, Entity entity2, double distance)
        {
            if (ArtGeometry.Methods.MinDistance2D(entity1.Bounds, entity2.Bounds) > distance) return false;

            IComplexShape cs1 = entity1 as IComplexShape;
            if (cs1 != null)
            {
                foreach (Entity e1 in cs1.ComponentShapes)
                {
                    if (IsWithinDistance2D(e1, entity2, distance)) return true;
                }
                return false;
            }
            IComplexShape cs2 = entity2 as IComplexShape;
            if (cs2 != null)
            {
                foreach (Entity e2 in cs2.ComponentShapes)
                {
                    if (IsWithinDistance2D(entity1, e2, distance)) return true;
                }
                return false;
            }

            // Each segment pair is first screened by its bounding boxes, and the exact distance is
            // computed only for pairs whose boxes are already closer than distance.
            foreach (DSegment2D s1 in entity1.Segments)
            {
                Bounds b1 = s1.Bounds;
                foreach (DSegment2D s2 in entity2.Segments)
                {
                    Bounds b2 = s2.Bounds;
                    if (ArtGeometry.Methods.MinDistance2D(b1, b2) < distance
                        && ArtGeometry.Methods.MinDistance2D(s1, s2) < distance) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pruning as the entity-to-entity overload: a segment's exact distance is computed
        /// only if its bounding box is closer than the best found so far. An entity with no
        /// segments gives PositiveInfinity.
        /// </summary>
        public static double MinDistance2D(Entity entity, DPoint2D point)
        {
            double min = double.PositiveInfinity;
            foreach (DSegment2D s in entity.Segments)
            {
                Bounds b = s.Bounds;
                if (ArtGeometry.Methods.MinDistance2D(b, point) < min)
                    min = Math.Min(min, ArtGeometry.Methods.MinDistance2D(s, point));
            }
            return min;
        }

        public static double MinDistance2D(Entity entity, DSegment2D segment)
        {
            IList<DSegment2D> l = entity.Segments;
            return ArtGeometry.Methods.MinDistance2D(l, segment);
        }

        /// <summary>
        /// Takes the smallest allowed travel over every pair of a shape segment and a barrier
        /// segment, using the per-segment ArtGeometry routine. If either shape has no segments the
        /// result stays PositiveInfinity.
        /// </summary>
        public static double HowFarCanIMoveIn2DDirection(ClosedShape shape, Vector2D direction,
            ClosedShape barrier, double minGap)
        {
            double dist = double.PositiveInfinity;
            foreach (DSegment2D avoider in shape.Segments)
            {
                Bounds b1 = avoider.Bounds;
                foreach (DSegment2D barrierSegment in barrier.Segments)
                {
                    Bounds b2 = barrierSegment.Bounds;
                    // Pairs whose boxes are already more than the current best distance plus
                    // minGap apart are skipped, because reaching them would need a longer move
                    // than one another pair has already limited.
                    if (ArtGeometry.Methods.MinDistance2D(b1, b2) > dist + minGap) continue;
                    dist = Math.Min(dist,
                        ArtGeometry.Methods.HowFarCanIMoveIn2DDirection(avoider, direction, barrierSegment, minGap));
                }
            }
            return dist;
        }
        #endregion

        #region Toolpath Output Methods
        /// <summary>
        /// Find a bridge in the given tool path that is near the specified x- and y-value within a tolerance.
        /// </summary>
        /// <param name="e">Must not be null.</param>
        /// <param name="x">x-value to find nearby</param>
        /// <param name="y">y-value to find nearby</param>
        /// <param name="tolerance">Points must be within this distance to be included.</param>
        /// <returns>null if no bridge is within the given tolerance.</returns>
        public static Bridge FindNearestBridge(Entity e, double x, double y, double tolerance, bool includeCleanupPaths,
            out int toolPathIndex, out int segmentIndex, out double position, out DPoint2D location)
        {
            // Collects the candidate toolpaths by entity kind. A closed shape gives its ToolPaths.
            // A complex shape gives its AdditionalToolpaths, with any that are not LinearToolPath
            // stored as null. Anything else is cast to OpenContour, so other types throw
            // InvalidCastException.
            IList<LinearToolPath> toolPaths;
            ClosedShape cs = e as ClosedShape;
            if (cs != null)
            {
                toolPaths = new List<LinearToolPath>();
                foreach (LinearToolPath tp in cs.ToolPaths)
                {
                    toolPaths.Add(tp);
                }
            }
            else
            {
                IComplexShape comp = e as IComplexShape;
                if (comp != null)
                {
                    toolPaths = new List<LinearToolPath>();
                    foreach (ToolPath tp in comp.AdditionalToolpaths)
                    {
                        toolPaths.Add(tp as LinearToolPath);
                    }
                }
                else
                {
                    OpenContour oc = (OpenContour)e;
                    toolPaths = oc.ToolPaths;
                }
            }

            // These sentinels are what callers see when no segment comes within tolerance: indices
            // -1, NaN position and null location.
            double distanceFromPoint = double.PositiveInfinity;
            location = null;
            segmentIndex = -1;
            toolPathIndex = -1;
            position = double.NaN;

            //find the closest segment
            for (int p = 0; p < toolPaths.Count; p++)
            {
                if (toolPaths[p] == null) continue; //there are no cleanuptoolpaths by default in every strategy

                // Cleanup passes are considered only when includeCleanupPaths is true; normal
                // passes are always considered.
                if (!toolPaths[p].IsCleanupPass || includeCleanupPaths)
                {
                    for (int i = 0; i < toolPaths[p].Count; i++)
                    {
                        double posOnSeg;
                        double distFromPoint;
                        DPoint2D loc = ArtGeometry.Methods.FindNearestPoint2D(toolPaths[p][i], x, y, out distFromPoint, out posOnSeg);
                        // The strict less-than keeps the first segment found when two are equally
                        // close.
                        if (distFromPoint < distanceFromPoint)
                        {
                            distanceFromPoint = distFromPoint;
                            location = loc;
                            toolPathIndex = p;
                            segmentIndex = i;
                        }
                    }
                }
            }

            // Also covers the case where no segment was examined at all, because PositiveInfinity
            // is greater than any finite tolerance.
            if (distanceFromPoint > tolerance)
            {
                segmentIndex = -1;
                toolPathIndex = -1;
                position = double.NaN;
                location = null;
                return null; //not within tolerance
            }

            // lengthFromStart is the distance along the chosen segment from its P1 to the nearest
            // point. For a line this is the straight distance, e.g. (3,0) on (0,0)–(10,0) gives 3.
            // For an arc, a partial arc with the same centre and turning direction (the sign of
            // IncludedAngleInRadians) is built from P1 to the point, and its length is measured.
            double lengthFromStart;
            if (toolPaths[toolPathIndex][segmentIndex] is DLine2D)
            {
                lengthFromStart = location.ToVector2D().Minus(toolPaths[toolPathIndex][segmentIndex].P1.ToVector2D()).Length;
            }
            else
            {
                DArc2D arc = (DArc2D)toolPaths[toolPathIndex][segmentIndex];
                lengthFromStart = ArtGeometry.Methods.Length2D(new DArc2D(arc.Centre, arc.P1, location, arc.IncludedAngleInRadians > 0));
            }
            // position is set even when no bridge turns out to cover the point, so callers still
            // learn where on the path the click landed.
            position = lengthFromStart;
            // Each bridge is tested first for covering the point on the same segment. A bridge
            // that starts earlier on the path can also run over several segments and reach the
            // clicked segment; that case is handled by the walk below.
            foreach (Bridge bridge in toolPaths[toolPathIndex].Bridges)
            {
                if (bridge.Segment == segmentIndex)
                {
                    // Same-segment case: the bridge starts at or before the point, widened by
                    // tolerance, and ends at or after it, also widened by tolerance.
                    if (bridge.StartPosition <= lengthFromStart + tolerance)
                    {
                        if (bridge.StartPosition + bridge.Length >= lengthFromStart - tolerance)
                        {
                            return bridge;
                        }
                        continue;
                    }
                    // A bridge that starts after the point on the same segment can only come back
                    // round to it on a closed path, where StartPoint equals EndPoint; on an open
                    // path it is skipped.
                    if (toolPaths[toolPathIndex].StartPoint != toolPaths[toolPathIndex].EndPoint)
                    {
                        continue;
                    }
                }

                // dist is how much of the bridge runs past the end of its starting segment.
                // Example: the segment is 10 long and the bridge starts at 7 with length 5, so
                // dist = 5 − (10 − 7) = 2.
                double dist = bridge.Length - (ArtGeometry.Methods.Length2D(toolPaths[toolPathIndex][bridge.Segment])
                    - bridge.StartPosition);
                // The walk continues from the segment after the bridge's own, wrapping from the
                // last index back to 0.
                int segment = bridge.Segment;
                segment++;
                if (segment == toolPaths[toolPathIndex].Count)
                {
                    segment = 0;
                }

                // While the bridge still reaches into the current segment, allowing for tolerance,
                // it is checked against the target segment. Continuing the example: if the next
                // segment is the target and lengthFromStart is 1.5 with tolerance 0.1, then 2 +
                // 0.1 ≥ 1.5 and the bridge is returned.
                while (dist + tolerance >= 0)
                {
                    if (segment == segmentIndex)
                    {
                        if (dist + tolerance >= lengthFromStart)
                        {
                            return bridge;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Segments passed over completely use up their whole length of the bridge's
                    // reach.
                    dist -= ArtGeometry.Methods.Length2D(toolPaths[toolPathIndex][segment]);
                    segment++;
                    if (segment == toolPaths[toolPathIndex].Count)
                    {
                        segment = 0;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds a bridge in the given entities that is near the specified x and y values.
        /// </summary>
        /// <param name="entities"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="tolerance"></param>
        /// <param name="includeCleanupPaths"></param>
        /// <param name="toolPathIndex">-1 if no bridge was found</param>
        /// <param name="segmentIndex">-1 if no bridge was found</param>
        /// <param name="position"></param>
        /// <param name="location">Null if no bridge was found</param>
        /// <returns></returns>
        public static Bridge FindBridge(IEnumerable<Entity> entities, double x, double y, double tolerance, bool includeCleanupPaths,
            out int toolPathIndex, out int segmentIndex, out double position, out DPoint2D location, out Entity entity)
        {
            // Searches the entities depth-first using a work list. A closed shape's holes and open
            // contours are tried before the shape's own paths. The search stops at the first
            // entity with any toolpath segment within tolerance, even if no bridge covers that
            // spot; in that case the returned bridge is null while the indices and location are
            // filled in.
            LinkedList<Entity> tocheck = new LinkedList<Entity>(entities);
            while (tocheck.Count > 0)
            {
                Entity e = tocheck.First.Value;
                tocheck.RemoveFirst();
                IComplexShape cs = e as IComplexShape;
                if (cs != null)
                {
                    foreach (Entity e2 in cs.ComponentShapes)
                    {
                        // Each component is pushed onto the front in turn, so the components are
                        // visited in reverse order, and before any remaining top-level entities.
                        tocheck.AddFirst(e2);
                    }
                }

                ClosedShape csh = e as ClosedShape;
                if (!object.ReferenceEquals(csh, null))
                {
                    // Holes and open contours are searched one level deep only; a hole's own holes
                    // are not visited here.
                    foreach (ClosedShape h in csh.Holes)
                    {
                        Bridge b = FindNearestBridge(h, x, y, tolerance, includeCleanupPaths, out toolPathIndex, out segmentIndex,
                            out position, out location);
                        // A non-negative toolPathIndex means a segment was within tolerance,
                        // whether or not a bridge was found, and that ends the search.
                        if (toolPathIndex >= 0)
                        {
                            entity = h;
                            return b;
                        }
                    }
                    foreach (OpenContour o in csh.OpenContours)
                    {
                        Bridge b = FindNearestBridge(o, x, y, tolerance, includeCleanupPaths, out toolPathIndex, out segmentIndex,
                            out position, out location);
                        if (toolPathIndex >= 0)
                        {
                            entity = o;
                            return b;
                        }
                    }
                }
                // Complex shapes are checked here too, after their components have been queued,
                // using their AdditionalToolpaths.
                Bridge b2 = FindNearestBridge(e, x, y, tolerance, includeCleanupPaths, out toolPathIndex, out segmentIndex,
                    out position, out location);
                if (toolPathIndex >= 0)
                {
                    entity = e;
                    return b2;
                }
            }
            // When nothing is found, position is set to -1 here, whereas FindNearestBridge reports
            // NaN in the same situation.
            toolPathIndex = -1;
            segmentIndex = -1;
            position = -1;
            location = null;
            entity = null;
            return null;
        }

        /// <summary>
        /// Given an dex set into a ToolPath, and a location along that segment, finds the co-ordinates
        /// of that point.
        /// </summary>
        public static DPoint2D GetPointOnToolPath(ToolPath toolPath, int segmentIndex, double lengthAlongSegment)
        {
            // Returns the point lengthAlongSegment along the segment at segmentIndex, measured
            // from its start, as computed by GetPoint2D.
            return ArtGeometry.Methods.GetPoint2D(toolPath[segmentIndex], lengthAlongSegment);
        }

        /// <summary>
        /// Given a location along a toolpath ('startDisplacement', measured in from Segment 'startIndex')
        /// and a length ('inputLength') which is also going to contribute to that location, finds the co-ordinates
        /// of the end point on the toolpath, as well as the index of the segment onto which the point is mapped
        ///  ('endIndex') and the distance along that segment ('endDisplacement').
        /// </summary>
        /// <param name="toolPath">null not allowed.</param>
        /// <param name="startIndex">Must be a valid index within toolPath</param>
        /// <param name="startDisplacement"></param>
        /// <returns>The 2D point of the new end position</returns>
        public static DPoint2D GetNextPoint(ToolPath toolPath, int startIndex, double startDisplacement, double inputLength,
            out int endIndex, out double endDisplacement)
        {
            // Passes straight through to ToolPath.GetNextPoint; Combine2DBridges uses it to find
            // where a bridge ends.
            return ToolPath.GetNextPoint(toolPath, startIndex, startDisplacement, inputLength,
                out endIndex, out endDisplacement);
        }
        #endregion

        /// <summary>
        /// Combines the bounds of every selected entity into one box; an empty selection returns
        /// null.
        /// </summary>
        public static Bounds GetBounds(IList<Entity> selection)
        {
            Bounds b = null;
            foreach (Entity e in selection)
            {
                if (b != null) b = b.Combine(e.Bounds);
                else b = new Bounds(e.Bounds);
            }
            return b;
        }

        /// <summary>
        /// Reads the prepiercing tool's depth, redraw height and number of passes. Each value falls
        /// back to 0, 0 or 1 when it is absent or of another type, because of the is-checks. It
        /// then builds a vertical drilling path at the toolpath's start point.
        /// </summary>
        public static IList<DSegment2D> GetPrePiercingData(LinearToolPath toolPath)
        {
            double depth = 0f;
            double redrawHeight = 0f;
            int passes = 1;

            object propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.PrepiercingTool,
                SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));
            if (propertyValue is double) depth = (double)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.PrepiercingTool,
                SettingsData.Toolpathing.ToolParameter.RedrawHeight.Name, typeof(double));
            if (propertyValue is double) redrawHeight = (double)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.PrepiercingTool,
                SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
            if (propertyValue is int) passes = (int)propertyValue;

            DPoint3D startPoint = toolPath.StartPoint;
            return GenerateVerticalPath(depth, redrawHeight, passes, startPoint);
        }

        /// <summary>
        /// Builds a straight up-and-down path at the start XY. It descends from Z 1 to 0, then
        /// makes one plunge per pass. Between passes, but not after the last, it lifts by
        /// redrawHeight and drops back when redrawHeight is positive. It ends with a retract from
        /// -depth to 1. Example with depth 6, 3 passes and redraw 2: 1→0, 0→-2, -2→0, 0→-2, -2→-4,
        /// -4→-2, -2→-4, -4→-6, -6→1. With zero passes only the first and last moves are made.
        /// </summary>
        static IList<DSegment2D> GenerateVerticalPath(double depth, double redrawHeight, int numberOfPasses, DPoint3D startPoint)
        {
            List<DSegment2D> threeDGeometrics = new List<DSegment2D>();
            threeDGeometrics.Add(new DLine3D(startPoint.X, startPoint.Y, 1d, startPoint.X, startPoint.Y, 0d));
            for (int i = 0; i < numberOfPasses; i++)
            {
                threeDGeometrics.Add(new DLine3D(startPoint.X, startPoint.Y, (-1 * i * depth / numberOfPasses),
                    startPoint.X, startPoint.Y, (-1) * (i + 1) * depth / numberOfPasses));
                if (i < (numberOfPasses - 1) && redrawHeight > 0d)
                {
                    threeDGeometrics.Add(new DLine3D(startPoint.X, startPoint.Y,
                        (-1) * (i + 1) * depth / numberOfPasses, startPoint.X, startPoint.Y,
                        (-1) * (i + 1) * depth / numberOfPasses + redrawHeight));
                    threeDGeometrics.Add(new DLine3D(startPoint.X, startPoint.Y,
                        (-1) * (i + 1) * depth / numberOfPasses + redrawHeight,
                        startPoint.X, startPoint.Y, (-1) * (i + 1) * depth / numberOfPasses));
                }
            }
            // The retract starts at -depth, the bottom of the last plunge, and rises to the same Z
            // of 1 the path began at.
            threeDGeometrics.Add(new DLine3D(startPoint.X, startPoint.Y, -depth, startPoint.X, startPoint.Y, 1d));
            return threeDGeometrics;
        }

        #region Toolpath Geometrics
        /// <summary>
        /// Returns one list per continuous run of moves. Paths made with a drilling tool, and
        /// one-segment paths that start where they end, become a vertical drilling path. Other
        /// paths go through the normal pipeline. For a closed path, the NextLink chain is then
        /// followed, and each linked path is joined on so that linked paths share one continuous
        /// list where possible.
        /// </summary>
        public static IList<IList<DSegment2D>> GetToolpathOutputData(ToolPath toolPath)
        {
            LinearToolPath ltp = toolPath as LinearToolPath;
            if (ltp != null)
            {
                // The drilling check only asks whether the main tool's type declares a property
                // with that name, by reflection; the property's value is never read.
                if (ltp.Strategy.MainTool.GetType().GetProperty(SettingsData.Toolpathing.ToolParameter.IsDrillingTool.Name) != null
                    || ((ltp.Count == 1) && (ltp.StartPoint == ltp.EndPoint)))
                {
                    return GetVerticalToolpathOutputData(ltp);
                }
            }

            List<IList<DSegment2D>> result = new List<IList<DSegment2D>>();
            result.AddRange(GetNormalToolpathOutputData(toolPath));

            ClosedToolPath ctp = toolPath as ClosedToolPath;
            if (ctp != null)
            {
                LinkData ld = ctp.NextLink;
                while (ld != null)
                {
                    // ctp is replaced by the link's destination path, so the loop advances along
                    // the chain until a path has no NextLink.
                    ctp = ld.Destination.ToolPaths[ld.DestinationToolpathIndex];
                    DSegment2D[] linkList = new List<DSegment2D>(ld.LinkPath).ToArray();
                    IList<IList<DSegment2D>> threeDGeom = GetNormalToolpathOutputData(ctp);
                    IList<DSegment2D> current = result[result.Count - 1];
                    // z0 is the height where the current run ends and z1 the height where the next
                    // path's first run starts; the link is laid between them.
                    double z0 = current[current.Count - 1].Z2;
                    double z1 = threeDGeom[0][0].Z1;
                    // AddLinkPathDepth returns the link segments placed at depth, with a
                    // vertical move where the heights differ.
                    IList<DSegment2D> linkPath3D = AddLinkPathDepth(linkList, z0, z1);
                    foreach (DSegment2D seg in linkPath3D)
                    {
                        current.Add(seg);
                    }
                    // The destination's first run is appended to the current run so the link and
                    // the next cut are one continuous list; its later runs, split off by passes or
                    // bridges, stay separate entries.
                    foreach (DSegment2D seg in threeDGeom[0])
                    {
                        current.Add(seg);
                    }
                    for (int i = 1; i < threeDGeom.Count; i++)
                    {
                        result.Add(threeDGeom[i]);
                    }
                    ld = ctp.NextLink;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a 2D link into 3D moves. If the heights differ, a vertical move at the link's
        /// first point goes from startDepth to endDepth. Then every link segment is laid flat at
        /// endDepth, arcs as DArc3D and anything else as a straight line from P1 to P2. Example: z0
        /// -3 and z1 -1 give a rise from -3 to -1, then the link at -1.
        /// </summary>
        static IList<DSegment2D> AddLinkPathDepth(DSegment2D[] linkPath, double startDepth, double endDepth)
        {
            List<DSegment2D> threeDgeoms = new List<DSegment2D>();
            if (startDepth != endDepth)
            {
                threeDgeoms.Add(new DLine3D(linkPath[0].P1.X, linkPath[0].P1.Y, startDepth,
                    linkPath[0].P1.X, linkPath[0].P1.Y, endDepth));
            }
            foreach (DSegment2D seg in linkPath)
            {
                DArc2D arc = seg as DArc2D;
                if (arc != null)
                {
                    threeDgeoms.Add(new DArc3D(arc, endDepth));
                }
                else
                {
                    threeDgeoms.Add(new DLine3D(seg.P1.X, seg.P1.Y, endDepth,
                        seg.P2.X, seg.P2.Y, endDepth));
                }
            }
            return threeDgeoms;
        }

        /// <summary>
        /// Main output pipeline for a single toolpath. An engraving is returned as one list. A
        /// non-linear path of any other type throws. A linear path is ordered and tagged, copied
        /// into depth passes, given bridges and spiral ramps, and trimmed for negative overburn. It
        /// is then cut into separate lists at vertical bridge lifts and, unless spiralling, between
        /// passes.
        /// </summary>
        static IList<IList<DSegment2D>> GetNormalToolpathOutputData(ToolPath tp)
        {
            Engraving eng = tp as Engraving;
            if (eng != null)
            {
                IList<DSegment2D> engraving3DData = GetEngraving3DData(eng);
                List<IList<DSegment2D>> retVal = new List<IList<DSegment2D>>();
                retVal.Add(engraving3DData);
                return retVal;
            }
            LinearToolPath toolPath = tp as LinearToolPath;
            if (toolPath == null) throw new InvalidOperationException("Unknown Toolpath Type");

            List<SegmentInfo> twoDGeometrics = Get2DGeometricData(toolPath);
            List<SegmentInfo>[] newGeometrics = ApplyDepthAndPasses2(twoDGeometrics, toolPath.Strategy,
                toolPath is ClosedToolPath, toolPath.IsCleanupPass);
            double depth = 0.0;
            double travellingHeight = SettingsData.Globals.DefaultTravellingHeight;
            bool spiral = false;

            object propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));
            // A missing Depth leaves 0, so the path is produced at the surface.
            if (propertyValue != null) depth = (double)propertyValue;
            // The main cut stops short of full depth by the cleanup thickness when the strategy
            // has a cleanup pass, this path has one attached, and the thickness is less than the
            // depth.
            if (toolPath.Strategy.CleanupPassParameters != null
                && toolPath.Strategy.CleanupPassParameters.HasCleanupPass
                && toolPath.CleanupPass != null
                && toolPath.Strategy.CleanupPassParameters.CleanupPassThickness < depth)
            {
                depth -= toolPath.Strategy.CleanupPassParameters.CleanupPassThickness;
            }

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.ContinuousSpiral.Name, typeof(bool));
            if (propertyValue != null) spiral = (bool)propertyValue;

            bool reverse = false;
            object revDirObj = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof(bool));
            if (revDirObj != null) reverse = (bool)revDirObj;

            // Combine2DBridges edits the list it is given in place, and here that is the list
            // returned by toolPath.Bridges.
            List<Bridge> bridges = toolPath.Bridges;
            Combine2DBridges(bridges, toolPath, toolPath is ClosedToolPath);
            
            // With the direction reversed, bridges are rebuilt in the reversed path's coordinates.
            // The reversed bridge starts where the original one ends, on the mirrored segment
            // index Count − index − 1. Example with three segments of length 10: a bridge on
            // segment 0 at 8 with length 5 ends 3 into segment 1, so it becomes segment 1 at 10 −
            // 0 − 3 = 7.
            if (reverse)
            {
                bridges = new List<Bridge>();
                foreach (Bridge b in toolPath.Bridges)
                {
                    int index = b.Segment;
                    double beginning = b.StartPosition;
                    double bridgeLength = b.Length;
                    double length = ArtGeometry.Methods.Length2D(toolPath[index]);

                    // Walks forward from the bridge start, wrapping at the end, until the
                    // remaining bridge length fits inside the current segment; beginning is 0 for
                    // every segment after the first.
                    while (bridgeLength > length - beginning)
                    {
                        bridgeLength -= length - beginning;
                        beginning = 0.0;
                        index++;
                        if (index == toolPath.Count) index = 0;
                        length = ArtGeometry.Methods.Length2D(toolPath[index]);
                    }
                    Bridge newBridge = new Bridge();
                    newBridge.StartPosition = length - beginning - bridgeLength;
                    newBridge.Segment = toolPath.Count - index - 1;
                    newBridge.Slope = b.Slope;
                    newBridge.Length = b.Length;
                    newBridge.Is2D = b.Is2D;
                    newBridge.Height = b.Height;
                    bridges.Add(newBridge);
                }
            }

            // Pass i sits at -(i+1)/n of the depth. Example: depth 6 in 3 passes gives -2, -4 and
            // -6. ApplyBridges returns a new list for each pass.
            for (int i = 0; i < newGeometrics.Length; i++)
            {
                double currentToolpathHeight = -(i + 1) * 1.0 / newGeometrics.Length * depth;
                newGeometrics[i] = ApplyBridges(newGeometrics[i], bridges, travellingHeight,
                    currentToolpathHeight, depth);
            }

            // For a spiral closed path with several passes, a pass whose first point is not at the
            // previous pass's end height gets a ramp down from that height. The ramp runs over a
            // path length equal to the height drop, e.g. 2 units of path to go from -2 to -4.
            if (spiral && newGeometrics.Length > 1 && toolPath is ClosedToolPath)
            {
                for (int i = 1; i < newGeometrics.Length; i++)
                {
                    double currentToolpathHeight = -(i + 1) * 1.0 / newGeometrics.Length * depth;
                    double prevHeight = newGeometrics[i - 1][newGeometrics[i - 1].Count - 1].CurrentSegment.Z2;
                    if (newGeometrics[i][0].CurrentSegment.Z1 != prevHeight)
                    {
                        double len = prevHeight - currentToolpathHeight;
                        ApplyBridgeHelper(newGeometrics[i], len, currentToolpathHeight, prevHeight, currentToolpathHeight, 0,
                            false);
                    }
                }
            }

            // Only the last pass has its tail trimmed; earlier passes drop their negative-overburn
            // markers.
            for (int p = 0; p < newGeometrics.Length - 1; p++)
            {
                // Negative overburn markers carry a null segment and make Convert throw, so they
                // must be gone from every list before conversion.
                newGeometrics[p].RemoveAll(delegate(SegmentInfo s)
                {
                    return s.SegmentType == SegmentType.Overburn && s.CurrentPosition < 0;
                });
            }

            //cut off the tail overburn, so we don't have overlap.
            List<SegmentInfo> lastpath = newGeometrics[newGeometrics.Length - 1];
            // Searches backwards for the last Overburn entry; the search stops at index 0, which
            // on closed paths is the leadin.
            int j = lastpath.Count - 1;
            while (j > 0 && lastpath[j].SegmentType != SegmentType.Overburn) j--;
            // A negative overburn means the cut stops that distance before closing the loop. Whole
            // segments are removed from the end while the length left covers them, never removing
            // the leadin. Then the last segment is cut short and its end height interpolated.
            // Example: overburn -3 with final segments of 2 and 4: the 2 is removed, leaving 1,
            // and the 4 is cut to its first 3, with its end height taken at 3/4 of its rise.
            if (j >= 1 && lastpath[j].CurrentPosition < 0)
            {
                double length = -lastpath[j].CurrentPosition;
                lastpath.RemoveAt(j);
                j--;
                double currentLength = ArtGeometry.Methods.Length2D(lastpath[j].CurrentSegment);
                while ((j >= 0) && (lastpath[j].SegmentType != SegmentType.Leadin) && (length >= currentLength))
                {
                    length -= currentLength;
                    lastpath.RemoveAt(j);
                    j--;
                    currentLength = ArtGeometry.Methods.Length2D(lastpath[j].CurrentSegment);
                }
                if ((j >= 0) && (lastpath[j].SegmentType != SegmentType.Leadin) && (length >= 0))
                {
                    double delta = currentLength - length;
                    double startHeight = lastpath[j].CurrentSegment.Z1;
                    double endHeight = lastpath[j].CurrentSegment.Z2;
                    double endOfSegment = (delta) * (endHeight - startHeight) / currentLength + startHeight;
                    lastpath[j].CurrentSegment = ArtGeometry.Methods.GetUntil(lastpath[j].CurrentSegment,
                        currentLength - length);
                    // SetHeights rebuilds the shortened segment as a 3D line, or splits an arc
                    // into lines when the heights differ.
                    SetHeights(lastpath, ref j, startHeight, endOfSegment, false);
                }
            }

            // Vertical bridge entries act only as separators and are dropped from the output, as
            // are 2D bridge pieces, where the tool is lifted clear. Without spiral, each pass also
            // starts a new list. Each resulting list is therefore a continuous run of moves.
            List<List<SegmentInfo>> newSegmentList = new List<List<SegmentInfo>>();
            List<SegmentInfo> list = new List<SegmentInfo>();
            for(int i = 0; i < newGeometrics.Length; i++)
            {
                if (i > 0 && !spiral && list.Count > 0)
                {
                    newSegmentList.Add(list);
                    list = new List<SegmentInfo>();
                }
                foreach (SegmentInfo b in newGeometrics[i])
                {
                    if (b.IsVerticalBridge)
                    {
                        if (list.Count > 0)
                        {
                            newSegmentList.Add(list);
                            list = new List<SegmentInfo>();
                        }
                    }
                    else if (!b.Is2DBridge) list.Add(b);
                }
            }
            if (list.Count > 0)
            {
                newSegmentList.Add(list);
            }
            
            List<IList<DSegment2D>> result = new List<IList<DSegment2D>>();
            foreach (List<SegmentInfo> l in newSegmentList)
            {
                result.Add(Convert(l));
            }
            return result;
        }

        /// <summary>
        /// Repeatedly merges overlapping pairs of 2D bridges until none overlap. After any merge
        /// the scan restarts from the end, because indices have shifted. Bridges that are not 2D
        /// are never merged or moved.
        /// </summary>
        static void Combine2DBridges(List<Bridge> currentBridgeList, ToolPath referencePath,
            bool isClosedPath)
        {
            bool restart = true;
            while (restart)
            {
                restart = false;
                for (int i = currentBridgeList.Count - 1; i > 0 && !restart; i--)
                {
                    if (currentBridgeList[i].Is2D)
                    {
                        for (int j = i - 1; j >= 0 && !restart; j--)
                        {
                            if (currentBridgeList[j].Is2D)
                            {
                                Bridge combined = Combine2DBridges(currentBridgeList[i], currentBridgeList[j],
                                    referencePath, isClosedPath);
                                if (combined != null)
                                {
                                    // Index i is greater than j, so removing i first leaves j
                                    // pointing at the same bridge; the merged bridge then takes
                                    // j's place.
                                    currentBridgeList.RemoveAt(i);
                                    currentBridgeList.RemoveAt(j);
                                    currentBridgeList.Insert(j, combined);
                                    restart = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges two bridges when one starts inside the other. If the second lies wholly inside
        /// the first, the first is returned unchanged. Otherwise a copy of the first is stretched
        /// to end where the second ends. Returns null when neither starts inside the other. Example
        /// on a segment of length 10: bridges at 2 length 5 and at 5 length 4 merge into one at 2
        /// length 7.
        /// </summary>
        static Bridge Combine2DBridges(Bridge bridge1, Bridge bridge2, ToolPath referencePath,
            bool isClosedPath)
        {
            if (IsWithinBridgeRange(bridge1, bridge2.Segment, bridge2.StartPosition, referencePath, isClosedPath))
            {
                int endSegment;
                double endLength;
                GetNextPoint(referencePath, bridge2.Segment, bridge2.StartPosition, bridge2.Length,
                    out endSegment, out endLength);
                if (IsWithinBridgeRange(bridge1, endSegment, endLength, referencePath, isClosedPath))
                {
                    return bridge1;
                }
                Bridge combined = new Bridge(bridge1);
                combined.Length = GetDistanceBetween(bridge1.Segment, bridge1.StartPosition, endSegment,
                    endLength, referencePath);
                return combined;
            }
            if (IsWithinBridgeRange(bridge2, bridge1.Segment, bridge1.StartPosition, referencePath, isClosedPath))
            {
                int endSegment;
                double endLength;
                GetNextPoint(referencePath, bridge1.Segment, bridge1.StartPosition, bridge1.Length,
                    out endSegment, out endLength);
                if (IsWithinBridgeRange(bridge2, endSegment, endLength, referencePath, isClosedPath))
                {
                    return bridge2;
                }
                Bridge combined = new Bridge(bridge2);
                combined.Length = GetDistanceBetween(bridge2.Segment, bridge2.StartPosition, endSegment,
                    endLength, referencePath);
                return combined;
            }
            return null;
        }

        /// <summary>
        /// Forward distance along the path from one position to another, wrapping past the last
        /// segment. Example with three segments of length 10: from segment 2 at 4 to segment 0 at 1
        /// gives 6 + 1 = 7. From segment 1 at 5 back to segment 1 at 3, it runs all the way round:
        /// 30 − 2 = 28.
        /// </summary>
        static double GetDistanceBetween(int startSegment, double startPosition, int endSegment,
            double endPosition, IList<DSegment2D> referencePath)
        {
            if (startSegment == endSegment)
            {
                if (startPosition <= endPosition)
                {
                    return endPosition - startPosition;
                }
                return ArtGeometry.Methods.Length2D(referencePath) - (startPosition - endPosition);
            }
            double returnVal = ArtGeometry.Methods.Length2D(referencePath[startSegment]) - startPosition;
            startSegment++;
            if (startSegment == referencePath.Count) startSegment = 0;
            while (startSegment != endSegment)
            {
                returnVal += ArtGeometry.Methods.Length2D(referencePath[startSegment]);
                startSegment++;
                if (startSegment == referencePath.Count) startSegment = 0;
            }
            returnVal += endPosition;
            return returnVal;
        }

        /// <summary>
        /// Inclusive test of whether a position falls within a bridge's length, measured forward
        /// from the bridge's start. On an open path a position before the bridge start is rejected
        /// first, because the wrapping distance would otherwise treat it as lying ahead.
        /// </summary>
        static bool IsWithinBridgeRange(Bridge bridge, int segment, double position,
            IList<DSegment2D> referencePath, bool isClosedPath)
        {
            if (!isClosedPath)
            {
                if (segment < bridge.Segment)
                    return false;
                if (segment == bridge.Segment && position < bridge.StartPosition)
                    return false;
            }
            return (GetDistanceBetween(bridge.Segment, bridge.StartPosition, segment, position, referencePath) <= bridge.Length);
        }

        /// <summary>
        /// Copies the engraving's segments as they are, with Duplicate, adding a plunge from Z 0 to
        /// the start height and a rise from the end height back to 0. Both extra moves depend on
        /// the start point's Z, so nothing is added when it is 0.
        /// </summary>
        static IList<DSegment2D> GetEngraving3DData(Engraving engraving)
        {
            List<DSegment2D> retval = new List<DSegment2D>();
            DPoint3D start = engraving.StartPoint;
            if (start.Z != 0.0)
            {
                retval.Add(new DLine3D(start.X, start.Y, 0.0, start.X, start.Y, start.Z));
            }
            foreach (DSegment2D seg in engraving)
            {
                retval.Add(DSegment2D.Duplicate(seg));
            }
            DPoint3D end = engraving.EndPoint;
            if (start.Z != 0.0)
            {
                retval.Add(new DLine3D(end.X, end.Y, end.Z, end.X, end.Y, 0.0));
            }
            return retval;
        }

        /// <summary>
        /// Same vertical plunge sequence as GetPrePiercingData, but with the main tool's depth,
        /// redraw height and passes, wrapped as a single list.
        /// </summary>
        static IList<IList<DSegment2D>> GetVerticalToolpathOutputData(LinearToolPath toolPath)
        {
            List<IList<DSegment2D>> retval = new List<IList<DSegment2D>>();
            double depth = 0f;
            double redrawHeight = 0f;
            int passes = 1;

            object propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));
            if (propertyValue is double) depth = (double)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.RedrawHeight.Name, typeof(double));
            if (propertyValue is double) redrawHeight = (double)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
            if (propertyValue is int) passes = (int)propertyValue;

            DPoint3D startPoint = toolPath.StartPoint;
            retval.Add(GenerateVerticalPath(depth, redrawHeight, passes, startPoint));
            return retval;
        }
        #endregion

        #region Geometrics

        /// <summary>
        /// Extracts the geometry in order; a negative overburn marker throws, so callers remove
        /// those entries first.
        /// </summary>
        static List<DSegment2D> Convert(List<SegmentInfo> list)
        {
            List<DSegment2D> retval = new List<DSegment2D>();
            foreach (SegmentInfo si in list)
            {
                if (si.SegmentType == SegmentType.Overburn && si.CurrentPosition < 0)
                {
                    throw new Exception("not yet implemented");
                }
                retval.Add(si.CurrentSegment);
            }
            return retval;
        }

        /// <summary>
        /// Orders a toolpath's 2D pieces for output. For a closed path the list is: leadin, the
        /// body once round from the start point in cut direction, overburn pieces, an optional
        /// negative overburn marker, then the leadout if present. Every piece records its original
        /// segment index and the offset within it where the piece begins. An open path is copied
        /// segment by segment with offset 0 and no tagged parts.
        /// </summary>
        static List<SegmentInfo> Get2DGeometricData(LinearToolPath toolPath)
        {
            List<SegmentInfo> retval = new List<SegmentInfo>();
            ClosedToolPath ctp = toolPath as ClosedToolPath;
            if (ctp != null)
            {
                //must decide whether overburn is positive.
                bool revDir = false;
                object revDirObj = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                    SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof(bool));
                if (revDirObj != null) revDir = (bool)revDirObj;

                // The leadin entry is always added first, even with a null segment, because later
                // steps look for a Leadin at index 0; a null segment is replaced near the end of
                // this method.
                SegmentInfo preLeadin = new SegmentInfo();
                preLeadin.CurrentSegment = ctp.LeadinSegment;
                preLeadin.SegmentType = SegmentType.Leadin;
                retval.Add(preLeadin);

                // With a prepiercing tool and a positive PrepierceOffset, the leadin's first
                // stretch of that length is dropped using GetRemainderAfter.
                if (preLeadin.CurrentSegment != null
                    && toolPath.Strategy.PrepiercingTool != null
                    && ArtGeometry.Methods.Length2D(preLeadin.CurrentSegment) > 0)
                {
                    double prepierceOffset = 0.0;
                    object prepierceOffsetValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.PrepiercingTool,
                        SettingsData.Toolpathing.ToolParameter.PrepierceOffset.Name, typeof(double));
                    if (prepierceOffsetValue != null) prepierceOffset = (double)prepierceOffsetValue;
                    if (prepierceOffset > 0)
                    {
                        preLeadin.CurrentSegment = ArtGeometry.Methods.GetRemainderAfter
                            (preLeadin.CurrentSegment, prepierceOffset);
                    }
                }
                
                // Reverse order from the start point: the part of the start segment before the
                // start, then earlier segments downwards, then from the last segment down to just
                // after the start segment, and finally the rest of the start segment. Every piece
                // is duplicated or cut and then swapped. Indices are mirrored to Count − i − 1,
                // matching the reversed bridge positions built in GetNormalToolpathOutputData.
                if (revDir)
                {
                    //segment on which toolpath begins
                    DSegment2D firstSegment = ctp[ctp.StartSegmentNumber];
                    double firstSegmentStart = ctp.StartPositionOnSegment;
                    double firstSegmentLength = ArtGeometry.Methods.Length2D(firstSegment);
                    // Example: start at 3 on segment 2 of 5, which is 10 long. The piece 0..3 is
                    // reversed and gets index 5 − 2 − 1 = 2 with offset 10 − 3 = 7, since offsets
                    // are measured along the reversed segment.
                    if (firstSegmentStart > 0.0)
                    {
                        DSegment2D firstBit = ArtGeometry.Methods.GetUntil(firstSegment, firstSegmentStart);
                        firstBit.Swap();
                        retval.Add(new SegmentInfo(ctp.Count - ctp.StartSegmentNumber - 1,
                            ArtGeometry.Methods.Length2D(firstSegment) - firstSegmentStart, firstBit));
                    }
                    // Earlier segments are duplicated before Swap so the toolpath's own segments
                    // are not flipped.
                    for (int i = ctp.StartSegmentNumber - 1; i >= 0; i--)
                    {
                        DSegment2D seg = DSegment2D.Duplicate(ctp[i]);
                        seg.Swap();
                        retval.Add(new SegmentInfo(ctp.Count - i - 1, 0, seg));
                    }
                    for (int i = ctp.Count - 1; i > ctp.StartSegmentNumber; i--)
                    {
                        DSegment2D seg = DSegment2D.Duplicate(ctp[i]);
                        seg.Swap();
                        retval.Add(new SegmentInfo(ctp.Count - i - 1, 0, seg));
                    }
                    // The rest of the start segment finishes the loop; it is skipped when the
                    // start lies at the segment's end.
                    if (firstSegmentStart < firstSegmentLength)
                    {
                        DSegment2D lastBit = ArtGeometry.Methods.GetRemainderAfter(firstSegment,
                            firstSegmentStart);
                        lastBit.Swap();
                        retval.Add(new SegmentInfo(ctp.Count - ctp.StartSegmentNumber - 1, 0, lastBit));
                    }
                }
                else
                {
                    // Forward order: the rest of the start segment from the start offset, the
                    // following segments, then wrap to segment 0 and stop at the piece before the
                    // start point.
                    DSegment2D firstSegment = ctp[ctp.StartSegmentNumber];
                    double firstSegmentStart = ctp.StartPositionOnSegment;
                    double firstSegmentLength = ArtGeometry.Methods.Length2D(firstSegment);
                    if (firstSegmentLength > firstSegmentStart)
                    {
                        retval.Add(new SegmentInfo(ctp.StartSegmentNumber, firstSegmentStart,
                            ArtGeometry.Methods.GetRemainderAfter(firstSegment, firstSegmentStart)));
                    }
                    for (int i = ctp.StartSegmentNumber + 1; i < ctp.Count; i++)
                    {
                        retval.Add(new SegmentInfo(i, 0, ctp[i]));
                    }
                    for (int i = 0; i < ctp.StartSegmentNumber; i++)
                    {
                        retval.Add(new SegmentInfo(i, 0, ctp[i]));
                    }
                    // Skipped when the start is at offset 0, which would give a zero-length piece.
                    if (firstSegmentStart > 0.0)
                    {
                        retval.Add(new SegmentInfo(ctp.StartSegmentNumber, 0,
                            ArtGeometry.Methods.GetUntil(firstSegment, firstSegmentStart)));
                    }
                }

                // A missing Overburn means none.
                double overburn = 0f;
                object overburnValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                    SettingsData.Toolpathing.ToolParameter.Overburn.Name, typeof(double));
                if (overburnValue != null) overburn = (double)overburnValue;

                int numberOfPasses = 1;
                object propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                    SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
                if (propertyValue != null) numberOfPasses = (int)propertyValue;

                double depth = 0.0;
                propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                    SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));
                if (propertyValue != null) depth = (double)propertyValue;

                bool spiral = false;
                propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(toolPath.Strategy.MainTool,
                    SettingsData.Toolpathing.ToolParameter.ContinuousSpiral.Name, typeof(bool));
                if (propertyValue != null) spiral = (bool)propertyValue;

                // With a continuous spiral, each later pass begins with a ramp whose path length
                // equals one pass's depth. Adding that length to the overburn extends the last
                // pass far enough to recut the ramped start.
                if (spiral && numberOfPasses > 1)
                {
                    overburn += depth / numberOfPasses;
                }

                // Positive overburn goes over the start of the body again. Whole body pieces are
                // copied as Overburn entries, reading from the first non-leadin entry. The last,
                // partial piece is cut with GetUntil. Example: overburn 3 with body pieces of 2
                // and 4 copies the 2 in full, then the first 1 of the 4.
                if (overburn > 0)
                {
                    double overburnToDo = overburn;
                    int overburnStart = 0;

                    while (retval[overburnStart].SegmentType == SegmentType.Leadin) overburnStart++;

                    double length = ArtGeometry.Methods.Length2D(retval[overburnStart].CurrentSegment);
                    while (overburnToDo >= length)
                    {
                        SegmentInfo si = new SegmentInfo(retval[overburnStart].OriginalSegmentNumber,
                            retval[overburnStart].CurrentPosition,
                            DSegment2D.Duplicate(retval[overburnStart].CurrentSegment));
                        si.SegmentType = SegmentType.Overburn;
                        retval.Add(si);
                        overburnStart++;
                        overburnToDo -= length;
                        if (overburnToDo > 0 && overburnStart >= retval.Count)
                            throw new InvalidOperationException("Too much overburn");
                        length = ArtGeometry.Methods.Length2D(retval[overburnStart].CurrentSegment);
                    }
                    if (overburnToDo > 0)
                    {
                        SegmentInfo si = new SegmentInfo(retval[overburnStart].OriginalSegmentNumber,
                            retval[overburnStart].CurrentPosition,
                            ArtGeometry.Methods.GetUntil(retval[overburnStart].CurrentSegment, overburnToDo));
                        si.SegmentType = SegmentType.Overburn;
                        retval.Add(si);
                    }
                }
                else if (overburn < 0.0)
                {
                    retval.Add(new SegmentInfo(ctp.StartSegmentNumber, overburn, null));
                    retval[retval.Count - 1].SegmentType = SegmentType.Overburn;
                }

                DSegment2D postLeadin = ctp.LeadoutSegment;
                if (!Object.ReferenceEquals(postLeadin, null))
                {
                    preLeadin = new SegmentInfo();
                    preLeadin.CurrentSegment = postLeadin;
                    preLeadin.SegmentType = SegmentType.Leadout;
                    retval.Add(preLeadin);
                }

                // A path without a leadin segment gets a zero-length line at the body's first
                // point, so index 0 still holds a real leadin entry with geometry.
                if (retval[0].CurrentSegment == null)
                {
                    retval[0].CurrentSegment =  new DLine2D(retval[1].CurrentSegment.P1, retval[1].CurrentSegment.P1);
                }
            }
            else
            {
                // Open paths keep their own order and orientation; ReverseDirection and overburn
                // are not read for them.
                int counter = 0;
                foreach (DSegment2D seg in toolPath)
                {
                    retval.Add(new SegmentInfo(counter++, 0, seg));
                }
            }
            return retval;
        }

        /// <summary>
        /// One piece of output geometry plus its bookkeeping. The bookkeeping is the index of the
        /// toolpath segment it came from, the offset along that segment where the piece starts (or
        /// the negative length on an overburn marker), its tag, and flags marking it as a vertical
        /// bridge lift or part of a 2D bridge. Bridges are placed by matching OriginalSegmentNumber
        /// and CurrentPosition, so splits must keep both consistent.
        /// </summary>
        class SegmentInfo
        {
            int originalSegmentNumber;
            double currentPosition;
            DSegment2D currentSegment;
            SegmentType segmentType;
            bool isVerticalBridge;
            bool is2DBridge;

            public bool Is2DBridge
            {
                get { return is2DBridge; }
                set { is2DBridge = value; }
            }
            
            public bool IsVerticalBridge
            {
                get { return isVerticalBridge; }
                set { isVerticalBridge = value; }
            }

            public SegmentType SegmentType
            {
                get { return segmentType; }
                set { segmentType = value; }
            }

            public int OriginalSegmentNumber
            {
                get { return originalSegmentNumber; }
                set { originalSegmentNumber = value; }
            }

            public double CurrentPosition
            {
                get { return currentPosition; }
                set { currentPosition = value; }
            }

            public DSegment2D CurrentSegment
            {
                get { return currentSegment; }
                set { currentSegment = value; }
            }

            public double GetLength()
            {
                return ArtGeometry.Methods.Length2D(CurrentSegment);
            }

            public SegmentInfo()
            {
            }

            public SegmentInfo(int segnum, double pos, DSegment2D seg)
            {
                originalSegmentNumber = segnum;
                currentPosition = pos;
                currentSegment = seg;
            }

            /// <summary>
            /// Splits the piece in two at a distance strictly between 0 and its length; anything
            /// else throws ArgumentOutOfRangeException. Vertical bridge entries may not be split.
            /// Both halves keep the tag, flags and original index. The second half's offset moves
            /// forward by position.
            /// </summary>
            public void BreakSegmentAt(double position, out SegmentInfo segment1, out SegmentInfo segment2)
            {
                if (position <= 0 || position >= ArtGeometry.Methods.Length2D(CurrentSegment)) throw new ArgumentOutOfRangeException("position");
                if (IsVerticalBridge) throw new InvalidOperationException();

                segment1 = new SegmentInfo();
                segment2 = new SegmentInfo();
                segment1.currentPosition = currentPosition;
                segment2.currentPosition = currentPosition + position;
                segment1.currentSegment = ArtGeometry.Methods.GetUntil(CurrentSegment, position);
                segment2.currentSegment = ArtGeometry.Methods.GetRemainderAfter(CurrentSegment, position);
                segment1.isVerticalBridge = isVerticalBridge;
                segment2.isVerticalBridge = isVerticalBridge;
                segment1.originalSegmentNumber = originalSegmentNumber;
                segment2.originalSegmentNumber = originalSegmentNumber;
                segment1.segmentType = segmentType;
                segment2.segmentType = segmentType;

                // For a 3D line, Z is interpolated at the split point. Example: length 10 from Z 0
                // to -5, split at 4, gives 0→-2 and -2→-5.
                DLine3D l = CurrentSegment as DLine3D;
                if (l != null)
                {
                    double length = ArtGeometry.Methods.Length2D(CurrentSegment);
                    double startHeight = CurrentSegment.Z1;
                    double endHeight = CurrentSegment.Z2;
                    if (length > 0)
                    {
                        double part1 = ArtGeometry.Methods.Length2D(segment1.CurrentSegment);
                        double endOfFirstPart = startHeight + part1 / length *
                            (endHeight - startHeight);
                        segment1.CurrentSegment = new DLine3D(segment1.CurrentSegment.P1.X, segment1.CurrentSegment.P1.Y,
                            startHeight, segment1.CurrentSegment.P2.X, segment1.CurrentSegment.P2.Y, endOfFirstPart);
                        segment2.CurrentSegment = new DLine3D(segment2.CurrentSegment.P1.X, segment2.CurrentSegment.P1.Y,
                            endOfFirstPart, segment2.CurrentSegment.P2.X, segment2.CurrentSegment.P2.Y, endHeight);
                    }
                    else
                    {
                        segment1.CurrentSegment = new DLine3D(segment1.CurrentSegment.P1.X, segment1.CurrentSegment.P1.Y,
                            startHeight, segment1.CurrentSegment.P2.X, segment1.CurrentSegment.P2.Y, startHeight);
                        segment2.CurrentSegment = new DLine3D(segment2.CurrentSegment.P1.X, segment2.CurrentSegment.P1.Y,
                            startHeight, segment2.CurrentSegment.P2.X, segment2.CurrentSegment.P2.Y, endHeight);
                    }
                    return;
                }
                // A 3D arc is treated as flat, so both halves take its Z1 height. Other segment
                // types come back from GetUntil and GetRemainderAfter with no heights set here.
                DArc3D a = CurrentSegment as DArc3D;
                if (a != null)
                {
                    double h = CurrentSegment.Z1;
                    segment1.CurrentSegment = new DArc3D((DArc2D)segment1.CurrentSegment, h);
                    segment2.CurrentSegment = new DArc3D((DArc2D)segment2.CurrentSegment, h);
                    return;
                }
            }
        }

        /// <summary>
        /// Bridge marks body pieces whose heights were changed by a bridge; SetToBridge moves
        /// Ordinary pieces to it, and CopyMainBody takes only Ordinary ones.
        /// </summary>
        enum SegmentType
        {
            Ordinary = 0,
            Leadin = 1,
            Leadout = 2,
            Overburn = 3,
            Bridge = 4,
        }

        /// <summary>
        /// Builds the per-pass 3D lists from the ordered 2D pieces. One pass at depth 0 returns the
        /// input list as it is. One pass at depth gets the body, leadin and tail at -depth. With
        /// several passes, open paths get only the body. Closed spiral paths put the leadin on the
        /// first pass and the tail on the last, and ramp down at the start of the others. Other
        /// closed paths give every pass a leadin and tail.
        /// </summary>
        static List<SegmentInfo>[] ApplyDepthAndPasses2(List<SegmentInfo> two2DGeometrics,
            SettingsData.Toolpathing.ToolpathingStrategy strategy, bool closed, bool isCleanupPass)
        {
            int numberOfPasses = 1;
            double depth = 0f;
            bool rampLeadin = false;
            bool spiralQuad = false;

            object propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
            if (propertyValue != null) numberOfPasses = (int)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));
            if (propertyValue != null) depth = (double)propertyValue;

            // The cleanup reduction here applies when this path is not itself a cleanup pass,
            // which differs from the condition used in GetNormalToolpathOutputData.
            if (strategy.CleanupPassParameters != null
                && strategy.CleanupPassParameters.HasCleanupPass
                && !isCleanupPass
                && strategy.CleanupPassParameters.CleanupPassThickness < depth)
            {
                depth -= strategy.CleanupPassParameters.CleanupPassThickness;
            }

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.RampLeadin.Name, typeof(bool));
            if (propertyValue != null) rampLeadin = (bool)propertyValue;

            propertyValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.MainTool,
                SettingsData.Toolpathing.ToolParameter.ContinuousSpiral.Name, typeof(bool));
            if (propertyValue != null) spiralQuad = (bool)propertyValue;

            if (numberOfPasses == 1)
            {
                if (depth == 0)
                {
                    List<SegmentInfo>[] retVal = new List<SegmentInfo>[1];
                    retVal[0] = two2DGeometrics;
                    return retVal;
                }
                List<SegmentInfo>[] threeDGeometrics = new List<SegmentInfo>[1];
                double currentToolpathHeight = -1 * depth;
                threeDGeometrics[0] = CopyMainBody(two2DGeometrics, currentToolpathHeight);
                // CopyLeadin and CopyTail only act when the list starts with a Leadin entry, so
                // for open paths they add nothing.
                CopyLeadin(threeDGeometrics[0], two2DGeometrics, currentToolpathHeight, rampLeadin);
                CopyTail(threeDGeometrics[0], two2DGeometrics, currentToolpathHeight);
                return threeDGeometrics;
            }

            List<SegmentInfo>[] multipleGeometries = new List<SegmentInfo>[numberOfPasses];
            for (int i = 0; i < numberOfPasses; i++)
            {
                // Example: depth 6 in 3 passes gives heights -2, -4 and -6.
                double currentToolpathHeight = -(i + 1) * 1.0 / numberOfPasses * depth;
                multipleGeometries[i] = CopyMainBody(two2DGeometrics, currentToolpathHeight);
                if (closed)
                {
                    //only close if closed will be set.
                    if (spiralQuad)
                    {
                        if (i == multipleGeometries.Length - 1) CopyTail(multipleGeometries[i],
                            two2DGeometrics, currentToolpathHeight);
                        if (i == 0) CopyLeadin(multipleGeometries[i],
                            two2DGeometrics, currentToolpathHeight, rampLeadin);
                        else
                        {
                            // startHeight is the previous pass's height. Example with depth 6 in 3
                            // passes at i = 1: the ramp runs from -2 to -4 over the first 2 units
                            // of the path.
                            double startHeight = -(double)(i) / numberOfPasses * depth;
                            double diff = Math.Abs(currentToolpathHeight - startHeight);
                            int n = 0;
                            // The ramp starts at index 0 because passes after the first carry no
                            // leadin.
                            ApplyHeights(multipleGeometries[i], diff, startHeight, currentToolpathHeight, ref n);
                        }
                    }
                    else
                    {
                        CopyLeadin(multipleGeometries[i], two2DGeometrics, currentToolpathHeight, rampLeadin);
                        CopyTail(multipleGeometries[i], two2DGeometrics, currentToolpathHeight);
                    }
                }
            }
            return multipleGeometries;
        }

        /// <summary>
        /// Copies only the Ordinary entries at a flat height. SetHeights replaces each copy's
        /// segment with a newly built 3D segment, so the shared 2D input is left as it was for the
        /// next pass.
        /// </summary>
        private static List<SegmentInfo> CopyMainBody(List<SegmentInfo> twoDGeometrics, double height)
        {
            List<SegmentInfo> threeDGeometrics = new List<SegmentInfo>();
            foreach (SegmentInfo seg in twoDGeometrics)
            {
                if (seg.SegmentType == SegmentType.Ordinary)
                {
                    SegmentInfo s = new SegmentInfo(seg.OriginalSegmentNumber, seg.CurrentPosition,
                        seg.CurrentSegment);
                    threeDGeometrics.Add(s);
                    int sCount = threeDGeometrics.Count - 1;
                    SetHeights(threeDGeometrics, ref sCount, height, height, false);
                }
            }
            return threeDGeometrics;
        }

        /// <summary>
        /// Puts a copy of the 2D leadin at the front. With ramp it descends from Z 0 to the pass
        /// height, e.g. 0→-4; otherwise it is flat at the pass height. An arc leadin that ramps may
        /// be split by SetHeights into several entries at the front.
        /// </summary>
        static void CopyLeadin(List<SegmentInfo> threeDGeometrics, List<SegmentInfo> twoDGeometrics,
            double height, bool ramp)
        {
            if (twoDGeometrics[0].SegmentType == SegmentType.Leadin)
            {
                SegmentInfo info = new SegmentInfo();
                info.CurrentPosition = twoDGeometrics[0].CurrentPosition;
                info.OriginalSegmentNumber = twoDGeometrics[0].OriginalSegmentNumber;
                info.SegmentType = SegmentType.Leadin;
                info.CurrentSegment = twoDGeometrics[0].CurrentSegment;
                threeDGeometrics.Insert(0, info);
                int n = 0;
                SetHeights(threeDGeometrics, ref n, ramp ? 0d : height, height, false);
            }
        }

        /// <summary>
        /// Appends copies of the Leadout and Overburn entries in their existing order at the pass
        /// height. This happens only when the 2D list starts with a leadin. Negative overburn
        /// markers have no segment, so they are copied without heights.
        /// </summary>
        static void CopyTail(List<SegmentInfo> threeDGeometrics, List<SegmentInfo> twoDGeometrics,
            double height)
        {
            foreach (SegmentInfo seg in twoDGeometrics)
            {
                switch (seg.SegmentType)
                {
                    case SegmentType.Leadout:
                    case SegmentType.Overburn:
                        if (twoDGeometrics[0].SegmentType == SegmentType.Leadin)
                        {
                            SegmentInfo info = new SegmentInfo();
                            info.CurrentPosition = seg.CurrentPosition;
                            info.OriginalSegmentNumber = seg.OriginalSegmentNumber;
                            info.SegmentType = seg.SegmentType;
                            info.CurrentSegment = seg.CurrentSegment;
                            threeDGeometrics.Add(info);
                            int n = threeDGeometrics.Count - 1;
                            if (seg.CurrentSegment != null)
                                SetHeights(threeDGeometrics, ref n, height, height, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Bridges are applied one after another to a new list holding the same SegmentInfo
        /// entries, so each bridge sees the splits and heights left by the ones before it.
        /// </summary>
        static List<SegmentInfo> ApplyBridges(List<SegmentInfo> threeDGeometrics,
            List<Bridge> bridges, double? travellingHeight, double currentToolpathHeight,
            double depth)
        {
            List<SegmentInfo> list = new List<SegmentInfo>();
            foreach (SegmentInfo seg in threeDGeometrics)
            {
                list.Add(seg);
            }
            foreach (Bridge bridge in bridges)
            {
                ApplyBridge(bridge, list, currentToolpathHeight, travellingHeight, depth);
            }
            return list;
        }

        /// <summary>
        /// A 3D bridge needs a rising slope of Height/Slope at each end. If two slopes do not fit
        /// in its length, it becomes a triangle peaking at half the length × Slope above the pass.
        /// Otherwise it runs flat at Height − depth. Example: Height 2, Slope 1, Length 10, depth 6
        /// on the -6 pass: rise over 2, flat over 6 at -4, fall over 2. A 2D bridge runs its whole
        /// length at the travelling height.
        /// </summary>
        static void ApplyBridge(Bridge bridge, List<SegmentInfo> segmentList,
            double currentToolpathHeight, double? travellingHeight, double depth)
        {
            double travelHeight = travellingHeight ?? SettingsData.Globals.DefaultTravellingHeight;

            double distAfterSlope = 0.0;
            double distBeforeSlope = 0.0;
            if (!bridge.Is2D)
            {
                double distForSlope = bridge.Height / bridge.Slope;
                if (distForSlope * 2 > bridge.Length)
                {
                    distAfterSlope = distBeforeSlope = bridge.Length / 2;
                    travelHeight = distAfterSlope * bridge.Slope + currentToolpathHeight; //minimum value
                }
                else
                {
                    travelHeight = bridge.Height - depth;
                    distAfterSlope = distForSlope;
                    distBeforeSlope = bridge.Length - distForSlope;
                }

                // A bridge whose top is not above this pass leaves it untouched. In the example,
                // the -2 and -4 passes keep their full cut.
                if (travelHeight <= currentToolpathHeight)
                {
                    return;
                }
            }

            int currentSegmentIndex = 0;
            while (segmentList[currentSegmentIndex].SegmentType == SegmentType.Leadin)
            {
                currentSegmentIndex++; //skip leadins
            }

            // Advances to the entry from the bridge's original segment whose span, from its offset
            // to its offset plus its length, contains the bridge start.
            while (segmentList[currentSegmentIndex].OriginalSegmentNumber != bridge.Segment
                || bridge.StartPosition < segmentList[currentSegmentIndex].CurrentPosition
                || segmentList[currentSegmentIndex].CurrentPosition
                    + ArtGeometry.Methods.Length2D(segmentList[currentSegmentIndex].CurrentSegment) < bridge.StartPosition)
            {
                currentSegmentIndex++; //skip to the segment holding the start of the bridge
            }
            
            //some complex logic to only break the segment when we absolutely need it.
            double remainingLength = bridge.StartPosition - segmentList[currentSegmentIndex].CurrentPosition;
            double currentLength = ArtGeometry.Methods.Length2D(segmentList[currentSegmentIndex].CurrentSegment);

            // The entry is split only when the bridge starts strictly inside it; the index then
            // moves to the second half so the bridge begins at its first point.
            if (currentLength > remainingLength && remainingLength > 0.0)
            {
                SplitSegmentAt(segmentList, currentSegmentIndex, remainingLength);
                currentSegmentIndex++;
            }

            if (bridge.Is2D)
            {
                currentSegmentIndex = ApplyBridgeHelper(segmentList, bridge.Length,
                    currentToolpathHeight, travelHeight, travelHeight, currentSegmentIndex, true);
                return;
            }

            // The three calls cover the rising slope, the flat top (when there is one) and the
            // falling slope, each starting from the index where the previous call stopped.
            currentSegmentIndex = ApplyBridgeHelper(segmentList, distAfterSlope, currentToolpathHeight,
                currentToolpathHeight, travelHeight, currentSegmentIndex, false);
            if (distBeforeSlope > distAfterSlope)
            {
                currentSegmentIndex = ApplyBridgeHelper(segmentList, distBeforeSlope - distAfterSlope,
                    currentToolpathHeight, travelHeight, travelHeight, currentSegmentIndex, false);
            }
            currentSegmentIndex = ApplyBridgeHelper(segmentList, bridge.Length - distBeforeSlope,
                currentToolpathHeight, travelHeight, currentToolpathHeight, currentSegmentIndex, false);
        }

        /// <summary>
        /// Raises remainingLength of path starting at currentIndex, interpolating from
        /// bridgeHeightStart to bridgeHeightEnd. The body is handled first; any length left runs
        /// through the overburn and leadout and then wraps to the start of the list. A 2D bridge
        /// gets vertical lifts before and after. The return value is the index just after the last
        /// entry changed, so the caller's next phase continues from there.
        /// </summary>
        private static int ApplyBridgeHelper(List<SegmentInfo> segmentList, double remainingLength,
            double currentToolpathHeight, double bridgeHeightStart, double bridgeHeightEnd,
            int currentIndex, bool is2D)
        {
            /*Some explanation.
             * Cases:
             * 1) Normal 3D
                 * Incoming case:
                 *    cuts bottom
                 *    leadout normal overburn ... normal tail (cuts eventually)
                 * Processing:
                 *    Change all cuts to travel
                 *    Add linear segments sloping down at each end
                 *    move cut up if necessary (if bridge height is lower)
             * 2) 2D Bridge
                 *   cuts top
                 *   leadout normal overburn ... normal tail (doesn't cut)
             * Processing.
                 *   Any normal non-cutting segments (2D) etc.
             * 3) Intermediary segments (missing all normal etc) shouldn't happen due to
             *    the way these bridges are created by the user.
             * 
             * Ok, what I'm going to do:
             *   Leadout
             *     if cut: if bridge height is higher, move it up.  Leave it otherwise.
             *         else if segment is in bridge zone: overburn and move up the section until bridge height
             *         else if outside: (overburn), nothing.
             *   Overburn
             *     If case 1) (3D) Change to linear sloping segment.
             *     Move everything else up to travelheight.
             *   Leadin
             *     If case 1) as overburn
             *     else nothing.
             */

            //variables to keep track of two remaining lengths
            double remainingLength1 = remainingLength;

            //Add virtical bridge at beginning
            if (is2D && currentIndex > 0)
            {
                // A 2D bridge is marked by vertical lifts before (unless it starts the list) and
                // after it. These become the
                // break points between output move lists.
                InsertVerticalAfter(currentIndex - 1, segmentList, bridgeHeightStart);
                // Skips the vertical entry just inserted so processing resumes on the bridge's
                // first piece.
                currentIndex++;
            }
            // Stops at the first Leadout or Overburn entry, so on a closed path any remaining
            // length means the bridge runs into the tail.
            ApplyBridgeSegment(segmentList, ref bridgeHeightStart, bridgeHeightEnd, ref currentIndex,
                ref remainingLength, is2D);

            if (remainingLength <= 0.0)
            {
                //don't do anything, bridge over already
            }
            else
            {
                if(currentIndex < segmentList.Count)
                {
                    //hopefully we haven't overshot the end of the list
                    /* Currently we're somewhere in the leadout.  There's going to be a 3rd category,
                     * and that is if we've hit the overburn, we must keep going to 
                     * hit what's left of the leadout.
                     */
                    
                    double lengthOfPossibleOverburnIfAny = remainingLength;
                    // A negative offset marks an overburn that will later shorten the end of the
                    // body. A positive overburn piece sits here and is raised in order like the
                    // body.
                    if(segmentList[currentIndex].SegmentType == SegmentType.Overburn)
                    {
                        if (segmentList[currentIndex].CurrentPosition < 0.0)
                        {
                            // When the bridge, counting the length the tail will lose, reaches
                            // past its intended span, a 2D bridge stops here, while a 3D bridge
                            // continues its slope through the leadout.
                            if (lengthOfPossibleOverburnIfAny - segmentList[currentIndex].CurrentPosition > remainingLength1)
                            {
                                //if we're only going to go past the end of where our bridge WAS going to be, and still not hit he bridge,
                                //then we should just use the rest of the overburn length as our bridge.
                                if (is2D)
                                {
                                    lengthOfPossibleOverburnIfAny = 0.0;
                                }
                                else
                                {
                                    /* Some minor complications to make sure it continues the slope up - get the proper
                                     * proportion of height along this segment to use.
                                     */
                                    double overburnToDo = -segmentList[currentIndex].CurrentPosition;
                                    // Walks back from the marker to the piece holding the point
                                    // where the shortened body will end, so the leadout can start
                                    // from the height the bridge has there.
                                    lengthOfPossibleOverburnIfAny -= overburnToDo;

                                    int index = currentIndex - 1;
                                    double currentLength = ArtGeometry.Methods.Length2D(segmentList[index].CurrentSegment);

                                    while (currentLength < overburnToDo)
                                    {
                                        overburnToDo -= currentLength;
                                        index--; //go back along the segments, not with currentIndex closure
                                        currentLength = ArtGeometry.Methods.Length2D(segmentList[index].CurrentSegment);
                                    }

                                    double newBridge1Height;
                                    if (currentLength > overburnToDo)
                                    {
                                        double startOfOverburn = segmentList[index].CurrentSegment.Z1;
                                        double startHeight = segmentList[index].CurrentSegment.Z2;
                                        // Linear interpolation inside that piece. Example: a piece
                                        // 4 long from -6 to -4 with 1 to remove gives (3/4)·2 − 6
                                        // = -4.5.
                                        newBridge1Height = ((currentLength - overburnToDo) / currentLength) *
                                            (startHeight - startOfOverburn) + startOfOverburn;
                                    }
                                    else
                                        newBridge1Height = segmentList[index].CurrentSegment.Z1;
                                    ApplyBridgeSegmentTo(SegmentType.Leadout, segmentList,
                                        ref newBridge1Height, bridgeHeightEnd,
                                        ref currentIndex, ref lengthOfPossibleOverburnIfAny, is2D);
                                    lengthOfPossibleOverburnIfAny = 0.0;
                                }
                            }
                            else
                            {
                                lengthOfPossibleOverburnIfAny -= segmentList[currentIndex].CurrentPosition;
                            }
                        }
                        else //overburn begins later.
                        {
                            ApplyBridgeSegmentTo(SegmentType.Overburn, segmentList, ref bridgeHeightStart,
                                bridgeHeightEnd, ref currentIndex, ref lengthOfPossibleOverburnIfAny, is2D);
                        }
                    }


                    // The leadout is raised with the bridge's remaining length, continuing from
                    // the height reached so far.
                    if (currentIndex < segmentList.Count && lengthOfPossibleOverburnIfAny > 0.0)
                    {
                        //do the leadout
                        ApplyBridgeSegmentTo(SegmentType.Leadout, segmentList,
                            ref bridgeHeightStart, bridgeHeightEnd, ref currentIndex, ref remainingLength, is2D);
                    }
                }

                /* Now to the leadin/tail.  Go through and move all the segments between the first leadin and the
                 * endpoint to bridgeHeight.
                 * Since it's got to be closed (an overburn will make the tool cut normally), we'll just go
                 * around from the beginning again till after the next leadin.
                 */
                currentIndex = 0;
                // The bridge wraps past the start of a closed loop. A 2D bridge inserts a lift
                // after the leadin pieces so the repeated start is lifted. A 3D bridge raises the
                // leadin pieces to the bridge's start height and continues the body from index 0.
                if (segmentList[0].SegmentType == SegmentType.Leadin)
                {
                    if (is2D)
                    {
                        while (segmentList[currentIndex].SegmentType == SegmentType.Leadin) currentIndex++;
                        InsertVerticalAfter(currentIndex - 1, segmentList, bridgeHeightStart);
                        currentIndex++;
                    }
                    else
                    {
                        while (segmentList[currentIndex].SegmentType == SegmentType.Leadin)
                        {
                            SetToBridge(segmentList, ref currentIndex, bridgeHeightStart, bridgeHeightStart, false);
                            currentIndex++;
                        }
                    }
                }
                ApplyBridgeSegment(segmentList, ref bridgeHeightStart, bridgeHeightEnd, ref currentIndex,
                   ref remainingLength, is2D);
            }

            // Lowers back to the cutting height where the 2D bridge ends; this vertical entry is
            // another place where the output is split into separate lists.
            if (is2D)
            {
                InsertVerticalAfter(currentIndex - 1, segmentList, currentToolpathHeight);
                currentIndex++;
            }
            return currentIndex;
        }

        /// <summary>
        /// Sets heights directly along a length of path, splitting the entry where the length runs
        /// out. Unlike the bridge helpers it can lower heights and leaves tags unchanged. Example
        /// from -2 to -4 over 2 units, with pieces 1.5 and 3 long: the first becomes -2→-3.5, then
        /// the second is split at 0.5 and runs -3.5→-4.
        /// </summary>
        static void ApplyHeights(List<SegmentInfo> segmentList, double remainingLength,
            double heightStart, double heightEnd, ref int currentIndex)
        {
            while (remainingLength > 0 && currentIndex < segmentList.Count)
            {
                double currentLength = ArtGeometry.Methods.Length2D(segmentList[currentIndex].CurrentSegment);
                double currentStart = heightStart;
                if (currentLength > remainingLength)
                {
                    SplitSegmentAt(segmentList, currentIndex, remainingLength);
                    currentLength = remainingLength;
                }
                // The height of each piece's end point is interpolated over the length still left,
                // so the last piece ends exactly at heightEnd.
                if (heightStart != heightEnd)
                {
                    heightStart = ((heightEnd - heightStart) / remainingLength) * currentLength
                        + heightStart; //should now be the end height of the segment just created.
                }
                SetHeights(segmentList, ref currentIndex, currentStart, heightStart, false);

                remainingLength -= currentLength;
                currentIndex++;
            }
        }

        /// <summary>
        /// Raises consecutive body entries until the length is used up, the list ends, or a Leadout
        /// or Overburn entry is reached; currentIndex is left on the first entry not processed.
        /// </summary>
        static void ApplyBridgeSegment(List<SegmentInfo> segmentList,
            ref double bridgeHeightStart, double bridgeHeightEnd,
            ref int currentIndex, ref double remainingLength, bool is2DBridge)
        {
            while (remainingLength > 0 && currentIndex < segmentList.Count
                && segmentList[currentIndex].SegmentType != SegmentType.Leadout
                && segmentList[currentIndex].SegmentType != SegmentType.Overburn)
            {
                //move all segments to bridgeHeight.
                ApplyBridgeSegmentHelper(segmentList, ref bridgeHeightStart, bridgeHeightEnd,
                    ref currentIndex, ref remainingLength, is2DBridge);
                currentIndex++;
            }
        }

        /// <summary>
        /// Like ApplyBridgeSegment, but only continues while entries carry the given tag, so it
        /// works through one run of leadout or overburn.
        /// </summary>
        static void ApplyBridgeSegmentTo(SegmentType segmentType, List<SegmentInfo> segmentList,
            ref double bridgeHeightStart, double bridgeHeightEnd,
            ref int currentIndex, ref double remainingLength, bool is2DBridge)
        {
             while (remainingLength > 0 && currentIndex < segmentList.Count
                && segmentList[currentIndex].SegmentType == segmentType)
            {
                //move all segments to bridgeHeight.
                ApplyBridgeSegmentHelper(segmentList, ref bridgeHeightStart, bridgeHeightEnd,
                    ref currentIndex, ref remainingLength, is2DBridge);
                currentIndex++;
            }           
        }
        
        /// <summary>
        /// Handles one entry: it is split where the bridge portion ends inside it, its end height
        /// is interpolated over the remaining length, it is raised through SetToBridge, and its
        /// length is subtracted. bridgeHeightCurrent is passed back so the next entry starts where
        /// this one ended.
        /// </summary>
        static void ApplyBridgeSegmentHelper(List<SegmentInfo> segmentList,
            ref double bridgeHeightCurrent, double bridgeHeightEnd, ref int currentIndex,
            ref double remainingLength, bool is2DBridge)
        {
            double currentLength = ArtGeometry.Methods.Length2D(segmentList[currentIndex].CurrentSegment);
            double currentStart = bridgeHeightCurrent;
            if (currentLength > remainingLength)
            {
                SplitSegmentAt(segmentList, currentIndex, remainingLength);
                currentLength = remainingLength;
            }
            if (bridgeHeightCurrent != bridgeHeightEnd)
            {
                bridgeHeightCurrent = ((bridgeHeightEnd - bridgeHeightCurrent) / remainingLength)
                    * currentLength + bridgeHeightCurrent; //should now be the end height of the segment just created.
            }
            SetToBridge(segmentList, ref currentIndex, currentStart, bridgeHeightCurrent, is2DBridge);

            remainingLength -= currentLength;
        }

        /// <summary>
        /// Replaces segmentList[currentIndex] with a split up line, at the given position.
        /// </summary>
        /// <param name="segmentList"></param>
        /// <param name="currentIndex">Index of the segment to be split.</param>
        /// <param name="position">Position along the segment to break it at.</param>
        private static void SplitSegmentAt(List<SegmentInfo> segmentList, int currentIndex, double position)
        {
            // Replaces one entry with its two halves, so every later index moves up by one;
            // callers that hold indices past this point must account for it.
            SegmentInfo one, two;
            segmentList[currentIndex].BreakSegmentAt(position, out one, out two);
            segmentList.RemoveAt(currentIndex);
            segmentList.Insert(currentIndex, one);
            segmentList.Insert(currentIndex + 1, two);
        }

        /// <summary>
        /// Shared by every output call: the accuracy SetHeights passes to ToLines when an arc must
        /// change height along its length. Changing it affects all later conversions.
        /// </summary>
        public static double SpiralAccuracy
        {
            get { return spiralAccuracy; }
            set { spiralAccuracy = value; }
        }

        private static double spiralAccuracy = CleanupTolerance;

        /// <summary>
        /// Raises an entry to at least the given heights. Math.Max keeps an end that is already
        /// higher, so overlapping bridges or a slope crossing a raised section never lower the
        /// path. Example: a piece at -6 with heights -4 becomes -4, while one already at -3 stays.
        /// Body pieces are re-tagged as Bridge.
        /// </summary>
        static void SetToBridge(List<SegmentInfo> segmentList, ref int currentIndex,
            double height1, double height2, bool is2DBridge)
        {
            if (segmentList[currentIndex].SegmentType == SegmentType.Ordinary)
            {
                segmentList[currentIndex].SegmentType = SegmentType.Bridge;
            }
            DSegment2D seg = segmentList[currentIndex].CurrentSegment;
            double h1 = Math.Max(seg.Z1, height1);
            double h2 = Math.Max(seg.Z2, height2);
            SetHeights(segmentList, ref currentIndex, h1, h2, is2DBridge);
        }

        /// <summary>
        /// Gives one entry its 3D heights. Lines become DLine3D from height1 to height2. Flat arcs
        /// become DArc3D. Arcs that change height are split into lines by ToLines, with at most a
        /// quarter turn each, and each line's height is interpolated by its length. The extra lines
        /// are inserted after the entry, and currentIndex is left on the last one so a caller's
        /// increment moves past all of them.
        /// </summary>
        static void SetHeights(List<SegmentInfo> segmentList, ref int currentIndex,
            double height1, double height2, bool is2DBridge)
        {
            DSegment2D dSegment2D = segmentList[currentIndex].CurrentSegment;
            DArc2D arc = dSegment2D as DArc2D;
            int end = currentIndex;
            if (arc != null)
            {
                if (height1 == height2)
                {
                    segmentList[currentIndex].CurrentSegment = new DArc3D(arc, height1);
                }
                else
                {
                    IList<DLine2D> lines = ArtGeometry.Methods.ToLines(arc, spiralAccuracy, Math.PI / 2);
                    if (lines.Count == 1)
                    {
                        segmentList[currentIndex].CurrentSegment = new DLine3D(lines[0].P1.X, lines[0].P1.Y,
                            height1, lines[0].P2.X, lines[0].P2.Y, height2);
                    }
                    else
                    {
                        double difference = height2 - height1;
                        double diffPerDist = difference / ArtGeometry.Methods.Length2D(arc);
                        double currentHeight = height1;
                        for (int i = 0; i < lines.Count; i++)
                        {
                            double d = ArtGeometry.Methods.Length2D(lines[i]);
                            // The final line takes height2 exactly, so the pieces end at the
                            // requested height whatever the rounding in the per-length steps.
                            double theHeight = ((i == lines.Count - 1) ? height2 : currentHeight + diffPerDist * d);
                            //break segments up
                            if (i > 0)
                            {
                                SegmentInfo si = new SegmentInfo();
                                si.CurrentPosition = segmentList[currentIndex].CurrentPosition + d;
                                si.OriginalSegmentNumber = segmentList[currentIndex].OriginalSegmentNumber;
                                si.IsVerticalBridge = false; //can't be if we're here
                                si.SegmentType = segmentList[currentIndex].SegmentType;
                                segmentList.Insert(++currentIndex, si);
                            }
                            segmentList[currentIndex].CurrentSegment = new DLine3D(
                                lines[i].P1.X, lines[i].P1.Y, currentHeight, lines[i].P2.X, lines[i].P2.Y, theHeight);
                            currentHeight = theHeight; //begin at this height for next time
                        }
                    }
                }
            }
            else //line
            {
                segmentList[currentIndex].CurrentSegment = new DLine3D(dSegment2D.P1.X, dSegment2D.P1.Y,
                    height1, dSegment2D.P2.X, dSegment2D.P2.Y, height2);
            }

            // Every piece created from this entry is flagged, so all of them are dropped together
            // from the output.
            if (is2DBridge)
            {
                for (int i = end; i <= currentIndex; i++)
                {
                    segmentList[i].Is2DBridge = true;
                }
            }
        }

        /// <summary>
        /// Inserts a vertical line from the end of the segment at index to the specified height;
        /// or if an existing vertical line is found lengthens it to the greater of its current
        /// height and the specified height.
        /// </summary>
        /// <param name="index">Must be a valid index within segmentList</param>
        /// <param name="endHeight">Height to set end of the segment to</param>
        private static void InsertVerticalAfter(int index, List<SegmentInfo> segmentList, double endHeight)
        {
            // Adds a vertical move at the end of the entry, from its end height to endHeight,
            // unless a vertical entry already follows. The new entry is tagged Bridge when it
            // follows body or bridge pieces, and otherwise keeps the preceding tag.
            // GetNormalToolpathOutputData splits the output where these entries are.
            if (index < 0) throw new ArgumentOutOfRangeException("index");

            if (index == segmentList.Count - 1 || !segmentList[index + 1].IsVerticalBridge)
            {
                SegmentInfo si = new SegmentInfo();
                si.CurrentPosition = segmentList[index].CurrentPosition +
                    ArtGeometry.Methods.Length2D(segmentList[index].CurrentSegment);
                si.IsVerticalBridge = true;
                si.OriginalSegmentNumber = segmentList[index].OriginalSegmentNumber;
                SegmentType type = segmentList[index].SegmentType;
                if (type == SegmentType.Ordinary || type == SegmentType.Bridge)
                {
                    si.SegmentType = SegmentType.Bridge;
                }
                else si.SegmentType = segmentList[index].SegmentType;
                DSegment2D seg = segmentList[index].CurrentSegment;
                double height = seg.Z2;
                double otherEndHeight = endHeight;
                for (int i = index + 1; i < segmentList.Count; i++)
                {
                    if (segmentList[i].CurrentSegment != null)
                    {
                        endHeight = Math.Max(endHeight, segmentList[i].CurrentSegment.Z1);
                        break;
                    }
                }
                double x = seg.P2.X;
                double y = seg.P2.Y;
                si.CurrentSegment = new DLine3D(x, y, height, x, y, otherEndHeight);
                segmentList.Insert(index + 1, si);
            }
            else
            {
                //can just lengthen existing vertical bridge
                DSegment2D seg = segmentList[index + 1].CurrentSegment;
                // An existing vertical entry is only ever raised: its top becomes the higher of
                // its current end Z and endHeight.
                DPoint3D lowPoint = seg.P23D;
                double height = Math.Max(endHeight, lowPoint.Z);
                segmentList[index + 1].CurrentSegment = new DLine3D(seg.P13D, new DPoint3D(lowPoint.X, lowPoint.Y, height));
            }
        }

        /// <summary>
        /// Returns true if the bridge is encountered during a pass of both ends of the link
        /// data.
        /// </summary>
        /// <param name="bridge"></param>
        /// <param name="segmentList"></param>
        /// <returns></returns>
        [Obsolete]
        static bool PassesTheStartPoint(Bridge bridge, List<SegmentInfo> segmentList)
        {
            // Finds the first entry from the bridge's segment, skipping one leading leadin, then
            // subtracts entry lengths from the distance to the bridge's end; a positive remainder
            // means the bridge reaches past the end of the list.
            int currentIndex = (segmentList[0].SegmentType == SegmentType.Leadin) ? 1 : 0; //segmentList is closed.
            while (segmentList[currentIndex].OriginalSegmentNumber != bridge.Segment)
            {
                currentIndex++;
            }
            double remainingLength = bridge.StartPosition + bridge.Length - segmentList[currentIndex].CurrentPosition;

            while (remainingLength > 0 && currentIndex < segmentList.Count)
            {
                remainingLength -= ArtGeometry.Methods.Length2D(segmentList[currentIndex++].CurrentSegment);
            }
            return (remainingLength > 0);
        }

        /// <summary>
        /// Accepts the bridges of a toolpath and sorts them effectively (by beginning, and then by end).
        /// Also removed any overlaps.
        /// </summary>
        /// <param name="toolPath"></param>
        /// <returns></returns>
        static List<Bridge> SortBridges(LinearToolPath toolPath)
        {
            // Sorts by segment, then start offset. Each surviving bridge then absorbs the bridges
            // that follow it round the path, wrapping, while they overlap. Merged bridges are set
            // to null and removed at the end. Example on one segment: a bridge at 2 length 5
            // absorbs one at 4 length 6 and becomes length max(5, 2 + 6) = 8.
            Bridge[] bridges = toolPath.Bridges.ToArray();
            Array.Sort(bridges, delegate(Bridge b1, Bridge b2)
            {
                int c = b1.Segment.CompareTo(b2.Segment);
                if (c != 0) return c;
                return b1.StartPosition.CompareTo(b2.StartPosition);
            });

            for (int i = 0; i < bridges.Length; i++)
            {
                if (bridges[i] != null)
                {
                    int j = i + 1;
                    if (j == bridges.Length) j = 0;
                    // Finds the next bridge still present, moving circularly so the last bridge is
                    // compared with the first.
                    while ((j != i) && (bridges[j] == null)) //null is a removed bridge
                    {
                        j++;
                        if (j == bridges.Length) j = 0;
                    }

                    // Stops when j comes back round to i, meaning every other bridge has been
                    // merged into this one.
                    while (i != j && OverlapsNext(bridges[i], bridges[j], toolPath))
                    {
                        //these bridges overlap
                        Bridge newB = new Bridge();
                        newB.Segment = bridges[i].Segment;
                        newB.StartPosition = bridges[i].StartPosition;
                        newB.Length = Math.Max(bridges[i].Length, bridges[j].Length +
                            DistanceBetween(newB.Segment, newB.StartPosition, bridges[j].Segment, bridges[j].StartPosition, toolPath));
                        bridges[i] = newB;
                        bridges[j] = null;
                        j = j + 1;
                        if (j == bridges.Length) j = 0;

                        while (j != i && bridges[j] == null)
                        {
                            j = j + 1;
                            if (j == bridges.Length) j = 0;
                        }
                    }
                }
            }

            //compress
            List<Bridge> newList = new List<Bridge>();
            for (int i = 0; i < bridges.Length; i++)
            {
                if (bridges[i] != null) newList.Add(bridges[i]);
            }
            return newList;
        }

        /// <summary>
        /// Returns true if first is not non-null, but next is spatially within 'first' - i.e. overlapping.
        /// Assumes everything in toolPath is in order.
        /// </summary>
        /// <param name="first"></param>
        /// <param name="next"></param>
        /// <param name="toolPath"></param>
        /// <returns></returns>
        static bool OverlapsNext(Bridge first, Bridge next, LinearToolPath toolPath)
        {
            // A bridge ending exactly where the next starts counts as overlapping, since
            // PositionComparer returns 0 there and the test is ≥ 0.
            int endSegment;
            double endPosition;
            Methods.EndPoint(toolPath, first, out endSegment, out endPosition);
            int i = PositionComparer(endSegment, endPosition, next.Segment, next.StartPosition);
            return (i >= 0);
        }

        /// <summary>
        /// Compares two locations along the toolpath.  Returns &gt; 0 if the first is after the second,
        /// &lt; 0 if the first is before the second, and 0 if they are equal.
        /// </summary>
        public static int PositionComparer(int segment1, double position1, int segment2, double position2)
        {
            // Orders by segment index first and only then by offset. Example: (2, 1.0) against (1,
            // 9.0) is positive.
            int comp = segment1.CompareTo(segment2);
            return (comp == 0) ? (position1.CompareTo(position2)) : comp;
        }

        /// <summary>
        /// Distance from one position on a tool path to another.
        /// </summary>
        public static double DistanceBetween(int segment1, double position1, int segment2, double position2, ToolPath toolPath)
        {
            // Passes straight through to ArtGeometry's distance along a toolpath.
            return ArtGeometry.Methods.DistanceBetween(segment1, position1, segment2, position2, toolPath);
        }

        /// <summary>
        /// Gives the end point of a bridge.
        /// </summary>
        /// <param name="toolPath"></param>
        /// <param name="bridge"></param>
        /// <param name="segment"></param>
        /// <param name="startPoint"></param>
        public static void EndPoint(LinearToolPath toolPath, Bridge bridge, out int segment, out double startPoint)
        {
            // Walks forward from the bridge start, wrapping, until the remaining length ends
            // inside a segment. Because the loop continues while length ≤ toGo, an end exactly on
            // a segment boundary is reported as offset 0 on the next segment. Example with
            // segments of 10: start 8 on segment 0 with length 2 gives segment 1, offset 0.
            segment = bridge.Segment;
            double toGo = bridge.StartPosition + bridge.Length;
            double length = ArtGeometry.Methods.Length2D(toolPath[segment]);
            while (length <= toGo)
            {
                toGo -= length;
                segment++;
                if (segment == toolPath.Count) segment = 0;
                length = ArtGeometry.Methods.Length2D(toolPath[segment]);
            }
            startPoint = toGo;
        }
        #endregion

        /// <summary>
        /// Finds the nearest LinkData object to the specified co-ordinates, within the given tolerance.
        /// Returns null if none is within the given tolerance.
        /// </summary>
        public static LinkData FindLinkData(IEnumerable<Entity> entities, double x, double y, double tolerance)
        {
            // Flattens complex shapes into their components. Unlike FindBridge, the complex shape
            // itself is not examined, and open contours are ignored. For each closed toolpath with
            // a NextLink, the link's distance to the point is measured. The closest link within
            // tolerance (inclusive) wins; null is returned if none is within tolerance.
            DPoint2D p = new DPoint2D(x, y);
            LinkData retVal = null;
            double minDist = double.PositiveInfinity;

            List<Entity> ents = new List<Entity>(entities);
            while (ents.Count > 0)
            {
                Entity e = ents[0];
                ents.RemoveAt(0);
                if (e is IComplexShape)
                {
                    // Components are inserted at the front in their own order, so each complex
                    // shape is fully explored before the next entity.
                    ents.InsertRange(0, ((IComplexShape)e).ComponentShapes);
                    continue;
                }
                ClosedShape cs = e as ClosedShape;
                if (cs != null)
                {
                    foreach (ClosedToolPath tp in cs.ToolPaths)
                    {
                        if (tp.NextLink != null)
                        {
                            double d = ArtGeometry.Methods.MinDistance2D(tp.NextLink.LinkPath, p);
                            if (d <= tolerance)
                            {
                                if (retVal == null || d < minDist)
                                {
                                    minDist = d;
                                    retVal = tp.NextLink;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
    }
}

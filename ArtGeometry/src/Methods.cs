/*
 * Provides 2D (and some 3D) geometry routines for paths made of line and arc segments: splitting,
 * minimum and maximum distances, nearest points, clearance along a direction, lengths, offsets,
 * arc flattening, trimming by distance, point-in-area tests, signed area and height assignment.
 * Most methods branch on whether a DSegment2D is a DLine2D or a DArc2D. Compound operations reuse
 * the single-segment ones. Collection distances prune with bounding-box gaps before calling the
 * exact segment distance, and path walks subtract each segment's Length2D from a remaining
 * distance. Arcs are handled through centre, radius, start angle and a signed included angle,
 * where a positive value means counterclockwise. The methods keep no shared state.
 */
using System;
using System.Collections.Generic;
using ArtMathLibrary;

namespace ArtGeometry
{
    public static partial class Methods
    {
        /// <summary>
        /// Splits a line or arc at a point taken to lie on it. A point within tolerance of P1 gives
        /// part1 null and part2 the original itself. A point within tolerance of P2 gives part1 the
        /// original and part2 null, so callers must handle a null half. Otherwise a line becomes
        /// two DLine3D pieces meeting at the 3D point, which keeps the split point's Z. An arc
        /// becomes two DArc3D pieces with the same centre and direction, both at the arc's Z1. Any
        /// other segment type throws ArgumentException.
        /// </summary>
        public static void Split(DSegment2D original, DPoint3D point, out DSegment2D part1, out DSegment2D part2, double tolerance)
        {
			if (original == null)
			{
				throw new ArgumentNullException("original");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			if (original.P1.IsWithinDistance(new DPoint2D(point.X, point.Y), tolerance))
			{
				part1 = null;
				part2 = original;
				return;
			}
			if (original.P2.IsWithinDistance(new DPoint2D(point.X, point.Y), tolerance))
			{
				part1 = original;
				part2 = null;
				return;
			}
			if (typeof(DLine2D).IsInstanceOfType(original))
			{
				part1 = new DLine3D(original.P13D, point);
				part2 = new DLine3D(point, original.P23D);
				return;
			}
			if (typeof(DArc2D).IsInstanceOfType(original))
			{
				DArc2D arc = (DArc2D)original;
				DPoint2D centre = arc.Centre;
				// The sign of the included angle fixes the turning direction, and both halves keep
				// it so they follow the original sweep.
				bool counterclockwise = arc.IncludedAngleInDegrees > 0.0;
				DPoint2D splitPoint = new DPoint2D(point.X, point.Y);
				part1 = new DArc3D(centre, arc.P1, splitPoint, counterclockwise, arc.Z1);
				part2 = new DArc3D(centre, splitPoint, arc.P2, counterclockwise, arc.Z1);
				return;
			}
			throw new ArgumentException("Invalid Type of argument", "original");
		}

		/// <summary>
		/// Finds the distance from a point to an arc by cases. When the direction from the centre
		/// to the point lies inside the sweep, the nearest arc point is on that ray, so the
		/// distance is the gap between the centre distance and the radius. For example, radius 5
		/// with a point 8 from the centre gives 3, and a point 2 from the centre also gives 3.
		/// Otherwise the nearest point is one of the two endpoints.
		/// </summary>
		public static double MinDistance2D(DArc2D arc, DPoint2D point)
		{
			if (arc == null)
			{
				throw new ArgumentNullException("arc");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			DPoint2D centre = arc.Centre;
			Vector2D centreVector = centre.ToVector2D();
			Vector2D pointVector = point.ToVector2D();
			// A point at the centre has no direction and is one radius from every arc point, so
			// the radius is returned before Atan2 is reached.
			if (centre == point)
			{
				return arc.Radius;
			}
			Vector2D fromCentre = pointVector.Minus(centreVector);
			if (arc.IsWithinAngle(Math.Atan2(fromCentre.Y, fromCentre.X)))
			{
				return Math.Abs(fromCentre.Length - arc.Radius);
			}
			Vector2D fromP1 = pointVector.Minus(arc.P1.ToVector2D());
			return Math.Min(fromP1.Length, pointVector.Minus(arc.P2.ToVector2D()).Length);
		}

		/// <summary>
		/// Clamps the perpendicular projection to the segment: the point's projection on the unit
		/// direction decides whether the nearest point is P1, P2 or an inner foot. Example: line
		/// (0,0)-(10,0) and point (4,3) give projection 4 and a negative projection from the end,
		/// so the distance is |(4,3) - (4,0)| = 3.
		/// </summary>
		public static double MinDistance2D(DLine2D line, DPoint2D point)
		{
			if (line == null)
			{
				throw new ArgumentNullException("line");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			Vector2D start = line.P1.ToVector2D();
			Vector2D end = line.P2.ToVector2D();
			Vector2D pointVector = point.ToVector2D();
			Vector2D displacement = end.Minus(start);
			Vector2D direction = displacement.Normalized();
			Vector2D fromStart = pointVector.Minus(start);
			double projection = direction.Dot(fromStart);
			// A projection at or before the start means P1 is nearest.
			if (projection <= 0.0)
			{
				return fromStart.Length;
			}
			Vector2D fromEnd = pointVector.Minus(end);
			double projectionFromEnd = direction.Dot(fromEnd);
			// A projection at or past the end means P2 is nearest.
			if (projectionFromEnd >= 0.0)
			{
				return fromEnd.Length;
			}
			// Subtracting the projected component from the offset leaves the perpendicular part,
			// whose length is the distance.
			direction = direction.Times(projection);
			Vector2D toPoint = pointVector.Minus(start);
			return toPoint.Minus(direction).Length;
		}

		/// <summary>
		/// Uses the same clamped projection as the 2D line overload, applied to the 3D endpoints
		/// P13D and P23D and the 3D point, so height differences count.
		/// </summary>
		public static double MinDistance3D(DLine3D line, DPoint3D point)
		{
			if (line == null)
			{
				throw new ArgumentNullException("line");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			Vector3D start = line.P13D.ToVector3D();
			Vector3D end = line.P23D.ToVector3D();
			Vector3D pointVector = point.ToVector3D();
			Vector3D displacement = end.Minus(start);
			Vector3D direction = displacement.Normalized();
			Vector3D fromStart = pointVector.Minus(start);
			double projection = direction.Dot(fromStart);
			if (projection <= 0.0)
			{
				return fromStart.Length;
			}
			Vector3D fromEnd = pointVector.Minus(end);
			double projectionFromEnd = direction.Dot(fromEnd);
			if (projectionFromEnd >= 0.0)
			{
				return fromEnd.Length;
			}
			direction = direction.Times(projection);
			Vector3D toPoint = pointVector.Minus(start);
			return toPoint.Minus(direction).Length;
		}

		/// <summary>
		/// Two segments that meet are at distance zero. If they don't meet, the closest pair in the
		/// plane includes an endpoint of one of them, so the minimum of the four
		/// endpoint-to-segment distances gives the result.
		/// </summary>
		public static double MinDistance2D(DLine2D line1, DLine2D line2)
		{
			if (line1 == null)
			{
				throw new ArgumentNullException("line1");
			}
			if (line2 == null)
			{
				throw new ArgumentNullException("line2");
			}
			if (Intersections.Intersect(line1, line2) != null)
			{
				return 0.0;
			}
			return Math.Min(Math.Min(Methods.MinDistance2D(line1, line2.P1), Methods.MinDistance2D(line1, line2.P2)), Math.Min(Methods.MinDistance2D(line2, line1.P1), Methods.MinDistance2D(line2, line1.P2)));
		}

		/// <summary>
		/// Returns zero when the arcs intersect. Otherwise the result is the smaller of the
		/// endpoint-to-arc distances and the distances between candidate interior points. The
		/// candidates lie on each circle along the line through both centres, on either side,
		/// because the nearest points of two circles lie on that line. Each candidate is kept only
		/// if it falls within its arc's sweep.
		/// </summary>
		public static double MinDistance2D(DArc2D arc1, DArc2D arc2)
		{
			if (Intersections.Intersect(arc1, arc2).Count > 0)
			{
				return 0.0;
			}
			double minDistance = double.PositiveInfinity;
			DPoint2D centre = arc1.Centre;
			DPoint2D centre2 = arc2.Centre;
			if (centre != centre2)
			{
				Vector2D centreVector = centre.ToVector2D();
				// centreDirection is the unit vector from arc2's centre toward arc1's centre; its
				// angle and the opposite angle give the two candidate directions on both circles.
				Vector2D centreDirection = centreVector.Minus(centre2.ToVector2D()).Normalized();
				double angle = Math.Atan2(centreDirection.Y, centreDirection.X);
				List<DPoint2D> points1 = new List<DPoint2D>();
				double radius = arc1.Radius;
				if (arc1.IsWithinAngle(angle))
				{
					points1.Add(new DPoint2D(centre.X + radius * centreDirection.X, centre.Y + radius * centreDirection.Y));
				}
				// Adding π gives the opposite direction on the circle.
				double oppositeAngle = angle + Math.PI;
				if (arc1.IsWithinAngle(oppositeAngle))
				{
					points1.Add(new DPoint2D(centre.X - radius * centreDirection.X, centre.Y - radius * centreDirection.Y));
				}
				// If either arc has no candidate on the centre line, no pair is formed and
				// minDistance stays infinite until the endpoint terms below.
				if (points1.Count > 0)
				{
					List<DPoint2D> points2 = new List<DPoint2D>();
					double radius2 = arc2.Radius;
					if (arc2.IsWithinAngle(angle))
					{
						points2.Add(new DPoint2D(centre2.X + radius2 * centreDirection.X, centre2.Y + radius2 * centreDirection.Y));
					}
					if (arc2.IsWithinAngle(oppositeAngle))
					{
						points2.Add(new DPoint2D(centre2.X - radius2 * centreDirection.X, centre2.Y - radius2 * centreDirection.Y));
					}
					if (points2.Count > 0)
					{
						foreach (DPoint2D p in points1)
						{
							foreach (DPoint2D p2 in points2)
							{
								minDistance = Math.Min(minDistance, DPoint2D.Distance(p, p2));
							}
						}
					}
				}
			}
			// The four endpoint-to-arc distances cover nearest points at an arc's end. They are
			// also the only terms used for concentric arcs, where the block above is skipped.
			return Math.Min(minDistance, Math.Min(Math.Min(Methods.MinDistance2D(arc1, arc2.P1), Methods.MinDistance2D(arc1, arc2.P2)), Math.Min(Methods.MinDistance2D(arc2, arc1.P1), Methods.MinDistance2D(arc2, arc1.P2))));
		}

		/// <summary>
		/// Reduces a zero-length line to the point case and returns zero for an intersection.
		/// Otherwise it compares the endpoint distances in both directions with the distances from
		/// the line to the arc's points along the line's normal. Those two circle points are where
		/// the circle comes nearest to or goes farthest from the line, so one lying on the arc is a
		/// candidate for an interior minimum.
		/// </summary>
		public static double MinDistance2D(DArc2D arc, DLine2D line)
		{
			if (line == null)
			{
				throw new ArgumentNullException("line");
			}
			if (arc == null)
			{
				throw new ArgumentNullException("arc");
			}
			if (line.P2 == line.P1)
			{
				return Methods.MinDistance2D(arc, line.P1);
			}
			if (Intersections.Intersect(arc, line).Count > 0)
			{
				return 0.0;
			}
			double minDistance = Math.Min(Math.Min(Methods.MinDistance2D(line, arc.P1), Methods.MinDistance2D(line, arc.P2)), Math.Min(Methods.MinDistance2D(arc, line.P1), Methods.MinDistance2D(arc, line.P2)));
			Vector2D displacement = line.Displacement;
			// normal is scaled to the arc's radius, so centre plus or minus normal lands on the
			// circle; its Direction is tested against the sweep, and π is added for the opposite
			// point.
			Vector2D normal = displacement.Rotate90().Normalized();
			normal = normal.Times(arc.Radius);
			double direction = normal.Direction;
			DPoint2D centre = arc.Centre;
			if (arc.IsWithinAngle(direction))
			{
				minDistance = Math.Min(minDistance, Methods.MinDistance2D(line, new DPoint2D(centre.X + normal.X, centre.Y + normal.Y)));
			}
			direction += Math.PI;
			if (arc.IsWithinAngle(direction))
			{
				minDistance = Math.Min(minDistance, Methods.MinDistance2D(line, new DPoint2D(centre.X - normal.X, centre.Y - normal.Y)));
			}
			return minDistance;
		}

		/// <summary>
		/// Dispatches on the runtime type; anything that is neither a DLine2D nor a DArc2D throws
		/// InvalidCastException.
		/// </summary>
		public static double MinDistance2D(DSegment2D segment, DPoint2D point)
		{
			DLine2D line = segment as DLine2D;
			if (line != null)
			{
				return Methods.MinDistance2D(line, point);
			}
			DArc2D arc = segment as DArc2D;
			if (arc == null)
			{
				throw new InvalidCastException();
			}
			return Methods.MinDistance2D(arc, point);
		}

		/// <summary>
		/// Picks the overload for each pair of types. The arc-line overload takes the arc first, so
		/// the arguments are swapped when the line comes first. A segment of neither type fails at
		/// the DArc2D cast.
		/// </summary>
		public static double MinDistance2D(DSegment2D segment1, DSegment2D segment2)
		{
			DLine2D line1 = segment1 as DLine2D;
			DLine2D line2 = segment2 as DLine2D;
			if (line1 != null)
			{
				if (line2 != null)
				{
					return Methods.MinDistance2D(line1, line2);
				}
				return Methods.MinDistance2D((DArc2D)segment2, line1);
			}
			else
			{
				if (line2 != null)
				{
					return Methods.MinDistance2D((DArc2D)segment1, line2);
				}
				return Methods.MinDistance2D((DArc2D)segment1, (DArc2D)segment2);
			}
		}

		/// <summary>
		/// Gives the gap between two axis-aligned boxes. On each axis the separation is zero when
		/// the ranges overlap, and otherwise the distance between the near edges; the two are
		/// combined as a Euclidean length. Example: x ranges [0,1] and [4,5] with overlapping y
		/// give dx 3, dy 0 and result 3. This never exceeds the distance between anything inside
		/// the boxes, which lets callers use it to skip exact tests.
		/// </summary>
		public static double MinDistance2D(Bounds bounds1, Bounds bounds2)
		{
			if (bounds1 == null)
			{
				throw new ArgumentNullException("bounds1");
			}
			if (bounds2 == null)
			{
				throw new ArgumentNullException("bounds2");
			}
			double dx = 0.0;
			double dy = 0.0;
			if (bounds1.XMin > bounds2.XMax)
			{
				dx = bounds1.XMin - bounds2.XMax;
			}
			else if (bounds2.XMin > bounds1.XMax)
			{
				dx = bounds2.XMin - bounds1.XMax;
			}
			if (bounds1.YMin > bounds2.YMax)
			{
				dy = bounds1.YMin - bounds2.YMax;
			}
			else if (bounds2.YMin > bounds1.YMax)
			{
				dy = bounds2.YMin - bounds1.YMax;
			}
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Uses the same per-axis gap as the box-to-box overload, measured from a point to one box;
		/// a point inside gives zero.
		/// </summary>
		public static double MinDistance2D(Bounds bounds, DPoint2D point)
		{
			if (bounds == null)
			{
				throw new ArgumentNullException("bounds");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			double dx = 0.0;
			double dy = 0.0;
			if (point.X > bounds.XMax)
			{
				dx = point.X - bounds.XMax;
			}
			else if (bounds.XMin > point.X)
			{
				dx = bounds.XMin - point.X;
			}
			if (point.Y > bounds.YMax)
			{
				dy = point.Y - bounds.YMax;
			}
			else if (bounds.YMin > point.Y)
			{
				dy = bounds.YMin - point.Y;
			}
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Returns the least distance from segment to any member of the collection, or positive
		/// infinity when the collection is empty. The exact distance is computed only when the box
		/// gap is below the best found so far, because a box gap is a lower bound on the segment
		/// distance.
		/// </summary>
		public static double MinDistance2D(IEnumerable<DSegment2D> segments, DSegment2D segment)
		{
			double minDistance = double.PositiveInfinity;
			Bounds bounds = segment.Bounds;
			foreach (DSegment2D segment2 in segments)
			{
				Bounds bounds2 = segment2.Bounds;
				if (Methods.MinDistance2D(bounds, bounds2) < minDistance)
				{
					minDistance = Math.Min(minDistance, Methods.MinDistance2D(segment, segment2));
				}
			}
			return minDistance;
		}

		/// <summary>
		/// Takes the minimum over segments2 of the pruned collection-to-segment distance, so
		/// pruning restarts for each segment of segments2. Empty input on either side gives
		/// positive infinity.
		/// </summary>
		public static double MinDistance2D(IEnumerable<DSegment2D> segments1, IEnumerable<DSegment2D> segments2)
		{
			double minDistance = double.PositiveInfinity;
			foreach (DSegment2D segment in segments2)
			{
				minDistance = Math.Min(minDistance, Methods.MinDistance2D(segments1, segment));
			}
			return minDistance;
		}

		/// <summary>
		/// Applies the same box-pruned minimum as the segment overload, measured to a point; an
		/// empty path gives positive infinity.
		/// </summary>
		public static double MinDistance2D(IEnumerable<DSegment2D> path, DPoint2D point)
		{
			double minDistance = double.PositiveInfinity;
			foreach (DSegment2D segment in path)
			{
				Bounds bounds = segment.Bounds;
				if (Methods.MinDistance2D(bounds, point) < minDistance)
				{
					minDistance = Math.Min(minDistance, Methods.MinDistance2D(segment, point));
				}
			}
			return minDistance;
		}

        /// <summary>
        /// Wraps the coordinates in a DPoint2D and calls the point overload.
        /// </summary>
        public static DPoint2D FindNearestPoint2D(DSegment2D segment, double x, double y, out double distance, out double positionOnSegment)
        {
            return Methods.FindNearestPoint2D(segment, new DPoint2D(x, y), out distance, out positionOnSegment);
        }

		/// <summary>
		/// Delegates to the line or arc form of Intersections.NearestPoint2D, taking Value1 of its
		/// pair as the nearest point and Value2 as the distance. The position on the segment is
		/// written straight through. Any segment that is not a DLine2D is cast to DArc2D.
		/// </summary>
		public static DPoint2D FindNearestPoint2D(DSegment2D segment, DPoint2D point, out double distance, out double positionOnSegment)
		{
			if (segment is DLine2D)
			{
				Pair<DPoint2D, double> lineNearest = Intersections.NearestPoint2D((DLine2D)segment, point, out positionOnSegment);
				distance = lineNearest.Value2;
				return lineNearest.Value1;
			}
			Pair<DPoint2D, double> arcNearest = Intersections.NearestPoint2D((DArc2D)segment, point, out positionOnSegment);
			distance = arcNearest.Value2;
			return arcNearest.Value1;
		}

		/// <summary>
		/// Scans every segment and keeps the first one with the smallest distance, so ties go to
		/// the earlier index. The first segment is always accepted because nearestSegment starts
		/// null. An empty path returns null, with segmentIndex and positionOnSegment left at zero.
		/// </summary>
		public static DPoint2D FindNearestPoint2D(IList<DSegment2D> path, DPoint2D point, out int segmentIndex, out double positionOnSegment)
		{
			DSegment2D nearestSegment = null;
			segmentIndex = 0;
			int index = 0;
			double nearestDistance = 0.0;
			DPoint2D result = null;
			positionOnSegment = 0.0;
			foreach (DSegment2D segment in path)
			{
				double position;
				double distance;
				DPoint2D nearest = Methods.FindNearestPoint2D(segment, point, out distance, out position);
				if (nearestSegment == null || distance < nearestDistance)
				{
					nearestSegment = segment;
					nearestDistance = distance;
					result = nearest;
					segmentIndex = index;
					positionOnSegment = position;
				}
				index++;
			}
			return result;
		}

		/// <summary>
		/// Tests whether angle lies in the sweep that begins at start and has signed size included,
		/// all in radians. The angle is shifted by whole turns (6.283185307179586 is 2π) into the
		/// one-turn window that begins at start and runs in the sweep direction, then compared with
		/// the far end. Example: with start 0 and included π/2, angle -π/4 becomes 7π/4 and fails,
		/// while 9π/4 becomes π/4 and passes. An included angle of zero takes the counterclockwise
		/// branch.
		/// </summary>
		public static bool IsWithinAngle(double start, double included, double angle)
		{
			// For a clockwise sweep the window is (start - 2π, start].
			if (included < 0.0)
			{
				while (angle > start)
				{
					angle -= 6.283185307179586;
				}
				while (angle <= start - 6.283185307179586)
				{
					angle += 6.283185307179586;
				}
				return angle >= start + included;
			}
			// For a counterclockwise sweep the window is [start, start + 2π).
			while (angle < start)
			{
				angle += 6.283185307179586;
			}
			while (angle >= start + 6.283185307179586)
			{
				angle -= 6.283185307179586;
			}
			return angle <= start + included;
		}

		/// <summary>
		/// Measures how far a point can travel along direction before coming within minGap of
		/// segment. The keep-out boundary consists of circles of radius minGap around both
		/// endpoints. A line adds two copies shifted by minGap to each side; an arc adds concentric
		/// arcs with radius plus and minus minGap. A ray is cast from the point, and the nearest
		/// intersection with any boundary part gives the distance. No hit gives positive infinity.
		/// </summary>
		public static double HowFarCanIMoveIn2DDirection(DPoint2D point, Vector2D direction, DSegment2D segment, double minGap)
		{
			List<object> boundaryParts = new List<object>();
			DCircle2D endCircle = new DCircle2D(segment.P1, minGap);
			Bounds bounds = endCircle.Bounds;
			boundaryParts.Add(endCircle);
			endCircle = new DCircle2D(segment.P2, minGap);
			bounds = bounds.Combine(endCircle.Bounds);
			boundaryParts.Add(endCircle);
			// A segment with coincident endpoints is treated as just its end circles.
			if (segment.P1 != segment.P2)
			{
				DLine2D line = segment as DLine2D;
				if (line != null)
				{
					Vector2D offset = line.Displacement;
					offset = offset.Rotate90();
					Vector2D normal = offset.Normalized();
					offset = normal.Times(minGap);
					DPoint2D p = new DPoint2D(line.P1.ToVector2D().Plus(offset));
					DPoint2D p2 = new DPoint2D(line.P2.ToVector2D().Plus(offset));
					boundaryParts.Add(new DLine2D(p, p2));
					p = new DPoint2D(line.P1.ToVector2D().Minus(offset));
					p2 = new DPoint2D(line.P2.ToVector2D().Minus(offset));
					boundaryParts.Add(new DLine2D(p, p2));
				}
				else
				{
					DArc2D arc = (DArc2D)segment;
					double radius = arc.Radius;
					DPoint2D centre = arc.Centre;
					double startAngleInRadians = arc.StartAngleInRadians;
					double includedAngleInRadians = arc.IncludedAngleInRadians;
					DArc2D offsetArc = new DArc2D(centre, radius + minGap, startAngleInRadians, includedAngleInRadians);
					bounds = bounds.Combine(offsetArc.Bounds);
					boundaryParts.Add(offsetArc);
					// The inner offset arc is added only when its radius would be positive.
					if (minGap < radius)
					{
						offsetArc = new DArc2D(centre, radius - minGap, startAngleInRadians, includedAngleInRadians);
						boundaryParts.Add(offsetArc);
					}
				}
			}
			// The ray length is the distance to the farthest corner of the combined bounds. The
			// farthest point of a box from any point is a corner, so the ray reaches everything
			// inside those bounds.
			Vector2D pointVector = point.ToVector2D();
			Vector2D toFirstCorner = pointVector.Minus(new Vector2D(bounds.XMin, bounds.YMin));
			double length = toFirstCorner.Length;
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMin, bounds.YMax)).Length);
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMax, bounds.YMax)).Length);
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMax, bounds.YMin)).Length);
			DLine2D ray = new DLine2D(point, new DPoint2D(pointVector.Plus(direction.Normalized().Times(length))));
			List<DPoint2D> hits = new List<DPoint2D>();
			// Circles and segments go to different Intersections.Intersect overloads. That is why
			// the parts are stored as object and split by type here.
			foreach (object obj in boundaryParts)
			{
				DCircle2D circle = obj as DCircle2D;
				if (circle != null)
				{
					hits.AddRange(Intersections.Intersect(circle, ray));
				}
				else
				{
					DSegment2D segment2 = (DSegment2D)obj;
					hits.AddRange(Intersections.Intersect(segment2, ray));
				}
			}
			double minDistance = double.PositiveInfinity;
			foreach (DPoint2D p3 in hits)
			{
				minDistance = Math.Min(minDistance, pointVector.Minus(p3.ToVector2D()).Length);
			}
			return minDistance;
		}

		/// <summary>
		/// Performs the same clearance measurement as the direction overload, fixed to the negative
		/// x direction. It returns positive infinity early when the point lies left of the
		/// segment's bounds widened by minGap, or above or below them, because a leftward ray then
		/// cannot reach the zone.
		/// </summary>
		public static double HowFarCanIMoveLeft(DPoint2D point, DSegment2D segment, double minGap)
		{
			Bounds bounds = segment.Bounds;
			if (point.X < bounds.XMin - minGap || point.Y > bounds.YMax + minGap || point.Y < bounds.YMin - minGap)
			{
				return double.PositiveInfinity;
			}
			List<object> boundaryParts = new List<object>();
			DCircle2D endCircle = new DCircle2D(segment.P1, minGap);
			// bounds is reassigned here, so the early test above used the segment's own box, while
			// the ray length below uses the box of the boundary parts.
			bounds = endCircle.Bounds;
			boundaryParts.Add(endCircle);
			endCircle = new DCircle2D(segment.P2, minGap);
			bounds = bounds.Combine(endCircle.Bounds);
			boundaryParts.Add(endCircle);
			if (segment.P1 != segment.P2)
			{
				DLine2D line = segment as DLine2D;
				if (line != null)
				{
					Vector2D offset = line.Displacement;
					offset = offset.Rotate90();
					Vector2D normal = offset.Normalized();
					offset = normal.Times(minGap);
					DPoint2D p = new DPoint2D(line.P1.ToVector2D().Plus(offset));
					DPoint2D p2 = new DPoint2D(line.P2.ToVector2D().Plus(offset));
					boundaryParts.Add(new DLine2D(p, p2));
					p = new DPoint2D(line.P1.ToVector2D().Minus(offset));
					p2 = new DPoint2D(line.P2.ToVector2D().Minus(offset));
					boundaryParts.Add(new DLine2D(p, p2));
				}
				else
				{
					DArc2D arc = (DArc2D)segment;
					double radius = arc.Radius;
					DPoint2D centre = arc.Centre;
					double startAngleInRadians = arc.StartAngleInRadians;
					double includedAngleInRadians = arc.IncludedAngleInRadians;
					DArc2D offsetArc = new DArc2D(centre, radius + minGap, startAngleInRadians, includedAngleInRadians);
					bounds = bounds.Combine(offsetArc.Bounds);
					boundaryParts.Add(offsetArc);
					if (minGap < radius)
					{
						offsetArc = new DArc2D(centre, radius - minGap, startAngleInRadians, includedAngleInRadians);
						boundaryParts.Add(offsetArc);
					}
				}
			}
			Vector2D pointVector = point.ToVector2D();
			Vector2D toFirstCorner = pointVector.Minus(new Vector2D(bounds.XMin, bounds.YMin));
			double length = toFirstCorner.Length;
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMin, bounds.YMax)).Length);
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMax, bounds.YMax)).Length);
			length = Math.Max(length, pointVector.Minus(new Vector2D(bounds.XMax, bounds.YMin)).Length);
			// The ray runs from the point toward decreasing x for the computed length.
			DLine2D ray = new DLine2D(point, new DPoint2D(point.X - length, point.Y));
			List<DPoint2D> hits = new List<DPoint2D>();
			foreach (object obj in boundaryParts)
			{
				DCircle2D circle = obj as DCircle2D;
				if (circle != null)
				{
					hits.AddRange(Intersections.Intersect(circle, ray));
				}
				else
				{
					DSegment2D segment2 = (DSegment2D)obj;
					hits.AddRange(Intersections.Intersect(segment2, ray));
				}
			}
			double minDistance = double.PositiveInfinity;
			foreach (DPoint2D p3 in hits)
			{
				minDistance = Math.Min(minDistance, pointVector.Minus(p3.ToVector2D()).Length);
			}
			return minDistance;
		}

		/// <summary>
		/// Measures how far movingSegment can travel along direction before coming within minGap of
		/// segment, by combining several probes. The first four treat the motion relatively: the
		/// moving endpoints travel forward toward segment, and the fixed endpoints travel backward
		/// toward movingSegment, both through the point overload. These probes can miss contacts
		/// between two interiors, so arcs get extra handling. Two arcs use a circle-sum test, and
		/// an arc with a line probes from the arc's points along the line's normal. Two lines rely
		/// on the endpoint probes alone.
		/// </summary>
		public static double HowFarCanIMoveIn2DDirection(DSegment2D movingSegment, Vector2D direction, DSegment2D segment, double minGap)
		{
			// direction is normalised once so that reverse is a unit vector as well.
			direction = direction.Normalized();
			Vector2D reverse = direction.Times(-1.0);
			double minDistance = Methods.HowFarCanIMoveIn2DDirection(movingSegment.P1, direction, segment, minGap);
			minDistance = Math.Min(minDistance, Methods.HowFarCanIMoveIn2DDirection(movingSegment.P2, direction, segment, minGap));
			minDistance = Math.Min(minDistance, Methods.HowFarCanIMoveIn2DDirection(segment.P1, reverse, movingSegment, minGap));
			minDistance = Math.Min(minDistance, Methods.HowFarCanIMoveIn2DDirection(segment.P2, reverse, movingSegment, minGap));
			bool arcAgainstLine = false;
			DLine2D line = null;
			Vector2D probeDirection = default(Vector2D);
			DArc2D arc = movingSegment as DArc2D;
			if (arc != null)
			{
				DArc2D fixedArc = segment as DArc2D;
				if (fixedArc != null)
				{
					// The circles touch when the moving centre is radius plus fixed radius from
					// the fixed centre, so the moving centre's path is intersected with a circle
					// of that summed radius around the fixed centre.
					DCircle2D circle = new DCircle2D(arc.Centre, arc.Radius);
					DCircle2D fixedCircle = new DCircle2D(fixedArc.Centre, fixedArc.Radius);
					double travelLength = circle.Centre.ToVector2D().Minus(fixedCircle.Centre.ToVector2D()).Length + fixedCircle.Radius;
					Vector2D movingCentre = circle.Centre.ToVector2D();
					DLine2D centreTravel = new DLine2D(circle.Centre, new DPoint2D(movingCentre.Plus(direction.Normalized().Times(travelLength))));
					IList<DPoint2D> touchPoints = Intersections.Intersect(new DCircle2D(fixedCircle.Centre, circle.Radius + fixedCircle.Radius), centreTravel);
					using (IEnumerator<DPoint2D> enumerator = touchPoints.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							DPoint2D touchPoint = enumerator.Current;
							Vector2D touchCentre = touchPoint.ToVector2D();
							Vector2D toFixedCentre = fixedCircle.Centre.ToVector2D().Minus(touchCentre);
							// A touch counts only if the contact direction, from the moving centre
							// toward the fixed centre, lies within the moving arc's sweep. The
							// distance counted is how far the centre has moved.
							if (arc.IsWithinAngle(Math.Atan2(toFixedCentre.Y, toFixedCentre.X)))
							{
								minDistance = Math.Min(minDistance, touchCentre.Minus(movingCentre).Length);
							}
						}
						// The arc-arc case returns here and never reaches the arc-line probes
						// below.
						return minDistance;
					}
				}
				arcAgainstLine = true;
				line = (segment as DLine2D);
				// When the arc moves and the line is fixed, the probes from the arc's extreme
				// points run in the opposite direction (probeDirection), because they test the
				// arc's points against the line.
				probeDirection = reverse;
			}
			else
			{
				arc = (segment as DArc2D);
				if (arc != null)
				{
					arcAgainstLine = true;
					line = (movingSegment as DLine2D);
					probeDirection = direction;
				}
			}
			if (arcAgainstLine)
			{
				DCircle2D circle = new DCircle2D(arc.Centre, arc.Radius);
				Vector2D lineDisplacement = line.Displacement;
				Vector2D lineDirection = lineDisplacement.Normalized();
				Vector2D normal = lineDirection.Rotate90();
				Vector2D radial = normal.Times(circle.Radius);
				Vector2D centreVector = circle.Centre.ToVector2D();
				Vector2D extremePlus = centreVector.Plus(radial);
				Vector2D extremeMinus = centreVector.Minus(radial);
				// The arc's points farthest from the line lie along the line's normal, at angles
				// normalAngle and normalAngle + π. Each one counts only if it lies on the arc.
				double normalAngle = Math.Atan2(radial.Y, radial.X);
				// A probe only needs to reach the best distance found so far, because a farther
				// hit could not lower it. With no hit yet, the diagonal of the combined bounds of
				// line and arc is used.
				double probeLength;
				if (double.IsPositiveInfinity(minDistance))
				{
					Bounds bounds = line.Bounds.Combine(arc.Bounds);
					double height = bounds.YMax - bounds.YMin;
					double width = bounds.XMax - bounds.XMin;
					probeLength = Math.Sqrt(height * height + width * width);
				}
				else
				{
					probeLength = minDistance;
				}
				if (arc.IsWithinAngle(normalAngle))
				{
					// A probe that meets the line gives the travel from that extreme point to the
					// line.
					DLine2D probe = new DLine2D(new DPoint2D(extremePlus), new DPoint2D(extremePlus.Minus(probeDirection.Times(probeLength))));
					DPoint2D hit = Intersections.Intersect(probe, line);
					if (hit != null)
					{
						minDistance = Math.Min(minDistance, hit.ToVector2D().Minus(extremePlus).Length);
					}
				}
				if (arc.IsWithinAngle(normalAngle + Math.PI))
				{
					DLine2D probe = new DLine2D(new DPoint2D(extremeMinus), new DPoint2D(extremeMinus.Minus(probeDirection.Times(probeLength))));
					DPoint2D hit = Intersections.Intersect(probe, line);
					if (hit != null)
					{
						minDistance = Math.Min(minDistance, hit.ToVector2D().Minus(extremeMinus).Length);
					}
				}
			}
			return minDistance;
		}

		/// <summary>
		/// An arc's length is |included angle × radius|; for example, π/2 at radius 4 gives 2π. Any
		/// other segment is cast to DLine2D and measured by its displacement.
		/// </summary>
		public static double Length2D(this DSegment2D segment)
		{
			if (segment == null)
			{
				throw new ArgumentNullException("segment");
			}
			DArc2D arc = segment as DArc2D;
			if (arc != null)
			{
				return Math.Abs(arc.IncludedAngleInRadians * arc.Radius);
			}
			return ((DLine2D)segment).Displacement.Length;
		}

		/// <summary>
		/// Sums the segment lengths; an empty path gives zero.
		/// </summary>
		public static double Length2D(IEnumerable<DSegment2D> path)
		{
			double totalLength = 0.0;
			foreach (DSegment2D segment in path)
			{
				totalLength += Methods.Length2D(segment);
			}
			return totalLength;
		}

		/// <summary>
		/// Offsets a segment sideways by displacement. A line moves along its left normal (-dy, dx)
		/// scaled to the displacement, so a positive value shifts it left of P1→P2; for example,
		/// (0,0)-(10,0) with displacement 2 becomes (0,2)-(10,2). An arc keeps its centre and
		/// angles and changes radius. For a counterclockwise arc the left side faces the centre, so
		/// the radius shrinks by displacement, and null is returned when no positive radius would
		/// remain. For a clockwise arc the radius grows.
		/// </summary>
		public static DSegment2D Parallel(DSegment2D segment, double displacement)
		{
			if (segment is DLine2D)
			{
				DLine2D line = (DLine2D)segment;
				double dx = line.P2.X - line.P1.X;
				double dy = line.P2.Y - line.P1.Y;
				double length = Math.Sqrt(dx * dx + dy * dy);
				double scale = displacement / length;
				double offsetX = -dy * scale;
				double offsetY = dx * scale;
				return new DLine2D(line.P1.X + offsetX, line.P1.Y + offsetY, line.P2.X + offsetX, line.P2.Y + offsetY);
			}
			DArc2D arc = (DArc2D)segment;
			double radius = arc.Radius;
			double includedAngleInRadians = arc.IncludedAngleInRadians;
			if (includedAngleInRadians > 0.0)
			{
				if (displacement >= radius)
				{
					return null;
				}
				displacement = -displacement;
			}
			return new DArc2D(arc.Centre, arc.Radius + displacement, arc.StartAngleInRadians, includedAngleInRadians);
		}

		/// <summary>
		/// Approximates an arc by chords. If |Bulge| times the chord length is below maxError and
		/// the signed included angle is below maxAngleRadians, the single chord P1-P2 is returned.
		/// Otherwise the step angle is the chord angle whose sagitta equals maxError, 2·acos((r -
		/// e)/r), capped at maxAngleRadians. For r = 10 and e = 0.1 that is about 0.283 radians.
		/// </summary>
		public static IList<DLine2D> ToLines(DArc2D arc, double maxError, double maxAngleRadians)
		{
			if (Math.Abs(arc.Bulge) * DPoint2D.Distance(arc.P1, arc.P2) < maxError && arc.IncludedAngleInRadians < maxAngleRadians)
			{
				return new List<DLine2D>
				{
					new DLine2D(arc.P1, arc.P2)
				};
			}
			double stepAngle;
			double radius = arc.Radius;
			// A radius not above maxError would make the acos argument zero or negative, so the
			// plain angle limit is used instead.
			if (arc.Radius > maxError)
			{
				double chordAngle = 2.0 * Math.Acos((radius - maxError) / radius);
				stepAngle = ((chordAngle > maxAngleRadians) ? maxAngleRadians : chordAngle);
			}
			else
			{
				stepAngle = maxAngleRadians;
			}
			double remaining = arc.IncludedAngleInRadians;
			// Clockwise arcs step by a negative angle, so remaining and stepAngle count down with
			// matching signs.
			if (remaining < 0.0)
			{
				stepAngle = -stepAngle;
			}
			List<DPoint2D> points = new List<DPoint2D>();
			points.Add(arc.P1);
			double endAngleInRadians = arc.EndAngleInRadians;
			Vector2D centre = arc.Centre.ToVector2D();
			// Intermediate points are placed at endAngle - remaining, and the loop stops once
			// remaining changes sign relative to the step. Example: included 1.0 with step 0.3
			// gives remaining 0.7, 0.4 and 0.1. That places points 0.3, 0.6 and 0.9 radians along
			// the sweep, and with P2 added the result is four lines.
			for (remaining -= stepAngle; stepAngle < 0.0 == remaining < 0.0; remaining -= stepAngle)
			{
				points.Add(new DPoint2D(centre.Plus(new Vector2D(endAngleInRadians - remaining).Times(radius))));
			}
			// The stored P1 and P2 are used rather than recomputed, so the chain ends exactly at
			// the arc's endpoints.
			points.Add(arc.P2);
			List<DLine2D> lines = new List<DLine2D>();
			for (int i = 0; i < points.Count - 1; i++)
			{
				lines.Add(new DLine2D(points[i], points[i + 1]));
			}
			return lines;
		}

		/// <summary>
		/// Interpolates height linearly by length, from Z1 at the start to Z2 at the end. Example:
		/// a segment 10 long running from Z 0 to 5 gives Z 2 at length 4. A zero-length segment
		/// takes Z1, which avoids dividing by zero.
		/// </summary>
		public static DPoint3D GetPoint3D(DSegment2D segment, double lengthAlongSegment)
		{
			DPoint2D point2D = Methods.GetPoint2D(segment, lengthAlongSegment);
			double length = Methods.Length2D(segment);
			if (length > 0.0)
			{
				return new DPoint3D(point2D.X, point2D.Y, segment.Z1 + (segment.Z2 - segment.Z1) * lengthAlongSegment / length);
			}
			return new DPoint3D(point2D.X, point2D.Y, segment.Z1);
		}

		/// <summary>
		/// Converts a length from the start into a point. For an arc, length / radius is the swept
		/// angle, added for counterclockwise arcs and subtracted otherwise. For a line, the unit
		/// direction is scaled from Position. Lengths are not clamped, so values outside the
		/// segment extrapolate along the line or around the circle.
		/// </summary>
		public static DPoint2D GetPoint2D(DSegment2D segment, double lengthAlongSegment)
		{
			DArc2D arc = segment as DArc2D;
			if (!object.ReferenceEquals(arc, null))
			{
				DPoint2D centre = arc.Centre;
				double angle = (arc.IncludedAngleInRadians <= 0.0) ? (arc.StartAngleInRadians - lengthAlongSegment / arc.Radius) : (arc.StartAngleInRadians + lengthAlongSegment / arc.Radius);
				Vector2D centreVector = centre.ToVector2D();
				Vector2D radial = new Vector2D(angle);
				return new DPoint2D(centreVector.Plus(radial.Times(arc.Radius)));
			}
			DLine2D line = (DLine2D)segment;
			Vector2D position = line.Position;
			Vector2D displacement = line.Displacement;
			return new DPoint2D(position.Plus(displacement.Normalized().Times(lengthAlongSegment)));
		}

		public static DPoint2D GetPoint2D(IEnumerable<DSegment2D> segments, double distance)
		{
			if (segments == null)
			{
				return null;
			}
			// A non-positive distance returns the first segment's start point.
			if (distance <= 0.0)
			{
				using (IEnumerator<DSegment2D> enumerator = segments.GetEnumerator())
				{
					if (enumerator.MoveNext())
					{
						DSegment2D current = enumerator.Current;
						return current.P1;
					}
				}
			}
			double remaining = distance;
			DSegment2D last = null;
			// Walks the path, subtracting each segment's length. An exact match returns that
			// segment's P2, and the segment containing the remaining distance converts it with the
			// single-segment overload.
			foreach (DSegment2D segment in segments)
			{
				double length = Methods.Length2D(segment);
				if (length == remaining)
				{
					return segment.P2;
				}
				if (length < remaining)
				{
					remaining -= length;
				}
				else
				{
					return Methods.GetPoint2D(segment, remaining);
				}
				last = segment;
			}
			// A distance beyond the total length clamps to the last segment's end; an empty
			// collection gives null.
			if (last != null)
			{
				return last.P2;
			}
			return null;
		}

		/// <summary>
		/// Returns the part of a segment after a given length. That is a copy at length zero, null
		/// when the length reaches the segment's end, and otherwise a new piece from the cut point
		/// to P2.
		/// </summary>
		public static DSegment2D GetRemainderAfter(this DSegment2D segment, double lengthAlongSegment)
		{
			if (lengthAlongSegment == 0.0)
			{
				return DSegment2D.Duplicate(segment);
			}
			if (lengthAlongSegment >= Methods.Length2D(segment))
			{
				return null;
			}
			DArc2D arc = segment as DArc2D;
			if (!object.ReferenceEquals(arc, null))
			{
				DPoint2D centre = arc.Centre;
				// The swept angle takes the sign of the included angle, so the remaining included
				// angle shrinks toward zero. Example: included π on radius 2, cut at length π,
				// sweeps π/2 and leaves π/2, which is passed to the constructor as tan(π/8).
				double sweptAngle = (arc.IncludedAngleInRadians > 0.0) ? (lengthAlongSegment / arc.Radius) : (-lengthAlongSegment / arc.Radius);
				double angle = arc.StartAngleInRadians + sweptAngle;
				double includedAngleInRadians = arc.IncludedAngleInRadians - sweptAngle;
				Vector2D centreVector = centre.ToVector2D();
				Vector2D radial = new Vector2D(angle);
				return new DArc2D(new DPoint2D(centreVector.Plus(radial.Times(arc.Radius))), arc.P2, Math.Tan(includedAngleInRadians / 4.0));
			}
			DLine2D line = (DLine2D)segment;
			Vector2D position = line.Position;
			Vector2D displacement = line.Displacement;
			return new DLine2D(new DPoint2D(position.Plus(displacement.Normalized().Times(lengthAlongSegment))), line.P2);
		}

		/// <summary>
		/// Returns the part from P1 up to a length, or a copy when the length reaches or passes the
		/// end. An arc piece is built from P1, the cut point and tan(sweptAngle / 4). A line piece
		/// runs from P1 along the unit direction.
		/// </summary>
		public static DSegment2D GetUntil(this DSegment2D segment, double lengthAlongSegment)
		{
			if (lengthAlongSegment >= Methods.Length2D(segment))
			{
				return DSegment2D.Duplicate(segment);
			}
			DArc2D arc = segment as DArc2D;
			if (!object.ReferenceEquals(arc, null))
			{
				DPoint2D centre = arc.Centre;
				double sweptAngle = (arc.IncludedAngleInRadians > 0.0) ? (lengthAlongSegment / arc.Radius) : (-lengthAlongSegment / arc.Radius);
				double angle = arc.StartAngleInRadians + sweptAngle;
				DPoint2D p = arc.P1;
				Vector2D centreVector = centre.ToVector2D();
				Vector2D radial = new Vector2D(angle);
				return new DArc2D(p, new DPoint2D(centreVector.Plus(radial.Times(arc.Radius))), Math.Tan(sweptAngle / 4.0));
			}
			DLine2D line = (DLine2D)segment;
			DPoint2D p2 = line.P1;
			Vector2D position = line.Position;
			return new DLine2D(p2, new DPoint2D(position.Plus(line.Displacement.Normalized().Times(lengthAlongSegment))));
		}

		/// <summary>
		/// Copies whole segments while the remaining distance covers them, trims the segment that
		/// holds the end with GetUntil, then stops. A distance past the total length copies the
		/// whole path, and an empty input gives an empty list.
		/// </summary>
		public static IList<DSegment2D> GetUntil(IEnumerable<DSegment2D> segments, double distance)
		{
			List<DSegment2D> result = new List<DSegment2D>();
			double remaining = distance;
			foreach (DSegment2D segment in segments)
			{
				double length = Methods.Length2D(segment);
				if (length == remaining)
				{
					result.Add(DSegment2D.Duplicate(segment));
					break;
				}
				if (length < remaining)
				{
					result.Add(DSegment2D.Duplicate(segment));
					remaining -= length;
				}
				else
				{
					result.Add(Methods.GetUntil(segment, remaining));
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Works like GetPoint2D, but lengths at or beyond the ends return the stored P2 or P1
		/// instead of extrapolating. The P2 test comes first, so a zero-length segment returns P2.
		/// </summary>
		public static DPoint2D GetPoint(DSegment2D segment, double lengthAlongSegment)
		{
			if (lengthAlongSegment >= Methods.Length2D(segment))
			{
				return segment.P2;
			}
			if (lengthAlongSegment <= 0.0)
			{
				return segment.P1;
			}
			DArc2D arc = segment as DArc2D;
			if (!object.ReferenceEquals(arc, null))
			{
				DPoint2D centre = arc.Centre;
				double sweptAngle = (arc.IncludedAngleInRadians > 0.0) ? (lengthAlongSegment / arc.Radius) : (-lengthAlongSegment / arc.Radius);
				double angle = arc.StartAngleInRadians + sweptAngle;
				Vector2D centreVector = centre.ToVector2D();
				Vector2D radial = new Vector2D(angle);
				return new DPoint2D(centreVector.Plus(radial.Times(arc.Radius)));
			}
			DLine2D line = (DLine2D)segment;
			Vector2D position = line.Position;
			Vector2D displacement = line.Displacement;
			return new DPoint2D(position.Plus(displacement.Normalized().Times(lengthAlongSegment)));
		}

		/// <summary>
		/// Makes a flat 3D copy at a single height: an arc becomes a DArc3D and a line becomes a
		/// DLine3D with both ends at that height. Other types throw InvalidOperationException.
		/// </summary>
		public static DSegment2D SetHeight(DSegment2D segment, double height)
		{
			if (segment == null)
			{
				throw new ArgumentNullException("segment");
			}
			if (segment is DArc2D)
			{
				return new DArc3D((DArc2D)segment, height);
			}
			if (!(segment is DLine2D))
			{
				throw new InvalidOperationException();
			}
			return new DLine3D(segment.P1.X, segment.P1.Y, height, segment.P2.X, segment.P2.Y, height);
		}

		/// <summary>
		/// Measures how far along a segment a point lies. For a line it is the signed projection
		/// onto the unit direction from P1, so points before P1 give negative values and points
		/// past P2 exceed the length. For an arc, the point's angle about the centre is shifted by
		/// whole turns into the one-turn window starting at StartAngle in the sweep direction. The
		/// swept angle times the radius is returned, so points beyond the arc's end give values up
		/// to one full circumference.
		/// </summary>
		public static double DistanceAlongSegment(DSegment2D segment, DPoint2D point)
		{
			if (segment == null)
			{
				throw new ArgumentNullException("segment");
			}
			if (point == null)
			{
				throw new ArgumentNullException("point");
			}
			DArc2D arc = segment as DArc2D;
			if (arc == null)
			{
				DLine2D line = segment as DLine2D;
				if (line == null)
				{
					throw new InvalidOperationException();
				}
                Vector2D displacement = line.Displacement;
				Vector2D direction = displacement.Normalized();
				Vector2D pointVector = point.ToVector2D();
				return direction.Dot(pointVector.Minus(line.P1.ToVector2D()));
			}
			else
			{
				Vector2D fromCentre = point.ToVector2D().Minus(arc.Centre.ToVector2D());
				double angle = Math.Atan2(fromCentre.Y, fromCentre.X);
				if (arc.IncludedAngleInRadians > 0.0)
				{
					while (angle < arc.StartAngleInRadians)
					{
						angle += 6.283185307179586;
					}
					while (angle >= arc.StartAngleInRadians + 6.283185307179586)
					{
						angle -= 6.283185307179586;
					}
				}
				else
				{
					while (angle > arc.StartAngleInRadians)
					{
						angle -= 6.283185307179586;
					}
					while (angle <= arc.StartAngleInRadians - 6.283185307179586)
					{
						angle += 6.283185307179586;
					}
				}
				angle -= arc.StartAngleInRadians;
				return Math.Abs(angle * arc.Radius);
			}
		}

		/// <summary>
		/// Returns the unit direction of travel at a length along the segment. Lines and arcs with
		/// zero bulge use the chord direction. For other arcs, the radial vector at that point is
		/// turned +90 degrees for a counterclockwise sweep and -90 degrees for a clockwise one,
		/// which points along the motion in both cases.
		/// </summary>
		public static Vector2D TangentAt2D(DSegment2D segment, double lengthAlongSegment)
		{
			DArc2D arc = segment as DArc2D;
			if (segment is DLine2D || (arc != null && arc.Bulge == 0.0))
			{
				Vector2D displacement = segment.P2.ToVector2D().Minus(segment.P1.ToVector2D());
				return displacement.Normalized();
			}
			if (arc == null)
			{
				throw new InvalidOperationException("Not a valid type");
			}
			DPoint2D point = Methods.GetPoint2D(segment, lengthAlongSegment);
			DPoint2D centre = arc.Centre;
			if (arc.IncludedAngleInRadians > 0.0)
			{
				Vector2D pointVector = point.ToVector2D();
				Vector2D fromCentre = pointVector.Minus(centre.ToVector2D());
				Vector2D unitRadial = fromCentre.Normalized();
				return unitRadial.Rotate90();
			}
			Vector2D position = point.ToVector2D();
			Vector2D radial = position.Minus(centre.ToVector2D());
			return radial.Normalized().RotateNeg90();
		}

		/// <summary>
		/// The normal is the tangent turned +90 degrees, so it points to the left of travel.
		/// </summary>
		public static Vector2D NormalAt2D(DSegment2D segment, double lengthAlongSegment)
		{
			return Methods.TangentAt2D(segment, lengthAlongSegment).Rotate90();
		}

		/// <summary>
		/// Joins consecutive points with lines, so n points give n - 1 lines and zero or one point
		/// gives an empty list. The last point is not joined back to the first.
		/// </summary>
		public static IList<DSegment2D> ConvertPointsToSegments(IList<DPoint2D> path)
		{
			List<DSegment2D> segments = new List<DSegment2D>();
			DPoint2D p = (path.Count > 0) ? path[0] : null;
			for (int i = 1; i < path.Count; i++)
			{
				segments.Add(new DLine2D(p, path[i]));
				p = path[i];
			}
			return segments;
		}

        public static bool IsWithin2D(this IList<DSegment2D> closedArea, DPoint2D point)
        {
            return Methods.IsWithin2D(closedArea, point.X, point.Y);
        }

		/// <summary>
		/// Tests containment by winding. The signed angles the segments subtend at the point, in
		/// degrees, add up to about ±360 when the point is enclosed once and about 0 when it is
		/// outside, so a total beyond ±180 counts as inside. The segments must form a closed loop
		/// for this to hold.
		/// </summary>
		public static bool IsWithin2D(this IList<DSegment2D> closedArea, double x, double y)
		{
			double totalAngle = 0.0;
			foreach (DSegment2D segment in closedArea)
			{
				totalAngle += Methods.DeltaAngle2D(segment, x, y);
			}
			return totalAngle > 180.0 || totalAngle < -180.0;
		}

		/// <summary>
		/// Applies the same winding test to a polygon given by its vertices; starting previous at
		/// the last vertex closes the loop. An empty list counts as outside.
		/// </summary>
		public static bool IsWithin2D(IList<Vector2D> closedArea, Vector2D vector)
		{
			if (closedArea.Count == 0)
			{
				return false;
			}
			double totalAngle = 0.0;
			Vector2D previous = closedArea[closedArea.Count - 1];
			foreach (Vector2D next in closedArea)
			{
				totalAngle += Methods.DeltaAngle2D(previous, vector, next);
				previous = next;
			}
			return totalAngle > 180.0 || totalAngle < -180.0;
		}

		/// <summary>
		/// Returns the signed angle, in degrees, that one segment subtends at (x, y). For a line,
		/// AngleRadians values above π are moved down by a full turn so the angle is signed. A
		/// clockwise arc is swapped to run counterclockwise. When the raw angle exceeds π, the
		/// bulge-based test decides whether to subtract a full turn, so the result follows the
		/// arc's curve rather than only its chord. The sign is flipped back for a swapped arc.
		/// </summary>
		private static double DeltaAngle2D(DSegment2D segment, double x, double y)
		{
			if (segment is DLine2D)
			{
				double lineAngle = DPoint2D.AngleRadians(segment.P1, new DPoint2D(x, y), segment.P2);
				if (lineAngle > Math.PI)
				{
					lineAngle -= 6.283185307179586;
				}
				return lineAngle * 180.0 / Math.PI;
			}
			if (!(segment is DArc2D))
			{
				throw new ArgumentException("Invalid Segment Type");
			}
			// Swap acts on a new DArc2D built from the segment, not on the segment passed in.
			DArc2D arc = new DArc2D((DArc2D)segment);
			bool reversed = arc.IncludedAngleInRadians < 0.0;
			if (reversed)
			{
				arc.Swap();
			}
			DPoint2D p = new DPoint2D(x, y);
			double angle = DPoint2D.AngleRadians(arc.P1, p, arc.P2);
			if (angle > Math.PI)
			{
				Vector2D start = arc.P1.ToVector2D();
				Vector2D end = arc.P2.ToVector2D();
				Vector2D pointVector = new Vector2D(x, y);
				double bulge = arc.Bulge;
				Vector2D endsSum = start.Plus(end);
				Vector2D midpoint = endsSum.Divide(2.0);
				Vector2D chord = end.Minus(start);
				Vector2D quarterChord = chord.Divide(4.0);
				Vector2D quarterNormal = quarterChord.Rotate90();
				Vector2D fromEnd = pointVector.Minus(end);
				double num3 = -2.0 * fromEnd.Dot(quarterNormal);
				if (num3 + bulge * (pointVector.Dot(pointVector) - end.Dot(end) - 2.0 * fromEnd.Dot(midpoint) - bulge * num3) > 0.0)
				{
					angle -= 6.283185307179586;
				}
			}
			if (reversed)
			{
				angle = -angle;
			}
			return angle * 180.0 / Math.PI;
		}

		/// <summary>
		/// Returns the signed angle, in degrees, that one polygon edge subtends at position; values
		/// above π are moved down by a full turn.
		/// </summary>
		private static double DeltaAngle2D(Vector2D lastVector, Vector2D position, Vector2D nextVector)
		{
			double angle = DPoint2D.AngleRadians(lastVector, position, nextVector);
			if (angle > Math.PI)
			{
				angle -= 6.283185307179586;
			}
			return angle * 180.0 / Math.PI;
		}

		/// <summary>
		/// Measures the distance along a closed path from position1 on segment1 forward to
		/// position2 on segment2, wrapping from the last segment to index 0. Example: with four
		/// segments, going from segment 3 at 1 to segment 1 at 2 gives -1 + length(3) + length(0) +
		/// 2. When both indices match, the loop is skipped and the result is position2 - position1,
		/// which is negative if position2 comes first.
		/// </summary>
		public static double DistanceBetween(int segment1, double position1, int segment2, double position2, IList<DSegment2D> toolPath)
		{
			double distance = -position1;
			while (segment1 != segment2)
			{
				distance += Methods.Length2D(toolPath[segment1]);
				if (++segment1 == toolPath.Count)
				{
					segment1 = 0;
				}
			}
			return distance + position2;
		}

        /// <summary>
        /// Extracts the part of a closed path between two positions, wrapping past the last segment
        /// as DistanceBetween does. Within one segment with position1 ≤ position2, the end is
        /// trimmed first so that position1 still counts from the segment's original start, then the
        /// front is cut; equal positions give an empty list. Otherwise the tail of segment1, copies
        /// of the segments strictly between, and the head of segment2 are gathered. The tail or
        /// head is skipped when it would have no length.
        /// </summary>
        public static IList<DSegment2D> GetSection(int segment1, double position1, int segment2, double position2, IList<DSegment2D> toolPath)
        {
            List<DSegment2D> result = new List<DSegment2D>();
            if (segment1 == segment2 && position1 <= position2)
            {
                if (position1 != position2)
                {
                    result.Add(Methods.GetRemainderAfter(Methods.GetUntil(toolPath[segment2], position2), position1));
                }
                return result;
            }
            if (position1 < Methods.Length2D(toolPath[segment1]))
            {
                result.Add(Methods.GetRemainderAfter(toolPath[segment1], position1));
            }
            // Indices wrap from the last segment back to 0.
            int i = (segment1 == toolPath.Count - 1) ? 0 : (segment1 + 1);
            while (i != segment2)
            {
                result.Add(DSegment2D.Duplicate(toolPath[i]));
                i = ((i == toolPath.Count - 1) ? 0 : (i + 1));
            }
            if (position2 > 0.0)
            {
                result.Add(Methods.GetUntil(toolPath[segment2], position2));
            }
            return result;
        }

		/// <summary>
		/// Takes the absolute value of the signed integral, so either orientation gives a positive
		/// area.
		/// </summary>
		public static double Area(IList<DSegment2D> area)
		{
			return Math.Abs(Methods.AreaLineIntegral(area));
		}

		/// <summary>
		/// Computes the signed enclosed area of a closed path with the shoelace formula over
		/// segment end points. For each arc it adds the piece between the chord and the curve,
		/// which depends only on the squared chord length and the bulge. Only P2 values are read,
		/// starting from the last segment's P2, so the path must be non-empty and each segment must
		/// start where the previous one ends. The sign depends on the path's orientation.
		/// </summary>
		public static double AreaLineIntegral(IList<DSegment2D> path)
		{
			double sum = 0.0;
			DPoint2D p = path[path.Count - 1].P2;
			double prevX = p.X;
			double prevY = p.Y;
			for (int i = 0; i < path.Count; i++)
			{
				double x = path[i].P2.X;
				double y = path[i].P2.Y;
				sum += x * prevY - y * prevX;
				DArc2D arc = path[i] as DArc2D;
				if (arc != null)
				{
					double bulge = arc.Bulge;
					double dx = x - prevX;
					double dy = y - prevY;
					double chordSquared = dx * dx + dy * dy;
					// num9 is (1/b - b)/2. Example: for b = 1 (a half circle), num9 = 0.
					double num9 = (1.0 / bulge - bulge) / 2.0;
					sum += chordSquared * (num9 / 2.0 - Math.Atan(bulge) * (1.0 + num9 * num9));
				}
				prevX = x;
				prevY = y;
			}
			return sum / 2.0;
		}

		/// <summary>
		/// Returns the two segment start points that are farthest apart, or null when the area has
		/// fewer than two segments.
		/// </summary>
		public static Pair<DPoint2D, DPoint2D> GetExtremities(IList<DSegment2D> area)
		{
			List<DPoint2D> points = new List<DPoint2D>();
			foreach (DSegment2D segment in area)
			{
				points.Add(segment.P1);
			}
			return Methods.FarthestPair(points);
		}

		/// <summary>
		/// Compares every pair, so the cost grows with the square of the count, and ties keep the
		/// first pair found. A maxDistance still at negative infinity means no pair was formed.
		/// </summary>
		private static Pair<DPoint2D, DPoint2D> FarthestPair(IList<DPoint2D> pointList)
		{
			Pair<DPoint2D, DPoint2D> pair = new Pair<DPoint2D, DPoint2D>();
			double maxDistance = double.NegativeInfinity;
			for (int i = 0; i < pointList.Count - 1; i++)
			{
				for (int j = i + 1; j < pointList.Count; j++)
				{
					double distance = DPoint2D.Distance(pointList[i], pointList[j]);
					if (distance > maxDistance)
					{
						pair.Value1 = pointList[i];
						pair.Value2 = pointList[j];
						maxDistance = distance;
					}
				}
			}
			if (double.IsNegativeInfinity(maxDistance))
			{
				return null;
			}
			return pair;
		}

        /// <summary>
        /// Takes the largest, over the candidate segments, of each one's farthest distance from the
        /// reference line; an empty list gives zero.
        /// </summary>
        public static double MaxDistanceFrom2D(DLine2D referenceLine, IList<DSegment2D> candidateArea)
        {
            double result = 0.0;
            foreach (DSegment2D candidateSegment in candidateArea)
            {
                double distance = Methods.MaxDistanceFrom2D(referenceLine, candidateSegment);
                if (distance > result)
                {
                    result = distance;
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the larger of the two endpoints' minimum distances to the reference area; an empty
        /// area gives positive infinity.
        /// </summary>
        public static double MaxDistanceFrom2D(IList<DSegment2D> referenceArea, DLine2D candidateLine)
        {
            return Math.Max(Methods.MinDistance2D(referenceArea, candidateLine.P1), Methods.MinDistance2D(referenceArea, candidateLine.P2));
        }

		/// <summary>
		/// Finds how far the candidate segment reaches from the reference line, starting from the
		/// endpoint distances. For an arc, the farthest circle point is also tried. The reference
		/// point is P1, P2 or the foot of the perpendicular, depending on whether the centre
		/// projects before P1, past P2 or onto the line. The circle point directly away from that
		/// reference point lies at its distance plus the radius, and it counts only if its
		/// direction is within the arc's sweep.
		/// </summary>
		public static double MaxDistanceFrom2D(DLine2D referenceLine, DSegment2D candidateSegment)
		{
			double maxDistance = Math.Max(Methods.MinDistance2D(referenceLine, candidateSegment.P1), Methods.MinDistance2D(referenceLine, candidateSegment.P2));
			DArc2D arc = candidateSegment as DArc2D;
			if (arc != null)
			{
				Vector2D centre = arc.Centre.ToVector2D();
				Vector2D direction = referenceLine.Displacement.Normalized();
				Vector2D start = referenceLine.P1.ToVector2D();
				Vector2D end = referenceLine.P2.ToVector2D();
				Vector2D fromStart = centre.Minus(start);
				Vector2D fromEnd = centre.Minus(end);
				if (fromStart.Dot(direction) < 0.0)
				{
					if (Methods.IsWithinAngle(arc.StartAngleInRadians, arc.IncludedAngleInRadians, fromStart.Direction))
					{
						maxDistance = Math.Max(maxDistance, fromStart.Length + arc.Radius);
					}
				}
				else if (fromEnd.Dot(direction) > 0.0)
				{
					if (Methods.IsWithinAngle(arc.StartAngleInRadians, arc.IncludedAngleInRadians, fromEnd.Direction))
					{
						maxDistance = Math.Max(maxDistance, fromEnd.Length + arc.Radius);
					}
				}
				else
				{
					Vector2D foot = start.Plus(direction.Times(direction.Dot(fromStart)));
					Vector2D fromFoot = centre.Minus(foot);
					if (Methods.IsWithinAngle(arc.StartAngleInRadians, arc.IncludedAngleInRadians, fromFoot.Direction))
					{
						maxDistance = Math.Max(maxDistance, fromFoot.Length + arc.Radius);
					}
				}
			}
			return maxDistance;
		}

		/// <summary>
		/// Flattens arcs into lines within tolerance / 2, with steps of at most π/4. Each line then
		/// gets a height that ramps linearly with length, from height1 at the start to height2 at
		/// the end. Example: lines of length 3 and 1 with heights 0 and 8 get joint heights 0, 6
		/// and 8. The input list is copied first, so it is not modified.
		/// </summary>
		public static List<DSegment2D> ApplyHeights(IList<DSegment2D> path, double height1, double height2, double tolerance)
		{
			List<DSegment2D> segments = new List<DSegment2D>(path);
			// Walking backwards keeps the indices of unvisited segments valid while an arc is
			// replaced by several lines.
			for (int i = segments.Count - 1; i >= 0; i--)
			{
				DArc2D arc = segments[i] as DArc2D;
				if (arc != null)
				{
					segments.RemoveAt(i);
					int inserted = 0;
					foreach (DLine2D item in Methods.ToLines(arc, tolerance / 2.0, 0.78539816339744828))
					{
						segments.Insert(i + inserted++, item);
					}
				}
			}
			// nodeValues first holds the cumulative length at each joint and is then overwritten
			// with the interpolated height there, so segment l runs from nodeValues[l] to
			// nodeValues[l + 1].
			double[] nodeValues = new double[segments.Count + 1];
			nodeValues[0] = 0.0;
			for (int j = 0; j < segments.Count; j++)
			{
				nodeValues[j + 1] = nodeValues[j] + Methods.Length2D(segments[j]);
			}
			double totalLength = nodeValues[nodeValues.Length - 1];
			for (int k = 0; k < nodeValues.Length; k++)
			{
				nodeValues[k] = (1.0 - nodeValues[k] / totalLength) * height1 + nodeValues[k] / totalLength * height2;
			}
			for (int l = 0; l < segments.Count; l++)
			{
				DSegment2D segment = segments[l];
				segments.RemoveAt(l);
				segments.Insert(l, new DLine3D(segment.P1.X, segment.P1.Y, nodeValues[l], segment.P2.X, segment.P2.Y, nodeValues[l + 1]));
			}
			return segments;
		}
    }
}

/*
 * Turns 2D outlines made of lines and arcs into cutter-centre toolpaths. Each segment is shifted
 * sideways by half the cut width (ShiftElements, Shift), and consecutive shifted segments are
 * joined by AddCorner, either with a round arc or, for sharp corners, with short extension lines.
 * The result is split where it crosses itself, cleared of pieces that lie on the wrong side or too
 * close to the outline, reduced through a DirectedNet2D, and regrouped into connected, smoothed
 * routes. The entry points read tool settings from a strategy by reflection, chamfer the outline
 * for inlays, and for V-cuts add a second pass built from the reversed outline. Knife tools get a
 * post-pass that trims each route around sharp corners, adds short extension lines there and
 * returns lift bridges placed at those joins, while drilling tools get one zero-length segment at
 * the bounding-box centre.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;
using DataTools;
using SettingsData.Toolpathing;
using CaldaRen.DelegateTypes;
using Methods = ArtGeometry.Methods;
namespace ArtToolPath
{
	public partial class SegmentPath
	{
		/// <summary>
		/// Each inner list is one connected toolpath. For V-cuts built by the overload that reports
		/// numVCutForwardCuts, the first routes come from the forward outline and the rest from the
		/// reversed outline.
		/// </summary>
		public IList<IList<DSegment2D>> Routes;
		/// <summary>
		/// Set for V-cuts: whether each route runs in reverse (the second pass of a V-cut).
		/// </summary>
		public List<bool> Reverse;

		/// <summary>
		/// Works from the entity's RawSegments, because CreatePathWorker2 is called with
		/// transformedCoordinates false.
		/// </summary>
		public static SegmentPath CreatePath2( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, ArtDataSet.Entity entity, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			return CreatePathWorker2( strategy, tolerance, entity, false, out forcedLiftSets );
		}

		/// <summary>
		/// The route it returns holds a single line whose start and end are the same point: the
		/// centre of the bounding box of the entity's raw segments.
		/// </summary>
		public static SegmentPath CreateDrillPath( ArtDataSet.Entity entity )
		{
			return CreateDrillPathWorker( entity, false );
		}

		/// <summary>
		/// Same pipeline as CreatePath2, but it reads entity.Segments instead of RawSegments.
		/// </summary>
		public static SegmentPath CreateTransformedPath2( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, ArtDataSet.Entity entity, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			return CreatePathWorker2( strategy, tolerance, entity, true, out forcedLiftSets );
		}

		/// <summary>
		/// Centre-offset paths half a cut width away from the outer and inner shapes, with round
		/// corners: sharpCorners is false and no extension length is given.
		/// </summary>
		public static IList<IList<DSegment2D>> RemainingAreas( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, double cutWidth, double tolerance )
		{
			return InnerOuterToolpaths( outerShape, innerShapes, cutWidth, tolerance, false, null );
		}

		/// <summary>
		/// Offsets the outer shape inward and each inner shape outward by half the cut width, and
		/// cleans each offset on its own. The offsets are then merged into one route, which is
		/// cleaned again against all shapes and the sharp-corner exclusion zones, split into
		/// connected paths and smoothed. The caller's segment lists are passed through
		/// NormalizePath first.
		/// </summary>
		public static IList<IList<DSegment2D>> InnerOuterToolpaths( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, double cutWidth, double tolerance, bool sharpCorners, double? sharpCornerLength )
		{
			// Every later threshold is a fraction of this halved value. For example, tolerance 0.1
			// becomes 0.05, so normalisation uses 0.05/32 ≈ 0.0016 and intersection finding uses
			// 0.05/128.
			tolerance /= 2;
			// NormalizePath closes small gaps between neighbours, drops zero-length pieces and
			// turns nearly flat arcs into lines before any offsetting is done.
			outerShape = NormalizePath( outerShape, false, tolerance / 32 );

			List<IList<DSegment2D>> normalizedInnerShapes = new List<IList<DSegment2D>>();
			foreach( IList<DSegment2D> innerShape in innerShapes )
			{
				IList<DSegment2D> normalizedInnerShape = NormalizePath( innerShape, false, tolerance / 32 );
				normalizedInnerShapes.Add( normalizedInnerShape );
			}
			innerShapes = normalizedInnerShapes;

			double gapSize = cutWidth / 2;
			// Caps the working tolerance at a quarter of the cut width, so snapping and rounding
			// can never move points by as much as the offset itself. Example: cutWidth 0.1 gives
			// gapSize 0.05, so tolerance becomes at most 0.025.
			tolerance = Math.Min( tolerance, gapSize / 2 );

			// Shift moves segments to their left. Making the outer shape counterclockwise
			// therefore puts its offset inside the shape.
			if( !DSegment2D.IsCounterClockwise( outerShape ) )
			{
				DSegment2D.Swap( outerShape );
			}
			foreach( IList<DSegment2D> innerShape in innerShapes )
			{
				// Inner shapes are made clockwise so that the same left-hand shift pushes them
				// outward, into the area between the shapes.
				if( DSegment2D.IsCounterClockwise( innerShape ) )
				{
					DSegment2D.Swap( innerShape );
				}
			}

			List<IList<DSegment2D>> allExclusionZones = new List<IList<DSegment2D>>();
			List<DSegment2D> outerPath = null;
			if( outerShape != null && outerShape.Count > 0 )
			{
				IList<IList<DSegment2D>> exclusionZones;
				// isOpenPath is false, so the Centre open-contour offset has no effect here.
				// isOutsideShape false makes ShiftElements treat the outer boundary as an inside
				// cut.
				outerPath = ShiftElements( outerShape, gapSize, sharpCornerLength, sharpCorners, ToolpathOffset.Centre, false, false, tolerance / 64, out exclusionZones );
				if( exclusionZones != null )
				{
					allExclusionZones.AddRange( exclusionZones );
				}
				// Snapping endpoints to a tolerance grid makes joins that should meet compare
				// exactly equal. Later steps depend on that, because they test endpoints with ==
				// and !=.
				RoundToTolerance( outerPath, tolerance / 32 );
				// Splits the offset wherever it crosses itself, so each loop created by offsetting
				// can be removed as separate pieces.
				FindIntersections( outerPath, tolerance / 128 );
				// With isOutsideShape false, a segment is dropped when its midpoint is not inside
				// the outer shape, or when it comes within gapSize minus tolerance of any outline
				// segment.
				RemoveInfringingSegments( outerShape, outerPath, gapSize, tolerance / 8, false, false );
				// Passing isOutsideShape false enables negative-cycle and crossover removal in the
				// net. Inner shapes pass true and skip those steps.
				RemoveParallelSequences( outerShape, outerPath, tolerance / 8, false, false );
			}


			List<IList<DSegment2D>> innerPaths = new List<IList<DSegment2D>>();
			if( innerShapes != null )
			{
				foreach( IList<DSegment2D> innerShape in innerShapes )
				{
					IList<IList<DSegment2D>> exclusionZones;

					IList<DSegment2D> innerPath1 = ShiftElements( innerShape, gapSize, sharpCornerLength, sharpCorners, ToolpathOffset.Centre, false, true, tolerance / 64, out exclusionZones );
					if( exclusionZones != null )
					{
						allExclusionZones.AddRange( exclusionZones );
					}
					if( innerPath1 != null && innerPath1.Count > 0 )
					{
						RoundToTolerance( innerPath1, tolerance / 32 );
						FindIntersections( innerPath1, tolerance / 128 );
						// isOutsideShape true here: offset pieces whose midpoint falls inside the
						// inner shape itself are discarded.
						RemoveInfringingSegments( innerShape, innerPath1, gapSize, tolerance / 8, true, false );
						// Argument order is (isOpenPath false, isOutsideShape true), so the net
						// pass skips negative-cycle and crossover removal for inner offsets.
						RemoveParallelSequences( innerShape, innerPath1, tolerance / 8, false, true );
						innerPaths.Add( innerPath1 );
					}

				}
			}

			List<DSegment2D> route = new List<DSegment2D>();
			if( outerPath != null && outerPath.Count > 0 )
			{
				route.AddRange( outerPath );
			}
			if( innerPaths != null && innerPaths.Count > 0 )
			{
				foreach( IList<DSegment2D> list in innerPaths )
				{
					route.AddRange( list );
				}
				// The combined pass runs only when an outer offset was built, that is when the
				// outer shape had segments. Without an outer offset, the inner paths go straight
				// to collection.
				if( outerPath != null )
				{
					// The combined route is snapped on a coarser grid (tolerance/8) than the
					// individual offsets, so ends of pieces from different shapes can meet
					// exactly.
					RoundToTolerance( route, tolerance / 8 );
					FindIntersections( route, tolerance / 32 );
					// This overload tests against every shape: midpoints must be inside the outer
					// shape and outside every inner shape. Pieces inside corner exclusion zones
					// gathered from all offsets are also removed.
					RemoveInfringingSegments( outerShape, innerShapes, route, gapSize, tolerance, allExclusionZones );
					RemoveParallelSequences( outerShape, innerShapes, route, tolerance );
				}
			}

			// Consecutive segments whose ends are more than tolerance/2 apart start a new path.
			// SmoothPath then folds pieces shorter than twice the tolerance into their neighbour.
			IList<IList<DSegment2D>> paths = CollectIntoPaths( route, tolerance );
			List<IList<DSegment2D>> ret = new List<IList<DSegment2D>>();
			foreach( IList<DSegment2D> path in paths )
			{
				ret.Add( SmoothPath( path, tolerance * 2 ) );
			}
			return ret;
		}

		/// <summary>
		/// Groups the toolpaths one level deep. A path whose first point lies within an existing
		/// group's parent becomes that group's child. Otherwise it becomes a new parent, which
		/// first adopts any earlier childless parents whose first point lies inside it. The result
		/// depends on the order InnerOuterToolpaths returns paths in, and only each path's first
		/// point is tested.
		/// </summary>
		public static IList<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> InnerOuterToolpathsSorted( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, double cutWidth, double tolerance, bool sharpCorners, double? extentionLength )
		{
			List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>> arranged = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();
			IList<IList<DSegment2D>> toolpaths = InnerOuterToolpaths( outerShape, innerShapes, cutWidth, tolerance, sharpCorners, extentionLength );
			foreach( IList<DSegment2D> path in toolpaths )
			{
				// Empty paths are skipped so that path[0] is safe to read below.
				if( path == null || path.Count == 0 )
				{
					continue;
				}
				bool foundParent = false;
				DPoint2D firstPathPoint = path[0].P1;
				foreach( Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> parent in arranged )
				{
					if( Methods.IsWithin2D( parent.Value1, firstPathPoint ) )
					{
						foundParent = true;
						parent.Value2.Add( path );
						break;
					}
				}
				if( !foundParent )
				{
					Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> newParent = new Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>();
					newParent.Value1 = path;
					newParent.Value2 = new List<IList<DSegment2D>>();
					// Walks backwards so that RemoveAt(n) does not shift entries not yet visited.
					for( int n = arranged.Count - 1; n >= 0; n-- )
					{
						// Only childless entries are absorbed, so an existing group is never
						// nested under another.
						if( arranged[n].Value2.Count == 0 && Methods.IsWithin2D( path, arranged[n].Value1[0].P1 ) )
						{
							newParent.Value2.Add( arranged[n].Value1 );
							arranged.RemoveAt( n );
						}
					}
					arranged.Add( newParent );
				}
			}
			return arranged;
		}

		/// <summary>
		/// Returns a cleaned path: each join closed by moving the previous segment's end onto the
		/// next segment's start, zero-length segments removed, and arcs whose |Bulge| times chord
		/// length is below tolerance replaced by straight lines.
		/// </summary>
		private static IList<DSegment2D> NormalizePath( IList<DSegment2D> shape, bool isOpenContour, double tolerance )
		{
			shape = DSegment2D.Duplicate( shape );
			if( shape.Count == 0 )
			{
				return shape;
			}
			//make sure the shape is contigous
			DSegment2D last = isOpenContour ? null : shape[shape.Count - 1];
			bool first = true;
			foreach( DSegment2D seg in shape )
			{
				if( first )
				{
					first = false;
					if( isOpenContour )
					{
						last = seg;
						continue;
					}
				}
				if( last.P2 != seg.P1 )
				{
					// Snapping can shorten a segment to nothing, which is why the zero-length
					// filter runs after this loop rather than before it.
					last.P2 = seg.P1;
				}
				last = seg;
			}

			//remove zero lengths
			shape = new List<DSegment2D>( shape.Filter( delegate( DSegment2D seg )
			{
				return !seg.P1.Equals( seg.P2 );
			} ) );

			//arcs with no bulge are lines
			for( int n = shape.Count - 1; n >= 0; n-- )
			{
				DArc2D arc = shape[n] as DArc2D;
				// Example: Bulge 0.001 on a chord of 2 gives 0.002. With tolerance 0.0016 the arc
				// stays an arc, while a chord of 1 (0.001) would become a line.
				if( arc != null && Math.Abs( arc.Bulge ) * DPoint2D.Distance( arc.P1, arc.P2 ) < tolerance )
				{
					DLine2D line = new DLine2D( arc.P1, arc.P2 );
					shape.RemoveAt( n );
					shape.Insert( n, line );
				}
			}

			return shape;
		}

		/// <summary>
		/// Builds the raw offset path: each segment is shifted left by gapSize, and AddCorner joins
		/// each pair of neighbours. It may trim the ends of already-added shifted segments, append
		/// corner arcs or extension lines, and record exclusion zones. Closed paths also get a
		/// corner from the last segment back to the first.
		/// </summary>
		private static List<DSegment2D> ShiftElements( IList<DSegment2D> elements, double gapSize, double? extentionLength, bool hasSharpCorners,
			ToolpathOffset openContourOffset, bool isOpenPath, bool isOutsideShape, double tolerance, out IList<IList<DSegment2D>> exclusionZones )
		{
			if( extentionLength != null )
			{
				extentionLength = extentionLength * gapSize;
			}
			exclusionZones = new List<IList<DSegment2D>>();
			List<DSegment2D> path = new List<DSegment2D>();
			IEnumerator<DSegment2D> elementEnumerator = elements.GetEnumerator();
			DSegment2D previousShiftedElement = null;
			DSegment2D previousElement;
			// Reads the first element, and returns an empty path if there is none. A zero-length
			// first element leaves previousShiftedElement null, and Shift returns null for an
			// outward arc whose radius is not larger than gapSize. AddCorner then takes its
			// oversized branch for that join.
			do
			{
				if( elementEnumerator.MoveNext() )
				{
					previousElement = (DSegment2D)elementEnumerator.Current;
				}
				else
				{
					return new List<DSegment2D>();
				}
				if( previousElement.P1 != previousElement.P2 )
				{
					previousShiftedElement = Shift( previousElement, gapSize );
					// A shifted arc whose chord has shrunk below tolerance/128 is replaced by a
					// straight line between the same endpoints.
					if( previousShiftedElement is DArc2D && DPoint2D.Distance( previousShiftedElement.P1, previousShiftedElement.P2 ) < tolerance / 128 )
					{
						previousShiftedElement = new DLine2D( previousShiftedElement.P1, previousShiftedElement.P2 );
					}
				}
			} while( previousElement == null );
			// Kept so the closing corner can link the last shifted segment back to the first.
			DSegment2D firstShiftedElement = previousShiftedElement;
			if( previousShiftedElement != null )
			{
				path.Add( previousShiftedElement );
			}

			DSegment2D currentElement;
			while( true )
			{
				currentElement = null;
				DSegment2D currentShiftedElement = null;
				do
				{
					if( !elementEnumerator.MoveNext() )
					{
						break;
					}
					currentElement = (DSegment2D)elementEnumerator.Current;
				} while( currentElement == null );
				if( currentElement == null )
				{
					break;
				}
				if( currentElement.P1 != currentElement.P2 )
				{
					currentShiftedElement = Shift( currentElement, gapSize );
					if( currentShiftedElement is DArc2D && DPoint2D.Distance( currentShiftedElement.P1, currentShiftedElement.P2 ) < tolerance / 128 )
					{
						currentShiftedElement = new DLine2D( currentShiftedElement.P1, currentShiftedElement.P2 );
					}
				}

				// An explicit extension length wins. Otherwise sharp corners get the smallest
				// length MinimalExtentionLength computes for this join, which may be null for
				// reflex angles; AddCorner then adds no extensions.
				double? extentionLengthToUse = extentionLength;
				if( extentionLengthToUse == null && hasSharpCorners )
				{
					extentionLengthToUse = MinimalExtentionLength( previousElement, currentElement, gapSize );
				}
				// The order matters. The previous shifted segment is already in the path,
				// AddCorner may trim its end and append corner pieces after it, and only then is
				// the current shifted segment appended.
				AddCorner( tolerance, gapSize, path, previousElement, previousShiftedElement, currentElement, currentShiftedElement, hasSharpCorners, extentionLengthToUse, isOutsideShape, exclusionZones );

				// A null or zero-length shifted segment is not added, but it still becomes
				// "previous", so the next join also goes through the oversized-corner branch.
				if( currentShiftedElement != null && Methods.Length2D( currentShiftedElement ) > 0 )
				{
					path.Add( currentShiftedElement );
				}
				previousShiftedElement = currentShiftedElement;
				previousElement = currentElement;
			}
			if( !isOpenPath )
			{
				DSegment2D startShiftElement = firstShiftedElement;
				DSegment2D endElement = elements[0];
				double? extentionLengthToUse = extentionLength;
				if( extentionLengthToUse == null && hasSharpCorners )
				{
					extentionLengthToUse = MinimalExtentionLength( previousElement, endElement, gapSize );
				}
				// Closing corner: the last original and shifted segments against elements[0] and
				// the first shifted segment.
				AddCorner( tolerance, gapSize, path, previousElement, previousShiftedElement, endElement, startShiftElement, hasSharpCorners, extentionLengthToUse, isOutsideShape, exclusionZones );
			}
			else if( openContourOffset == ToolpathOffset.Right )
			{
				// Right-offset open contours were reversed in CreatePathWorker3 so that the
				// left-hand shift lands on the original right side. Swapping the result back
				// restores the original travel direction.
				DSegment2D.Swap( path );
			}
			return path;
		}

		/// <summary>
		/// Returns gapSize·tan((π − θ)/4), where θ is the angle at s2.P1 between the direction back
		/// along s1 and the direction forward along s2. Returns null when θ exceeds π. Example: θ =
		/// π/2 gives tan(π/8) ≈ 0.414, so 0.414·gapSize; a straight join (θ = π) gives 0.
		/// </summary>
		private static double? MinimalExtentionLength( DSegment2D s1, DSegment2D s2, double gapSize )
		{
			DPoint2D center = s2.P1;
			Vector2D center2 = center.ToVector2D();
			DPoint2D p1, p2;
			DArc2D arc1 = s1 as DArc2D;
			if( arc1 != null )
			{
				Vector2D tangent2 = arc1.Tangent2();
				Vector2D tangent2n = tangent2.Negate();
				// For an arc, the point one unit along the negated end tangent from the join
				// stands in for s1.P1, so the angle uses the arc's direction at the corner rather
				// than its far endpoint.
				p1 = new DPoint2D( tangent2n.Plus( center2 ) );
			}
			else
			{
				p1 = s1.P1;
			}
			DArc2D arc2 = s2 as DArc2D;
			if( arc2 != null )
			{
				Vector2D tangent1 = arc2.Tangent1();
				// The same for a following arc: the negated start tangent gives a point in its
				// direction of travel away from the join.
				p2 = new DPoint2D( tangent1.Negate().Plus( center2 ) );
			}
			else
			{
				p2 = s2.P2;
			}

			double theta = DPoint2D.AngleRadians( p1, center, p2 );
			if( theta > Math.PI )
			{
				return null;
			}
			double phi = (Math.PI - theta) / 4;

			return gapSize * Math.Tan( phi );
		}

		/// <summary>
		/// Returns the entity's segments (transformed or raw) after DSegment2D.Duplicate. When
		/// there are exactly two, each one longer than the tiny threshold is split at half its
		/// length, giving four pieces in the order: first half of 0, second half of 0, first half
		/// of 1, second half of 1.
		/// </summary>
		public static List<DSegment2D> GetPrimitiveData( ArtDataSet.Entity entity, bool transformedCoordinates )
		{
			List<DSegment2D> primitives = new List<DSegment2D>();
			if( transformedCoordinates )
			{
				foreach( DSegment2D seg in entity.Segments )
				{
					primitives.Add( DSegment2D.Duplicate( seg ) );
				}
			}
			else
			{
				foreach( DSegment2D seg in entity.RawSegments )
				{
					primitives.Add( DSegment2D.Duplicate( seg ) );
				}
			}
			if( primitives.Count == 2 )
			{
				// Segment 1 is split first, so that the later inserts at index 0 do not disturb
				// where it sits.
				DSegment2D segment = primitives[1];
				double length = Methods.Length2D( segment );
				if( length > 1.5e-323 )
				{
					primitives.RemoveAt( 1 );
					primitives.Add( Methods.GetUntil( segment, length / 2 ) );
					primitives.Add( Methods.GetRemainderAfter( segment, length / 2 ) );
				}
				segment = primitives[0];
				length = Methods.Length2D( segment );
				if( length > 1.5e-323 )
				{
					primitives.RemoveAt( 0 );
					primitives.Insert( 0, Methods.GetRemainderAfter( segment, length / 2 ) );
					primitives.Insert( 0, Methods.GetUntil( segment, length / 2 ) );
				}
			}
			return primitives;
		}

		/// <summary>
		/// Compares every pair of route segments, using bounding boxes as a quick filter. If
		/// Intersect finds nothing, it falls back to a near-touch test: an endpoint of one segment
		/// within tolerance/2 of the other segment, but not near that segment's own ends (a
		/// T-junction). Both segments are then split at the found point.
		/// </summary>
		private static void FindIntersections( IList<DSegment2D> route, double tolerance )
		{
			for( int n = 0; n < route.Count; ++n )
			{
				DSegment2D seg1 = route[n];
				Bounds bounds1 = seg1.Bounds;
				for( int m = n + 1; m < route.Count; ++m )
				{
					DSegment2D seg2 = route[m];
					Bounds bounds2 = seg2.Bounds;
					if( bounds2.Intersects2D( bounds1 ) )
					{
						IList<DPoint2D> intersections = Intersections.Intersect( seg1, seg2 );
						if( intersections.Count == 0 )
						{
							//There sometimes seems to be a floating point problem
							if( Methods.MinDistance2D( seg1, seg2.P1 ) < tolerance / 2 &&
								!seg2.P1.IsWithinDistance( seg1.P1, tolerance / 2 ) &&
								!seg2.P1.IsWithinDistance( seg1.P2, tolerance / 2 ) )
							{
								intersections.Add( new DPoint2D( seg2.P1 ) );
							}
							else if( Methods.MinDistance2D( seg1, seg2.P2 ) < tolerance / 2 &&
								!seg2.P2.IsWithinDistance( seg1.P1, tolerance / 2 ) &&
								!seg2.P2.IsWithinDistance( seg1.P2, tolerance / 2 ) )
							{
								intersections.Add( new DPoint2D( seg2.P2 ) );
							}
							else if( Methods.MinDistance2D( seg2, seg1.P1 ) < tolerance / 2 &&
								!seg1.P1.IsWithinDistance( seg2.P1, tolerance / 2 ) &&
								!seg1.P1.IsWithinDistance( seg2.P2, tolerance / 2 ) )
							{
								intersections.Add( new DPoint2D( seg1.P1 ) );
							}
							else if( Methods.MinDistance2D( seg2, seg1.P2 ) < tolerance / 2 &&
								!seg1.P2.IsWithinDistance( seg2.P1, tolerance / 2 ) &&
								!seg1.P2.IsWithinDistance( seg2.P2, tolerance / 2 ) )
							{
								intersections.Add( new DPoint2D( seg1.P2 ) );
							}
							else
							{
								continue;
							}
						}
						// The segment at m is split first. Because m > n, inserting pieces there
						// cannot move index n.
						bool changed = BreakAtIntersections( route, tolerance, m, intersections );
						// Uses |= rather than || so the second split always runs, even when the
						// first one changed the route.
						changed |= BreakAtIntersections( route, tolerance, n, intersections );


						if( changed )
						{
							// n-- followed by the loop's ++n re-examines the same index, now
							// holding the first split piece, against every later segment.
							n--;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits route[index] at one of the given points and returns true only when the route's
		/// count changes: two pieces replace it, or both pieces were degenerate and it vanished.
		/// With two candidates, it picks the point whose nearer endpoint is farther away. Example:
		/// segment (0,0)-(10,0) with points (1,0) and (5,0) splits at (5,0).
		/// </summary>
		private static bool BreakAtIntersections( IList<DSegment2D> route, double tolerance, int index, IList<DPoint2D> ans )
		{
			DSegment2D seg = route[index];
			DPoint2D intersection;
			if( ans.Count > 1 )
			{
				Vector2D i1 = ans[0].ToVector2D();
				Vector2D i2 = ans[1].ToVector2D();
				Vector2D p1 = seg.P1.ToVector2D();
				Vector2D p1diff = p1.Minus( i1 );
				if( Math.Min( p1diff.Length, seg.P2.ToVector2D().Minus( i1 ).Length ) >
					Math.Min( seg.P1.ToVector2D().Minus( i2 ).Length, seg.P2.ToVector2D().Minus( i2 ).Length ) )
				{
					intersection = ans[0]; //split segment at i1
				}
				else
				{
					intersection = ans[1]; //split segment at i2
				}
			}
			else
			{
				intersection = ans[0];
			}
			// A point within tolerance/2 of either end would leave a sliver, so no split is made.
			if( intersection.IsWithinDistance( seg.P1, tolerance / 2 ) || intersection.IsWithinDistance( seg.P2, tolerance / 2 ) )
			{
				return false;
			}
			if( intersection != null )
			{
				SegmentPair segments = Divide( seg, intersection, tolerance );
				route.RemoveAt( index );
				int extra = 0;
				if( segments.b.P1 != segments.b.P2 )
				{
					// b is inserted first and a in front of it, so the route reads a, b in the
					// original direction.
					route.Insert( index, segments.b );
					++extra;
				}
				if( segments.a.P1 != segments.a.P2 )
				{
					route.Insert( index, segments.a );
					++extra;
				}
				return extra != 1;
			}
			return false;
		}

		/// <summary>
		/// Removes zero-length segments, segments whose midpoint is on the wrong side of the
		/// outline (skipped for open paths), and segments within gapSize − tolerance of any outline
		/// segment. Example: gapSize 0.05, tolerance 0.005 removes any segment closer than 0.045.
		/// </summary>
		private static void RemoveInfringingSegments( IList<DSegment2D> elements, IList<DSegment2D> route, double gapSize, double tolerance, bool isOutsideShape, bool isOpenPath )
		{
			for( int n = route.Count - 1; n >= 0; --n )
			{
				DSegment2D seg = route[n];
				if( seg.P1 == seg.P2 )
				{
					route.RemoveAt( n );
				}
				else
				{
					DPoint2D midPoint = seg.Midpoint;
					// For inside cuts (isOutsideShape false), a midpoint outside the shape is
					// removed; for outside cuts, a midpoint inside it is removed.
					if( !isOpenPath && elements.IsWithin2D( midPoint.X, midPoint.Y ) == isOutsideShape )
					{
						route.RemoveAt( n );
					}
					else
					{
						bool remove = false;
						foreach( DSegment2D element in elements )
						{
							double gap = Methods.MinDistance2D( element, seg );
							if( gap <= gapSize - tolerance )
							{
								remove = true;
								break;
							}
						}
						if( remove )
						{
							route.RemoveAt( n );
						}
					}
				}
			}
		}

		/// <summary>
		/// Multi-shape variant: a segment must have its midpoint inside the outer shape and outside
		/// every inner shape, and must stay gapSize − tolerance clear of all original segments. A
		/// final pass then applies the corner exclusion zones.
		/// </summary>
		private static void RemoveInfringingSegments( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, IList<DSegment2D> route, double gapSize, double tolerance,
		                                             IList<IList<DSegment2D>> exclusionZones )
		{
			List<DSegment2D> originalSegments = new List<DSegment2D>();
			if( outerShape != null )
			{
				originalSegments.AddRange( outerShape );
			}
			if( innerShapes != null )
			{
				foreach( IList<DSegment2D> list in innerShapes )
				{
					originalSegments.AddRange( list );
				}
			}

			for( int n = route.Count - 1; n >= 0; --n )
			{
				DSegment2D seg = route[n];
				if( seg.P1 == seg.P2 )
				{
					route.RemoveAt( n );
				}
				else
				{
					DPoint2D midPoint = seg.Midpoint;

					// Remove segments outside outerShape boundary
					if( outerShape != null && outerShape.Count > 0 )
					{
						if( !outerShape.IsWithin2D( midPoint.X, midPoint.Y ) )
						{
							route.RemoveAt( n );
							continue;
						}
					}

					// Remove segments within inner shapes exteriors
					if( innerShapes != null )
					{
						bool foundSegment = false;
						foreach( IList<DSegment2D> innerShape in innerShapes )
						{
							if( innerShape.IsWithin2D( midPoint.X, midPoint.Y ) )
							{
								route.RemoveAt( n );
								foundSegment = true;
								break;
							}
						}
						if( foundSegment )
						{
							continue;
						}
					}

					// Remove segments which strike the actual shape before offset
					bool removeStriker = false;
					foreach( DSegment2D element in originalSegments )
					{
						double gap = Methods.MinDistance2D( element, seg );
						if( gap <= gapSize - tolerance )
						{
							removeStriker = true;
							break;
						}
					}
					if( removeStriker )
					{
						route.RemoveAt( n );
					}
				}
			}

			// Remove small internal corner segments within corner exclusion zones
			if( exclusionZones != null )
			{
				// A segment whose midpoint lies inside a zone is removed unless that midpoint is
				// within tolerance of the zone's boundary. Pieces lying on the zone's own edges,
				// such as the extension lines that formed it, therefore survive.
				for( int n = route.Count - 1; n >= 0; --n )
				{
					DPoint2D midPoint = route[n].Midpoint;
					foreach( IList<DSegment2D> exclusionZone in exclusionZones )
					{
						if( exclusionZone.IsWithin2D( midPoint ) )
						{
							double minDistance = Double.PositiveInfinity;
							foreach( DSegment2D element in exclusionZone )
							{
								double distance = Methods.MinDistance2D( element, midPoint );
								if( distance < minDistance )
								{
									minDistance = distance;
								}
							}
							if( minDistance > tolerance )
							{
								route.RemoveAt( n );
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// First pass: a new path starts wherever a segment's start is more than tolerance/2 from
		/// the previous segment's end. Second pass, from the back: each path that is not closed is
		/// appended to an earlier path ending where it starts, or prepended to an earlier path
		/// starting where it ends. Only the first such match is used.
		/// </summary>
		private static IList<IList<DSegment2D>> CollectIntoPaths( IList<DSegment2D> route, double tolerance )
		{
			List<IList<DSegment2D>> paths = new List<IList<DSegment2D>>();
			List<DSegment2D> current = new List<DSegment2D>();
			paths.Add( current );
			foreach( DSegment2D seg in route )
			{
				if( current.Count > 0 && !seg.P1.IsWithinDistance(
					current[current.Count - 1].P2, tolerance / 2 ) )
				{
					current = new List<DSegment2D>();
					paths.Add( current );
				}
				current.Add( seg );
			}
			// Walking backwards keeps unvisited indices valid, because merges always move path n
			// into some m < n before removing n.
			for( int n = paths.Count - 1; n >= 0; --n )
			{
				// Only the initial list can be empty, and only when the route itself was empty.
				if( paths[n].Count == 0 )
				{
					paths.RemoveAt( n );
				}
				else
				{
					int lastIndex = paths[n].Count - 1;
					if( !paths[n][lastIndex].P2.IsWithinDistance( paths[n][0].P1, tolerance / 2 ) )
					{
						for( int m = n - 1; m >= 0; --m )
						{
							int otherLastIndex = paths[m].Count - 1;
							if( paths[m][otherLastIndex].P2.IsWithinDistance( paths[n][0].P1, tolerance / 2 ) )
							{
								foreach( DSegment2D seg in paths[n] )
								{
									paths[m].Add( seg );
								}
								paths.RemoveAt( n );
								break;
							}
							else if( paths[n][lastIndex].P2.IsWithinDistance( paths[m][0].P1, tolerance / 2 ) )
							{
								for( int p = paths[n].Count - 1; p >= 0; --p )
								{
									paths[m].Insert( 0, paths[n][p] );
								}
								paths.RemoveAt( n );
								break;
							}
						}
					}
				}
			}
			return paths;
		}

		/// <summary>
		/// Two passes, each restarting after every removal. The first drops any segment whose
		/// cyclic neighbours already meet exactly. The second drops any segment whose start does
		/// not meet some other segment's end, or whose end does not meet some other segment's
		/// start, within tolerance.
		/// </summary>
		private static void RemoveSpurs( IList<DSegment2D> route, double tolerance, bool isOpenPath )
		{
			bool removing;
			do
			{
				removing = false;
				for( int n = route.Count - 1; n >= 0; --n )
				{
					DSegment2D prevSeg = route[n > 0 ? n - 1 : route.Count - 1];
					DSegment2D nextSeg = route[n < route.Count - 1 ? n + 1 : 0];
					if( prevSeg.P2 == nextSeg.P1 )
					{
						route.RemoveAt( n );
						removing = true;
						break;
					}
				}
			} while( removing );
			do
			{
				removing = false;
				for( int n = route.Count - 1; n >= 0; --n )
				{
					// For open paths the current first segment counts as having a predecessor and
					// the current last as having a successor, so the free ends of the path
					// survive.
					bool hasPrevious = isOpenPath ? n == 0 : false;
					bool hasNext = isOpenPath ? n == route.Count - 1 : false;
					for( int m = route.Count - 1; m >= 0; --m )
					{
						if( n != m )
						{
							if( route[n].P1.IsWithinDistance( route[m].P2, tolerance ) )
							{
								hasPrevious = true;
							}
							if( route[n].P2.IsWithinDistance( route[m].P1, tolerance ) )
							{
								hasNext = true;
							}
							if( hasPrevious && hasNext )
							{
								break;
							}
						}
					}
					if( !hasNext || !hasPrevious )
					{
						route.RemoveAt( n );
						removing = true;
						break;
					}
				}
			}while( removing );
		}

		/// <summary>
		/// Loads the route into a DirectedNet2D, adding short connector lines wherever one
		/// segment's end is within tolerance/8 of another's start without being equal. The net's
		/// clean-up steps run repeatedly until the segment count stops changing, then the route is
		/// rebuilt from the net's segments.
		/// </summary>
		private static void RemoveParallelSequences( IList<DSegment2D> originalSegments, IList<DSegment2D> route, double tolerance, bool isOpenPath, bool isOutsideShape )
		{
			Comparison<IList<PathSegment2D>> comparisonOne = null;
			List<DSegment2D> overTimes = new List<DSegment2D>();
			foreach( DSegment2D seg1 in route )
			{
				foreach( DSegment2D seg2 in route )
				{
					if( (object)seg1 != (object)seg2 && seg1.P2 != seg2.P1 && seg1.P2.IsWithinDistance( seg2.P1, tolerance / 8 ) )
					{
						overTimes.Add( new DLine2D( seg1.P2, seg2.P1 ) );
					}
				}
			}
			DirectedNet2D net = new DirectedNet2D();
			net.Tolerance = tolerance;
			foreach( DSegment2D seg in route )
			{
				net.AddPath( seg );
			}
			foreach( DSegment2D seg in overTimes )
			{
				// A connector is added only when the net has no connection between those points in
				// either direction, so exact joins do not gain duplicate edges.
				net.AddPathIfNoExistingConnectionIgnoreDirection( seg );
			}
			net.RemoveMiniLoops();
			int segs;
			do
			{
				segs = net.Segments.Count;
				// Open paths skip the discontinuity, bridge, negative-cycle and crossover steps;
				// they are cleaned by RemoveSpurs at the end instead.
				if( !isOpenPath )
				{
					net.RemoveDiscontinuities();
					net.RemoveBridges();
					if( !isOutsideShape )
					{
						net.RemoveNegativeCycles();
						net.RemoveNegativeCrossovers();
					}
				}
				DPoint2D first = originalSegments[0].P1;
				DirectedNet2D net1 = net;
				// The comparison is built once and reused on every iteration. It captures
				// isOpenPath and isOutsideShape.
				if( comparisonOne == null )
				{
					comparisonOne = delegate( IList<PathSegment2D> list1, IList<PathSegment2D> list2 )
					{
						if( !isOpenPath && !isOutsideShape )
						{
							// A run is a loop when the node before its first segment is the node
							// after its last. For closed inside cuts, a loop with non-negative
							// area ranks below the other run (−1 when it is list1, 1 when it is
							// list2).
							if( (object)list1[0].PreviousNode == (object)list1[list1.Count - 1].NextNode )
							{
								List<DSegment2D> loop1 = new List<DSegment2D>();
								foreach( PathSegment2D seg in list1 )
								{
									loop1.Add( seg.Segment );
								}
								if( DSegment2D.Area( loop1 ) >= 0 )
								{
									return -1;
								}
							}
							if( (object)list2[0].PreviousNode == (object)list2[list2.Count - 1].NextNode )
							{
								List<DSegment2D> loop2 = new List<DSegment2D>();
								foreach( PathSegment2D seg in list2 )
								{
									loop2.Add( seg.Segment );
								}
								if( DSegment2D.Area( loop2 ) >= 0 )
								{
									return 1;
								}
							}
						}
						// Otherwise the two runs are joined into one polygon, list1 forwards then
						// list2 reversed, and ranked by the sign of its area: positive gives 1,
						// zero gives 0 and negative gives −1.
						List<DSegment2D> path1 = new List<DSegment2D>();
						foreach( PathSegment2D seg in list1 )
						{
							path1.Add( DSegment2D.Duplicate( seg.Segment ) );
						}
						for( int i = list2.Count - 1; i >= 0; --i )
						{
							DSegment2D seg = DSegment2D.Duplicate( list2[i].Segment );
							seg.Swap();
							path1.Add( seg );
						}
						double area = DSegment2D.Area( path1 );
						if( area > 0 )
						{
							return 1;
						}
						if( area == 0 )
						{
							return 0;
						}
						return -1;
					};
				}
				net1.RemoveParallelPaths( comparisonOne  );
				net.Remove1221LogicalImpossibilities();
				net.RemoveIslandInsideCrossovers();
			}while( segs != net.Segments.Count );
			// The rebuilt route follows the order of net.Segments, not the original order, which
			// is why CollectIntoPaths later rejoins pieces by endpoint.
			route.Clear();
			foreach( PathSegment2D seg in net.Segments )
			{
				route.Add( seg.Segment );
			}
			if( isOpenPath )
			{
				RemoveSpurs( route, tolerance, isOpenPath );
			}
		}

		/// <summary>
		/// Multi-shape variant of the net clean-up. It always runs discontinuity and bridge
		/// removal, never negative-cycle or crossover removal. Its comparison prefers length when
		/// the polygon formed by two parallel runs encloses an inner shape, and otherwise uses area
		/// with the opposite sign from the single-shape variant.
		/// </summary>
		private static void RemoveParallelSequences( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, IList<DSegment2D> route, double tolerance )
		{
			Comparison<IList<PathSegment2D>> comparisonThree = null;
			// Empty inner shapes are removed from the caller's list, because the comparison reads
			// innerShape[0] from each one.
			for( int n = innerShapes.Count - 1; n >= 0; n-- )
			{
				if( innerShapes[n].Count == 0 )
				{
					innerShapes.RemoveAt( n );
				}
			}
			List<DSegment2D> overTimes = new List<DSegment2D>();
			for( int n = 0; n < route.Count; ++n )
			{
				DSegment2D seg1 = route[n];
				for( int m = 0; m < route.Count; ++m )
				{
					DSegment2D seg2 = route[m];
					if( n != m && seg1.P2 != seg2.P1 && seg1.P2.IsWithinDistance( seg2.P1, tolerance / 8 ) )
					{
						overTimes.Add( new DLine2D( seg1.P2, seg2.P1 ) );
					}
				}
			}
			DirectedNet2D net = new DirectedNet2D();
			net.Tolerance = tolerance;
			foreach( DSegment2D seg in route )
			{
				net.AddPath( seg );
			}
			foreach( DSegment2D seg in overTimes )
			{
				net.AddPathIfNoExistingConnectionIgnoreDirection( seg );
			}
			net.RemoveMiniLoops();
			int segs;
			do
			{
				segs = net.Segments.Count;
				net.RemoveDiscontinuities();
				net.RemoveBridges();
				DirectedNet2D net1 = net;
				if( comparisonThree == null )
				{
					comparisonThree = delegate( IList<PathSegment2D> list1, IList<PathSegment2D> list2 )
					{
						List<DSegment2D> path1 = new List<DSegment2D>();
						foreach( PathSegment2D seg in list1 )
						{
							path1.Add( DSegment2D.Duplicate( seg.Segment ) );
						}
						for( int i = list2.Count - 1; i >= 0; --i )
						{
							DSegment2D seg = DSegment2D.Duplicate( list2[i].Segment );
							seg.Swap();
							path1.Add( seg );
						}
						bool containsInnerShape = false;
						foreach( IList<DSegment2D> innerShape in innerShapes )
						{
							// A run pair whose joined polygon contains an inner shape's first
							// point is ranked by total length alone, with the longer run ranking
							// higher.
							if( Methods.IsWithin2D( path1, innerShape[0].P1 ) )
							{
								containsInnerShape = true;
								break;
							}
						}
						if( containsInnerShape )
						{
							double length1 = 0;
							double length2 = 0;
							foreach( PathSegment2D seg in list1 )
							{
								length1 += Methods.Length2D( seg.Segment );
							}
							foreach( PathSegment2D seg in list2 )
							{
								length2 += Methods.Length2D( seg.Segment );
							}
							return length1.CompareTo( length2 );
						}
						// Positive area gives −1, zero gives 0 and negative gives 1, the reverse
						// of the single-shape comparison.
						double area = DSegment2D.Area( path1 );
						if( area > 0 )
						{
							return -1;
						}
						if( area == 0 )
						{
							return 0;
						}
						return 1;
					};
				}
				net1.RemoveParallelPaths( comparisonThree );
				net.Remove1221LogicalImpossibilities();
				net.RemoveIslandInsideCrossovers();
				
			}
			while( segs != net.Segments.Count );
			route.Clear();
			foreach( PathSegment2D seg in net.Segments )
			{
				route.Add( seg.Segment );
			}
		}

		/// <summary>
		/// For each segment's end point, finds the distance to the nearest original segment, and
		/// returns the largest of these distances. An empty segment list yields negative infinity.
		/// </summary>
		private static double MaxDistanceAwayFrom( IList<DSegment2D> originalSegments, IList<DSegment2D> segments )
		{
			double maxDistance = double.NegativeInfinity;
			foreach( DSegment2D seg in segments )
			{
				DPoint2D p = seg.P2;
				double minDistance = double.PositiveInfinity;
				foreach( DSegment2D path in originalSegments )
				{
					double d = Methods.MinDistance2D( path, p );
					minDistance = Math.Min( minDistance, d );
				}
				maxDistance = Math.Max( maxDistance, minDistance );
			}
			return maxDistance;
		}

		public static SegmentPath CreatePathWorker2( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, ArtDataSet.Entity entity, bool transformedCoordinates, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			if( entity == null )
			{
				throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> list = GetPrimitiveData( entity, transformedCoordinates );
			bool isOutsideShape = entity.IsOutsideShape;
			// Any entity that is not a ClosedShape is treated as an open path here.
			bool isOpenPath = !(entity is ArtDataSet.ClosedShape);
			return CreatePathWorker2( strategy, tolerance, list, isOutsideShape, isOpenPath, out forcedLiftSets );
		}

		public static SegmentPath CreateDrillPathWorker( ArtDataSet.Entity entity, bool transformedCoordinates )
		{
			if( entity == null )
			{
				throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> list = GetPrimitiveData( entity, transformedCoordinates );
			return GetDrillPath( list );
		}

		/// <summary>
		/// Always builds a closed inside cut: isOutsideShape and isOpenPath are both forced to
		/// false, whatever the entity says.
		/// </summary>
		public static SegmentPath CreateInsidePathWorker( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, ArtDataSet.ClosedShape entity, bool transformedCoordinates, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			if( entity == null )
			{
				throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> list = GetPrimitiveData( entity, transformedCoordinates );
			return CreatePathWorker2( strategy, tolerance, list, false, false, out forcedLiftSets );
		}

		/// <summary>
		/// Reads the cutting settings from strategy.MainTool by reflection and passes them to the
		/// numeric CreatePathWorker2 overload. Missing settings fall back to defaults: no sharp
		/// corners, corner length 1, no V-cut, cut width 0, minimum corner angle 0.5 degrees, no
		/// reverse direction.
		/// </summary>
		public static SegmentPath CreatePathWorker2( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			if( strategy == null )
			{
				throw new ArgumentNullException("strategy");
			}
			// Only the presence of an IsDrillingTool property on the tool's type decides this, not
			// its value. Drilling tools return the bounding-box centre point and an empty lift
			// list.
			if( strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.IsDrillingTool.Name ) != null )
			{
				forcedLiftSets = new List<IList<SettingsData.Bridge>>();
				return GetDrillPath( elements );
			}

			bool sharpCorners = false;
			// Becomes the extension length, as a multiple of half the cut offset, in
			// ShiftElements.
			double maxCornerLength = 1;
			bool vCut = false;

			object value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.SharpCorners.Name, typeof( bool ) );
			if( value != null )
			{
				sharpCorners = (bool)value;
			}

			value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.MaxCornerLength.Name, typeof( double ) );
			if( value == null )
			{
				if( sharpCorners )
				{
					throw new InvalidOperationException( "Strategy does not contain a valid Maximum Corner Length parameter" );
				}
			}
			else
			{
				maxCornerLength = (double)value;
			}

			double cutOffset;
			double cutWidth;
			// Centre-line engraving sets both widths to zero, and CreatePathWorker3 then returns
			// the outline itself as the single route.
			if( strategy.CentreLineEngraving )
			{
				cutWidth = cutOffset = 0;
			}
			else
			{
				value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof( double ) );
				if( value == null )
				{
					cutOffset = cutWidth = 0;
				}
				else
				{
					cutWidth = cutOffset = (double)value;
				}
			}

			if( strategy.CleanupPassParameters != null && strategy.CleanupPassParameters.HasCleanupPass )
			{
				// The cleanup offset is added for both sides. Example: cut width 6 with cleanup
				// offset 0.5 gives cutOffset 7, so each side is shifted by 3.5.
				cutOffset += strategy.CleanupPassParameters.CleanupOffset*2;
			}

			value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.VCut.Name, typeof( bool ) );
			if( value != null )
			{
				vCut = (bool)value;
			}

			double gapSize;
			if( !isOpenPath && strategy.HasInlay )
			{
				// 'overlap' either with a smaller cutter at the bottom, or with the bottom edge of the chamfer (also applies to vcut strategies)
				gapSize = Math.Max( cutWidth/2, strategy.InlayChamferRadius );
				// The overlap is subtracted only when cutOffset is strictly larger, so the offset
				// never drops to zero or below this way.
				if( cutOffset > strategy.InlayOverlap )
				{
					cutOffset -= strategy.InlayOverlap;
				}
				elements = Chamfer.ChamferPath( elements, gapSize, tolerance / 2 );
			}

			// Take leading/trailing offsets direct off the main tool, the attribute may not be there
			// though (i.e. must to filter out all non-cutting tool strategies)
			bool hasKnifeInsideCut = false;
			double leadingOffset = 0;
			System.Reflection.PropertyInfo leadingOffsetProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.LeadingOffset.Name );
			if( leadingOffsetProperty != null )
			{
				// Any one of the leading, trailing or minimum-corner-angle properties marks the
				// tool as needing knife corner handling. This holds even if its value is not a
				// double, in which case the default is kept.
				hasKnifeInsideCut = true;
				object leadingOffsetValue = leadingOffsetProperty.GetValue( strategy.MainTool, null );
				if( leadingOffsetValue is double )
				{
					leadingOffset = (double)leadingOffsetValue;
				}
			}
			double trailingOffset = 0;
			System.Reflection.PropertyInfo trailingOffsetProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.TrailingOffset.Name );
		object propertyValue;
		if( trailingOffsetProperty != null )
			{
				hasKnifeInsideCut = true;
				propertyValue = trailingOffsetProperty.GetValue( strategy.MainTool, null );
				if( propertyValue is double )
				{
					trailingOffset = (double)propertyValue;
				}
			}
			// In degrees; AddSharpKnifeInsideCorners converts it to radians.
			double minimumCornerAngle = 0.5;
			System.Reflection.PropertyInfo minimumCornerAngleProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.MinimumCornerAngle.Name );
			if( minimumCornerAngleProperty != null )
				{
					hasKnifeInsideCut = true;
					propertyValue = minimumCornerAngleProperty.GetValue( strategy.MainTool, null );
					if( propertyValue is double )
					{
						minimumCornerAngle = (double)propertyValue;
					}
				}


			bool isReverseDirection = false;
			object reverseDirValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof( bool ) );
			if( reverseDirValue != null )
			{
				isReverseDirection = (bool)reverseDirValue;
			}

			// cutOffset is passed as the cut width, so the cleanup and inlay adjustments above
			// change how far the path is shifted.
			return CreatePathWorker2( cutOffset, maxCornerLength, sharpCorners, strategy.ToolpathOpenContours, strategy.OpenContourOffset, tolerance, elements, isOutsideShape, isOpenPath,
					vCut, hasKnifeInsideCut, leadingOffset, trailingOffset, minimumCornerAngle, isReverseDirection, out forcedLiftSets );
		}

		/// <summary>
		/// Like CreatePath2 but for cleanup passes. The inlay chamfer is applied here for any
		/// entity that is not an OpenContour, and only OpenContour entities count as open.
		/// CreatePathWorker2 instead treats everything except ClosedShape as open.
		/// </summary>
		public static SegmentPath CreateCleanupPath( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, ArtDataSet.Entity entity, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			IList<DSegment2D> list = GetPrimitiveData( entity, false );
			if( strategy.HasInlay && !(entity is ArtDataSet.OpenContour) )
			{
				// A missing CutWidth reads as 0.0 through ??. Example: cut width 3 and chamfer
				// radius 2 give gapSize max(2, 1.5) = 2.
				double gapSize = Math.Max( strategy.InlayChamferRadius,
											(double)( SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool,
																			   SettingsData.Toolpathing.ToolParameter.CutWidth.Name,
																			   typeof( double ) ) ?? 0.0 ) / 2 );
				list = Chamfer.ChamferPath( list, gapSize, tolerance / 2 );
			}
			bool isOutsideShape = entity.IsOutsideShape;
			bool isOpenPath = entity is ArtDataSet.OpenContour;
			return CreateCleanupPath( strategy, tolerance, list, isOutsideShape, isOpenPath, out forcedLiftSets );
		}

		/// <summary>
		/// Same parameter reading as the strategy overload of CreatePathWorker2, except that no
		/// cleanup offset is added and no inlay handling is done. cutOffset is simply the tool's
		/// cut width, or 0 for centre-line engraving.
		/// </summary>
		public static SegmentPath CreateCleanupPath( SettingsData.Toolpathing.ToolpathingStrategy strategy, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			if( strategy == null )
			{
				throw new ArgumentNullException("strategy");
			}
			if( strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.IsDrillingTool.Name ) != null )
			{
				forcedLiftSets = new List<IList<SettingsData.Bridge>>();
				return GetDrillPath( elements );
			}
			bool sharpCorners = false;
			double maxCornerLength = 1;
			bool vCut = false;

			object value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.SharpCorners.Name, typeof( bool ) );
			if( value != null )
			{
				sharpCorners = (bool)value;
			}

			value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.MaxCornerLength.Name, typeof( double ) );
			if( value == null )
			{
				if( sharpCorners )
				{
					throw new InvalidOperationException( "Strategy does not contain a valid Maximum Corner Length parameter" );
				}
			}
			else
			{
				maxCornerLength = (double)value;
			}

			double cutOffset;
			if( strategy.CentreLineEngraving )
			{
				cutOffset = 0;
			}
			else
			{
				value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof( double ) );
				if( value == null )
				{
					cutOffset = 0;
				}
				else
				{
					cutOffset = (double)value;
				}
			}

			value = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.VCut.Name, typeof( bool ) );
			if( value != null )
			{
				vCut = (bool)value;
			}

			// Take leading/trailing offsets direct off the main tool, the attribute may not be there
			// though (i.e. must to filter out all non-cutting tool strategies)
			bool hasKnifeInsideCut = false;
			double leadingOffset = 0;
			System.Reflection.PropertyInfo leadingOffsetProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.LeadingOffset.Name );
			if( leadingOffsetProperty != null )
			{
				hasKnifeInsideCut = true;
				object propertyValue = leadingOffsetProperty.GetValue( strategy.MainTool, null );
				if( propertyValue is double )
				{
					leadingOffset = (double)propertyValue;
				}
			}
			double trailingOffset = 0;
			System.Reflection.PropertyInfo trailingOffsetProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.TrailingOffset.Name );
			if( trailingOffsetProperty != null )
			{
				hasKnifeInsideCut = true;
				object propertyValue = trailingOffsetProperty.GetValue( strategy.MainTool, null );
				if( propertyValue is double )
				{
					trailingOffset = (double)propertyValue;
				}
			}
			double minimumCornerAngle = 0.5;
			System.Reflection.PropertyInfo minimumCornerAngleProperty = strategy.MainTool.GetType().GetProperty( SettingsData.Toolpathing.ToolParameter.MinimumCornerAngle.Name );
			if( minimumCornerAngleProperty != null )
			{
				hasKnifeInsideCut = true;
				object propertyValue = minimumCornerAngleProperty.GetValue( strategy.MainTool, null );
				if( propertyValue is double )
				{
					minimumCornerAngle = (double)propertyValue;
				}
			}

			bool isReverseDirection = false;
			object reverseDirValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue( strategy.MainTool, SettingsData.Toolpathing.ToolParameter.ReverseDirection.Name, typeof( bool ) );
			
			if( reverseDirValue != null )
			{
				isReverseDirection = (bool)reverseDirValue;
			}

			return CreatePathWorker2( cutOffset, maxCornerLength, sharpCorners, strategy.ToolpathOpenContours, strategy.OpenContourOffset, tolerance, elements, isOutsideShape, isOpenPath,
					vCut, hasKnifeInsideCut, leadingOffset, trailingOffset, minimumCornerAngle, isReverseDirection, out forcedLiftSets );
		}

		/// <summary>
		/// Requires at least one segment: with none, bounds stays null and reading XMin throws a
		/// NullReferenceException.
		/// </summary>
		internal static SegmentPath GetDrillPath( IList<DSegment2D> elements )
		{
			Bounds bounds = null;
			foreach( DSegment2D seg in elements )
			{
				if( bounds == null )
				{
					bounds = seg.Bounds;
				}
				else
				{
					bounds = bounds.Combine( seg.Bounds );
				}
			}
			DPoint2D pt = new DPoint2D( ( bounds.XMin + bounds.XMax ) / 2, ( bounds.YMin + bounds.YMax ) / 2 );
			List<DSegment2D> route = new List<DSegment2D>();
			// A line whose start and end are the same point marks where to drill.
			route.Add( new DLine2D( pt, pt ) );
			SegmentPath path = new SegmentPath();
			path.Routes = new List<IList<DSegment2D>>();
			path.Routes.Add( route );
			return path;
		}

		/// <summary>
		/// Builds the routes, then gives knife tools one lift list per route from
		/// AddSharpKnifeInsideCorners. For V-cuts, routes up to numVCutForwardCuts are handled as
		/// the first pass and the rest as the second. forcedLiftSets stays empty for tools without
		/// knife settings.
		/// </summary>
		public static SegmentPath CreatePathWorker2( double cutWidth, double? extentionLength, bool sharpCorners, bool toolpathOpenContours, ToolpathOffset openContourOffset, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, bool vCut, bool hasKnifeInsideCut, double leadingOffset, double trailingOffset, double minCornerAngleDegrees, bool isReverseDirection, out IList<IList<SettingsData.Bridge>> forcedLiftSets )
		{
			int numVCutForwardCuts;
			SegmentPath route = CreatePathWorker2( cutWidth, extentionLength, sharpCorners, toolpathOpenContours, openContourOffset, tolerance, elements, isOutsideShape, isOpenPath, vCut, out numVCutForwardCuts );
			forcedLiftSets = new List<IList<SettingsData.Bridge>>();
			if( hasKnifeInsideCut )
			{
				if( vCut )
				{
					for( int n = 0; n < numVCutForwardCuts; n++ )
					{
						IList<SettingsData.Bridge> theseLifts;
						AddSharpKnifeInsideCorners( route.Routes[n], elements, isOutsideShape, isOpenPath, leadingOffset, trailingOffset, minCornerAngleDegrees, tolerance, isReverseDirection, vCut, true, out theseLifts );
						forcedLiftSets.Add( theseLifts );
					}
					for( int n = numVCutForwardCuts; n < route.Routes.Count; n++ )
					{
						IList<SettingsData.Bridge> theseLifts;
						AddSharpKnifeInsideCorners( route.Routes[n], elements, isOutsideShape, isOpenPath, leadingOffset, trailingOffset, minCornerAngleDegrees, tolerance, isReverseDirection, vCut, false, out theseLifts );
						forcedLiftSets.Add( theseLifts );
					}
				}
				else
				{
					foreach( IList<DSegment2D> path in route.Routes )
					{
						IList<SettingsData.Bridge> theseLifts;
						AddSharpKnifeInsideCorners( path, elements, isOutsideShape, isOpenPath, leadingOffset, trailingOffset, minCornerAngleDegrees, tolerance, isReverseDirection, false, true, out theseLifts );
						forcedLiftSets.Add( theseLifts );
					}
				}
			}
			return route;
		}

		/// <summary>
		/// For V-cuts, the forward routes come from the outline as given, and a second set from the
		/// reversed outline. Open contours reverse the same line. Closed contours also flip
		/// isOutsideShape, so the second offset lands on the other side.
		/// </summary>
		public static SegmentPath CreatePathWorker2( double cutWidth, double? extentionLength, bool sharpCorners, bool toolpathOpenContours, ToolpathOffset openContourOffset, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, bool vCut, out int numVCutForwardCuts )
		{
			numVCutForwardCuts = 0;
			if( vCut )
			{

				SegmentPath ret = CreatePathWorker3( cutWidth, extentionLength, sharpCorners, toolpathOpenContours, openContourOffset, tolerance, elements, isOutsideShape, isOpenPath );
				// Counted before the second pass is added, so these first routes are the forward
				// pass.
				numVCutForwardCuts = ret.Routes.Count;
				if( isOpenPath )
				{
					IList<DSegment2D> otherSide = DSegment2D.Duplicate( elements );
					DSegment2D.Swap( otherSide );
					SegmentPath segPath = CreatePathWorker3( cutWidth, extentionLength, sharpCorners, toolpathOpenContours, openContourOffset, tolerance, otherSide, isOutsideShape, isOpenPath );
					// When each side produced a single route, the reversed pass is appended to
					// that route to form one continuous out-and-back path. numVCutForwardCuts
					// stays 1, so the whole route is then treated as a first pass.
					if( ret.Routes.Count == 1 && segPath.Routes.Count == 1 )
					{
						foreach( DSegment2D seg in segPath.Routes[0] )
						{
							ret.Routes[0].Add( seg );
						}
					}
					else
					{
						foreach( IList<DSegment2D> list in segPath.Routes )
						{
							ret.Routes.Add( list );
						}
					}
				}
				else
				{
					IList<DSegment2D> reverseMaterialSide = DSegment2D.Duplicate( elements );
					DSegment2D.Swap( reverseMaterialSide );
					SegmentPath segPath = CreatePathWorker3( cutWidth, extentionLength, sharpCorners, toolpathOpenContours, openContourOffset, tolerance, reverseMaterialSide, !isOutsideShape, isOpenPath );
					foreach( IList<DSegment2D> list in segPath.Routes )
					{
						ret.Routes.Add( list );
					}
				}
				return ret;
			}

			return CreatePathWorker3( cutWidth, extentionLength, sharpCorners, toolpathOpenContours, openContourOffset, tolerance, elements, isOutsideShape, isOpenPath );
		}

		/// <summary>
		/// Core offset pipeline: verify, normalize, orient, shift, split at crossings, remove
		/// infringing pieces and exclusion-zone pieces, run the net clean-up, and collect and
		/// smooth the routes. Every failure path returns an empty Routes list rather than throwing.
		/// </summary>
		public static SegmentPath CreatePathWorker3( double cutWidth, double? extentionLength, bool sharpCorners, bool toolpathOpenContours, ToolpathOffset openContourOffset, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath )
		{
			SegmentPath ret;
			// A zero width returns the outline unchanged as the only route, before any
			// verification.
			if( cutWidth == 0 )
			{
				ret = new SegmentPath();
				ret.Routes = new List<IList<DSegment2D>>();
				ret.Routes.Add( DSegment2D.Duplicate( elements ) );
				return ret;
			}
			tolerance /= 2;
			double gapSize = cutWidth / 2;
			if( cutWidth != 0 )
			{
				// Example: tolerance 0.02 becomes 0.01; with cutWidth 0.03 (gapSize 0.015), it is
				// capped to 0.0075.
				tolerance = Math.Min( tolerance, gapSize / 2 );
			}

			ret = new SegmentPath();
			ret.Routes = new List<IList<DSegment2D>>();
			if( elements.Count <= 0 )
			{
				return ret;
			}
			// Open contours are cut only when the strategy asks for them.
			if( isOpenPath && !toolpathOpenContours )
			{
				return ret;
			}
			// Segments must join within tolerance, and closed outlines must also close; otherwise
			// no route is made.
			if( !VerifyElements( elements, isOpenPath, tolerance ) )
			{
				return ret;
			}
			elements = NormalizePath( elements, isOpenPath, tolerance / 32 );
			if( isOpenPath )
			{
				// A centre-offset open contour is cut along the line itself.
				if( openContourOffset == ToolpathOffset.Centre || cutWidth == 0 )
				{
					ret.Routes.Add( DSegment2D.Duplicate( elements ) );
					return ret;
				}
			}
			// Closed inside cuts are made counterclockwise and outside cuts clockwise, so the
			// left-hand shift lands away from the kept material. Right-offset open contours are
			// reversed so the left shift lands on their original right side.
			if( ( !isOpenPath && DSegment2D.IsCounterClockwise( elements ) == isOutsideShape ) ||
				( isOpenPath && openContourOffset == ToolpathOffset.Right ) )
			{
				DSegment2D.Swap( elements );
			}

			//remove zero lengths
			elements = new List<DSegment2D>( elements.Filter( delegate( DSegment2D seg )
			{
				return !seg.P1.Equals( seg.P2 );
			} ) );

			if( cutWidth == 0 )
			{
				ret.Routes.Add( DSegment2D.Duplicate( elements ) );
				return ret;
			}

			IList<IList<DSegment2D>> exclusionZones;
			List<DSegment2D> path;
			try
			{
				// ShiftElements works with an eighth of the tolerance. The ArgumentException catch
				// turns a failure during shifting into an empty result.
				path = ShiftElements( elements, gapSize, extentionLength, sharpCorners, openContourOffset, isOpenPath, isOutsideShape, tolerance / 8, out exclusionZones );
			}
			catch( ArgumentException )
			{
				return ret;
			}
			if( path.Count == 0 )
			{
				return ret;
			}
			FindIntersectionsAndRemoveInfringingSegments( tolerance, elements, isOutsideShape, isOpenPath, gapSize, path, exclusionZones );
			// The net clean-up needs the normalized outline, because it reads originalSegments[0].
			RemoveParallelSequences( elements, path, tolerance, isOpenPath, isOutsideShape );
			if( path.Count == 0 )
			{
				return ret;
			}
			IList<IList<DSegment2D>> paths = CollectIntoPaths( path, tolerance );
			foreach( IList<DSegment2D> p in paths )
			{
				ret.Routes.Add( SmoothPath( p, tolerance * 2 ) );
			}
			return ret;
		}

		/// <summary>
		/// Repeatedly merges any segment whose ends are within tolerance of each other into the
		/// segment after it, wrapping to the first segment when the path is a loop. It stops when
		/// nothing changes, or when a loop is down to 2 segments or an open path to 1.
		/// </summary>
		private static IList<DSegment2D> SmoothPath( IList<DSegment2D> currentPath, double tolerance )
		{
			if( currentPath.Count == 0 )
			{
				return new List<DSegment2D>();
			}
			List<DSegment2D> newPath = new List<DSegment2D>( currentPath );
			// A path is a loop only when its last end equals its first start exactly, so a gap of
			// any size makes it open.
			bool loop = ( newPath[newPath.Count - 1].P2 == newPath[0].P1 );
			bool changed;
			do
			{
				if( loop && newPath.Count <= 2 )
				{
					break;
				}
				if( !loop && newPath.Count <= 1 )
				{
					break;
				}
				changed = false;
				for( int i = 0; i < newPath.Count; i++ )
				{
					if( i == newPath.Count - 1 )
					{
						if( !loop )
						{
							continue;
						}
						if( newPath[i].P1.IsWithinDistance( newPath[i].P2, tolerance ) )
						{
							DSegment2D newSegment = SmoothCombineSegments( newPath[i], newPath[0] );
							newPath.RemoveAt( i );
							newPath.RemoveAt( 0 );
							// The merged segment goes to the end, so the path's start moves to
							// what was the second segment.
							newPath.Add( newSegment );
							changed = true;
						}
					}
					else if( newPath[i].P1.IsWithinDistance( newPath[i].P2, tolerance ) )
					{
						DSegment2D newSegment = SmoothCombineSegments( newPath[i], newPath[i + 1] );
						newPath.RemoveAt( i );
						newPath.RemoveAt( i );
						newPath.Insert( i, newSegment );
						changed = true;
					}
				}
			}while( changed );
			if( newPath.Count > 0 )
			{
				return newPath;
			}
			return new List<DSegment2D>( currentPath );
		}

		/// <summary>
		/// Keeps seg1's start and seg2's end. If seg2 is an arc, its Bulge is reused on the new
		/// chord; otherwise the result is a straight line.
		/// </summary>
		private static DSegment2D SmoothCombineSegments( DSegment2D seg1, DSegment2D seg2 )
		{
			DArc2D arc1 = seg2 as DArc2D;
			if( arc1 == null )
			{
				//seg2 was a line, or something
				return new DLine2D( seg1.P1, seg2.P2 );
			}
			return new DArc2D( seg1.P1, seg2.P2, arc1.Bulge );
		}

		/// <summary>
		/// Single-outline clean-up: splits crossings at a finer tolerance (tolerance/16), removes
		/// pieces on the wrong side or too close to the outline, then removes pieces deep inside
		/// corner exclusion zones. Pieces within tolerance of a zone's boundary are kept, as in the
		/// multi-shape variant.
		/// </summary>
		private static void FindIntersectionsAndRemoveInfringingSegments( double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, double gapSize, IList<DSegment2D> route, IList<IList<DSegment2D>> exclusionZones )
		{
			FindIntersections( route, tolerance / 16 );
			// First removal
			RemoveInfringingSegments( elements, route, gapSize, tolerance, isOutsideShape, isOpenPath );
			// Remove small internal corner segments within corner exclusion zones
			if( exclusionZones != null )
			{
				for( int n = route.Count - 1; n >= 0; --n )
				{
					DPoint2D midPoint = route[n].Midpoint;
					foreach( IList<DSegment2D> exclusionZone in exclusionZones )
					{
						if( Methods.IsWithin2D( exclusionZone, midPoint ) )
						{
							double minDistance = Double.PositiveInfinity;
							foreach( DSegment2D element in exclusionZone )
							{
								double distance = Methods.MinDistance2D( element, midPoint );
								if( distance < minDistance )
								{
									minDistance = distance;
								}
							}
							if( minDistance > tolerance )
							{
								route.RemoveAt( n );
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces every segment with a copy whose endpoints are snapped to multiples of the
		/// tolerance, and drops copies that collapse to a point. The list instance itself is kept
		/// (cleared and refilled), so callers holding it see the result.
		/// </summary>
		private static void RoundToTolerance( IList<DSegment2D> route, double tolerance )
		{
			List<DSegment2D> roundedRoute = new List<DSegment2D>();
			foreach( DSegment2D seg in route )
			{
				DSegment2D roundedSeg = RoundToTolerance( seg, tolerance );
				if( roundedSeg.P1 != roundedSeg.P2 )
				{
					//do not duplicate, may be deleted soon
					roundedRoute.Add( roundedSeg );
				}
				
			}
			route.Clear();
			foreach( DSegment2D seg in roundedRoute )
			{
				route.Add( seg );
			}
		}

		/// <summary>
		/// Arcs keep their Bulge while their endpoints move, so the curvature is unchanged but the
		/// chord may shift slightly.
		/// </summary>
		private static DSegment2D RoundToTolerance( DSegment2D segment, double tolerance )
		{
			DArc2D arc = segment as DArc2D;
			if( arc != null )
			{
				return new DArc2D(
					new DPoint2D( RoundToTolerance( arc.P1.X, tolerance ), RoundToTolerance( arc.P1.Y, tolerance ) ),
					new DPoint2D( RoundToTolerance( arc.P2.X, tolerance ), RoundToTolerance( arc.P2.Y, tolerance ) ),
					arc.Bulge );
			}
			return new DLine2D(
				new DPoint2D( RoundToTolerance( segment.P1.X, tolerance ), RoundToTolerance( segment.P1.Y, tolerance ) ),
				new DPoint2D( RoundToTolerance( segment.P2.X, tolerance ), RoundToTolerance( segment.P2.Y, tolerance ) ) );
		}

		/// <summary>
		/// Rounds to the nearest multiple of the tolerance: 1.23456 with tolerance 0.001 gives 1235
		/// × 0.001 ≈ 1.235. Math.Round's default rounds exact halves to the even neighbour. An
		/// infinite or NaN result, such as from a zero tolerance, returns the value unchanged.
		/// </summary>
		private static double RoundToTolerance( double value, double tolerance )
		{
			try
			{
				double quotient = value / tolerance;
				double rounded = Math.Round( quotient );
				double result = rounded * tolerance;
				if( Double.IsInfinity( result ) || Double.IsNaN( result ) )
				{
					return value;
				}
				return result;
			}
			catch( OverflowException )
			{
				//DSegment values too high to round
				return value;
			}
		}

		/// <summary>
		/// Chooses the normal corner only when both shifted segments exist and have length.
		/// Otherwise the oversized corner, which rebuilds the missing end from the original
		/// segment, is used.
		/// </summary>
		private static void AddCorner( double tolerance, double gapSize, IList<DSegment2D> route, DSegment2D s1, DSegment2D sh1, DSegment2D s2, DSegment2D sh2, bool sharpCorners, double? extentionLength,
		                             bool isOutsideShape, IList<IList<DSegment2D>> exclusionZones )
		{
			if( sh1 != null && sh2 != null && Methods.Length2D( sh1 ) > 0 && Methods.Length2D( sh2 ) > 0 )
			{
				AddNormalCorner( tolerance, gapSize, route, s1, sh1, s2, sh2, sharpCorners, extentionLength, isOutsideShape, exclusionZones );
				return;
			}
			AddOversizedCorner( tolerance, gapSize, route, s1, sh1, s2, sh2, sharpCorners, extentionLength );
		}

		/// <summary>
		/// Builds a corner arc centred on the original join s2.P1. A missing or zero-length shifted
		/// segment is replaced by PivotPoint, a point gapSize away from both ends of its original
		/// segment. The arc is used only when its included angle is negative, its Bulge lies in
		/// [−1, 1] and is not NaN, and its ends are more than tolerance/2 apart.
		/// </summary>
		private static void AddOversizedCorner( double tolerance, double gapSize, IList<DSegment2D> route, DSegment2D s1, DSegment2D sh1, DSegment2D s2, DSegment2D sh2, bool sharpCorners, double? extentionLength )
		{
			DArc2D corner;
			if( sh1 == null || Methods.Length2D( sh1 ) == 0 )
			{
				DPoint2D centre = PivotPoint( s1, gapSize );
				if( sh2 == null || Methods.Length2D( sh2 ) == 0 )
				{
					corner = new DArc2D( s2.P1, centre, PivotPoint( s2, gapSize ), false );
				}
				else
				{
					corner = new DArc2D( s2.P1, centre, sh2.P1, false );
				}
			}
			else
			{
				corner = new DArc2D( s2.P1, sh1.P2, PivotPoint( s2, gapSize ), false );
			}
			if( corner.IncludedAngleInDegrees < 0 && corner.Bulge >= -1 && corner.Bulge <= 1 && !double.IsNaN( corner.Bulge ) && !corner.P1.IsWithinDistance( corner.P2, tolerance / 2 ) )
			{
				if( sharpCorners )
				{
					if( extentionLength != null )
					{
						// Sharp variant: instead of the arc, a line of extentionLength leaves each
						// arc end at right angles to its radius from the join, and the two lines
						// are clipped where they meet. With no extension length, nothing is added.
						Vector2D centre = corner.P1.ToVector2D();
						Vector2D displacement = centre.Minus( s2.P1.ToVector2D() ).Normalized();
						Vector2D normal = displacement.RotateNeg90();
						Vector2D offset = normal.Times( (double)extentionLength );
						DLine2D extention1 = new DLine2D( corner.P1, new DPoint2D( corner.P1.ToVector2D().Plus( offset ) ) );
						normal = corner.P2.ToVector2D().Minus( s2.P1.ToVector2D() ).Normalized().Rotate90();
						offset = normal.Times( (double)extentionLength );
						DLine2D extention2 = new DLine2D( new DPoint2D( corner.P2.ToVector2D().Plus( offset ) ), corner.P2 );
						route.Add( extention1 );
						DPoint2D intersection = Intersections.Intersect( extention1, extention2 );
						if( intersection != null )
						{
							extention1.P2 = intersection;
							extention2.P1 = intersection;
						}
						else
						{
							// When the lines do not meet, a connecting line is added only if the
							// second line runs against the first line's rotated direction
							// (negative dot product).
							Vector2D tangent1 = extention1.P2.ToVector2D().Minus( extention1.P1.ToVector2D() ).Rotate90();
							if( tangent1.Dot( extention2.P2.ToVector2D().Minus( extention2.P1.ToVector2D() ) ) < 0 )
							{
								route.Add( new DLine2D( extention1.P2, extention2.P1 ) );
							}
						}
						route.Add( extention2 );
					}
				}
				else
				{
					route.Add( corner );
				}
			}
		}

		private static DPoint2D PivotPoint( DSegment2D segment, double distance )
		{
			Vector2D v1 = segment.P1.ToVector2D();
			Vector2D v2 = segment.P2.ToVector2D();
			Vector2D mid = v1.Plus( v2 ).Times( 0.5 );
			Vector2D tangent = v2.Minus( v1 );
			Vector2D normal = tangent.Normalized().Rotate90();
			double h = tangent.Length / 2;
			// Point on the left normal through the chord midpoint at distance sqrt(d² − h²).
			// Example: chord 6, distance 5 gives h = 3 and an offset of 4. A distance shorter than
			// half the chord gives NaN coordinates.
			double v = Math.Sqrt( ( distance * distance ) - ( h * h ) );
			return new DPoint2D( mid.Plus( normal.Times( v ) ) );
		}

		/// <summary>
		/// Joins two shifted segments, in order: snap ends that already meet within tolerance, cut
		/// at a single crossing, or handle a double crossing. Next come near-touches, then sharp
		/// extension lines with exclusion zones, and finally a round arc about s2.P1 for ordinary
		/// corners. sh1 is already in the route, so its end may be moved here.
		/// </summary>
		private static void AddNormalCorner( double tolerance, double gapSize, IList<DSegment2D> route, DSegment2D s1, DSegment2D sh1, DSegment2D s2, DSegment2D sh2, bool sharpCorners,
		                                   double? extentionLength, bool isOutsideShape, IList<IList<DSegment2D>> exclusionZones )
		{
			if( sh1.P2.IsWithinDistance( sh2.P1, tolerance ) )
			{
				sh1.P2 = sh2.P1;
				return;
			}
			IList<DPoint2D> intersections = Intersections.Intersect( sh1, sh2 );
			// Two crossings: both segments are cut at the crossing nearer sh1's start. The two
			// pieces between the crossings are added as a closed sliver for later clean-up to
			// remove.
			if( intersections.Count == 2 )
			{
				double t;
				double outer1;
				double outer2;
				Methods.FindNearestPoint2D( sh1, intersections[0], out t, out outer1 );
				Methods.FindNearestPoint2D( sh1, intersections[1], out t, out outer2 );
				DPoint2D outer;
				DPoint2D inner;
				if( outer1 < outer2 )
				{
					outer = intersections[0];
					inner = intersections[1];
				}
				else
				{
					double temp = outer1;
					outer1 = outer2;
					outer2 = temp;
					outer = intersections[1];
					inner = intersections[0];
				}
				route.Add( Methods.GetRemainderAfter( Methods.GetUntil( sh1, outer2 ), outer1 ) );
				Methods.FindNearestPoint2D( sh2, inner, out t, out outer1 );
				Methods.FindNearestPoint2D( sh2, outer, out t, out outer2 );
				route.Add( Methods.GetRemainderAfter( Methods.GetUntil( sh2, outer2 ), outer1 ) );
				sh1.P2 = outer;
				sh2.P1 = outer;
				return;
			}
			if( intersections.Count == 1 )
			{
				DPoint2D intersection = intersections[0];
				sh1.P2 = intersection;
				sh2.P1 = intersection;
				return;
			}
			if( Methods.MinDistance2D( sh1, sh2.P1 ) < tolerance )
			{
				sh1.P2 = sh2.P1;
				return;
			}
			if( Methods.MinDistance2D( sh2, sh1.P2 ) < tolerance )
			{
				sh2.P1 = sh1.P2;
				return;
			}
			// Sharp corners with no extension length add nothing, which leaves a gap for later
			// steps.
			if( sharpCorners )
			{
				if( extentionLength != null )
				{
					// Straight segments are lengthened by moving their endpoint to the extension's
					// far end. Arc segments keep their shape and get the extension line added as a
					// separate segment.
					DLine2D extention1 = Extention2( sh1, (double)extentionLength );
					DLine2D extention2 = Extention1( sh2, (double)extentionLength );
					bool sh2IsLine = sh2 is DLine2D;
					if( extention1 != null )
					{
						bool sh1IsLine = sh1 is DLine2D;
						if( !sh1IsLine )
						{
							route.Add( extention1 );
						}
						if( extention2 != null )
						{
							DPoint2D intersection = Intersections.Intersect( extention1, extention2 );
							// The extensions cross: both are clipped there, and the triangle
							// formed by the two clipped extensions and a closing line becomes an
							// exclusion zone.
							if( intersection != null )
							{
								//there was no corner
								extention1.P2 = intersection;
								extention2.P1 = intersection;
								List<DSegment2D> one = new List<DSegment2D>();
								one.Add( DSegment2D.Duplicate( extention1 ) );
								one.Add( DSegment2D.Duplicate( extention2 ) );
								one.Add( new DLine2D( extention2.P2, extention1.P1 ) );
								exclusionZones.Add( one );
							}
							else
							{
								// The extensions nearly touch: the nearer endpoint is snapped onto
								// the other line, so the corner closes without a crossing, and a
								// triangular exclusion zone is recorded.
								if( Methods.MinDistance2D( extention1, extention2 ) < tolerance )
								{
									double dist = Methods.MinDistance2D( extention1, extention2.P1 );
									if( dist < tolerance )
									{
										//there was no corner
										if( Methods.MinDistance2D( extention2, extention1.P2 ) < dist )
										{
											extention2 = new DLine2D( extention1.P2, extention2.P2 );
											if( sh1IsLine )
											{
												sh1.P2 = extention1.P2;
											}
											route.Add( extention2 );
											List<DSegment2D> exlusionZone = new List<DSegment2D>();
											exlusionZone.Add( DSegment2D.Duplicate( extention1 ) );
											exlusionZone.Add( DSegment2D.Duplicate( extention2 ) );
											exlusionZone.Add( new DLine2D( extention2.P2, extention1.P1 ) );
											exclusionZones.Add( exlusionZone );
											return;
										}
										else
										{
											extention1 = new DLine2D( extention1.P1, extention2.P1 );
											if( !sh1IsLine )
											{
												route.RemoveAt( route.Count - 1 );
											}
											route.Add( extention1 );
											if( sh2IsLine )
											{
												sh2.P1 = extention2.P1;
											}
											else
											{
												route.Add( extention2 );
											}
											List<DSegment2D> exlusionZone = new List<DSegment2D>();
											exlusionZone.Add( DSegment2D.Duplicate( extention1 ) );
											exlusionZone.Add( DSegment2D.Duplicate( extention2 ) );
											exlusionZone.Add( new DLine2D( extention2.P2, extention1.P1 ) );
											exclusionZones.Add( exlusionZone );
											return;
										}
									}
									else if( Methods.MinDistance2D( extention2, extention1.P2 ) < dist )
									{
										//there was no corner
										extention2 = new DLine2D( extention1.P2, extention2.P2 );
										if( sh1IsLine )
										{
											sh1.P2 = extention1.P2;
										}
										route.Add( extention2 );
										List<DSegment2D> exlusionZone = new List<DSegment2D>();
										exlusionZone.Add( DSegment2D.Duplicate( extention1 ) );
										exlusionZone.Add( DSegment2D.Duplicate( extention2 ) );
										exlusionZone.Add( new DLine2D( extention2.P2, extention1.P1 ) );
										exclusionZones.Add( exlusionZone );
										return;
									}
									else
									{
										// Neither end is near the other line. The two extensions
										// are replaced by one straight line from the first
										// extension's start to the second's end, and no zone is
										// recorded.
										if( !sh1IsLine )
										{
											route.RemoveAt( route.Count - 1 );
										}
										route.Add( new DLine2D( extention1.P1, extention2.P2 ) );
										return;
									}
								}
								else
								{
									Vector2D d1 = extention1.Displacement;
									Vector2D e1 = d1.Rotate90();
									Vector2D d2 = extention2.Displacement;
									// The extensions miss each other by more than tolerance. When
									// they diverge and each end lies beyond the other line, a
									// bridging line is added and a four-sided exclusion zone is
									// recorded.
									if (e1.Dot(d2) <= 0)
									{
										Vector2D e2 = d2.Rotate90();
										if (e1.Dot(extention1.P2.ToVector2D()) >
											e1.Dot(extention2.P1.ToVector2D()) &&
											e2.Dot(extention2.P1.ToVector2D()) >
											e2.Dot(extention1.P2.ToVector2D()))
										{
											route.Add(new DLine2D(extention1.P2, extention2.P1));
											List<DSegment2D> exlusionZone = new List<DSegment2D>();
											exlusionZone.Add(DSegment2D.Duplicate(extention1));
											exlusionZone.Add(DSegment2D.Duplicate(route[route.Count - 1]));
											exlusionZone.Add(DSegment2D.Duplicate(extention2));
											exlusionZone.Add(new DLine2D(extention2.P2, extention1.P1));
											exclusionZones.Add(exlusionZone);
										}
									}
								}
							}
							if( sh2IsLine )
							{
								sh2.P1 = extention2.P1;
							}
							else
							{
								route.Add( extention2 );
							}
						}
						if( sh1IsLine )
						{
							sh1.P2 = extention1.P2;
						}
					}
					else if( extention2 != null )
					{
						if( sh2IsLine )
						{
							sh2.P1 = extention2.P1;
						}
						else
						{
							route.Add( extention2 );
						}
					}
				}
			}
			else
			{
				// Ordinary round corner centred on the original join, added only when it turns
				// through at most 180 degrees.
				DArc2D corner = new DArc2D( s2.P1, sh1.P2, sh2.P1, false );
				if( Math.Abs( corner.IncludedAngleInDegrees ) <= 180 )
				{
					route.Add( corner );
				}
			}
		}

		/// <summary>
		/// A line of length extentionLength ending at the segment's start, beginning at P1 plus
		/// Tangent1 times the length. Returns null for a null segment.
		/// </summary>
		public static DLine2D Extention1( DSegment2D segment, double extentionLength )
		{
			if( segment == null )
			{
				return null;
			}
			Vector2D P1 = segment.P1.ToVector2D();
			return new DLine2D( new DPoint2D( P1.Plus( segment.Tangent1().Times( extentionLength ) ) ), segment.P1 );
		}

		/// <summary>
		/// A line of length extentionLength starting at the segment's end and running along
		/// Tangent2. Returns null for a null segment.
		/// </summary>
		public static DLine2D Extention2( DSegment2D segment, double extentionLength )
		{
			if( segment == null )
			{
				return null;
			}
			DPoint2D P2 = segment.P2;
			Vector2D P2vec = segment.P2.ToVector2D();

			return new DLine2D( P2, new DPoint2D( P2vec.Plus( segment.Tangent2().Times( extentionLength ) ) ) );
		}

		/// <summary>
		/// Returns false for an empty list, or when any consecutive join is more than tolerance
		/// apart. Closed outlines must also return to their start within tolerance, including a
		/// single segment. A single open segment always passes.
		/// </summary>
		private static bool VerifyElements( IList<DSegment2D> elements, bool isOpenPath, double tolerance )
		{
			switch( elements.Count )
			{
				case 0:
					return false;
				case 1:
					return isOpenPath || elements[0].P1.IsWithinDistance( elements[0].P2, tolerance );
			}
			IEnumerator<DSegment2D> iterator = elements.GetEnumerator();
			iterator.MoveNext();
			DSegment2D previous = iterator.Current;
			while( iterator.MoveNext() )
			{
				DSegment2D next = iterator.Current;
				if( !previous.P2.IsWithinDistance( next.P1, tolerance ) )
				{
					return false;
				}
				previous = next;
			}
			return isOpenPath || elements[0].P1.IsWithinDistance( previous.P2, tolerance );
		}

		/// <summary>
		/// Moves a line by gapSize along its left normal. Example: (0,0)-(4,0) with gapSize 1
		/// becomes (0,1)-(4,1). Arcs keep their centre and angles: a positive included angle
		/// shrinks the radius by gapSize and a negative one grows it. Returns null when the shrink
		/// would reach or pass the centre.
		/// </summary>
		private static DSegment2D Shift( DSegment2D element, double gapSize )
		{
			if( element is DLine2D )
			{
				DLine2D line = (DLine2D)element;
				double dx = line.P2.X - line.P1.X;
				double dy = line.P2.Y - line.P1.Y;
				double len = Math.Sqrt( dx*dx + dy*dy );
				double scale = gapSize/len;
				double offsetX = -dy*scale;
				double offsetY = dx*scale;

				return new DLine2D( line.P1.X + offsetX, line.P1.Y + offsetY, line.P2.X + offsetX, line.P2.Y + offsetY );
			}
			DArc2D arc = (DArc2D)element;
			double r = arc.Radius;
			double theta = arc.IncludedAngleInRadians;
			if( theta > 0 )
			{
				//external arc
				if( gapSize >= r )
				{
					//this turns a very large external arc into an internal arc
					//Since this will change the 'wind' of the arc, we will refuse.
					//This may not be the best answer.
					return null;
				}
				gapSize = -gapSize;
			}
			return new DArc2D( arc.Centre, arc.Radius + gapSize, arc.StartAngleInRadians, theta );
		}

		/// <summary>
		/// Splits a segment at p and snaps both halves to the tolerance grid. The line branch works
		/// on new DLine2D objects, while the arc branch sets P2 on the arc passed in.
		/// </summary>
		private static SegmentPair Divide( DSegment2D s, DPoint2D p, double tolerance )
		{
			SegmentPair pair = new SegmentPair();
			if( s is DLine2D )
			{
				DLine2D old = new DLine2D( (DLine2D)s );
				DLine2D next = new DLine2D( old );
				old.P2 = p;
				next.P1 = p;
				pair.a = RoundToTolerance( old, tolerance );
				pair.b = RoundToTolerance( next, tolerance );
				return pair;
			}
			DArc2D old2 = (DArc2D)s;
			DArc2D next2 = new DArc2D( old2 );
			old2.P2 = p;
			next2.P1 = p;
			pair.a = RoundToTolerance( old2, tolerance );
			pair.b = RoundToTolerance( next2, tolerance );
			return pair;
		}

		/// <summary>
		/// Result of Divide: a runs from the original start to the split point, b from the split
		/// point to the original end.
		/// </summary>
		private class SegmentPair
		{
			public DSegment2D a;
			public DSegment2D b;
		}

		/// <summary>
		/// This class is used by AddSharpKnifeInsideCorners only to retain references to the original line segment representing the
		/// part to cut.  It allows calculation of the angles for all segments without changing the original segment so that the
		/// "bend" detection algorithm continues to work properly.
		/// </summary>
		private class DSegmentModified
		{
			/// <summary>
			/// Position of the wrapped segment in the normalized path; corner and bending indices
			/// refer to these positions.
			/// </summary>
			public int originalIndex;
			/// <summary>
			/// Set when a trailing extension was inserted at path[0], so the rebuild places lift
			/// bridges around that join.
			/// </summary>
			public bool addFirstSegment;
			/// <summary>
			/// Set when a leading extension was appended at the end of path, so the rebuild places
			/// lift bridges there.
			/// </summary>
			public bool addLastSegment;
			/// <summary>
			/// What remains of the original segment after corner trimming, plus any extension
			/// lines. It can end up empty.
			/// </summary>
			public List<DSegment2D> path = new List<DSegment2D>();
		}

		/// <summary>
		/// Finds the knife corners in a route by turn angle, trims leadingOffset of path before
		/// each corner and trailingOffset after it, and adds one-unit extension lines where there
		/// is too little path to trim. The caller's path is rewritten, and lift bridges are
		/// returned that straddle the joins with those extensions.
		/// </summary>
		public static void AddSharpKnifeInsideCorners( IList<DSegment2D> path, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, double leadingOffset, double trailingOffset, double minCornerAngleDegrees, double tolerance, bool isReverseDirection, bool isVCut, bool isVCutFirstPass, out IList<SettingsData.Bridge> forcedLifts )
		{
			forcedLifts = new List<SettingsData.Bridge>();
			if( leadingOffset == 0 && trailingOffset == 0 )
			{
				return;
			}

			// The normalized result is copied back into the caller's list, so the route held in
			// the SegmentPath is updated in place.
			IList<DSegment2D> updatedPath = NormalizePath( path, isOpenPath, tolerance );
			if( updatedPath.Count == 0 )
			{
				return;	// invalid path? zero length or something
			}
			path.Clear();
			foreach( DSegment2D segment in updatedPath )
			{
				path.Add( segment );
			}

			if( isVCut )
			{
				// For V-cuts the flag becomes true exactly when it equals isVCutFirstPass.
				// Example: reverse false gives false on the first pass and true on the second, so
				// the two passes run opposite ways.
				isReverseDirection = isReverseDirection == isVCutFirstPass;
			}
			

			// Example: the default 0.5 degrees is about 0.0087 radians.
			double minCornerAngleRadians = minCornerAngleDegrees / 180 * Math.PI;

			// Find the sharp corners in the current cutter path and add toolpaths around the applicable corners
			List<int> cornerIndicies = new List<int>();
			List<int> bendingIndicies = new List<int>();
			List<DPoint2D> cornerPoints = new List<DPoint2D>();

			if( !isOpenPath )
			{
				if( isVCut && !isVCutFirstPass )
				{
					// The closing join between the last and first segments is recorded as index 0.
					// For the second V-cut pass, a positive turn beyond the limit is a knife
					// corner and a negative one only a bend; other closed cuts use the opposite
					// signs.
					var angle = Math.PI - DPoint2D.AngleRadians( path[path.Count - 1].Tangent2().Negate(), Vector2D.Zero, path[0].Tangent1().Negate() );
					if( angle > minCornerAngleRadians )
					{
						cornerIndicies.Add( 0 );
						cornerPoints.Add( path[0].P1 );
						bendingIndicies.Add( 0 );
					}
					else if( angle < -minCornerAngleRadians )
					{
						bendingIndicies.Add( 0 );
					}
				}
				else
				{
					var angle = Math.PI - DPoint2D.AngleRadians( path[path.Count - 1].Tangent2().Negate(), Vector2D.Zero, path[0].Tangent1().Negate() );
					if( angle < -minCornerAngleRadians )
					{
						cornerIndicies.Add( 0 );
						cornerPoints.Add( path[0].P1 );
						bendingIndicies.Add( 0 );
					}
					else if( angle > minCornerAngleRadians )
					{
						bendingIndicies.Add( 0 );
					}
				}
			}
			for( int n = 1; n < path.Count; n++ )
			{
				double d1, d2, d3;
				// Open paths treat a turn of either sign beyond the limit as a corner, and never
				// check index 0.
				if( isOpenPath )
				{
					d1 = Math.PI - DPoint2D.AngleRadians( path[n - 1].Tangent2().Negate(), Vector2D.Zero, path[n].Tangent1().Negate() );
					if( d1 > minCornerAngleRadians || d1 < -minCornerAngleRadians )
					{
						cornerIndicies.Add( n );
						cornerPoints.Add( path[n].P1 );
						bendingIndicies.Add( n );
					}
				}
				else if( isVCut && !isVCutFirstPass )
				{
					d2 = Math.PI - DPoint2D.AngleRadians( path[n - 1].Tangent2().Negate(), Vector2D.Zero, path[n].Tangent1().Negate() );
					if( d2 > minCornerAngleRadians )
					{
						cornerIndicies.Add( n );
						cornerPoints.Add( path[n].P1 );
						bendingIndicies.Add( n );
					}
					else if( d2 < -minCornerAngleRadians )
					{
						bendingIndicies.Add( n );
					}
				}
				else
				{
					d3 = Math.PI - DPoint2D.AngleRadians( path[n - 1].Tangent2().Negate(), Vector2D.Zero, path[n].Tangent1().Negate() );
					if( d3 < -minCornerAngleRadians )
					{
						cornerIndicies.Add( n );
						cornerPoints.Add( path[n].P1 );
						bendingIndicies.Add( n );
					}
					else if( d3 > minCornerAngleRadians )
					{
						bendingIndicies.Add( n );
					}
				}
			}

			// Use List class to populate DSegmentModified objects.  Since we are removing segments three times we cannot
			// make the original call to path.RemoveAt() every time the segment is removed because the localIndex modification
			// will snowball.
			List<DSegmentModified> pathToModify = new List<DSegmentModified>();
			int originalIndex = 0;
			DSegmentModified dmTemp;
			foreach( DSegment2D segment in path )
			{
				dmTemp = new DSegmentModified();
				dmTemp.originalIndex = originalIndex++;
				dmTemp.path.Add( segment );
				pathToModify.Add( dmTemp );
			}

			// Corners are processed in path order, and each works on the wrappers as already
			// trimmed by earlier corners.
			for( int n = 0; n < cornerPoints.Count; ++n )
			{
				AddKnifeCorner( cornerIndicies[n], cornerPoints[n], leadingOffset, trailingOffset, pathToModify, path, isOutsideShape, isOpenPath, bendingIndicies, tolerance, isReverseDirection, isVCut, isVCutFirstPass );
			}
			
			// Create a new path from the DSegmentModified objects now that the segment removal is complete
			path.Clear();
			// Rebuilds the path from the wrappers. Each bridge is tolerance/10 long and starts
			// tolerance/20 before a segment's end, so it straddles the join. Example: tolerance
			// 0.01 gives a 0.001 bridge from 0.0005 before the end.
			SettingsData.Bridge lastLift = null;
			foreach( DSegmentModified dm in pathToModify )
			{
				if( dm.addFirstSegment )
				{
					int pathLength = path.Count;
					// When the extension is the first segment of the rebuilt path, there is no
					// earlier segment yet. The bridge is deferred and later placed on the path's
					// final segment, which precedes it around the loop.
					if( pathLength == 0 )
					{
						lastLift = new SettingsData.Bridge();
						lastLift.Is2D = true;
						lastLift.Length = tolerance / 10;
					}
					else
					{
						SettingsData.Bridge lift;
						lift = new SettingsData.Bridge();
						lift.Is2D = true;
						lift.Length = tolerance / 10;
						lift.Segment = pathLength - 1;
						lift.StartPosition = ( Methods.Length2D( path[pathLength - 1] )) - tolerance/20;
						forcedLifts.Add( lift );
					}
					SettingsData.Bridge temp = new SettingsData.Bridge();
					temp.Is2D = true;
					temp.Length = tolerance / 10;
					temp.Segment = pathLength;
					temp.StartPosition = ( Methods.Length2D( dm.path[0] )) - tolerance/20;
					forcedLifts.Add( temp );
				}
				foreach( DSegment2D segment in dm.path )
				{
					path.Add( segment );
				}
				if( dm.addLastSegment )
				{
					// Index of the extension just appended; the bridge before it goes on the
					// segment at pathLength − 1.
					int pathLength = path.Count - 1;
					if( pathLength == 0 )
					{
						lastLift = new SettingsData.Bridge();
						lastLift.Is2D = true;
						lastLift.Length = tolerance / 10;
					}
					else
					{
						SettingsData.Bridge lift;
						lift = new SettingsData.Bridge();
						lift.Is2D = true;
						lift.Length = tolerance / 10;
						lift.Segment = pathLength - 1;
						lift.StartPosition = ( Methods.Length2D( path[pathLength - 1] )) - tolerance/20;
						forcedLifts.Add( lift );
					}
					SettingsData.Bridge temp = new SettingsData.Bridge();
					temp.Is2D = true;
					temp.Length = tolerance / 10;
					temp.Segment = pathLength;
					temp.StartPosition = ( Methods.Length2D( path[pathLength] ) ) - tolerance/20;
					forcedLifts.Add( temp );
				}
			}
			// Only one deferred bridge is kept, since a later deferral replaces an earlier one. It
			// goes on the last segment of the finished path.
			if( lastLift != null )
			{
				lastLift.Segment = path.Count - 1;
				lastLift.StartPosition = ( Methods.Length2D( path[path.Count - 1] ) )-tolerance/20;
				forcedLifts.Add( lastLift );
			}
		}

		/// <summary>
		/// Handles one corner. Walking backwards from the corner, it removes leadingOffset of path;
		/// walking forwards, trailingOffset. Walks wrap around the wrappers and stop at bending
		/// joins, gaps or empty wrappers. If less than offset + 1 of joined path is available, a
		/// one-unit extension line is placed actualTrailingOffset from the corner along the
		/// original segment's tangent instead.
		/// </summary>
		private static void AddKnifeCorner(int index, DPoint2D cornerPoint, double leadingOffset, double trailingOffset, List<DSegmentModified> pathToModify, IList<DSegment2D> originalPath, bool isOutsideShape, bool isOpenPath, List<int> bendingIndicies, double tolerance, bool isReverseDirection, bool isVCut, bool isVCutFirstPass)
		{
			if( isOpenPath &&
				index == 0 )
			{
				// Open paths have no segment before the first join, so index 0 is never handled.
				return;
			}
			double actualTrailingOffset;
			if( isVCut && !isVCutFirstPass )
			{
				// The second V-cut pass uses the leading offset to place its extension lines.
				actualTrailingOffset = leadingOffset;
			}
			else
			{
				actualTrailingOffset = trailingOffset;
			}

			// actualTrailingOffset was captured before this swap, so extension placement is
			// unaffected by the direction.
			if( isReverseDirection )
			{
				double temp = leadingOffset;
				leadingOffset = trailingOffset;
				trailingOffset = temp;	// Swap leading/trailing offset definitions
			}


			int lastIndex = 0, tempIndex, segmentIndex;
			double lastLength, tempLength;
			if( leadingOffset != 0 )
			{
				// The wrapper of the segment ending at the corner; index 0 wraps to the last
				// wrapper.
				lastIndex = (index == 0) ? pathToModify.Count - 1 : index - 1;
				segmentIndex = pathToModify[lastIndex].path.Count - 1;
				// An empty wrapper, or one whose last piece no longer ends at the corner because
				// an earlier corner trimmed it, gets no trimming. Closed paths may still get the
				// extension line.
				if( segmentIndex < 0 ||
					pathToModify[lastIndex].path[segmentIndex].P2 != cornerPoint )
				{
					// path is broken, don't add toolpath around corner
					if( !isOpenPath )
					{
						Vector2D tangent = originalPath[lastIndex].Tangent2();
						Vector2D cornerPointVec = originalPath[lastIndex].P2.ToVector2D();
						DLine2D leadingExtension;
						if( ( isReverseDirection && !isVCut ) || ( isVCut && !isVCutFirstPass ) )
						{
							leadingExtension =
								new DLine2D(
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ),
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) )
									);
						}
						else
						{
							leadingExtension =
								new DLine2D(
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) ),
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) )
									);
						}
						// The extension is kept only if its far end lies outside the outline for
						// outside cuts, or inside it for inside cuts.
						bool addLeadingExtension = isOutsideShape != Methods.IsWithin2D( originalPath, new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ) );
						if( addLeadingExtension )
						{
							pathToModify[lastIndex].path.Add( (DSegment2D)leadingExtension );
							pathToModify[lastIndex].addLastSegment = true;
						}
					}
				}
				else
				{
					lastLength = Methods.Length2D( pathToModify[lastIndex].path[segmentIndex] );
					DPoint2D compare = pathToModify[lastIndex].path[segmentIndex].P1;
					tempIndex = lastIndex;
					// Adds up the lengths of pieces that join end to start, going backwards, until
					// they reach leadingOffset + 1. The walk stops at the first piece of a wrapper
					// whose start is a bending join, at a gap, or at an empty wrapper.
					while( lastLength < leadingOffset + 1 )
					{
						if( segmentIndex == 0 && bendingIndicies.Contains( tempIndex ) )
						{
							break;
						}
						segmentIndex--;
						if( segmentIndex < 0 )
						{
							tempIndex--;
							if( tempIndex < 0 )
							{
								tempIndex = pathToModify.Count - 1;
							}
							// This is the only instance where a segment may get yanked after leadinOffset.  If this continues to be a problem
							// add checks to find another segment to splice.
							if( pathToModify[tempIndex].path.Count == 0 )
							{
								break;
							}
							segmentIndex = pathToModify[tempIndex].path.Count - 1;
						}
						if( pathToModify[tempIndex].path[segmentIndex].P2 != compare )
						{
							break;
						}
						lastLength += Methods.Length2D( pathToModify[tempIndex].path[segmentIndex] );
						compare = pathToModify[tempIndex].path[segmentIndex].P1;
					}
					if( lastLength < leadingOffset + 1 )
					{
						DLine2D leadingExtension;
						bool addLeadingExtension;
						if( isOpenPath )
						{
							addLeadingExtension = false;
							leadingExtension = null;
						}
						else
						{
							Vector2D tangent = originalPath[lastIndex].Tangent2();
							Vector2D cornerPointVec = originalPath[lastIndex].P2.ToVector2D();
							if( ( isReverseDirection && !isVCut ) || ( isVCut && !isVCutFirstPass ) )
							{
								leadingExtension =
									new DLine2D(
										new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ),
										new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) )
										);
							}
							else
							{
								leadingExtension =
									new DLine2D(
										new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) ),
										new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) )
										);
							}
							addLeadingExtension = isOutsideShape != Methods.IsWithin2D( originalPath, new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ) );
						}
						DSegment2D nextToGetSmallSegment = pathToModify[lastIndex].path[pathToModify[lastIndex].path.Count - 1];
						// If the extension will be added and the last piece is a line at least as
						// long as the whole run, the entire run is removed. Otherwise removal is
						// capped at leadingOffset.
						if( !addLeadingExtension || nextToGetSmallSegment is DArc2D || Methods.Length2D( nextToGetSmallSegment ) < lastLength )
						{
							lastLength = Math.Min( lastLength, leadingOffset );
						}
						tempIndex = lastIndex;
						segmentIndex = pathToModify[lastIndex].path.Count - 1;
						// Trims from the corner backwards. Example: a 5-long piece with 2 to
						// remove keeps its first 3; pieces shorter than what remains are dropped
						// whole and the walk moves on.
						while( lastLength > 0 )
						{
							tempLength = Methods.Length2D( pathToModify[tempIndex].path[segmentIndex] );
							if( tempLength > lastLength + tolerance )
							{
								pathToModify[tempIndex].path[segmentIndex] = Methods.GetUntil( pathToModify[tempIndex].path[segmentIndex], tempLength - lastLength );
								break;
							}
							if( tempLength < lastLength )
							{
								pathToModify[tempIndex].path.RemoveAt( segmentIndex );
								lastLength -= tempLength;
								segmentIndex--;
								if( segmentIndex < 0 )
								{
									tempIndex--;
									if( tempIndex < 0 )
									{
										tempIndex = pathToModify.Count - 1;
									}
									if( pathToModify[tempIndex].path.Count == 0 )
									{
										break;
									}
									segmentIndex = pathToModify[tempIndex].path.Count - 1;
								}
							}
							else
							{
								pathToModify[tempIndex].path.RemoveAt( segmentIndex );
								break;
							}
						}
						if( addLeadingExtension )
						{
							pathToModify[lastIndex].path.Add( (DSegment2D)leadingExtension );
							pathToModify[lastIndex].addLastSegment = true;
						}
					}
					else
					{
						// Enough path is available: exactly leadingOffset is removed. A piece
						// within tolerance of the remaining offset is dropped whole rather than
						// cut into a sliver.
						tempIndex = lastIndex;
						segmentIndex = pathToModify[lastIndex].path.Count - 1;
						while( leadingOffset > 0 )
						{
							double segmentLength = Methods.Length2D( pathToModify[tempIndex].path[segmentIndex] );
							if( segmentLength > leadingOffset + tolerance )
							{
								pathToModify[tempIndex].path[segmentIndex] = Methods.GetUntil( pathToModify[tempIndex].path[segmentIndex], segmentLength - leadingOffset );
								break;
							}
							else if( segmentLength < leadingOffset - tolerance )
							{
								pathToModify[tempIndex].path.RemoveAt( segmentIndex );
								leadingOffset -= segmentLength;
								segmentIndex--;
								if( segmentIndex < 0 )
								{
									tempIndex--;
									if( tempIndex < 0 )
									{
										tempIndex = pathToModify.Count - 1;
									}
									if( pathToModify[tempIndex].path.Count == 0 )
									{
										break;
									}
									segmentIndex = pathToModify[tempIndex].path.Count - 1;
								}
							}
							else
							{
								pathToModify[tempIndex].path.RemoveAt( segmentIndex );
								break;
							}
						}
					}
				}
			}
			// Trailing side: the same steps, walking forwards from the first piece of the segment
			// that starts at the corner.
			if( trailingOffset == 0 )
			{
				return;
			}
			// Broken start: this wrapper is empty, or its first piece no longer starts at the
			// corner.
			if( pathToModify[index].path.Count == 0 ||
				pathToModify[index].path[0].P1 != cornerPoint )
			{
				// path is broken, don't add toolpath around corner
				if( isOpenPath )
				{
					return;
				}
				Vector2D tangent = originalPath[index].Tangent1();
				Vector2D cornerPointVec = originalPath[index].P1.ToVector2D();
				DLine2D trailingExtension;
				if( ( isReverseDirection && !isVCut ) || ( isVCut && !isVCutFirstPass ) )
				{
					trailingExtension =
						new DLine2D(
							new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ),
							new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) )
							);
				}
				else
				{
					trailingExtension =
						new DLine2D(
							new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) ),
							new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) )
							);
				}
				bool addTrailingExtension;
				addTrailingExtension = isOutsideShape != Methods.IsWithin2D( originalPath, new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ) );
				if( addTrailingExtension )
				{
					pathToModify[index].path.Insert( 0, (DSegment2D)trailingExtension );
					pathToModify[index].addFirstSegment = true;
				}
			}
			else
			{
				lastLength = Methods.Length2D( pathToModify[index].path[0] );
				DPoint2D compare = pathToModify[index].path[0].P2;
				lastIndex = 0;
				tempIndex = index;
				while( lastLength < trailingOffset + 1 )
				{
					int modIndex = tempIndex + 1;
					if( modIndex == pathToModify.Count )
					{
						modIndex = 0;
					}
					// Joins are indexed by the segment that starts at them, so the bend test uses
					// the next wrapper's index while the walk is on the last piece of the current
					// one.
					if( lastIndex == pathToModify[tempIndex].path.Count - 1 && bendingIndicies.Contains( modIndex ) )
					{
						break;
					}
					lastIndex++;
					if( lastIndex == pathToModify[tempIndex].path.Count )
					{
						tempIndex++;
						if( tempIndex == pathToModify.Count )
						{
							tempIndex = 0;
						}
						// This is the only instance where a segment may get yanked after trailingOffset.  If this continues to be a problem
						// add checks to find another segment to splice.
						if( pathToModify[tempIndex].path.Count == 0 )
						{
							break;
						}
						lastIndex = 0;
					}
					if( pathToModify[tempIndex].path[lastIndex].P1 != compare )
					{
						break;
					}
					lastLength += Methods.Length2D( pathToModify[tempIndex].path[lastIndex] );
					compare = pathToModify[tempIndex].path[lastIndex].P2;
				}
				if( lastLength < trailingOffset + 1 )
				{
					DLine2D trailingExtension;
					bool addTrailingExtension;
					if( isOpenPath )
					{
						addTrailingExtension = false;
						trailingExtension = null;
					}
					else
					{
						Vector2D tangent = originalPath[index].Tangent1();
						Vector2D cornerPointVec = originalPath[index].P1.ToVector2D();
						if( ( isReverseDirection && !isVCut ) || ( isVCut && !isVCutFirstPass ) )
						{
							trailingExtension =
								new DLine2D(
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ),
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) )
									);
						}
						else
						{
							trailingExtension =
								new DLine2D(
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset ) ) ),
									new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) )
									);
						}
						addTrailingExtension = isOutsideShape != Methods.IsWithin2D( originalPath, new DPoint2D( cornerPointVec.Minus( tangent.Times( actualTrailingOffset + 1 ) ) ) );
					}
					tempIndex = index;
					lastIndex = 0;
					DSegment2D nextToGetSmallSegment = pathToModify[tempIndex].path[lastIndex];
					// The same rule as on the leading side: the whole run is removed when the
					// extension will be added and the first piece is a line at least that long;
					// otherwise removal is capped at trailingOffset.
					if( !addTrailingExtension || nextToGetSmallSegment is DArc2D || Methods.Length2D( nextToGetSmallSegment ) < lastLength )
					{
						lastLength = Math.Min( lastLength, trailingOffset );
					}
					while( lastLength > 0 )
					{
						tempLength = Methods.Length2D( pathToModify[tempIndex].path[lastIndex] );
						if( tempLength > lastLength + tolerance )
						{
							// GetRemainderAfter keeps the part beyond the removed length, so the
							// cut moves away from the corner.
							pathToModify[tempIndex].path[lastIndex] = Methods.GetRemainderAfter( pathToModify[tempIndex].path[lastIndex], lastLength );
							break;
						}
						if( tempLength < lastLength )
						{
							pathToModify[tempIndex].path.RemoveAt( lastIndex );
							lastLength -= tempLength;
							if( pathToModify[tempIndex].path.Count == 0 )
							{
								tempIndex++;
								if( tempIndex == pathToModify.Count )
								{
									tempIndex = 0;
								}
								// Cant remove from a zero length segment
								if( pathToModify[tempIndex].path.Count == 0 )
								{
									break;
								}
							}
						}
						else
						{
							pathToModify[tempIndex].path.RemoveAt( lastIndex );
							break;
						}
					}
					if( addTrailingExtension )
					{
						pathToModify[index].path.Insert( 0, (DSegment2D)trailingExtension );
						pathToModify[index].addFirstSegment = true;
					}
				}
				else
				{
					// Enough path is available: exactly trailingOffset is removed from the front.
					// A piece within tolerance of what remains is dropped whole.
					tempIndex = index;
					while( trailingOffset > 0 )
					{
						double segmentLength = Methods.Length2D( pathToModify[tempIndex].path[0] );
						if( segmentLength > trailingOffset + tolerance )
						{
							pathToModify[tempIndex].path[0] = Methods.GetRemainderAfter( pathToModify[tempIndex].path[0], trailingOffset );
							break;
						}
						else if( segmentLength < trailingOffset - tolerance )
						{
							pathToModify[tempIndex].path.RemoveAt( 0 );
							trailingOffset -= segmentLength;
							if( pathToModify[tempIndex].path.Count == 0 )
							{
								tempIndex++;
								if( tempIndex == pathToModify.Count )
								{
									tempIndex = 0;
								}
								// Cant remove from a zero length segment
								if( pathToModify[tempIndex].path.Count == 0 )
								{
									break;
								}
							}
						}
						else
						{
							pathToModify[tempIndex].path.RemoveAt( 0 );
							break;
						}
					}
				}
			}
		}
	}
}

/*
 * Rounds the joints of a closed path of line and arc segments with tangent arcs of a given radius.
 * ChamferPath copies the input and widens arcs that are tighter than the radius. It then sweeps
 * the joints repeatedly, including the joint from the last segment back to the first, until a
 * sweep changes nothing. RoundIntersection measures each joint's turn and leaves alone joints
 * whose fillet would stray from the corner by at most half the tolerance. Otherwise it replaces
 * the two segments with trimmed remainders and a fillet arc, using cut lengths from the *CutLength
 * helpers. When a segment is too short or an arc too tight, PointSegment anchors the fillet at a
 * far endpoint instead.
 */
using System;
using System.Collections.Generic;

namespace ArtGeometry {
    public static class Chamfer {

        /// <summary>
        /// Returns a new list built from duplicated segments, so the caller's list is not changed.
        /// A path of zero or one segment comes back empty.
        /// </summary>
        public static IList<DSegment2D> ChamferPath( IList<DSegment2D> path, double radius, double tolerance ) {
            var output = new List<DSegment2D>();
            foreach ( var segment in path ) {
                output.Add( LimitRadius( segment, radius ) );
            }
            bool changed;
            do {
                changed = false;
                // Inner joints are walked from the end backward. Replacing segments i and i+1 with
                // a run of another size then only shifts entries this pass has already visited.
                for ( int i = output.Count - 2; i >= 0; i-- ) {
                    changed |= RoundIntersection( output, i, radius, tolerance );
                }
                // The closing joint joins the last segment to path[0]. RoundIntersection appends
                // its replacement at the end of the list.
                if ( output.Count > 1 ) {
                    changed |= RoundIntersection( output, output.Count - 1, radius, tolerance );
                } else {
                    // A single segment has no joint to round, and the result is an empty list.
                    // Setting changed to false ends the loop.
                    output.Clear();
                    changed = false;
                }
                // Segments whose endpoints coincide are dropped, walking backward so a removal
                // does not skip the next entry. The sweep repeats as long as any joint in it was
                // rounded.
                for ( int i = output.Count - 1; i >= 0; i-- ) {
                    if ( output[i].P1 == output[i].P2 ) {
                        output.RemoveAt( i );
                    }
                }
            } while ( changed );
            return output;
        }

        /// <summary>
        /// Rounds the joint between path[index] and the following segment, wrapping to path[0] when
        /// index is the last entry. It returns false and leaves path untouched for a flat joint.
        /// Otherwise it removes both segments, puts their replacement in their place (or appends it
        /// for the wrapping joint) and returns true.
        /// </summary>
        private static bool RoundIntersection( List<DSegment2D> path, int index, double radius, double tolerance ) {
            DSegment2D seg1 = path[index];
            DSegment2D seg2;
            bool lastSeg = ( index == path.Count - 1 );
            if ( lastSeg ) {
                seg2 = path[0];
            } else {
                seg2 = path[index + 1];
            }
            // Below, theta serves as the signed turn at the joint, brought into the range -π to π.
            // A value near zero means the path barely bends there.
            double direction1 = seg1.Tangent2().Direction;
            double direction2 = seg2.Tangent1().Negate().Direction;
            double theta = direction2 - direction1;
            DArc2D arc1 = seg1 as DArc2D;
            DArc2D arc2 = seg2 as DArc2D;
            if ( theta > Math.PI ) {
                theta = theta - Math.PI*2;
            } else if ( theta < -Math.PI ) {
                theta = theta + Math.PI*2;
            } else if ( theta == Math.PI || theta == -Math.PI ) {
                double arcBulge1 = ( arc1 == null ) ? 0d : arc1.Bulge;
                double arcBulge2 = ( arc2 == null ) ? 0d : arc2.Bulge;
                if ( arcBulge1 >= 0 && arcBulge2 >= 0 ) {
                    theta = -Math.PI;
                } else if ( arcBulge1 <= 0 && arcBulge2 <= 0 ) {
                    theta = Math.PI;
                } else {
                    double arcRadius1 = ( arc1 == null ) ? double.PositiveInfinity : arc1.Radius;
                    double arcRadius2 = ( arc2 == null ) ? double.PositiveInfinity : arc2.Radius;
                    if ( ( arcBulge1 < 0 ) == ( arcRadius1 < arcRadius2 ) ) {
                        theta = -Math.PI;
                    } else {
                        theta = Math.PI;
                    }
                }
            }
            // A fillet at turn theta lies radius·(1/cos(theta/2) − 1) from the corner, and the
            // joint is kept when that is at most tolerance/2. For example, with tolerance 0.1 and
            // radius 1 the bound is 1/1.05 ≈ 0.952, so turns up to about 35.5° are left as they
            // are.
            if ( Math.Cos( theta / 2 ) >= 1 / ( tolerance / 2 / radius + 1 ) ) {
                return false;
            }
            // For the wrapping joint the first removal takes the last entry. index then equals the
            // new Count, so the second removal takes path[0].
            path.RemoveAt( index );
            path.RemoveAt( index == path.Count ? 0 : index );
            double cutLength1, cutLength2;
            IList<DSegment2D> cutSegment1;
            // Each branch either sets the cut lengths (how far back from the joint each segment is
            // trimmed) and jumps to clampedFillet, or builds the replacement itself and jumps to
            // noTrim.
            if ( arc1 == null ) {
                if ( arc2 == null ) {
                    cutLength1 = cutLength2 = LineLineCutLength( seg1, seg2, radius, theta );
                    goto clampedFillet;
                }
                // An arc that bends with the turn and has a radius no larger than the fillet's is
                // consumed whole. The fillet is anchored at the arc's far end P2 and fitted
                // backward onto a reversed copy of seg1 with the turn negated. Swap on the result
                // restores forward order.
                if ( arc2.Radius <= radius && ( ( theta < 0 ) == ( arc2.Bulge < 0 ) ) ) {
                    var lineCopy1 = DSegment2D.Duplicate( seg1 );
                    lineCopy1.Swap();
                    cutSegment1 = PointSegment( seg2.P2, lineCopy1, radius, -theta, tolerance );
                    DSegment2D.Swap( cutSegment1 );
                    goto noTrim;
                }
                ArcLineCutLength( (DLine2D)seg1, arc2, radius, theta, out cutLength1, out cutLength2 );
                goto clampedFillet;
            }
            if ( arc2 == null ) {
                if ( arc1.Radius <= radius && ( ( theta < 0 ) == ( arc1.Bulge < 0 ) ) ) {
                    cutSegment1 = PointSegment( seg1.P1, seg2, radius, theta, tolerance );
                    goto noTrim;
                }
                // Both segments are reversed and passed in swapped order with the turn negated, so
                // the line still comes first for ArcLineCutLength. Its outputs are therefore
                // received in the order cutLength2, cutLength1.
                var arcCopy1 = (DArc2D)DSegment2D.Duplicate( arc1 );
                var lineCopy2 = (DLine2D)DSegment2D.Duplicate( seg2 );
                arcCopy1.Swap();
                lineCopy2.Swap();
                ArcLineCutLength( lineCopy2, arcCopy1, radius, -theta, out cutLength2, out cutLength1 );
                goto clampedFillet;
            }
            // When both arcs are that tight, one arc from seg1.P1 to seg2.P2 replaces the pair.
            // When only arc1 is, the fillet starts at seg1.P1 and is fitted onto arc2.
            if ( arc1.Radius <= radius && ( ( theta < 0 ) == ( arc1.Bulge < 0 ) ) ) {
                if ( arc2.Radius <= radius && ( ( theta < 0 ) == ( arc2.Bulge < 0 ) ) ) {
                    cutSegment1 = new List<DSegment2D>();
                    cutSegment1.Add( TwoPointArc( seg1.P1, seg2.P2, radius, theta ) );
                    goto noTrim;
                }
                cutSegment1 = PointSegment( seg1.P1, seg2, radius, theta, tolerance );
                goto noTrim;
            }
            if ( arc2.Radius <= radius && ( ( theta < 0 ) == ( arc2.Bulge < 0 ) ) ) {
                var lineCopy1 = DSegment2D.Duplicate( seg1 );
                lineCopy1.Swap();
                cutSegment1 = PointSegment( seg2.P2, lineCopy1, radius, -theta, tolerance );
                DSegment2D.Swap( cutSegment1 );
                goto noTrim;
            }
            ArcArcCutLength( arc1, arc2, radius, theta, out cutLength1, out cutLength2, tolerance );
            // Cut lengths may exceed the segment lengths, or be infinite from ArcArcCutLength.
            // Both segments are trimmed only when both cuts fit; otherwise the fillet is anchored
            // at the far end of a segment that is too short.
            clampedFillet:
            double length1 = Methods.Length2D( seg1 );
            double length2 = Methods.Length2D( seg2 );
            if ( length1 >= cutLength1 && length2 >= cutLength2 ) {
                cutSegment1 = new List<DSegment2D>();
                DSegment2D remainderBefore = null;
                DSegment2D remainderAfter = null;
                DPoint2D vertex1, vertex2;
                // Keeps seg1 up to cutLength1 before the joint. With length 5 and cut 2, GetUntil
                // keeps the first 3. A cut equal to the whole length leaves nothing of seg1, and
                // the fillet starts at seg1.P1.
                if ( length1 > cutLength1 ) {
                    remainderBefore = Methods.GetUntil( seg1, length1 - cutLength1 );
                    vertex1 = remainderBefore.P2;
                    cutSegment1.Add( remainderBefore );
                } else {
                    vertex1 = seg1.P1;
                }
                if ( length2 > cutLength2 ) {
                    remainderAfter = Methods.GetRemainderAfter( seg2, cutLength2 );
                    vertex2 = remainderAfter.P1;
                } else {
                    vertex2 = seg2.P1;
                }
    
                cutSegment1.Add(TwoPointArc(vertex1, vertex2, radius, theta));

                if ( remainderAfter != null ) {
                    cutSegment1.Add( remainderAfter );
                }
            } else if ( length1 < cutLength1 && length2 < cutLength2 ) {
                // When neither cut fits, the shorter segment is consumed whole and the fillet
                // starts from its far end.
                if ( length1 < length2 ) {
                    cutSegment1 = PointSegment( seg1.P1, seg2, radius, theta, tolerance );
                } else {
                    var lineCopy1 = DSegment2D.Duplicate( seg1 );
                    lineCopy1.Swap();
                    cutSegment1 = PointSegment( seg2.P2, lineCopy1, radius, -theta, tolerance );
                    DSegment2D.Swap( cutSegment1 );
                }
            } else if ( length1 < cutLength1 ) {
                cutSegment1 = PointSegment( seg1.P1, seg2, radius, theta, tolerance );
            } else {
                var lineCopySeg1 = DSegment2D.Duplicate( seg1 );
                lineCopySeg1.Swap();
                cutSegment1 = PointSegment( seg2.P2, lineCopySeg1, radius, -theta, tolerance );
                DSegment2D.Swap( cutSegment1 );
            }
            // index exceeds Count only for the wrapping joint, whose two removals shrink the list
            // below it. Inner joints insert at index, where the removed pair stood.
            noTrim:
            if ( index > path.Count ) {
                path.AddRange( cutSegment1 );
            } else {
                path.InsertRange( index, cutSegment1 );
            }
            return true;
        }

        /// <summary>
        /// Builds a fillet that starts exactly at point1 and meets seg2 tangentially, followed by
        /// whatever is left of seg2.
        /// </summary>
        private static IList<DSegment2D> PointSegment( DPoint2D point1, DSegment2D seg2, double radius, double theta, double tolerance ) {
            DArc2D arc2 = seg2 as DArc2D;
            if ( arc2 == null ) {
                return PointLine( point1, (DLine2D)seg2, radius, theta );
            } else {
                return PointArc( point1, arc2, radius, theta, tolerance );
            }
        }

        private static IList<DSegment2D> PointArc( DPoint2D point1, DArc2D arc2, double radius, double theta, double tolerance ) {
            DPoint2D centre2 = arc2.Centre;
            double centreDistance = DPoint2D.Distance( point1, centre2 );
            double arcRadius = arc2.Radius;
            double d;
            // The fillet circle touches the arc's circle from inside when point1 lies inside it
            // and from outside otherwise. That sets d, the distance from the arc centre to the
            // fillet centre.
            if ( centreDistance < arcRadius ) {
                d = arcRadius - radius;
            } else {
                d = arcRadius + radius;
            }
            // With the fillet centre almost on the arc centre there is no usable tangent point, so
            // one arc to arc2.P2 replaces the whole arc.
            if ( d < tolerance ) {
                var output = new List<DSegment2D>();
                output.Add( TwoPointArc( point1, arc2.P2, radius, theta ) );
                return output;
            }

            // The law of cosines applies to the triangle made of the arc centre, point1 and the
            // fillet centre. For example, with centreDistance 3, d 2 and radius 1 the cosine is
            // 12/12, so angle is 0 and the fillet centre lies straight toward point1.
            double angle = Math.Acos( ( centreDistance * centreDistance + d * d - radius * radius ) / 2 / d / centreDistance );
            // NaN means no such triangle exists, and the same single-arc fallback is used.
            if ( double.IsNaN( angle ) ) {
                var output = new List<DSegment2D>();
                output.Add( TwoPointArc( point1, arc2.P2, radius, theta ) );
                return output;
            }
            if ( arc2.Bulge < 0 ) {
                angle = -angle;
            }
            var centreVector2 = centre2.ToVector2D();
            // The tangent point lies on the ray from the arc centre through the fillet centre, at
            // the arc's radius.
            var point2 = new DPoint2D( centreVector2.Plus( point1.ToVector2D().Minus( centreVector2 ).Normalized().Rotate( angle ).Times( arcRadius ) ) );
            // Arc length from arc2.P1 to the tangent point. For a negative bulge the angle is
            // measured the other way round.
            double arc2Angle = DPoint2D.AngleRadians( arc2.P1, arc2.Centre, point2 );
            if ( arc2.Bulge < 0 ) {
                arc2Angle = Math.PI * 2 - arc2Angle;
            }
            arc2Angle = Math.Abs( arc2Angle );
            double remainderAfterLength = arc2Angle * arcRadius;
            var outputList = new List<DSegment2D>();
            DPoint2D vertex2;
            // If the tangent point falls at or past the arc's end, none of arc2 is kept and the
            // fillet ends at arc2.P2.
            if ( remainderAfterLength >= Methods.Length2D( arc2 ) ) {
                vertex2 = arc2.P2;
            } else {
                outputList.Add( Methods.GetRemainderAfter( arc2, remainderAfterLength ) );
                vertex2 = outputList[0].P1;
            }
            outputList.Insert( 0, TwoPointArc( point1, vertex2, radius, theta ) );
            return outputList;
        }

        /// <summary>
        /// The fillet starts at point1 and touches line2. With h = point1's distance from the
        /// line's carrier, the swept angle φ satisfies radius·(1 − cos φ) = h. For example, radius
        /// 1 with point1 at height 1 above line2.P1 gives φ = π/2, a tangent point 1 along the line
        /// and bulge tan(π/8) ≈ 0.414.
        /// </summary>
        private static IList<DSegment2D> PointLine( DPoint2D point1, DLine2D line2, double radius, double theta ) {
            var outputList = new List<DSegment2D>();
            double point1Distance = DPoint2D.Distance( point1, line2.P1 );
            double angle = DPoint2D.AngleRadians( point1, line2.P1, line2.P2 ) - Math.PI;
            double arcAngle1 = 1 - point1Distance / radius * Math.Sin( Math.Abs( angle ) );
            double arcAngle = Math.Acos( arcAngle1 );
            // Acos gives NaN when h exceeds twice the radius. One arc to line2.P2 then replaces
            // the line.
            if ( double.IsNaN( arcAngle ) ) {
                outputList.Add( TwoPointArc( point1, line2.P2, radius, theta ) );
                return outputList;
            }
            double length = radius * Math.Sin( arcAngle );
            // The tangent point's distance along line2 from P1 is point1's projected position plus
            // radius·sin φ.
            double remainderBeforeLength = length - point1Distance * Math.Cos( angle );
            double lineLength = Methods.Length2D( line2 );
            DPoint2D point2;
            DSegment2D remainderAfter = null;
            if ( remainderBeforeLength > lineLength ) {
                outputList.Add( TwoPointArc( point1, line2.P2, radius, theta ) );
                return outputList;
            }
            if ( remainderBeforeLength < lineLength ) {
                remainderAfter = Methods.GetRemainderAfter( line2, remainderBeforeLength );
                point2 = remainderAfter.P1;
            } else {
                point2 = line2.P2;
            }
            if (theta < 0) {
                arcAngle = -arcAngle;
            }
            // A bulge is the tangent of a quarter of the swept angle, signed by the turn.
            outputList.Add(new DArc2D(point1, point2, Math.Tan(arcAngle / 4)));
            if ( remainderAfter != null ) {
                outputList.Add( remainderAfter );
            }
            return outputList;
        }

        /// <summary>
        /// Tangent length from a corner to a fillet's touching points. For example, radius 2 at a
        /// right-angle turn gives 2·tan(π/4) = 2 on each line.
        /// </summary>
        private static double LineLineCutLength( DSegment2D seg1, DSegment2D seg2, double radius, double theta ) {
            // operates on absolute values of theta
            return Math.Abs( radius * Math.Tan( theta / 2 ) );
        }

        /// <summary>
        /// Arc of the given radius through both points, always the shorter of the two possible
        /// arcs. Chord 2 with radius 2 gives a swept angle of 2·asin(0.5) = π/3 and bulge tan(π/12)
        /// ≈ 0.268. A chord longer than 2·radius makes Asin, and so the bulge, NaN.
        /// </summary>
        private static DArc2D TwoPointArc( DPoint2D point1, DPoint2D point2, double radius, double theta ) {
            double arcBulge = DPoint2D.Distance( point1, point2 ) / 2 / radius;
            if ( theta < 0 ) {
                arcBulge = -arcBulge;
            }
            return new DArc2D( point1, point2, Math.Tan( Math.Asin( arcBulge ) / 2 ) );
        }

        /// <summary>
        /// The helper expects a negative turn. For other turns both arcs are reversed, their order
        /// is swapped and theta is negated, and the outputs come back in swapped order.
        /// </summary>
        private static void ArcArcCutLength( DArc2D arc1, DArc2D arc2, double radius, double theta, out double cutLength1, out double cutLength2, double tolerance ) {
            if ( theta < 0 ) {
                ArcArcCutLengthHelper( arc1, arc2, radius, theta, out cutLength1, out cutLength2, tolerance );
            } else {
                ArcArcCutLengthHelper( new DArc2D( arc2.P2, arc2.P1, -arc2.Bulge ),
                                       new DArc2D( arc1.P2, arc1.P1, -arc1.Bulge ),
                                       radius, -theta, out cutLength2, out cutLength1, tolerance );
            }
        }

        /// <summary>
        /// R1 and R2 are the fillet centre's distances from each arc centre: the arc radius plus
        /// the fillet radius for a positive bulge, minus it otherwise. The fillet centre is where
        /// those offset circles meet.
        /// </summary>
        private static void ArcArcCutLengthHelper( DArc2D arc1, DArc2D arc2, double radius, double theta, out double cutLength1, out double cutLength2, double tolerance ) {
            double arc1Bulge = arc1.Bulge;
            double arc2Bulge = arc2.Bulge;
            double r1 = arc1.Radius;
            double r2 = arc2.Radius;
            double R1 = ( arc1Bulge > 0 ) ? ( r1 + radius ) : ( r1 - radius );
            double R2 = ( arc2Bulge > 0 ) ? ( r2 + radius ) : ( r2 - radius );
            // An offset circle that shrinks to almost a point yields an infinite cut on that arc.
            // The caller then takes a PointSegment branch, because no finite length reaches it.
            if ( R1 < tolerance ) {
                cutLength1 = double.PositiveInfinity;
                if ( R2 < tolerance ) {
                    cutLength2 = double.PositiveInfinity;
                }
                else {
                    cutLength2 = 0;
                }
                return;
            }
            if ( R2 < tolerance ) {
                cutLength1 = 0;
                cutLength2 = double.PositiveInfinity;
                return;
            }
            DPoint2D centre1 = arc1.Centre;
            DPoint2D centre2 = arc2.Centre;
            double xdist = DPoint2D.Distance( centre1, centre2 );
            // Angles at each arc centre in the triangle of the two centres and the fillet centre.
            // With xdist 5, R1 3 and R2 4, a1 = acos(0.6) ≈ 0.927 and a2 = acos(0.8) ≈ 0.644.
            double a1 = Math.Acos( ( xdist * xdist + R1 * R1 - R2 * R2 ) / 2 / R1 / xdist );
            double a2 = Math.Acos( ( xdist * xdist + R2 * R2 - R1 * R1 ) / 2 / R2 / xdist );
            // Which intersection of the offset circles is used depends on whether the bulges agree
            // in sign.
            if ( ( ( arc1Bulge > 0 ) == ( arc2Bulge > 0 ) ) ) {
                a1 = -a1;
            } else {
                a2 = -a2;
            }
            Vector2D centre1Vector = centre1.ToVector2D();
            Vector2D centre2Vector = centre2.ToVector2D();
            DPoint2D arc1Intersect = new DPoint2D( centre1Vector.Plus( centre2Vector.Minus( centre1Vector ).Normalized().Rotate( a1 ).Times( r1 ) ) );
            DPoint2D arc2Intersect = new DPoint2D( centre2Vector.Plus( centre1Vector.Minus( centre2Vector ).Normalized().Rotate( a2 ).Times( r2 ) ) );
            // Cut lengths are arc lengths between each tangent point and the joint: arc1's end P2
            // and arc2's start P1. Argument order follows the bulge direction.
            if ( arc1Bulge > 0 ) {
                cutLength1 = Math.Abs( DPoint2D.AngleRadians( arc1Intersect, centre1, arc1.P2 ) ) * r1;
            } else {
                cutLength1 = Math.Abs( DPoint2D.AngleRadians( arc1.P2, centre1, arc1Intersect ) ) * r1;
            }
            if ( arc2Bulge > 0 ) {
                cutLength2 = Math.Abs( DPoint2D.AngleRadians( arc2.P1, centre2, arc2Intersect ) ) * r2;
            } else {
                cutLength2 = Math.Abs( DPoint2D.AngleRadians( arc2Intersect, centre2, arc2.P1 ) ) * r2;
            }
        }

        /// <summary>
        /// For a positive turn, both segments are mirrored across the x-axis (negating Y and the
        /// bulge) so the helper sees a turn of zero or less. Lengths are unchanged by the
        /// mirroring.
        /// </summary>
        private static void ArcLineCutLength( DLine2D line1, DArc2D arc2, double radius, double theta, out double lineCutLength, out double arcCutLength ) {
            if ( theta > 0 ) {
                var lineCopy1 = new DLine2D( line1.P1.X, -line1.P1.Y, line1.P2.X, -line1.P2.Y );
                var arcCopy2 = new DArc2D( new DPoint2D( arc2.P1.X, -arc2.P1.Y ), new DPoint2D( arc2.P2.X, -arc2.P2.Y ), -arc2.Bulge );
                ArcLineCutLengthHelper( lineCopy1, arcCopy2, radius, -theta, out lineCutLength, out arcCutLength );
            } else {
                ArcLineCutLengthHelper( line1, arc2, radius, theta, out lineCutLength, out arcCutLength );
            }
        }

        /// <summary>
        /// Both cut lengths follow from the arc radius, the fillet radius and theta. With arc
        /// radius 1, fillet radius 1 and theta −π/2, arcAngle = acos(−0.5) = 2π/3. The line cut is
        /// then 2·0.866 − 1 ≈ 0.732 and the arc cut is π/6 ≈ 0.524.
        /// </summary>
        private static void ArcLineCutLengthHelper( DLine2D line1, DArc2D arc2, double radius, double theta, out double lineCutLength, out double arcCutLength ) {
            double arc2Radius = arc2.Radius;
            double angle = ( -arc2Radius * Math.Cos( theta ) - radius ) / ( radius + arc2Radius );
            double arcAngle = Math.Acos( angle );
            lineCutLength = ( radius + arc2Radius ) * Math.Sin( arcAngle ) + arc2Radius * Math.Sin( theta );
            arcCutLength = arc2Radius * ( arcAngle - theta - Math.PI );
        }

        /// <summary>
        /// Reshapes any arc tighter than the fillet radius onto that radius, keeping its endpoints
        /// and bulge sign. For example, a chord of 2 with radius 2 gives bulge tan(asin(0.5)/2) ≈
        /// 0.268. Lines are returned as plain duplicates.
        /// </summary>
        private static DSegment2D LimitRadius( DSegment2D segment, double radius ) {
            DSegment2D output = DSegment2D.Duplicate( segment );
            DArc2D arc = output as DArc2D;
            if ( arc == null ) return output;
            double arcRadius = arc.Radius;
            if ( arcRadius < radius ) {
                double distance = DPoint2D.Distance( arc.P1, arc.P2 ) / 2;
                double bulge = Math.Tan( Math.Asin( distance / radius ) / 2 );
                if ( arc.Bulge < 0 ) {
                    bulge = -bulge;
                }
                arc.Bulge = bulge;
            }
            return output;
        }

    }
}

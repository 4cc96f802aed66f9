using System;
using System.Collections.Generic;
using ArtGeometry;

namespace ArtToolPath
{
	public partial class SegmentPath
	{
		/// <summary>
		/// As RemainingAreas; with reverse, each area's path runs the other way.
		/// </summary>
		public static IList<IList<DSegment2D>> RemainingAreas( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, double cutWidth, double tolerance, bool reverse )
		{
			IList<IList<DSegment2D>> areas = RemainingAreas( outerShape, innerShapes, cutWidth, tolerance );
			if( reverse )
			{
				foreach( IList<DSegment2D> area in areas )
				{
					DSegment2D.Swap( area );
				}
			}
			return areas;
		}

		/// <summary>
		/// As InnerOuterToolpaths with no sharp corner length.
		/// </summary>
		public static IList<IList<DSegment2D>> InnerOuterToolpaths( IList<DSegment2D> outerShape, IList<IList<DSegment2D>> innerShapes, double cutWidth, double tolerance, bool sharpCorners )
		{
			return InnerOuterToolpaths( outerShape, innerShapes, cutWidth, tolerance, sharpCorners, null );
		}

		/// <summary>
		/// Whether a cutter of the given radius, on the left of the path, follows the corner from
		/// s1 into s2 as an ordinary corner: both segments still exist once offset by the radius,
		/// the offsets do not loop past each other, and where the path turns towards the cutter
		/// (left) they meet.
		/// </summary>
		public static bool IsRegularCorner( DSegment2D s1, DSegment2D s2, double radius, double tolerance )
		{
			if( s1.P1.Equals( s1.P2 ) || s2.P1.Equals( s2.P2 ) )
			{
				return true;
			}
			DSegment2D sh1 = Shift( s1, radius );
			DSegment2D sh2 = Shift( s2, radius );
			if( sh1 == null || sh2 == null || Methods.Length2D( sh1 ) <= tolerance / 2 || Methods.Length2D( sh2 ) <= tolerance / 2 )
			{
				return false;
			}
			if( sh1.P2.IsWithinDistance( sh2.P1, tolerance ) )
			{
				return true;
			}
			int crossings = Intersections.Intersect( sh1, sh2 ).Count;
			Vector2D d1 = s1.Tangent2(), back2 = s2.Tangent1();
			return crossings == 1 || ( crossings == 0 && d1.X * back2.Y - d1.Y * back2.X >= 0 );
		}
	}
}

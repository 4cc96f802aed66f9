/*
 * Read-only record of a closed shape from older save files. It rebuilds holes, open contours and
 * toolpaths, but has no engravings, no cleanup-pass data and no constructor that writes it.
 */
using System;
using System.Collections;
using ArtDataSet;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes.Legacy
{
	[Serializable]
	internal class ClosedShapeData_1_4_1
	{
		#region Restore Serialized Constructor
		public ClosedShape RecreateClosedShape()
		{
			ClosedShape shape = new ClosedShape();
			foreach (EntityData_1_4_1 holeData in holes)
			{
				// Each hole and open contour is marked as not an outside shape and given this
				// shape as its container.
				shape.RawHoles.Add((ClosedShape)holeData.RecreateEntity());
				shape.RawHoles[shape.RawHoles.Count - 1].IsOutsideShape = false;
				shape.RawHoles[shape.RawHoles.Count - 1].OutsideShape = shape;
			}
			foreach (EntityData_1_4_1 ocData in openContours)
			{
				shape.RawOpenContours.Add((OpenContour)ocData.RecreateEntity());
				shape.RawOpenContours[shape.RawOpenContours.Count - 1].IsOutsideShape = false;
				shape.RawOpenContours[shape.RawOpenContours.Count - 1].OutsideShape = shape;
			}
			foreach (ToolPathData_1_4_1 tpData in toolPaths)
			{
				// Each toolpath record must rebuild a ClosedToolPath, or the cast throws
				// InvalidCastException.
				shape.RawToolPaths.Add((ClosedToolPath)tpData.RecreateToolPath());
			}

			return shape;
		}
		#endregion
		#region Private Fields
		private ArrayList holes = new ArrayList();
		private ArrayList openContours = new ArrayList();
		private ArrayList toolPaths = new ArrayList();
		#endregion
	}
}

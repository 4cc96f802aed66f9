/*
 * Legacy open contour record: builds a new open contour and adds a toolpath rebuilt from each
 * saved ToolPathData_1_4_1, in saved order.
 */
using System;
using System.Collections;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes.Legacy
{
	[Serializable]
	internal class OpenContourData_1_4_1
	{
		private ArrayList toolPaths = new ArrayList();

		#region Restore Serialized Constructor
		public OpenContour RecreateOpenContour()
		{
			OpenContour reopenedOpenContour = new OpenContour();
			foreach (ToolPathData_1_4_1 tpData in toolPaths)
			{
				reopenedOpenContour.RawToolPaths.Add(tpData.RecreateToolPath());
			}
			return reopenedOpenContour;
		}
		#endregion
	}
}

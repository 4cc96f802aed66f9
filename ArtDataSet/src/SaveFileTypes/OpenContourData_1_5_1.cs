/*
 * Saves an open contour's toolpaths, plus the cleanup-pass links between them as index pairs, and
 * builds a new contour from them.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class OpenContourData_1_5_1
	{
		private ArrayList toolPaths = new ArrayList();
		[OptionalField]
		private Hashtable toolpathCleanupPassIndicies = new Hashtable();

		#region Restore Serialized Constructor
		public OpenContour RecreateOpenContour()
		{
			OpenContour reopenedOpenContour = new OpenContour();
			// Items may be LinearToolPathData_1_5_1 stored directly or ToolPathData_1_5_1
			// wrappers, which is what this class's constructor writes; anything else fails the
			// cast.
			foreach (object tpData in toolPaths)
			{
				if (tpData is LinearToolPathData_1_5_1)
				{
					reopenedOpenContour.RawToolPaths.Add(((LinearToolPathData_1_5_1)tpData).RecreateToolPath());
					continue;
				}
				reopenedOpenContour.RawToolPaths.Add((LinearToolPath)((ToolPathData_1_5_1)tpData).RecreateToolPath());
			}
			// Null when the stream has no such field. Entries are applied after all toolpaths
			// exist; for example, 2→0 makes RawToolPaths[0] the cleanup pass of RawToolPaths[2].
			if (toolpathCleanupPassIndicies != null)
			{
				foreach (DictionaryEntry entry in toolpathCleanupPassIndicies)
				{
					reopenedOpenContour.RawToolPaths[(int)entry.Key].CleanupPass = reopenedOpenContour.RawToolPaths[(int)entry.Value];
				}
			}
			return reopenedOpenContour;
		}
		#endregion

		#region Constructor (OpenContour)
		public OpenContourData_1_5_1(OpenContour oc)
		{
			foreach (LinearToolPath tp in oc.RawToolPaths)
			{
				toolPaths.Add(new ToolPathData_1_5_1(tp, null));
				if (tp.CleanupPass != null)
				{
					toolpathCleanupPassIndicies.Add(oc.RawToolPaths.IndexOf(tp), oc.RawToolPaths.IndexOf((LinearToolPath)tp.CleanupPass));
				}
			}
		}

		public OpenContourData_1_5_1()
		{
		}
		#endregion
	}
}

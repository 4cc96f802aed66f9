/*
 * Linear-toolpath part of a 1.5.1 toolpath record: bridges, strategy and an optional
 * closed-toolpath record. The segments are kept by the enclosing ToolPathData_1_5_1, which adds
 * them after this object is rebuilt. A closed toolpath is rebuilt by its nested record, and
 * anything else as a plain LinearToolPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class LinearToolPathData_1_5_1
	{
		#region Private Fields
		private ToolpathingStrategy strategy;
		private ClosedToolpathData_1_5_1 closedToolpathData;
		private ArrayList bridges = new ArrayList();
		#endregion
		public LinearToolPath RecreateToolPath()
		{
			LinearToolPath tp;
			if (closedToolpathData == null)
			{
				tp = new LinearToolPath();
			}
			else
			{
				tp = closedToolpathData.RecreateClosedToolpath();
			}
			foreach (Bridge bridge in bridges)
			{
				tp.Bridges.Add(bridge);
			}

			tp.Strategy = new ToolpathingStrategy(strategy);
			return tp;
		}

		public LinearToolPathData_1_5_1(LinearToolPath toolPath, ArrayList links)
		{
			bridges.AddRange(toolPath.Bridges);
			strategy = new ToolpathingStrategy(toolPath.Strategy);

			ClosedToolPath closedToolpath = toolPath as ClosedToolPath;
			if (closedToolpath != null)
			{
				closedToolpathData = new ClosedToolpathData_1_5_1(closedToolpath, links);
			}
		}

		public LinearToolPathData_1_5_1()
		{
		}
	}
}

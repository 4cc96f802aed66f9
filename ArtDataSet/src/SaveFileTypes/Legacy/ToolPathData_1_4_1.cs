/*
 * Legacy toolpath record holding segments, bridges, strategy and, for closed toolpaths only, a
 * nested closed-toolpath record. RecreateToolPath lets the nested record build the object when
 * present, or makes a plain LinearToolPath otherwise. It then adds segments and bridges in saved
 * order and assigns a copy of the strategy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace ArtDataSet.SaveFileTypes.Legacy
{
	[Serializable]
	internal class ToolPathData_1_4_1
	{
		#region Private Fields
		private ArrayList segments = new ArrayList();
		private ArrayList bridges = new ArrayList();
		private ToolpathingStrategy strategy;
		private ClosedToolpathData_1_4_1 closedToolpathData;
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
			foreach (DSegment2D segment in segments)
			{
				tp.Add(segment);
			}
			foreach (Bridge bridge in bridges)
			{
				tp.Bridges.Add(bridge);
			}

			tp.Strategy = new ToolpathingStrategy(strategy);
			return tp;
		}

		public ToolPathData_1_4_1(LinearToolPath toolPath, ArrayList links)
		{
			segments.AddRange(toolPath);
			bridges.AddRange(toolPath.Bridges);
			strategy = new ToolpathingStrategy(toolPath.Strategy);

			// The links list is only forwarded to the closed-toolpath record, which adds the next
			// link to it.
			ClosedToolPath closedToolpath = toolPath as ClosedToolPath;
			if (closedToolpath != null)
			{
				closedToolpathData = new ClosedToolpathData_1_4_1(closedToolpath, links);
			}
		}

		public ToolPathData_1_4_1()
		{
		}
	}
}

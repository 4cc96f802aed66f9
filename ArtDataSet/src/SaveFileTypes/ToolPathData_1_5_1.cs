/*
 * Type-tagged wrapper for one toolpath. The constructor sets exactly one of the linear or
 * engraving records. The segments are stored here and added after the concrete toolpath is
 * rebuilt. Any other toolpath type, or a record with neither part, throws SerializationException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class ToolPathData_1_5_1
	{
		#region Private Fields
		private LinearToolPathData_1_5_1 linearToolpathData;
		private EngravingData_1_5_1 engravingData;
		/// <summary>
		/// Optional so that older streams still load; it then stays false.
		/// </summary>
		[OptionalField]
		private bool isCleanupPass;
		private ArrayList segments = new ArrayList();
		#endregion
		public ToolPath RecreateToolPath()
		{
			ToolPath tp;
			if (linearToolpathData != null)
			{
				tp = linearToolpathData.RecreateToolPath();
			}
			else if (engravingData != null)
			{
				tp = engravingData.RecreateEngraving();
			}
			else
			{
				throw new SerializationException("Unknown Toolpath type");
			}
			foreach (DSegment2D segment in segments)
			{
				tp.Add(segment);
			}
			tp.IsCleanupPass = isCleanupPass;
			return tp;
		}

		public ToolPathData_1_5_1(ToolPath toolPath, ArrayList links)
		{
			// The links list is passed only to the linear part.
			segments.AddRange(toolPath);
			LinearToolPath linearToolpath = toolPath as LinearToolPath;
			if (linearToolpath != null)
			{
				linearToolpathData = new LinearToolPathData_1_5_1(linearToolpath, links);
			}
			else
			{
				Engraving engraving = toolPath as Engraving;
				if (engraving == null)
				{
					throw new SerializationException("Unknown Toolpath type");
				}
				engravingData = new EngravingData_1_5_1(engraving);
			}
			isCleanupPass = toolPath.IsCleanupPass;
		}

		public ToolPathData_1_5_1()
		{
		}
	}
}

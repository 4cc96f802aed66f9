/*
 * Saves and restores the closed-loop part of a toolpath: lead-in and lead-out parameters, copied
 * through their copy constructors, and the start segment number and position on that segment.
 * While saving, the toolpath's next link, if any, is also appended as a LinkData_1_5_0 to the
 * links list the caller shares.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class ClosedToolpathData_1_5_1
	{
		#region Private Fields
		private LeadinParameters leadin;
		/// <summary>
		/// Optional so that older streams load; it then stays null and the rebuilt toolpath is not
		/// assigned a lead-out.
		/// </summary>
		[OptionalField]
		private LeadoutParameters leadout;
		private int startSegmentNumber;
		private double startPositionOnSegment;
		#endregion
		#region Restore Serialized Constructor
		public ClosedToolPath RecreateClosedToolpath()
		{
			ClosedToolPath cltp = new ClosedToolPath();
			if (leadin != null)
			{
				cltp.Leadin = new LeadinParameters(this.leadin);
			}
			if (leadout != null)
			{
				cltp.Leadout = new LeadoutParameters(this.leadout);
			}
			cltp.StartSegmentNumber = startSegmentNumber;
			cltp.StartPositionOnSegment = startPositionOnSegment;
			return cltp;
		}
		#endregion

		#region Constructor (ClosedToolpath)
		public ClosedToolpathData_1_5_1(ClosedToolPath cltp, ArrayList links)
		{
			if (cltp.Leadin != null)
			{
				leadin = new LeadinParameters(cltp.Leadin);
			}
			if (cltp.Leadout != null)
			{
				leadout = new LeadoutParameters(cltp.Leadout);
			}
			startSegmentNumber = cltp.StartSegmentNumber;
			startPositionOnSegment = cltp.StartPositionOnSegment;

			if (cltp.NextLink != null)
			{
				links.Add(new LinkData_1_5_0(cltp.NextLink));
			}
		}

		public ClosedToolpathData_1_5_1()
		{
		}
		#endregion
	}
}

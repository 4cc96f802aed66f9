/*
 * Holds a fixed 2D location plus two segment lists that start empty and are handed out directly,
 * so callers add or remove segments themselves.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

namespace DataTools
{
	public class Node2D
	{
		public DPoint2D Location
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{
				return location;
			}
		}

		public IList<PathSegment2D> IncomingPathSegments
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{
				return incomingPathSegments;
			}
		}
		public IList<PathSegment2D> OutgoingPathSegments
		{
			[System.Diagnostics.DebuggerStepThrough]get
			{
				return outgoingPathSegments;
			}
		}

		private IList<PathSegment2D> incomingPathSegments = new List<PathSegment2D>();
		private IList<PathSegment2D> outgoingPathSegments = new List<PathSegment2D>();

		/// <summary>
		/// Internal, so nodes are built only within this assembly; rejecting null here keeps
		/// Location non-null for the node's lifetime.
		/// </summary>
		internal Node2D(DPoint2D location)
		{
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}

			this.location = location;
		}
		
		public override string ToString()
		{
			// Shows list counts only, e.g. "{Location = ...; Incoming = 2; Outgoing = 0}".
			return
			    "{Location = " + location +
			    "; Incoming = " + incomingPathSegments.Count +
			    "; Outgoing = " + outgoingPathSegments.Count + "}";
		}

		private DPoint2D location;
	}
}

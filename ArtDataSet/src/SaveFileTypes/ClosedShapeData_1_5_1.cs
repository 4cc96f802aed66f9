/*
 * Serializable snapshot of a closed shape. The constructor records its holes, open contours,
 * toolpaths and engravings as save records, and RecreateClosedShape builds a new shape from those
 * records. Cleanup-pass links between toolpaths, and between engravings, are saved as pairs of
 * list indices because the objects are rebuilt fresh. They are reattached only after every item of
 * that list exists. Link records for toolpaths are appended to a list shared with the caller.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using ArtGeometry;

namespace ArtDataSet.SaveFileTypes
{
	[Serializable]
	internal class ClosedShapeData_1_5_1
	{
		#region Restore Serialized Constructor
		public ClosedShape RecreateClosedShape()
		{
			ClosedShape shape = new ClosedShape();
			// Each rebuilt hole and open contour is marked as not an outside shape and pointed
			// back at this shape.
			foreach (EntityData_1_5_1 holeData in holes)
			{
				shape.RawHoles.Add((ClosedShape)holeData.RecreateEntity());
				shape.RawHoles[shape.RawHoles.Count - 1].IsOutsideShape = false;
				shape.RawHoles[shape.RawHoles.Count - 1].OutsideShape = shape;
			}
			foreach (EntityData_1_5_1 ocData in openContours)
			{
				shape.RawOpenContours.Add((OpenContour)ocData.RecreateEntity());
				shape.RawOpenContours[shape.RawOpenContours.Count - 1].IsOutsideShape = false;
				shape.RawOpenContours[shape.RawOpenContours.Count - 1].OutsideShape = shape;
			}
			foreach (ToolPathData_1_5_1 tpData in toolPaths)
			{
				shape.RawToolPaths.Add((ClosedToolPath)tpData.RecreateToolPath());
			}
			if (engravings != null)
			{
				foreach (object engravingData in engravings)
				{
					// An engraving must be stored inside a ToolPathData_1_5_1 wrapper; a bare
					// EngravingData_1_5_1 is rejected.
					if (engravingData is EngravingData_1_5_1)
					{
						throw new SerializationException("invalid engraving format - no wrapper class exists");
					}
					shape.RawEngravings.Add((Engraving)((ToolPathData_1_5_1)engravingData).RecreateToolPath());
				}
			}
			// These optional fields stay null when read from an older stream, since
			// deserialization runs no field initializers. Each entry maps a toolpath's index to
			// its cleanup pass's index. For example, 0→1 sets RawToolPaths[0].CleanupPass to
			// RawToolPaths[1].
			if (toolpathCleanupPassIndicies != null)
			{
				foreach (DictionaryEntry entry in toolpathCleanupPassIndicies)
				{
					shape.RawToolPaths[(int)entry.Key].CleanupPass = shape.RawToolPaths[(int)entry.Value];
				}
			}
			if (engravingCleanupPassIndicies != null)
			{
				foreach (DictionaryEntry entry in engravingCleanupPassIndicies)
				{
					shape.RawEngravings[(int)entry.Key].CleanupPass = shape.RawEngravings[(int)entry.Value];
				}
			}
			return shape;
		}
		#endregion
		#region Private Fields
		private ArrayList holes = new ArrayList();
		private ArrayList openContours = new ArrayList();
		private ArrayList toolPaths = new ArrayList();
		[OptionalField]
		private ArrayList engravings = new ArrayList();
		[OptionalField]
		private Hashtable toolpathCleanupPassIndicies = new Hashtable();
		[OptionalField]
		private Hashtable engravingCleanupPassIndicies = new Hashtable();
		#endregion
		#region Constructor (ClosedShape)
		public ClosedShapeData_1_5_1(ClosedShape cs, ArrayList links)
		{
			foreach (ClosedShape hole in cs.RawHoles)
			{
				// Holes and open contours are passed null instead of the shared links list.
				holes.Add(new EntityData_1_5_1(hole, null));
			}
			foreach (OpenContour oc in cs.RawOpenContours)
			{
				openContours.Add(new EntityData_1_5_1(oc, null));
			}
			foreach (ClosedToolPath tp in cs.RawToolPaths)
			{
				toolPaths.Add(new ToolPathData_1_5_1(tp, links));
				if (tp.CleanupPass != null)
				{
					toolpathCleanupPassIndicies.Add(cs.RawToolPaths.IndexOf(tp), cs.RawToolPaths.IndexOf((ClosedToolPath)tp.CleanupPass));
				}
			}
			foreach (Engraving engraving in cs.RawEngravings)
			{
				engravings.Add(new ToolPathData_1_5_1(engraving, links));
				if (engraving.CleanupPass != null)
				{
					engravingCleanupPassIndicies.Add(cs.RawEngravings.IndexOf(engraving), cs.RawEngravings.IndexOf((Engraving)engraving.CleanupPass));
				}
			}
		}

		public ClosedShapeData_1_5_1()
		{
		}
		#endregion
	}
}

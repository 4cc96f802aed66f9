/*
 * Builds SegmentPath toolpaths for 2D entities from a ToolpathingStrategy. The entity-based entry
 * points take a segment list from GetPrimitiveData, in raw or transformed coordinates, then pass
 * it to a drill path or to the list-based CreatePathWorker2 or CreateCleanupPath. Those read tool
 * settings by reflection on strategy.MainTool and derive an offset width and flags. They pass
 * these to SegmentPath.CreatePathWorker2 and rebuild the forced lifts it reports as 2D forced-lift
 * bridges. Every member is static, so calls share no state.
 */
namespace ArtToolPath
{
	using ArtControlLibrary;
	using ArtDataSet;
	using ArtGeometry;
	using SettingsData;
	using SettingsData.Toolpathing;
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	public class SegmentPathHandler
	{
		/// <summary>
		/// Uses the entity's raw segments, since the worker is called with transformedCoordinates
		/// false.
		/// </summary>
		public static SegmentPath CreatePath2(ToolpathingStrategy strategy, double tolerance, Entity entity, out IList<IList<Bridge>> forcedLiftSets)
		{
			return CreatePathWorker2(strategy, tolerance, entity, false, out forcedLiftSets);
		}

		public static SegmentPath CreateDrillPath(Entity entity)
		{
			return CreateDrillPathWorker(entity, false);
		}

		/// <summary>
		/// Same as CreatePath2, but reads the entity's Segments collection rather than RawSegments.
		/// </summary>
		public static SegmentPath CreateTransformedPath2(ToolpathingStrategy strategy, double tolerance, Entity entity, out IList<IList<Bridge>> forcedLiftSets)
		{
			return CreatePathWorker2(strategy, tolerance, entity, true, out forcedLiftSets);
		}

		/// <summary>
		/// Returns a new list holding each segment passed through DSegment2D.Duplicate, in the
		/// entity's order, so later chamfering or splitting does not edit the entity's own list.
		/// </summary>
		public static List<DSegment2D> GetPrimitiveData(Entity entity, bool transformedCoordinates)
		{
			List<DSegment2D> list = new List<DSegment2D>();
			if (transformedCoordinates)
			{
				foreach (DSegment2D segment in entity.Segments)
				{
					list.Add(DSegment2D.Duplicate(segment));
				}
			}
			else
			{
				IList<DSegment2D> rawSegments = entity.RawSegments;
				foreach (DSegment2D rawSegment in rawSegments)
				{
					list.Add(DSegment2D.Duplicate(rawSegment));
				}
			}
			// A two-segment shape is split into four halves. The order stays first-half and
			// second-half of segment 0, then of segment 1; lengths 10 and 6 give pieces 5, 5, 3,
			// 3.
			if (list.Count == 2)
			{
				DSegment2D splitSegment = list[1];
				double length = splitSegment.Length2D();
				// Only a segment of non-zero length is split; a zero-length one stays whole in its
				// place.
				if (length > 1.5E-323)
				{
					list.RemoveAt(1);
					list.Add(splitSegment.GetUntil2D(length / 2.0));
					list.Add(splitSegment.GetRemainderAfter2D(length / 2.0));
				}
				// The second segment is handled first, so index 0 still points at the untouched
				// first segment here.
				splitSegment = list[0];
				length = splitSegment.Length2D();
				if (length > 1.5E-323)
				{
					list.RemoveAt(0);
					// Inserting the remainder before the first half at index 0 leaves the first
					// half ahead of it.
					list.Insert(0, splitSegment.GetRemainderAfter2D(length / 2.0));
					list.Insert(0, splitSegment.GetUntil2D(length / 2.0));
				}
			}
			return list;
		}

		public static SegmentPath CreatePathWorker2(ToolpathingStrategy strategy, double tolerance, Entity entity, bool transformedCoordinates, out IList<IList<Bridge>> forcedLiftSets)
		{
			if (entity == null)
			{
                throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> primitiveData = GetPrimitiveData(entity, transformedCoordinates);
			bool isOutsideShape = entity.IsOutsideShape;
			// Any entity that is not a ClosedShape is treated as open.
			bool isOpenPath = !(entity is ClosedShape);
			return CreatePathWorker2(strategy, tolerance, primitiveData, isOutsideShape, isOpenPath, out forcedLiftSets);
		}

		/// <summary>
		/// Builds a drill path from the entity's segments without consulting any strategy or tool
		/// settings.
		/// </summary>
		public static SegmentPath CreateDrillPathWorker(Entity entity, bool transformedCoordinates)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> primitiveData = GetPrimitiveData(entity, transformedCoordinates);
			return SegmentPath.GetDrillPath(primitiveData);
		}

		/// <summary>
		/// Always builds a closed, inside path: isOutsideShape and isOpenPath are passed as false,
		/// whatever the shape reports.
		/// </summary>
		public static SegmentPath CreateInsidePathWorker(ToolpathingStrategy strategy, double tolerance, ClosedShape entity, bool transformedCoordinates, out IList<IList<Bridge>> forcedLiftSets)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			IList<DSegment2D> primitiveData = GetPrimitiveData(entity, transformedCoordinates);
			bool isOutsideShape = entity.IsOutsideShape;
			return CreatePathWorker2(strategy, tolerance, primitiveData, false, false, out forcedLiftSets);
		}

		/// <summary>
		/// Reads tool options through reflection, since each tool type exposes only the parameters
		/// it supports. A missing property falls back to a default rather than failing, except
		/// SharpCorners without MaxCornerLength.
		/// </summary>
		public static SegmentPath CreatePathWorker2(ToolpathingStrategy strategy, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, out IList<IList<Bridge>> forcedLiftSets)
		{
			if (strategy == null)
			{
				throw new ArgumentNullException("strategy");
			}
			// The presence of an IsDrillingTool property on the tool type alone makes this a drill
			// path; its value is never read.
			bool isDrillPath = null != strategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name);
			if (!isDrillPath)
			{
				forcedLiftSets = new List<IList<Bridge>>();
				// Otherwise the path is also drilled when every segment ends at the first
				// segment's start point, as with degenerate point geometry. Indexing element 0
				// requires a non-empty list here.
				DPoint2D p = elements[0].P1;
				isDrillPath = true;
				foreach (DSegment2D element in elements)
				{
					if (element.P2 != p)
					{
						isDrillPath = false;
						break;
					}
				}
			}
			if (isDrillPath)
			{
				forcedLiftSets = new List<IList<Bridge>>();
				return SegmentPath.GetDrillPath(elements);
			}
			// Defaults used when the tool type lacks the matching property.
			bool sharpCorners = false;
			double maxCornerLength = 1.0;
			bool vCut = false;
			object propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.SharpCorners.Name, typeof(bool));
			if (propertyValue != null)
			{
				sharpCorners = (bool)propertyValue;
			}
			// Sharp corners need a maximum corner length, so asking for them on a tool without one
			// throws.
			propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.MaxCornerLength.Name, typeof(double));
			if (propertyValue == null)
			{
				if (sharpCorners)
				{
					throw new InvalidOperationException(ToolpathingMessages.SharpCornersIsNotSupported);
				}
			}
			else
			{
				maxCornerLength = (double)propertyValue;
			}
			double offsetWidth;
			double cutWidth;
			// Centre-line engraving cuts on the line itself, so no offset is applied.
			if (strategy.CentreLineEngraving)
			{
				offsetWidth = (cutWidth = 0.0);
			}
			else
			{
				propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
				if (propertyValue == null)
				{
					offsetWidth = (cutWidth = 0.0);
				}
				else
				{
					offsetWidth = (cutWidth = (double)propertyValue);
				}
			}
			// A cleanup pass widens the offset by twice its offset, one per side. For example, cut
			// width 3 with cleanup offset 0.25 gives 3.5.
			if (strategy.CleanupPassParameters != null && strategy.CleanupPassParameters.HasCleanupPass)
			{
				offsetWidth += strategy.CleanupPassParameters.CleanupOffset * 2.0;
			}
			propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.VCut.Name, typeof(bool));
			if (propertyValue != null)
			{
				vCut = (bool)propertyValue;
			}
			// Inlays apply to closed paths only. The chamfer distance is the larger of half the
			// cut width and the chamfer radius: cut width 3 and radius 1 give 1.5. Continuing the
			// example above, an overlap of 0.5 reduces 3.5 to 3.0. An overlap not smaller than the
			// width leaves the width unchanged.
			if (!isOpenPath && strategy.HasInlay)
			{
				double distance = Math.Max(cutWidth / 2.0, strategy.InlayChamferRadius);
				if (offsetWidth > strategy.InlayOverlap)
				{
					offsetWidth -= strategy.InlayOverlap;
				}
				// Chamfering uses half the caller's tolerance.
				elements = Chamfer.ChamferPath(elements, distance, tolerance / 2.0);
			}
			// Lead handling is switched on when the tool type has any of LeadingOffset,
			// TrailingOffset or MinimumCornerAngle. This holds even if the value read is not a
			// double, in which case its default is kept.
			bool hasLeadOffsets = false;
			double leadingOffset = 0.0;
			PropertyInfo leadingProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.LeadingOffset.Name);
			if (leadingProperty != null)
			{
				hasLeadOffsets = true;
				object leadingValue = leadingProperty.GetValue(strategy.MainTool, null);
				if (leadingValue is double)
				{
					leadingOffset = (double)leadingValue;
				}
			}
			double trailingOffset = 0.0;
			PropertyInfo trailingProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.TrailingOffset.Name);
			if (trailingProperty != null)
			{
				hasLeadOffsets = true;
				object trailingValue = trailingProperty.GetValue(strategy.MainTool, null);
				if (trailingValue is double)
				{
					trailingOffset = (double)trailingValue;
				}
			}
			double minimumCornerAngle = 0.5;
			PropertyInfo cornerAngleProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.MinimumCornerAngle.Name);
			if (cornerAngleProperty != null)
			{
				hasLeadOffsets = true;
				object cornerAngleValue = cornerAngleProperty.GetValue(strategy.MainTool, null);
				if (cornerAngleValue is double)
				{
					minimumCornerAngle = (double)cornerAngleValue;
				}
			}
			bool reverseDirection = false;
			object reverseValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
			if (reverseValue != null)
			{
				reverseDirection = (bool)reverseValue;
			}
			IList<IList<Bridge>> forcedLifts;
			// Passes offsetWidth, which includes any cleanup and inlay adjustment, not the bare
			// cut width.
			SegmentPath result = SegmentPath.CreatePathWorker2(offsetWidth, maxCornerLength, sharpCorners, strategy.ToolpathOpenContours, strategy.OpenContourOffset, tolerance, elements, isOutsideShape, isOpenPath, vCut, hasLeadOffsets, leadingOffset, trailingOffset, minimumCornerAngle, reverseDirection, out forcedLifts);
			// Rebuilds every reported forced lift as a 2D forced-lift bridge, keeping the nesting
			// of the lists.
			forcedLiftSets = Convert(forcedLifts);
			return result;
		}

		/// <summary>
		/// Chamfers inlay geometry here, before calling the list-based overload, which does no
		/// chamfering of its own. Unlike CreatePathWorker2, only an OpenContour counts as open. The
		/// cast of the CutWidth value assumes the tool provides one.
		/// </summary>
		public static SegmentPath CreateCleanupPath(ToolpathingStrategy strategy, double tolerance, Entity entity, out IList<IList<Bridge>> forcedLiftSets)
		{
			IList<DSegment2D> primitiveData = GetPrimitiveData(entity, false);
			if (strategy.HasInlay && !(entity is OpenContour))
			{
				double distance = Math.Max(strategy.InlayChamferRadius, (double)ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double)) / 2.0);
				primitiveData = Chamfer.ChamferPath(primitiveData, distance, tolerance / 2.0);
			}
			bool isOutsideShape = entity.IsOutsideShape;
			bool isOpenPath = entity is OpenContour;
			return CreateCleanupPath(strategy, tolerance, primitiveData, isOutsideShape, isOpenPath, out forcedLiftSets);
		}

		/// <summary>
		/// Mirrors the main list-based worker with three differences. Drilling is decided only by
		/// the IsDrillingTool property. The plain cut width is passed, with no cleanup offset or
		/// inlay overlap added. No chamfering is done.
		/// </summary>
		public static SegmentPath CreateCleanupPath(ToolpathingStrategy strategy, double tolerance, IList<DSegment2D> elements, bool isOutsideShape, bool isOpenPath, out IList<IList<Bridge>> forcedLiftSets)
		{
			if (strategy == null)
			{
				throw new ArgumentNullException("strategy");
			}
			if (null != strategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name))
			{
				forcedLiftSets = new List<IList<Bridge>>();
				return SegmentPath.GetDrillPath(elements);
			}
			bool sharpCorners = false;
			double maxCornerLength = 1.0;
			bool vCut = false;
			object propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.SharpCorners.Name, typeof(bool));
			if (propertyValue != null)
			{
				sharpCorners = (bool)propertyValue;
			}
			propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.MaxCornerLength.Name, typeof(double));
			if (propertyValue == null)
			{
				if (sharpCorners)
				{
					throw new InvalidOperationException(ToolpathingMessages.SharpCornersIsNotSupported);
				}
			}
			else
			{
				maxCornerLength = (double)propertyValue;
			}
			double cutWidth;
			if (strategy.CentreLineEngraving)
			{
				cutWidth = 0.0;
			}
			else
			{
				propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double));
				if (propertyValue == null)
				{
					cutWidth = 0.0;
				}
				else
				{
					cutWidth = (double)propertyValue;
				}
			}
			propertyValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.VCut.Name, typeof(bool));
			if (propertyValue != null)
			{
				vCut = (bool)propertyValue;
			}
			bool hasLeadOffsets = false;
			double leadingOffset = 0.0;
			PropertyInfo leadingProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.LeadingOffset.Name);
			if (leadingProperty != null)
			{
				hasLeadOffsets = true;
				object leadingValue = leadingProperty.GetValue(strategy.MainTool, null);
				if (leadingValue is double)
				{
					leadingOffset = (double)leadingValue;
				}
			}
			double trailingOffset = 0.0;
			PropertyInfo trailingProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.TrailingOffset.Name);
			if (trailingProperty != null)
			{
				hasLeadOffsets = true;
				object trailingValue = trailingProperty.GetValue(strategy.MainTool, null);
				if (trailingValue is double)
				{
					trailingOffset = (double)trailingValue;
				}
			}
			double minimumCornerAngle = 0.5;
			PropertyInfo cornerAngleProperty = strategy.MainTool.GetType().GetProperty(ToolParameter.MinimumCornerAngle.Name);
			if (cornerAngleProperty != null)
			{
				hasLeadOffsets = true;
				object cornerAngleValue = cornerAngleProperty.GetValue(strategy.MainTool, null);
				if (cornerAngleValue is double)
				{
					minimumCornerAngle = (double)cornerAngleValue;
				}
			}
			bool reverseDirection = false;
			object reverseValue = ToolParameter.GetPropertyValue(strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
			if (reverseValue != null)
			{
				reverseDirection = (bool)reverseValue;
			}
			IList<IList<Bridge>> forcedLifts;
			SegmentPath result = SegmentPath.CreatePathWorker2(cutWidth, maxCornerLength, sharpCorners, strategy.ToolpathOpenContours, strategy.OpenContourOffset, tolerance, elements, isOutsideShape, isOpenPath, vCut, hasLeadOffsets, leadingOffset, trailingOffset, minimumCornerAngle, reverseDirection, out forcedLifts);
			forcedLiftSets = Convert(forcedLifts);
			return result;
		}

		/// <summary>
		/// Maps Left, None and Right to Left, Centre and Right. Any other value is cast by its
		/// underlying number.
		/// </summary>
		public static ToolpathOffset Convert(PathOffset value)
		{
			switch (value)
			{
			case PathOffset.Left:
				return ToolpathOffset.Left;
			case PathOffset.None:
				return ToolpathOffset.Centre;
			case PathOffset.Right:
				return ToolpathOffset.Right;
			default:
				return (ToolpathOffset)value;
			}
		}

		/// <summary>
		/// Inverse of the mapping above: Centre becomes None, and unlisted values are cast by
		/// number.
		/// </summary>
		public static PathOffset Convert(ToolpathOffset value)
		{
			switch (value)
			{
			case ToolpathOffset.Left:
				return PathOffset.Left;
			case ToolpathOffset.Centre:
				return PathOffset.None;
			case ToolpathOffset.Right:
				return PathOffset.Right;
			default:
				return (PathOffset)value;
			}
		}

		/// <summary>
		/// Creates a new Bridge for each input, copying only Length, Segment and StartPosition and
		/// marking it 2D and a forced lift. Any other property is left at its default. An empty
		/// list gives an empty list.
		/// </summary>
		public static IList<Bridge> Convert(IList<Bridge> forcedLifts1)
		{
			List<Bridge> list = new List<Bridge>();
			foreach (Bridge item in forcedLifts1)
			{
				list.Add(new Bridge
				{
					Is2D = true,
					IsForcedLiftBridge = true,
					Length = item.Length,
					Segment = item.Segment,
					StartPosition = item.StartPosition
				});
			}
			return list;
		}

		/// <summary>
		/// Keeps the outer grouping and order, converting each inner list with the single-list
		/// overload.
		/// </summary>
		public static IList<IList<Bridge>> Convert(IList<IList<Bridge>> forcedLifts1)
		{
			List<IList<Bridge>> list = new List<IList<Bridge>>();
			foreach (IList<Bridge> item in forcedLifts1)
			{
				list.Add(Convert(item));
			}
			return list;
		}
	}
}

using System;
using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;
using SettingsData.Engraving;
using SettingsData.Processing;
using System.ComponentModel;

namespace ArtToolPath
{
	/// <summary>
	/// Entry point for engraving a selection: routes the strategy to the contour planner or the
	/// fill planner, both built on the same database and background worker.
	/// </summary>
	public class EngravingTool
	{
		#region Fields

		private ArtTSDataBase dataSet;
		private ToolpathPlanner contourEngraver;
		private EngravingPlanner fillEngraver;

		#endregion

	    #region Constructors

	    public EngravingTool(ArtTSDataBase database, BackgroundWorker worker)
		{
			dataSet = database;
			contourEngraver = new ToolpathPlanner(database, worker);
			fillEngraver = new EngravingPlanner(database, worker);
		}

		#endregion

		#region Public Methods

		public void EngraveSelection(EngravingStrategy strategy)
		{
			// Only FollowContour and Fills are handled; any other pattern falls through and plans
			// nothing.
			switch (strategy.EngravingPattern)
			{
                case EngravingPattern.FollowContour:
					contourEngraver.EngraveSelection(strategy);
					break;
                case EngravingPattern.Fills:
					fillEngraver.EngraveSelection(strategy);
					break;
			}
		}

		#endregion

        #region Private Methods

		/// <summary>
		/// Works on a copy of the selection, because PrepareEntities consumes the list it is given.
		/// </summary>
		internal void EngraveSelectedEntities(EngravingStrategy strategy)
		{
            List<Entity> all = new List<Entity>(this.dataSet.Selection);
            PrepareEntities(all, strategy);
		}

		/// <summary>
		/// Empties the list as it walks it, clearing old engravings from every shape reached, and
		/// then engraves the current selection, not the list passed in.
		/// </summary>
		internal void PrepareEntities(List<Entity> all, EngravingStrategy strategy)
		{
            // go over all entities checking for composites
            // if we find one, build a list of contained items
            IComplexShape composite;
			// Depth-first walk: the components of a composite are put at the front, so nested
			// composites are expanded before the next top-level entity.
			while (all.Count > 0)
			{
                Entity entity = all[0];
                all.RemoveAt(0);
                
                composite = entity as IComplexShape;
                if (composite != null)
                {   // remove any engraving toolpath
                    // Goes backwards so that removing by index does not shift the entries still to
                    // be checked.
                    for (int c = composite.AdditionalToolpaths.Count - 1; c >= 0; c--)
                    {   
                        if (composite.AdditionalToolpaths[c] is Engraving)
                            dataSet.RemoveToolPath(entity, c);
                    }
                    // and add components
                    all.InsertRange(0, composite.ComponentShapes);
                }
                else if (entity is ClosedShape)
                { // remove this guys engravings! 
                    // Also goes backwards, so every engraving is removed by index without skipping
                    // any.
                    ClosedShape closedShape = (ClosedShape)entity;
                    for (int c = closedShape.Engravings.Count - 1; c >= 0; c--)
                        dataSet.RemoveEngraving(closedShape, c);
                }
            }

            EngraveSelection(strategy);
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Calculates the set of segments that represent the levels according to the 
		/// angle of the taper.
		/// </summary>
		/// <param name="segments"></param>
		/// <param name="depth"></param>
		/// <param name="zLevels"></param>
		/// <param name="taperAngle"></param>
		/// <param name="height"></param>
		/// <returns>A list with pertinent <see cref="ArtDataSet.SegmentType">Segement 
		/// Types</see>.</returns>
		internal static IList<SegmentType> BuildOffsetSegments(List<DSegment2D> segments, double depth, int zLevels, bool internalStack, double taperAngle, double height)
		{
            // Builds zLevels cutting passes and returns one SegmentType per segment written back
            // into the list. The list passed in is replaced by the 3D path, so the caller loses
            // the 2D input.
            List<int> levels = new List<int>();
			List<SegmentType> types = new List<SegmentType>();
            
            // Slope of the taper. For example, a 45 degree angle gives m = 1, so the entry run
            // equals the depth.
            double m = Math.Tan(taperAngle / 180.0 * 3.141592653589793);

            for (int c = 0; c < zLevels; c++)
                levels.Add(c + 1);

            // The input must not be empty, because the first segment's start is read below.
            List<DSegment2D> copyOfSegments = new List<DSegment2D>(segments);
            segments.Clear();
            
            DPoint2D next = copyOfSegments[0].P1;
            foreach (int level in levels)
            {
                // Levels step evenly down to the full depth. For example, depth -3 with 3 levels
                // gives z = -1, -2, -3.
                double z = (double)level / zLevels * depth;

                if (internalStack)
                {   // this is the normal way in which the level are organized
                    // we start by making sure that the next piece of tool path
                    // comes up internally in a taper bit.
                    IList<DSegment2D> newList = AddingTaperedLines(copyOfSegments, m, z, height);

                    segments.AddRange(newList);
                    foreach (DSegment2D item in newList)
                        types.Add(SegmentType.Plunge);
                }
                else
                {   // just pull up 
                    // Straight plunge from z 0 to the level at the current start point.
                    segments.Add(new DLine3D(next.X, next.Y, 0, next.X, next.Y, z));
                    types.Add(SegmentType.Plunge);
                }
                
                DPoint2D last = null;
                for (int i = 0; i < copyOfSegments.Count; i++)
                {
                    // find the next segment
                    DSegment2D segment = copyOfSegments[i];

                    // check to see if we need to add a quick lift up or moving movement for segment
                    if (last != null && DPoint2D.Distance(last, segment.P1) > height)
                    {   // if so we need to add the intermediate segments and move first to that segment
                        // A gap longer than height between segments ends the current cut. The tool
                        // retracts at the end of the previous segment and re-enters at the next
                        // one.
                        DPoint2D x = copyOfSegments[i - 1].P2;
                        segments.Add(new DLine3D(x.X, x.Y, z, x.X, x.Y, 0));
                        types.Add(SegmentType.HighFeed);      // used for rendering purposes

                         // and move to next starting point
                        if (internalStack)
                        {   // if moving internally in the concavities 
                            // add into
                            IList<DSegment2D> newList = AddingTaperedLines(copyOfSegments.GetRange(i, copyOfSegments.Count - i), m, z, height);
                            segments.AddRange(newList);
                            foreach (DSegment2D item in newList)
                                types.Add(SegmentType.Plunge);
                        }
                        else
                        {   // or just pulling up whenever we need to hop on
                            next = copyOfSegments[i].P1;
                            segments.Add(new DLine3D(next.X, next.Y, 0, next.X, next.Y, z));
                            types.Add(SegmentType.Plunge);
                        }
                    }
                    
                    // add up the segment, if arc we need to modify it before 
                    DArc2D arc = segment as DArc2D;
                    if (arc == null)
                    {
                        // Only lines and arcs can be lifted to 3D; any other segment type stops
                        // the whole plan.
                        if (segment is DLine2D == false)
                            throw new InvalidOperationException("Unknown 2DSegment type");

                        segment = new DLine3D(segment.P1.X, segment.P1.Y, z, segment.P2.X, segment.P2.Y, z);
                    }
                    else
                        segment = new DArc3D(arc, z);

                    // Copy over the 2D into the 3D
                    segments.Add(segment);
                    types.Add(SegmentType.Regular);

                    last = segment.P2;
                }

                // lift up at the end
                next = copyOfSegments[copyOfSegments.Count - 1].P2;
                // Each level ends with a retract, so the next level always starts from z 0.
                segments.Add(new DLine3D(next.X, next.Y, z, next.X, next.Y, 0));
                types.Add(SegmentType.HighFeed);      // used for rendering purposes
            }

            // Every path segment must have exactly one type, because callers pair them by index.
            if (types.Count != segments.Count)
                throw new InvalidOperationException();

            return types;
        }

        /// <summary>
        /// Takes a number of segments that are closed and continuous, with the same 
        /// Z value and add proper 
        /// </summary>
        /// <param name="shape"></param>
        /// <param name="m"></param>
        /// <param name="zFinal"></param>
        /// <param name="xyLimit"></param>
        /// <returns>The recreated shape.</returns>
        private static IList<DSegment2D> AddingTaperedLines(List<DSegment2D> shape, double m, double zFinal, double xyLimit)
        {
            // get pertinent XY offset and copy and cut shape accordingly
            double xOffset = -zFinal / m;
            // Collects the stretch of the shape that the tapered ramp runs over, measured from its
            // start. The ramp's horizontal length is -zFinal / m.
            List<DSegment2D> intermediary = new List<DSegment2D>();
        
            // get a reference point to know where last segment ended
            DPoint2D refPoint = null;
            double toTravel = xOffset;
            double traveled = 0;
            for (int i = 0; i < shape.Count; i++)
            {   // see if they are close enough, we don't want to reset the engraving
                // each time we hit a potential spot there
                // this can happen when we have different shapes for the same tools
                if (refPoint != null && DPoint2D.Distance(refPoint, shape[i].P1) > xyLimit)
                    break;   // we are done with this shape
                
                refPoint = shape[i].P2;

				double length = Methods.Length2D(shape[i]);
                // This is an exact floating-point comparison, so the other two branches handle
                // nearly every case.
                if (length == toTravel)
                {   // simple: add and we should be done here as this is the next level
                    intermediary.Add(DSegment2D.Duplicate(shape[i]));
                    traveled = xOffset;
                    break;
                }
                else if (length < toTravel)
                {   // Add it in but keep checking 
                    toTravel -= length;
                    traveled += length;
                    intermediary.Add(DSegment2D.Duplicate(shape[i]));
                }
                else  // length > remainingXOffset
                {   // lenght is bigger - need to cut it down - and then we are done processing
                    intermediary.Add(Methods.GetUntil2D(shape[i], toTravel));
                    traveled = xOffset;
                    break;
                }
            }

            List<DSegment2D> nextLevel = new List<DSegment2D>();

            // If the ramp would be shorter than xyLimit, a plain vertical plunge at the shape's
            // start is used instead.
            if (traveled < xyLimit)
            {
                nextLevel.Add(new DLine3D(shape[0].P1.X, shape[0].P1.Y, 0, shape[0].P1.X, shape[0].P1.Y, zFinal));
                return nextLevel;
            }
            
            if (traveled == xOffset)
            {   // the shape spans more than one because it is inverted or went over all of shape
                nextLevel.AddRange(intermediary);
            }
            else if (traveled > xOffset)
            {   // then we are ready to add up the relevant part of the shape
                nextLevel.AddRange(Methods.GetUntil2D(intermediary, toTravel));
            }
            else // (travestedXOffset < remainingXOffset)
            {
                // if it did not span even one because its going forward - we need to put it until
                // "finished" - not done like the tool will come all the way up and back
                nextLevel.AddRange(DSegment2D.Duplicate(intermediary));

                toTravel = xOffset - traveled;
                // If the shape is shorter than the ramp, the tool goes back and forth along it,
                // reversing each pass, until the remaining run is used up.
                while (toTravel > traveled)
                {   // we have more than one copy of shape - continue to go - until we 
                    DSegment2D.Swap(intermediary);

                    // hop to the next one after duplcationg the list
                    nextLevel.AddRange(DSegment2D.Duplicate(intermediary));

                    toTravel -= traveled;
                }

                // and one for the remainder - swap order so the beggining is at the end
                DSegment2D.Swap(intermediary);
                nextLevel.AddRange(Methods.GetUntil2D(intermediary, toTravel));
            }

            // Reverse the shape since we start from fill it down
            DSegment2D.Swap(nextLevel);
            nextLevel = Methods.ApplyHeights(nextLevel, 0, zFinal, xyLimit);
            return nextLevel;
        }

        #endregion
    }
}

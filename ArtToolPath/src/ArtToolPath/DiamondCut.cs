#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using ArtDataSet;
using ArtGeometry;

using EngravingStrategy = SettingsData.Engraving.EngravingStrategy;
using ToolParameter = SettingsData.Toolpathing.ToolParameter;
using GraphNode = ContourGraph.GraphNode;
using SegmentPair = System.Collections.Generic.KeyValuePair<System.Collections.Generic.IList<ArtGeometry.DSegment2D>, System.Collections.Generic.IList<ArtGeometry.DSegment2D>>;

#endregion

namespace ArtToolPath
{
	/// <summary>
	/// This class will wrap up all the methdos and other junk need to diamond cut a shape.
	/// </summary>
	public class DiamondCut
	{
		#region Private Variables
		ArtTSDataBase m_SelectedDB;
		#endregion
		public DiamondCut(ArtTSDataBase db, BackgroundWorker bgw)
		{
			m_bgw = bgw;
			m_SelectedDB = db;
		}
		#region Public Properties
		///<summary>
		/// gets the completed number of shapes processed
		/// </summary>
		public int TotalProcessed
		{
			get { return m_totalProcessed; }
		}
		private int _percentComplete
		{
			// The divisor is never zero here, because it is read only after a closed shape was
			// found in the same selection that was counted.
			get { return m_totalProcessed * 100 / TotalClosedShapes; }
		}
		/// <summary>
		/// Getst the toalt number of closed shapes that will be processed
		/// </summary>
		public int TotalClosedShapes
		{
			get { return m_totalClosedShapes; }
		}
		#endregion
		/// <summary>
		/// This funtion enteres Diomand cut paths into all selected shapes.
		/// </summary>
		/// <param name="strategy">The enraving strategy for the engraving.</param>
		public void EngraveSelection(EngravingStrategy strategy)
		{
			m_totalClosedShapes = CountClosedShapes();
			// Starts at 1 so that each report counts the shape just cut. The 3rd of 4 shapes
			// reports 75.
			m_totalProcessed = 1;

			List<Entity> shapes = new List<Entity>(m_SelectedDB.Selection);

			while (shapes.Count > 0)
			{
				Entity shape = shapes[0];
				shapes.RemoveAt(0);

				if (shape is ClosedShape)
				{
					ClosedShape cs = shape as ClosedShape;
					if (cs != null)
					{
						AddDiamondCut(cs, strategy);

						if (m_bgw != null)
						{
							m_bgw.ReportProgress(_percentComplete, TotalProcessed.ToString() + " of " + TotalClosedShapes);
							if (m_bgw.CancellationPending)
							{
								// On cancel the loop stops before the count is incremented. Shapes
								// already cut keep their engravings.
								break;
							}
						}

						m_totalProcessed++;
					}
				}
				else if (shape is IComplexShape)
				{
					IComplexShape entity = shape as IComplexShape;
					// Components go to the front of the queue, so nested shapes are cut before
					// later siblings. Counting uses AddRange instead, which only changes the
					// order.
					shapes.InsertRange(0, entity.ComponentShapes);
				}
			}
		}

		/// <summary>
		/// Removes the existing engravings and fills from the selection and engraves it again.
		/// </summary>
		/// <param name="strategy"></param>
		internal void RemoveExistingToolPaths(EngravingStrategy strategy)
		{
			List<Entity> shapes = new List<Entity>(m_SelectedDB.Selection);

			while (shapes.Count > 0)
			{
				Entity shape = shapes[0];
				shapes.RemoveAt(0);

				if(shape is IComplexShape)
				{
					IComplexShape complexShape = shape as IComplexShape;

					if(complexShape != null)
					{
						// Removal runs from the last index down so the indices still to visit stay
						// valid. Only entries that are Engraving are removed.
						for (var i = complexShape.AdditionalToolpaths.Count - 1; i >= 0; i--)
						{
							Engraving engraving = complexShape.AdditionalToolpaths[i] as Engraving;
							if (engraving != null)
							{
								this.m_SelectedDB.RemoveToolPath(shape, i);
							}
						}
						shapes.InsertRange(0, complexShape.ComponentShapes);
					}
				}
				else if(shape is ClosedShape)
				{
					ClosedShape closedShape = shape as ClosedShape;

					if(closedShape != null)
					{
						// The fill count and every removal happen under the shape's tool path
						// lock.
						lock (closedShape.ToolPathLockObject)	
						{
							for (var i = closedShape.FillCount() - 1; i >= 0; i--)
							{
								m_SelectedDB.RemoveFill(closedShape, i);
							}
						}
					}	
				}
			}
			EngraveSelection(strategy);
		}

        /// <summary>
        /// Counts the total number of closed shapes in the selected object.
        /// </summary>
        /// <returns>The total number of closed shapes.</returns>
        private int CountClosedShapes()
        {
            int count = 0;

            // Shallow Copy so that you do not get a weird error.
            List<Entity> shapes = new List<Entity>(m_SelectedDB.Selection);

            // Check to see if any shapes remain to be checked
            while (shapes.Count > 0)
            {
                Entity shape = shapes[0];
                shapes.RemoveAt(0);

                if (shape is ClosedShape)
                {
                    count++;
                }
                else if (shape is IComplexShape)
                {
                    IComplexShape complexShape = shape as IComplexShape;
                    shapes.AddRange(complexShape.ComponentShapes);
                }
            }

            return count;
		}

		public void AddDiamondCut(ClosedShape entity, EngravingStrategy strategy)
		{
			// A shape on a hidden layer is not cut, but its holes are still passed on and judged
			// by their own layer.
			if (!this.m_SelectedDB.LayerSet[entity.Layer].Visible)
			{
				// Layer is hidden - no need to cut it
				foreach (ClosedShape hole in entity.Holes)
				{
					AddDiamondCut(hole, strategy);
				}
				return;
			}
			var material = SettingsData.Globals.GetWorkSheetMaterial(entity.SheetNumber).Thickness;

			// Reset for every shape, since each shape's sheet can have a different material
			// thickness.
			strategy.ResetMaterialDepth(material);

			try
			{
				Engraving engraving = new Engraving(this.GetFinalDiamondCutPath(entity, false, strategy));
				// An empty path adds neither a fill nor a cleanup pass.
				if (engraving.Count == 0)
				{
					return;
				}

				// Each engraving gets its own strategy instance built from the one passed in.
				engraving.Strategy = new SettingsData.Engraving.EngravingStrategy(strategy);
				engraving.IsCleanupPass = false;

				m_SelectedDB.AddFill(entity, engraving);
				
				if(strategy.CleanupPassParameters != null)
				{
					if(strategy.CleanupPassParameters.HasCleanupPass)
					{
						var diamondCutCleanup = new Engraving(this.GetFinalDiamondCutPath(entity, true, strategy));
						diamondCutCleanup.Strategy = new SettingsData.Engraving.EngravingStrategy(strategy);
						diamondCutCleanup.IsCleanupPass = true;

						m_SelectedDB.AddCleanupPassToolPath(entity, diamondCutCleanup, engraving);	
					}
				}
			}
			catch (Exception ex)
			{
				// The shape keeps what was added before the failure; the user is told, and the
				// remaining shapes are still cut.
				ArtMessageBox.MessageBoxEx.Show(ex.Message, StringLookup.wa(-147096911));
			} 
		}

		/// <summary>
		/// Returns the final Diamond Cut path. No trimming needed
		/// </summary>
		/// <returns>Final Diamond Cut DSegment2D's</returns>
		public IList<DSegment2D> GetFinalDiamondCutPath(ClosedShape entity, bool isCleanupPass, EngravingStrategy strategy)
		{
			var dToolWidth = (double)ToolParameter.GetPropertyValue(strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));
			// Degrees to radians: 45° gives about 0.785.
			double engraveAngle = strategy.EngravingAngle / 180d * Math.PI;

			double engraveOffset = dToolWidth;
			double engraveVector = engraveAngle - entity.DTheta;
			double engraveDepth;
			int numberOfPasses;
			
			if (isCleanupPass)
			{
				engraveDepth = double.NegativeInfinity;
				numberOfPasses = 1;
			}
			else
			{
                // Negated so the depth into the material is negative.
                double jobDepth = -(double)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool, SettingsData.Toolpathing.ToolParameter.Depth.Name, typeof(double));

                object passes = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(strategy.Tool, SettingsData.Toolpathing.ToolParameter.NumberOfPasses.Name, typeof(int));
                if (passes == null)
				{
					numberOfPasses = 1;
				}
				else
				{
					numberOfPasses = (int) passes;
				}
				
				if(strategy.CleanupPassParameters != null)
				{
					if(strategy.CleanupPassParameters.HasCleanupPass)
					{
						jobDepth -= strategy.CleanupPassParameters.CleanupPassThickness;
		
	                    // The cleanup offset counts once on each side. A 0.125 tool with a 0.01
	                    // offset gives 0.145.
	                    engraveOffset += strategy.CleanupPassParameters.CleanupOffset * 2;
					}
				}

				// Example: a depth of -0.3 over 3 passes cuts -0.1 per pass.
				engraveDepth = jobDepth / numberOfPasses;
			}

			double rampingAngle = strategy.RampingAngle / 180d * Math.PI;

			IList<DSegment2D> finalPath = GetFinalDiamondCutPath(entity, engraveDepth, rampingAngle, engraveVector,
																					engraveOffset, strategy.CornerType, numberOfPasses,
																					ToolPathingTool.ToolpathingTolerance);

			return finalPath;
		}

		private static IList<DSegment2D> GetFinalDiamondCutPath(Entity entity, double engraveDepth, double rampingAngle,
																double engraveVector, double engraveOffset, SettingsData.Engraving.CornerType cornerType,
																int numberOfPasses, double chordErr)
		{
			// A tool depth of zero or above is rejected here.
			if (engraveDepth >= 0)
			{
				throw new ArgumentOutOfRangeException("engraveDepth", "Engraving depth must be negative (into the wood)!");
			}

			IList<DSegment2D> shapeSegments = ShouldProcessDCWithoutSpacing(entity);
			double dCornerLength = double.PositiveInfinity;

			// Shitty hack to find minimum shape size and make spacing radius proportional to that
			if(cornerType == SettingsData.Engraving.CornerType.Round)
			{
				Bounds shapeBounds = null;

				foreach(var segment in shapeSegments)
				{
					if(shapeBounds == null)
					{
						shapeBounds = segment.Bounds;
						continue;
					}

					shapeBounds = shapeBounds.Combine(segment.Bounds);
				}

				// Pretty corners use half the smaller side of the shape's bounds, so a 4 × 2 shape
				// gives 1. Other corner types use infinity.
				dCornerLength = Math.Min(shapeBounds.Height, shapeBounds.Width) / 2;
			}

			IList<Polygon> curves = Polygon.BuildPaths(shapeSegments, rampingAngle, true, cornerType, dCornerLength);
			RemoveSmallRetracts(curves, chordErr);

			ClosedShape closedShape = entity as ClosedShape;
			List<DSegment2D> faceCurves = new List<DSegment2D>();

			// Holes are cut out only from outside shapes.
			if (closedShape != null && closedShape.IsOutsideShape && closedShape.Holes.Count > 0) //Don't Diamond Cut holes OR the cut region inside holes (voids) 
			{
				List<IList<Polygon>> holeCurves = new List<IList<Polygon>>();
				List<IList<DSegment2D>> usedHoles = new List<IList<DSegment2D>>();

				foreach (ClosedShape hole in closedShape.Holes)
				{
					IList<DSegment2D> holeSegments = ShouldProcessDCWithoutSpacing(hole);

					if (holeSegments == null || holeSegments.Count == 0)
					{
						continue;
					}

					// A hole already seen, in either direction and from any start segment, is
					// added only once.
					if (!HolesContains(usedHoles, holeSegments))
					{
						usedHoles.Add(DSegment2D.Duplicate(holeSegments));
						holeCurves.Add(Polygon.BuildPaths(holeSegments, rampingAngle, false, cornerType, dCornerLength));
					}
				}

                foreach (IList<Polygon> holeCurve in holeCurves)
                {
                    List<Pair<Vector3D, Vector3D>> holeCutCorners;
                    Polygon.ConnectPatches(curves, holeCurve, out holeCutCorners);

                    // rearrange the tool path
                    RemoveSmallRetracts(curves, chordErr);

                    FixRetracts(curves);
                }
            }

			// remove any point lists where the only point is 3D
			for (int i = curves.Count - 1; i >= 0; i--)
			{
				Polygon curve = curves[i];

				if (curve.HasIndex() && curve.GetPoints().Count <= 1)
				{
					curves.RemoveAt(i);
				}
			}

			// no valid point lists
			if (curves.Count > 0 && !curves.Any(curve => curve.HasIndex()))
			{
				return GetFinalDiamondCutPathFromCurve(curves, 0, engraveDepth, rampingAngle, engraveVector, engraveOffset,
														numberOfPasses, chordErr);
			}

			return faceCurves;
		}

		/// <summary>
		/// Fix all retract points by finding where two 3D points are attached and merging them
		/// </summary>
		/// <param name="curves">point lists to clean up</param>
		private static void FixRetracts(IList<Polygon> curves)
		{
			// Empty loops go first, because each later walk reads the loop's last point.
			for (int i = curves.Count - 1; i >= 0; i--)
			{
				if (curves[i].GetPoints().Count == 0)
				{
					curves.RemoveAt(i);
				}
			}

			// Maps each point to the loops that hold it, each loop at most once. Every lookup
			// below needs every point of every loop to be a key here.
			Dictionary<Vector3D, List<Polygon>> nodes = new Dictionary<Vector3D, List<Polygon>>();

			foreach (Polygon plist in curves)
			{
				foreach (Vector3D point in plist.GetPoints())
				{
					if (!nodes.ContainsKey(point))
					{
						nodes.Add(point, new List<Polygon>());
					}

					if (!nodes[point].Contains(plist))
					{
						nodes[point].Add(plist);
					}
				}
			}

			foreach (Polygon plist in curves)
			{
				if (plist.HasIndex())
				{
					continue;
				}

				bool pointReplaced;

				do
				{
					pointReplaced = false;

					// The walk starts with the closing edge, from the last point to the first.
					Vector3D prevPoint = plist.GetPoints()[plist.GetPoints().Count - 1];

					foreach (Vector3D point in plist.GetPoints())
					{
						// Edges lying entirely at Z = 0 never need merging.
						if (prevPoint.Z == 0 && point.Z == 0)
						{
							prevPoint = point;
							continue;
						}

						HashSet<Polygon> distintProperPointLists = new HashSet<Polygon>(nodes[prevPoint]);
						distintProperPointLists.IntersectWith(nodes[point]);
						distintProperPointLists.Remove(plist);

						// The edge is unmatched, so it looks for the closest raised point next to
						// one of the edge's ends in any loop touching the edge.
						if (distintProperPointLists.Count == 0) // no other point list shares both points
						{
							HashSet<Polygon> distinctPointLists = new HashSet<Polygon>(nodes[prevPoint]);
							distinctPointLists.UnionWith(nodes[point]);
							distinctPointLists.Remove(plist);
							
							double minDist = Double.PositiveInfinity;
							Vector3D minPoint3d = new Vector3D();
							Vector3D minPoint2d = new Vector3D();

							foreach (Polygon tempPlist in distinctPointLists)
							{
								int temp = 0;

								foreach (Vector3D tempPoint in tempPlist.GetPoints())
								{
									// only other three dimensional points can be used
									if (tempPoint.Z == 0 || tempPoint == prevPoint || tempPoint == point)
									{
										temp++;
										continue;
									}

									// the point must be directly after or directly before one of the current points
									int arrayIndex = temp + 1;

									if (arrayIndex == tempPlist.GetPoints().Count)
									{
										arrayIndex = 0;
									}

									if (tempPlist.GetPoints()[arrayIndex] != prevPoint && tempPlist.GetPoints()[arrayIndex] != point)
									{
										arrayIndex = temp - 1;

										if (arrayIndex < 0)
										{
											arrayIndex = tempPlist.GetPoints().Count - 1;
										}

										if (tempPlist.GetPoints()[arrayIndex] != prevPoint && tempPlist.GetPoints()[arrayIndex] != point)
										{
											temp++;
											continue;
										}
									}

									if (prevPoint.Z != 0)
									{
										double temp1 = (tempPoint.Minus(prevPoint)).Length;

										if (temp1 < minDist)
										{
											minDist = temp1;
											minPoint3d = prevPoint;
											minPoint2d = tempPoint;
										}
									}

									if (point.Z != 0)
									{
										double temp2 = (tempPoint - point).Length;

										if (temp2 < minDist)
										{
											minDist = temp2;
											minPoint3d = point;
											minPoint2d = tempPoint;
										}
									}

									temp++;
								}
							}

							if (!Double.IsPositiveInfinity(minDist)) // found a point to replace with
							{
								// by swapping, try to reduce number of changes
								if (nodes[minPoint2d].Count < nodes[minPoint3d].Count)
								{
									Vector3D temp = minPoint3d;
									minPoint3d = minPoint2d;
									minPoint2d = temp;
								}

								foreach (Polygon tempPlist in nodes[minPoint3d])
								{
									int arrayIndex = tempPlist.GetPoints().IndexOf(minPoint3d);

									// in the rare event that it contains it twice
									while (arrayIndex >= 0)
									{
										tempPlist.GetPoints()[arrayIndex] = minPoint2d;
										arrayIndex = tempPlist.GetPoints().IndexOf(minPoint3d);
									}

									if (!nodes[minPoint2d].Contains(tempPlist))
									{
										nodes[minPoint2d].Add(tempPlist);
									}
								}

								// The old point is no longer in any loop that held it, so its key
								// is dropped.
								nodes.Remove(minPoint3d);

								pointReplaced = true;
								// The loop's points were just rewritten, so the walk restarts from
								// the closing edge and does not go on over the changed list.
								break;
							}
						}

						prevPoint = point;
					}
				} while (pointReplaced);
			}
		}

		/// <summary>
		/// Removes retracts that are too small for the tool by merging their three dimensional points with their neighbours.
		/// </summary>
		/// <param name="curves">point lists to clean up</param>
		/// <param name="tolerance">smallest allowed distance</param>
		private static void RemoveSmallRetracts(IList<Polygon> curves, double tolerance)
		{
			foreach (Polygon plist in curves)
			{
				if (plist.HasIndex())
				{
					continue;
				}

				bool pointRemoved;

				do
				{
					pointRemoved = false;

					for (int i = plist.GetPoints().Count - 1; i >= 0; i--)
					{
						Vector3D point = plist.GetPoints()[i];

						if (point.Z == 0)
						{
							continue;
						}

						int nextIndex = i + 1;

						if (nextIndex == plist.GetPoints().Count)
						{
							nextIndex = 0;
						}

						Vector3D nextPoint = plist.GetPoints()[nextIndex];

						if (point.Minus(nextPoint).ToVector2D().Length < tolerance)
						{
							// ReplacePoint takes the new point first, so here the neighbour is
							// swapped for the raised point in every loop. This step alone does not
							// start another round.
							ReplacePoint(curves, point, nextPoint);
							continue;
						}

						int prevIndex = i - 1;

						if (prevIndex == -1)
						{
							prevIndex = plist.GetPoints().Count - 1;
						}

						Vector3D prevPoint = plist.GetPoints()[prevIndex];

						if (point.Minus(prevPoint).ToVector2D().Length < tolerance)
						{
							ReplacePoint(curves, point, prevPoint);
							continue;
						}

						bool nextPointOnLine;

						// False: the previous point is within tolerance of the line from this point to the
						// next. True: the next point is within tolerance of the line from this point to the
						// previous.
						if (tolerance > Methods.MinDistance2D(new DLine2D(point.ToVector2D(), nextPoint.ToVector2D()), new DPoint2D(prevPoint.ToVector2D())))
						{
							nextPointOnLine = false;
						}
						else if (tolerance > Methods.MinDistance2D(new DLine2D(point.ToVector2D(), prevPoint.ToVector2D()), new DPoint2D(nextPoint.ToVector2D())))
						{
							nextPointOnLine = true;
						}
						else
						{
							continue;
						}

						pointRemoved = true;
						plist.GetPoints().RemoveAt(i);

						// Other loops holding the removed point are sorted into the one that also
						// holds the previous point, the one that also holds the next point, and
						// any others.
						List<Polygon> temp = new List<Polygon>();
						Polygon beforeShape = null;
						Polygon afterShape = null;

						foreach (Polygon tempPlist in curves)
						{
							if (!ReferenceEquals(tempPlist, plist) && tempPlist.GetPoints().Contains(point))
							{
								if (tempPlist.GetPoints().Contains(prevPoint))
								{
									beforeShape = tempPlist;
								}
								else if (tempPlist.GetPoints().Contains(nextPoint))
								{
									afterShape = tempPlist;
								}
								else
								{
									temp.Add(tempPlist);
								}
							}
						}

						// A second copy of the point, if the loop held it twice, is removed as
						// well.
						plist.GetPoints().Remove(point);

						if (nextPointOnLine)
						{
							// With no third loop the shared point is moved onto the kept
							// neighbour. Otherwise the neighbour is inserted next to it, so both
							// loops stay joined.
							if (temp.Count == 0) // no third point list uses this point
							{
								if (beforeShape != null)
								{
									beforeShape.GetPoints()[beforeShape.GetPoints().IndexOf(point)] = nextPoint;
								}

								if (afterShape != null)
								{
									afterShape.GetPoints().Remove(point);
								}
							}
							else if (beforeShape != null)
							{
								beforeShape.GetPoints().Insert(1 + beforeShape.GetPoints().IndexOf(point), nextPoint);
							}
						}
						else if (temp.Count == 0)
						{
							if (afterShape != null)
							{
								afterShape.GetPoints()[afterShape.GetPoints().IndexOf(point)] = prevPoint;
							}

							if (beforeShape != null)
							{
								beforeShape.GetPoints().Remove(point);
							}
						}
						else if (afterShape != null)
						{
							afterShape.GetPoints().Insert(afterShape.GetPoints().IndexOf(point), prevPoint);
						}
					}
				} while (pointRemoved);
			}
		}

		/// <summary>
		/// Replaces a point in every point list that uses it and removes the resulting duplicate points.
		/// </summary>
		/// <param name="curves">point lists to update</param>
		/// <param name="newPoint">the point to use instead</param>
		/// <param name="oldPoint">the point to replace</param>
		private static void ReplacePoint(IList<Polygon> curves, Vector3D newPoint, Vector3D oldPoint)
		{
			foreach (Polygon curve in curves)
			{
				if (!curve.GetPoints().Contains(oldPoint))
				{
					continue;
				}

				for (int i = curve.GetPoints().Count - 1; i >= 0; i--)
				{
					if (curve.GetPoints()[i] == oldPoint)
					{
						curve.GetPoints()[i] = newPoint;
					}
				}

				// remove any consecutive points
				for (int j = curve.GetPoints().Count - 2; j >= 0; j--)
				{
					if (curve.GetPoints()[j] == curve.GetPoints()[j + 1])
					{
						curve.GetPoints().RemoveAt(j);
					}
				}

				// remove start point if it is the same as the end point
				if (curve.GetPoints().Count > 1 && curve.GetPoints()[0] == curve.GetPoints()[curve.GetPoints().Count - 1])
				{
					curve.GetPoints().RemoveAt(0);
				}
			}
		}

		/// <summary>
		/// Copies the segments of a shape, oriented to the side of the shape, with arcs broken into lines,
		/// zero length lines removed and small gaps closed.
		/// </summary>
		/// <param name="entity">the given shape</param>
		/// <returns>the segments, or null if none remain</returns>
		private static IList<DSegment2D> ShouldProcessDCWithoutSpacing(Entity entity)
		{
			IList<DSegment2D> segments = DSegment2D.Duplicate(entity.RawSegments);

			// Segments are reversed unless their winding is clockwise exactly when the shape is an
			// outside shape.
			if (DSegment2D.IsClockwise(segments) != entity.IsOutsideShape)
			{
				DSegment2D.Swap(segments);
			}

			// set limit on arc lengths  
			FixArcs(segments, ToolPathingTool.ToolpathingTolerance / 10);

			// remove zero length lines
			for (int i = segments.Count - 1; i >= 0; i--)
			{
				if (segments[i].P1 == segments[i].P2)
				{
					segments.RemoveAt(i);
				}
			}

			// Returns null, not an empty list, when nothing remains after the zero-length lines
			// are removed.
			if (segments.Count == 0)
			{
				return null;
			}

			// fix small gaps in shapes 
			for (int i = segments.Count - 2; i >= 0; i--)
			{
				if (segments[i].P2 != segments[i + 1].P1)
				{
					segments[i + 1].P1 = segments[i].P2;
				}
			}

			if (segments[0].P1 != segments[segments.Count - 1].P2)
			{
				segments[0].P1 = segments[segments.Count - 1].P2;
			}

			return segments;
		}

		/// <summary>
		/// Breaks every arc into lines that stay within the tolerance.
		/// </summary>
		private static void FixArcs(IList<DSegment2D> segments, double tolerance)
		{
			// set max arc length
			for (int i = segments.Count - 1; i >= 0; i--)
			{
				DArc2D arc = segments[i] as DArc2D;

				if (arc == null)
				{
					continue;
				}

				segments.RemoveAt(i);

				// check if arc is suddenly a line
				if (Math.Abs(DPoint2D.Distance(arc.P2, arc.P1) * arc.Bulge) < tolerance)
				{
					segments.Insert(i, new DLine2D(arc.P1, arc.P2));
					continue;
				}

				List<DSegment2D> newLines = new List<DSegment2D>();

				Vector2D center = arc.Centre.ToVector2D();
				double radius = arc.Radius;

				// general angle that matches tolerance
				double bestAngle = 2 * Math.Acos((radius - tolerance) / radius);
				double cumulativeAngle = arc.IncludedAngleInRadians;

				double incAngle = Math.Abs(cumulativeAngle);

				// make every arc be the best angle except for the last one
				int count = (int)(incAngle / bestAngle);
				double smallAngle = incAngle - count * bestAngle;

				// if the last one is too small
				double lastAngle;

				// A very small remainder is shared evenly between the first and last lines. For
				// 0.9 rad and a step of 0.283: count = 3 and remainder = 0.051, which is below
				// 0.071, so the first and last steps are each 0.167.
				if (smallAngle < bestAngle / 4)
				{
					lastAngle = (bestAngle + smallAngle) / 2;
				}
				else
				{
					lastAngle = bestAngle;
				}

				DPoint2D startPoint = arc.P1;

				if (cumulativeAngle > 0)
				{
					double lastIncAngle = arc.StartAngleInRadians + lastAngle;

					for (int i2 = 0; i2 < count; ++i2)
					{
						double angle = lastIncAngle + i2 * bestAngle;
						DPoint2D endPoint = new DPoint2D(center.Plus(new Vector2D(angle).Times(radius)));

						newLines.Add(new DLine2D(startPoint, endPoint));

						startPoint = endPoint;
					}
				}
				else
				{
					double lastIncAngle = arc.StartAngleInRadians - lastAngle;

					for (int i2 = 0; i2 < count; ++i2)
					{
						double angle = lastIncAngle - i2 * bestAngle;
						DPoint2D endPoint = new DPoint2D(center.Plus(new Vector2D(angle).Times(radius)));

						newLines.Add(new DLine2D(startPoint, endPoint));

						startPoint = endPoint;
					}
				}

				// The last line always ends exactly on P2. With count = 0 the arc becomes a single
				// chord.
				newLines.Add(new DLine2D(startPoint, arc.P2));

				for (int i2 = newLines.Count - 1; i2 >= 0; i2--)
				{
					// Lines go in at the arc's index. The outer loop runs backwards, so lines it
					// inserts are never visited again.
					segments.Insert(i, newLines[i2]);
				}
			}
		}

		/// <summary>
		/// Checks whether a hole, in either direction, is already in the list of holes.
		/// </summary>
		/// <param name="a">the holes found so far</param>
		/// <param name="b">the hole to look for</param>
		/// <returns>if the hole is already in the list</returns>
		private static bool HolesContains(List<IList<DSegment2D>> a, IList<DSegment2D> b)
		{
			foreach (IList<DSegment2D> temp in a)
			{
				if (TwoDSegmentListsEqual(temp, b))
				{
					return true;
				}
				IList<DSegment2D> reverser = DSegment2D.Duplicate(b);
				DSegment2D.Swap(reverser);
				if (TwoDSegmentListsEqual(temp, reverser))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Two D Segment lists are equal if they are the same length and of the same shape regardless of starting point in said shape.
		/// </summary>
		/// <param name="a">First List</param>
		/// <param name="b">Second List</param>
		/// <returns>if they are equal or not</returns>
		private static bool TwoDSegmentListsEqual(IList<DSegment2D> a, IList<DSegment2D> b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}

			foreach (DSegment2D g in a)
			{
				bool found = false;
				foreach (DSegment2D s in b)
				{
					if (DSegment2D.TwoDEquals(g, s))
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Builds the engraving path for the given curves, one pass after another.
		/// </summary>
		/// <param name="curves"></param>
		/// <param name="totalTime">depth the pass starts at</param>
		/// <param name="lastTime">depth of a single pass</param>
		/// <param name="rampingAngle"></param>
		/// <param name="engraveVector"></param>
		/// <param name="engraveOffset"></param>
		/// <param name="passes"></param>
		/// <param name="chordErr"></param>
		/// <returns>Final Diamond Cut DSegment2D's</returns>
		private static IList<DSegment2D> GetFinalDiamondCutPathFromCurve(IList<Polygon> curves, double totalTime,
				double lastTime, double rampingAngle, double engraveVector, double engraveOffset,
				int passes, double chordErr)
		{
			List<DSegment2D> finalPath = new List<DSegment2D>();
			IList<Polygon> loops = Polygon.CopyContours(curves);

			IList<Pair<Polygon, IList<Polygon>>> slices;
			// Slices span from the pass's start depth down by one pass's depth. Example: -0.1 per
			// pass over 3 passes gives 0 to -0.1, then -0.1 to -0.2, then -0.2 to -0.3.
			Polygon.ClipPolygons(curves, totalTime, totalTime + lastTime, chordErr, out slices);

			// Holes for the next level come from the duplicates taken before slicing.
			IList<IList<Polygon>> holes = Polygon.BuildRings(loops, totalTime + lastTime);

			ContourGraph graph = new ContourGraph(curves, totalTime);
			graph.Simplify(rampingAngle, ToolPathingTool.ToolpathingTolerance);
			graph.BuildSegmentPairs();

			foreach (IList<DSegment2D> path in GetGraphPaths(graph))
			{
				finalPath.AddRange(path);
			}

			foreach (Pair<Polygon, IList<Polygon>> slice in slices)
			{
				List<DSegment2D> outline = new List<DSegment2D>();
				List<Vector3D> outlinePoints = slice.Value1.GetPoints();

				for (int i = 0; i < outlinePoints.Count - 1; i++)
				{
					outline.Add(new DLine3D(new DPoint3D(outlinePoints[i]), new DPoint3D(outlinePoints[i + 1])));
				}

				// Each outline and island is closed with a segment from the last point back to the
				// first.
				outline.Add(new DLine3D(new DPoint3D(outlinePoints[outlinePoints.Count - 1]), new DPoint3D(outlinePoints[0])));

				List<IList<DSegment2D>> islands = new List<IList<DSegment2D>>();

				foreach (Polygon island in slice.Value2)
				{
					List<DSegment2D> islandSegments = new List<DSegment2D>();
					List<Vector3D> islandPoints = island.GetPoints();

					for (int i = 0; i < islandPoints.Count - 1; i++)
					{
						islandSegments.Add(new DLine3D(new DPoint3D(islandPoints[i]), new DPoint3D(islandPoints[i + 1])));
					}

					islandSegments.Add(new DLine3D(new DPoint3D(islandPoints[islandPoints.Count - 1]), new DPoint3D(islandPoints[0])));
					islands.Add(islandSegments);
				}

				// The fill is flattened to the depth of the outline's first point.
				double arcZ = outline[0].Z1;
				IList<DSegment2D> finalSegments = NestingPlanner.GetFillPath(outline, islands, engraveVector, engraveOffset, 80, chordErr);

				SetPathDepth(finalSegments, arcZ);
				finalPath.AddRange(finalSegments);
			}

			if (passes > 1)
			{
				totalTime += lastTime;

				foreach (IList<Polygon> innerLine in holes)
				{
					// Each region below this level gets the remaining passes on its own.
					finalPath.AddRange(GetFinalDiamondCutPathFromCurve(innerLine, totalTime, lastTime, rampingAngle,
																		engraveVector, engraveOffset,
																		passes - 1, chordErr));
				}
			}

			return finalPath;
		}

		/// <summary>
		/// Walks the graph and returns its paths, always starting next at the closest remaining node.
		/// </summary>
		/// <param name="graph"></param>
		/// <returns>the paths through the graph</returns>
		private static IList<IList<DSegment2D>> GetGraphPaths(ContourGraph graph)
		{
			List<GraphNode> isolatedNodes = new List<GraphNode>();
			List<GraphNode> endNodes = new List<GraphNode>();
			List<GraphNode> junctionNodes = new List<GraphNode>();
			List<GraphNode> loopNodes = new List<GraphNode>();

			foreach (GraphNode node in graph.GetNodesByPoint().Values)
			{
				switch (node.Neighbors.Count)
				{
					case 0:
						isolatedNodes.Add(node);
						break;
					case 1:
						endNodes.Add(node);
						break;
					case 2:
						loopNodes.Add(node);
						break;
					default:
						junctionNodes.Add(node);
						break;
				}
			}

			// start at the lowest corner
			GraphNode start = null;

			foreach (GraphNode node in endNodes)
			{
				// The lowest corner is the smallest X + Y, so (1, 2) with 3 beats (0, 4) with 4.
				// End and isolated nodes come first; junctions and then loops are used only when
				// none exist.
				if (start == null || start.Point.X + start.Point.Y > node.Point.X + node.Point.Y)
				{
					start = node;
				}
			}

			foreach (GraphNode node in isolatedNodes)
			{
				if (start == null || start.Point.X + start.Point.Y > node.Point.X + node.Point.Y)
				{
					start = node;
				}
			}

			if (start == null)
			{
				foreach (GraphNode node in junctionNodes)
				{
					if (start == null || start.Point.X + start.Point.Y > node.Point.X + node.Point.Y)
					{
						start = node;
					}
				}

				if (start == null)
				{
					foreach (GraphNode node in loopNodes)
					{
						if (start == null || start.Point.X + start.Point.Y > node.Point.X + node.Point.Y)
						{
							start = node;
						}
					}

					if (start == null)
					{
						// An empty graph gives no paths.
						return new List<IList<DSegment2D>>();
					}
				}
			}

			List<GraphNode> remainingIsolated = new List<GraphNode>(isolatedNodes);
			List<GraphNode> remainingLoops = new List<GraphNode>(loopNodes);
			List<SegmentPair> pairs = new List<SegmentPair>();

			foreach (Dictionary<GraphNode, IList<SegmentPair>> neighborPairs in graph.GetSegmentPairs().Values)
			{
				foreach (IList<SegmentPair> nodePairs in neighborPairs.Values)
				{
					pairs.AddRange(nodePairs);
				}
			}

			List<IList<DSegment2D>> paths = new List<IList<DSegment2D>>();

			do
			{
				if (isolatedNodes.Contains(start))
				{
					// a single plunge
					remainingIsolated.Remove(start);
					List<DSegment2D> plunge = new List<DSegment2D>();
					// An isolated node becomes one line from its XY position down to the node.
					plunge.Add(new DLine3D(start.Point.ToVector2D().ToVector3D(), start.Point));
					paths.Add(plunge);
				}
				else if (loopNodes.Contains(start))
				{
					List<GraphNode> loop = new List<GraphNode>();
					loop.Add(start);
					remainingLoops.Remove(start);
					GraphNode current = start;

					// Steps to a neighbour not yet in the loop and stops once both neighbours are
					// in it. Every node here has exactly two neighbours.
					while (true)
					{
						if (loop.Contains(current.Neighbors[0]))
						{
							if (loop.Contains(current.Neighbors[1]))
							{
								break;
							}

							current = current.Neighbors[1];
						}
						else
						{
							current = current.Neighbors[0];
						}

						loop.Add(current);
						remainingLoops.Remove(current);
					}

					// The start is moved to the end, so the segments run from the start right
					// round and back to it.
					loop.Add(loop[0]);
					Vector3D lastPoint = loop[0].Point;
					loop.RemoveAt(0);

					List<DSegment2D> loopSegments = new List<DSegment2D>();

					foreach (GraphNode node in loop)
					{
						Vector3D point = node.Point;
						loopSegments.Add(new DLine3D(lastPoint, point));
						lastPoint = point;
					}

					paths.Add(loopSegments);
				}
				else
				{
					paths.Add(TracePath(graph, start, pairs));
				}

				Vector3D endPoint;

				if (paths.Count > 0 && paths[paths.Count - 1].Count > 0)
				{
					IList<DSegment2D> lastPath = paths[paths.Count - 1];
					endPoint = lastPath[lastPath.Count - 1].P23D.ToVector3D();
				}
				else
				{
					endPoint = start.Point;
				}

				// Loop and isolated nodes are removed from the remaining lists as they are used.
				// End and junction nodes stay and count only while a pair still starts there.
				start = FindNextStart(graph, endPoint, remainingLoops, remainingIsolated, endNodes, junctionNodes, pairs);
			} while (start != null);

			return paths;
		}

		/// <summary>
		/// Traces the best path through the graph from the given node.
		/// </summary>
		private static IList<DSegment2D> TracePath(ContourGraph graph, GraphNode start, List<SegmentPair> pairs)
		{
			IList<DSegment2D> path = TraceLongestPath(graph, pairs, new List<DSegment2D>(), new List<IList<DSegment2D>>(),
				new List<IList<DSegment2D>>(), start);
			return path;
		}

		/// <summary>
		/// Tries every unused segment leaving the node and keeps the longest path found.
		/// The used segments are removed from the lists passed in.
		/// </summary>
		private static IList<DSegment2D> TraceLongestPath(ContourGraph graph, List<SegmentPair> availablePairs, List<DSegment2D> path,
			List<IList<DSegment2D>> usedSegments, List<IList<DSegment2D>> usedReverseSegments, GraphNode node)
		{
			List<KeyValuePair<GraphNode, SegmentPair>> candidates = new List<KeyValuePair<GraphNode, SegmentPair>>();

			foreach (GraphNode neighbor in graph.GetSegmentPairs()[node].Keys)
			{
				foreach (SegmentPair pair in graph.GetSegmentPairs()[node][neighbor])
				{
					// A pair is skipped if its segments were already cut forwards, or already cut
					// backwards as the reverse of a pair taken earlier.
					if (usedSegments.Contains(pair.Key))
					{
						continue;
					}

					if (!usedReverseSegments.Contains(pair.Key) && availablePairs.Contains(pair))
					{
						candidates.Add(new KeyValuePair<GraphNode, SegmentPair>(neighbor, pair));
					}
				}
			}

			if (candidates.Count == 0)
			{
				return path;
			}

			IList<DSegment2D> bestPath = null;
			List<SegmentPair> bestPairs = null;
			List<IList<DSegment2D>> bestUsed = null;
			List<IList<DSegment2D>> bestReverse = null;

			foreach (KeyValuePair<GraphNode, SegmentPair> candidate in candidates)
			{
				SegmentPair pair = candidate.Value;
				List<SegmentPair> remainingPairs = new List<SegmentPair>(availablePairs);
				// The reverse of a pair is the pair whose Value is this pair's Key, so an edge is
				// never cut in both directions. If there is none, Find returns the default pair
				// and Remove then changes nothing.
				SegmentPair reversePair = remainingPairs.Find(other => other.Value == pair.Key);

				remainingPairs.Remove(pair);
				remainingPairs.Remove(reversePair);

				List<DSegment2D> newPath = new List<DSegment2D>(path);
				newPath.AddRange(pair.Key);

				List<IList<DSegment2D>> newUsed = new List<IList<DSegment2D>>(usedSegments);
				newUsed.Add(pair.Key);

				List<IList<DSegment2D>> newReverse = new List<IList<DSegment2D>>(usedReverseSegments);
				newReverse.Add(pair.Value);

				IList<DSegment2D> result = TraceLongestPath(graph, remainingPairs, newPath, newUsed, newReverse, candidate.Key);

				if (bestPath == null || ComparePaths(bestPath, result) < 0)
				{
					bestPath = result;
					bestPairs = remainingPairs;
					bestUsed = newUsed;
					bestReverse = newReverse;
				}
			}

			// The chosen branch's state is written back into the caller's lists, not replaced, so
			// pairs used here are also removed from the list that GetGraphPaths and FindNextStart
			// read.
			availablePairs.Clear();
			availablePairs.AddRange(bestPairs);
			usedSegments.Clear();
			usedSegments.AddRange(bestUsed);
			usedReverseSegments.Clear();
			usedReverseSegments.AddRange(bestReverse);

			return bestPath;
		}

		/// <summary>
		/// Compares two paths by length; equal lengths prefer the path whose ends are closer together.
		/// </summary>
		private static int ComparePaths(IList<DSegment2D> a, IList<DSegment2D> b)
		{
			int result = Methods.Length2D(a).CompareTo(Methods.Length2D(b));

			if (result != 0)
			{
				return result;
			}

			// For equal lengths the path whose ends are closer wins: a negative result means b's
			// gap is smaller, so b replaces a.
			return DPoint2D.Distance(b[0].P1, b[b.Count - 1].P2).CompareTo(DPoint2D.Distance(a[0].P1, a[a.Count - 1].P2));
		}

		/// <summary>
		/// Finds the closest node to continue from, or null if nothing is left.
		/// </summary>
		private static GraphNode FindNextStart(ContourGraph graph, Vector3D point, List<GraphNode> loopNodes, List<GraphNode> isolatedNodes,
			List<GraphNode> endNodes, List<GraphNode> junctionNodes, List<SegmentPair> pairs)
		{
			GraphNode nextNode = null;
			double minDist = double.PositiveInfinity;

			foreach (GraphNode node in loopNodes)
			{
				double distance = node.Point.Minus(point).Length;

				// The nearest node by 3D distance wins; on a tie the one found first is kept.
				if (nextNode == null || distance < minDist)
				{
					nextNode = node;
					minDist = distance;
				}
			}

			foreach (GraphNode node in isolatedNodes)
			{
				double distance = node.Point.Minus(point).Length;

				if (nextNode == null || distance < minDist)
				{
					nextNode = node;
					minDist = distance;
				}
			}

			// end points and junctions only count while a segment still starts there
			foreach (GraphNode node in endNodes)
			{
				double distance = node.Point.Minus(point).Length;

				if (nextNode == null || distance < minDist)
				{
					foreach (SegmentPair pair in pairs)
					{
						if (pair.Key.Count > 0 && pair.Key[0].P13D.ToVector3D() == node.Point)
						{
							nextNode = node;
							minDist = distance;
						}
					}
				}
			}

			foreach (GraphNode node in junctionNodes)
			{
				double distance = node.Point.Minus(point).Length;

				if (nextNode == null || distance < minDist)
				{
					foreach (SegmentPair pair in pairs)
					{
						if (pair.Key.Count > 0 && pair.Key[0].P13D.ToVector3D() == node.Point)
						{
							nextNode = node;
							minDist = distance;
						}
					}
				}
			}

			return nextNode;
		}

		/// <summary>
		/// Turns every segment of the path into a three dimensional one at the given depth.
		/// </summary>
		private static void SetPathDepth(IList<DSegment2D> segments, double depth)
		{
			for (int i = segments.Count - 1; i >= 0; i--)
			{
				DArc2D arc = segments[i] as DArc2D;

				if (arc != null)
				{
					segments.RemoveAt(i);
					segments.Insert(i, new DArc3D(arc, depth));
					continue;
				}

				// Every segment must be a DArc2D or a DLine2D. Any other type fails this cast.
				DLine2D line = (DLine2D)segments[i];
				segments.RemoveAt(i);
				segments.Insert(i, new DLine3D(line, depth, depth));
			}
		}

		#region Private Variables
		System.ComponentModel.BackgroundWorker m_bgw;
		private int m_totalClosedShapes = 0;
		private int m_totalProcessed = 0;
		#endregion
	}
}

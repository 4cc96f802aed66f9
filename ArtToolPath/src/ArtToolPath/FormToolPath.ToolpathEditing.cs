/*
 * Joins the end of one closed toolpath to the start of the next, and opens the strategy editors
 * for toolpaths in the current selection. With the pathing tool off, the link is a straight
 * segment. With it on, a PathFinder2D search runs on a BackgroundWorker and streams its best point
 * list to the display while it runs. Both routes end in OnPathSearchCompleted, which turns the
 * shared dragPoints into segments and links them through the data set and linkManager. FileMutex
 * keeps to one search at a time, and ProcessMutex guards the hand-off of the polyline to the
 * display. Editing sorts the selection by toolpath kind, asks the user to pick when more than one
 * kind is present, and reapplies the edited strategy as one undo group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using ArtControlLibrary;
using ArtControlLibrary.DisplayComponent;
using ArtControlLibrary.DisplayComponent.DXDisplay;
using CaldaRen;
using ArtDataSet;
using ArtDisplay;
using Qios.DevSuite.Components;
using SettingsData;
using SettingsData.Toolpathing;
using DataTools;
using ArtGeometry;
using ArtMathLibrary;
using ArtMessageBox;

namespace ArtToolPath
{
	public partial class FormToolPath : Form
	{
		#region End-Path Methods

		#region 1. Background Worker Methods

		/// <summary>
		///   Starts the background search for a path from the end point to the next start point.
		/// </summary>
		private void RunPathSearch()
		{
			// With the pathing tool off, no search runs. If linking is allowed, the drag path is
			// just two points: the end selection's closed toolpath end point and the first start
			// point's toolpath start point. Completion is then called directly on this thread.
			if (!IsPathingToolChecked())
			{
				if (CanLinkSelection())
				{
					this.dragPoints = new List<DPoint2D>();
					DPoint3D endPoint = this.endSelection.Shape.GetClosedToolPath(this.endSelection.ToolpathingIndex).EndPoint;
					DPoint3D startPoint = this.firstStartPoint.Shape.GetClosedToolPath(this.firstStartPoint.ToolpathingIndex).StartPoint;
					// Only X and Y are kept, so the link path is flat and Z is dropped.
					this.dragPoints.Add(new DPoint2D(endPoint.X, endPoint.Y));
					this.dragPoints.Add(new DPoint2D(startPoint.X, startPoint.Y));
				}
				// OnPathSearchCompleted does not read its event args; it acts on dragPoints alone.
				this.OnPathSearchCompleted(this, new RunWorkerCompletedEventArgs(null, null, false));
				return;
			}

			// Requests are throttled to one per 200 ms. For example, a request accepted at t=0
			// causes one at t=150 ms to be ignored, while one at t=250 ms runs. The timestamp only
			// moves forward once the mutex below is taken.
			if (DateTime.Now.Subtract(this.hoverStartTime) < new TimeSpan(0, 0, 0, 0, 200))
			{
				return;
			}
			// This is a non-blocking try. While a search's DoWork holds FileMutex, new requests
			// are dropped rather than queued. A mutex taken here is released at the end of this
			// method.
			if (!this.FileMutex.WaitOne(0, false))
			{
				return;
			}
			this.hoverStartTime = DateTime.Now;


			if (this.CanLinkSelection())
			{
				// Any earlier worker gets a cancel request and is disposed, so this form keeps
				// only one worker reference.
				if (this.worker != null)
				{
					if (this.worker.IsBusy)
					{
						this.worker.CancelAsync();
					}
					this.worker.Dispose();
					this.worker = null;
				}
				this.worker = new BackgroundWorker();
				this.worker.DoWork += delegate(object a, DoWorkEventArgs e)
				{
					// The culture is set again because DoWork runs on a pool thread, not the UI
					// thread.
					SettingsData.Globals.SetCulture();
					// The tool state is checked again because it may have changed between queueing
					// the work and running it.
					if (this.IsPathingToolChecked())
					{
						// This is a blocking wait on the worker thread. The UI thread releases
						// FileMutex at the end of RunPathSearch, so the search starts only after
						// that. It then holds the mutex for its whole run, which makes later
						// requests return early at the try-wait.
						this.FileMutex.WaitOne();
						// Host calls go through MdiParent.Invoke onto its thread. They set the
						// busy state, clear the status text, and register OnCancelClicked for the
						// host's cancel action.
						this.MdiParent.Invoke(new ThreadStart(delegate
						{
							this.BusyStateMethod.Invoke(this.MdiParent, new object[]
							{
								true
							});
							this.HostGetMethodTwelve.Invoke(this.MdiParent, new object[]
							{
								""
							});
							this.HostGetMethodThirteen.Invoke(this.MdiParent, new object[]
							{
								null,
								new EventHandler(this.OnCancelClicked)
							});
						}));
						// The argument is the PathFinder2D handed to RunWorkerAsync below.
						// FindPath2 receives the worker, and its progress reports reach the
						// ProgressChanged handler.
						PathFinder2D pathFinder2D = (PathFinder2D)e.Argument;
						pathFinder2D.FindPath2(a as BackgroundWorker);
						this.FileMutex.ReleaseMutex();
					}
				};

				this.worker.ProgressChanged += delegate(object a, ProgressChangedEventArgs e)
				{
					// The percentage is passed to the host on MdiParent's thread through
					// PercentageReporter.
					PercentageReporter reporter = new PercentageReporter();
					reporter.Args = e;
					reporter.Owner = this;
					this.MdiParent.Invoke(new ThreadStart(reporter.ReportPercentage));

					// UserState carries the current point list. A null state reports only the
					// percentage and leaves dragPoints and the display as they are.
					IList<ArtGeometry.DPoint2D> list = (IList<ArtGeometry.DPoint2D>)reporter.Args.UserState;
					if (list != null)
					{
						this.dragPoints = list;
						this.MdiParent.Invoke(new ThreadStart(this.SendStatusText));

						// ProcessMutex brackets the display update. Each point becomes an {x, y,
						// 0} triple shown as the cut-order polyline.
						this.ProcessMutex.WaitOne();
						List<double[]> segments = new List<double[]>();
						foreach (DPoint2D current in list)
						{
							double[] item = new double[]
							{
								current.X,
								current.Y,
								0.0
							};
							segments.Add(item);
						}
						this.DisplayForm.Art3D.ScreenPolyLineSegments = segments;
						this.DisplayForm.Art3D.ShowCutOrderPath = true;
						this.DisplayForm.Art3D.UpdateDisplay = true;
						this.ProcessMutex.ReleaseMutex();
					}
				};
				// The same completion handler as the straight-line route, so linking and cleanup
				// stay in one place.
				this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnPathSearchCompleted);

				this.worker.WorkerSupportsCancellation = true;
				this.worker.WorkerReportsProgress = true;

				// The search target is the XY start of the first start point's closed toolpath.
				// The finder kept for activeKey is reused, with only its end changed.
				DPoint3D sp = this.firstStartPoint.Shape.GetClosedToolPath(this.firstStartPoint.ToolpathingIndex).StartPoint;
				DPoint2D ep = new DPoint2D(sp.X, sp.Y);
				PathFinder2D value = this.pathFinders[this.activeKey];
	
				value.SetNewEnd(ep);
				this.worker.RunWorkerAsync(value);
			}
			else
			{
				// When linking is refused, completion still runs so the host's busy state and drag
				// state get reset.
				this.OnPathSearchCompleted(this, new RunWorkerCompletedEventArgs(null, null, true));
			}
			// This releases the mutex taken at the try-wait. The early returns above it never took
			// the mutex.
			this.FileMutex.ReleaseMutex();
		}

		/// <summary>
		/// Checks whether the end point and start point entities may be linked, asking the user when their groups would be affected.
		/// </summary>
		/// <returns>True if the link may proceed.</returns>
		private bool CanLinkSelection()
		{

            // A selection inside a chain is judged by the chain's end entity: the last entity on
            // the end side, the first on the start side.
            Entity endShape = this.endSelection.Shape;
            ToolPathChain endChain = this.linkManager.FindNode(this.endSelection.Shape, this.endSelection.ToolpathingIndex);
            if (endChain != null)
            {
                if (endChain.GetLastEntity() != null)
                {
                    endShape = endChain.GetLastEntity();
                }
            }

			Group endGroup = this.m_pdataSet.GetContainingGroup(endShape);

			Entity startShape = this.firstStartPoint.Shape;
            ToolPathChain startChain = this.linkManager.FindNode(this.firstStartPoint.Shape, this.firstStartPoint.ToolpathingIndex);
            if (startChain != null && startChain.GetFirstEntity() != null)
            {
                startShape = startChain.GetFirstEntity();
            }

			Group startGroup = this.m_pdataSet.GetContainingGroup(startShape);

			//if both have the same containing group, ok to proceede
			bool canProceedSilently = endGroup == startGroup || ((endGroup == null || (endGroup.Entities.Count == this.m_pdataSet.FindLinks(endShape).Count)) && (startGroup == null || (startGroup.Entities.Count == this.m_pdataSet.FindLinks(startShape).Count)));
			//if cannot proceede silently, ask first.
			return canProceedSilently || MessageBoxEx.Show("组合尝试修改一个或两个路径到当前结束点。这种更改影响全路径组合吗?", "更改起点或终点? ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		///   Links the toolpaths along the found path once the search has finished.
		/// </summary>
		private void OnPathSearchCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The host is restored on its own thread: busy off, status cleared, then
			// HostGetMethodFourteen.
			MdiParent.Invoke(new ThreadStart(delegate
			{
				this.BusyStateMethod.Invoke(MdiParent, new object[]
				{
					false
				});
				this.HostGetMethodTwelve.Invoke(MdiParent, new object[]
				{
					string.Empty
				});
				this.HostGetMethodFourteen.Invoke(MdiParent, null);
			}));

			// A null dragPoints means there is nothing to link; only the cleanup after this block
			// runs.
			if (this.dragPoints != null)
			{
				// Consecutive points become segments. Each segment is moved by the negated DX, DY,
				// DZ and then rotated by -DTheta. That is the inverse of rotating by DTheta and
				// then translating, and it uses the end shape's placement for the whole path.
				IList<ArtGeometry.DSegment2D> segmentList = ArtGeometry.Methods.ConvertPointsToSegments(this.dragPoints);
				foreach (DSegment2D tempSegment in segmentList)
				{
					tempSegment.Move(-this.endSelection.Shape.DX, -this.endSelection.Shape.DY, -this.endSelection.Shape.DZ);
					tempSegment.Rotate(-this.endSelection.Shape.DTheta);
				}

				// Display updates are suspended while the data set is changed, and released with a
				// critical update afterwards.
				this.DisplayForm.Art3D.SuspendDisplayUpdate = true;

				// In start-point mode, a fresh ToolPathRegistry is built from the data set just
				// for this link and dropped afterwards. Otherwise the existing registry is used,
				// and the link sits between EnableMutipleUndo and DisableMutipleUndo.
				if (IsStartPointActive())
				{
					this.linkManager = new ToolPathRegistry(this.m_pdataSet);
				}
				else
				{
					this.m_pdataSet.EnableMutipleUndo();
				}

				ToolPathChain endChain = this.linkManager.FindNode(this.endSelection.Shape, this.endSelection.ToolpathingIndex);
				ToolPathChain startChain = this.linkManager.FindNode(this.firstStartPoint.Shape, this.firstStartPoint.ToolpathingIndex);
                // Both selections must have nodes in linkManager here, because both FindNode
                // results are used directly for their last entities.
                this.m_pdataSet.Link(this.endSelection.Shape, this.endSelection.ToolpathingIndex, endChain.GetLastEntity(), this.firstStartPoint.Shape, this.firstStartPoint.ToolpathingIndex, startChain.GetLastEntity(), segmentList);

				if (IsStartPointActive())
				{
					this.linkManager = null;
				}
				else
				{
					this.m_pdataSet.DisableMutipleUndo();
					// Outside start-point mode, the registry is kept in step with the new link:
					// the end's node is removed and the nodes matching the start are refreshed.
					this.linkManager.RemoveNode(this.endSelection.Shape, this.endSelection.ToolpathingIndex);
					this.linkManager.RefreshMatchingNodes(this.firstStartPoint.Shape, this.firstStartPoint.ToolpathingIndex);
				}

				this.DisplayForm.Art3D.SuspendDisplayUpdate = false;
				this.DisplayForm.Art3D.UpdateDisplayCritical();
			}

			// Drag state and the cut-order overlay are cleared on every completion, whether or not
			// a link was made.
			this.dragPoints = null;
			this.DisplayForm.Art3D.ShowCutOrderPath = false;
			if (!IsStartPointActive())
			{
				this.DisplayForm.Art3D.StartPoints = this.GetStartPoints();
			}
			this.HostGetMethodFive.Invoke(this.MdiParent, new object[]
			{
				""
			});
			this.dragActive = false;
		}
		#endregion

		#region 2. Toolpath Editing Routine
		/// <summary>
		///   Removes the selected link and refreshes the start points.
		/// </summary>
		private void OnUnlinkRequested(object a, EventArgs e)
		{
			// The DeLink sits in its own undo group.
			this.m_pdataSet.EnableMutipleUndo();
			this.m_pdataSet.DeLink(this.linkData.Source, this.linkData.SourceToolpathIndex);
			this.m_pdataSet.DisableMutipleUndo();

			//find last destination...
			ClosedShape last = this.linkData.Destination;
			int lastIndex = this.linkData.DestinationToolpathIndex;
			LinkData next = last.GetClosedToolPath(lastIndex).NextLink;
			while (next != null)
			{
				last = next.Destination;
				lastIndex = next.DestinationToolpathIndex;
				next = last.GetClosedToolPath(lastIndex).NextLink;
			}

            // Nodes matching the tail are refreshed, then the source's root is resolved from the
            // root entity recorded in linkData.
            this.linkManager.RefreshMatchingNodes(last, lastIndex);
            this.linkManager.ResolveRootNode(this.linkData.Source, this.linkData.SourceToolpathIndex, this.linkData.SourceRootEntity);
			
			this.DisplayForm.Art3D.StartPoints = this.GetStartPoints();
			this.DisplayForm.Art3D.UpdateDisplay = true;
		}

		/// <summary>
		///   Edits the toolpaths of the current selection.
		/// </summary>
		private void OnToolpathingRequested(object a, EventArgs e)
		{
			this.ApplyToolpathingForSelection();
		}

		#region 3. Private Utility Methods

		/// <summary>
		///   Edit the selected engravings.
		/// </summary>
		private void ApplyToolpathingForSelection()
		{
			// The selection is copied once, and every check and edit below uses that list.
			List<Entity> selection = new List<Entity>(this.m_pdataSet.Selection);
			bool hasTextToolpaths = HasSimpleTextToolpaths(selection);
			bool hasNormalToolpaths = HasNormalToolpaths(selection);
			bool hasFillToolpaths = HasPendingFillToolpaths(selection);
			bool hasDrillToolpaths = HasDrillToolpaths(selection);
			bool hasThreadMillToolpaths = HasThreadMillToolpaths(selection);
			// This is true when at least two of the five toolpath kinds are present. For example,
			// fill plus drill gives a dialog offering Fill and Drill.
			if (hasTextToolpaths && (hasNormalToolpaths || hasFillToolpaths || hasDrillToolpaths || hasThreadMillToolpaths) || (hasNormalToolpaths && (hasFillToolpaths || hasDrillToolpaths || hasThreadMillToolpaths) || (hasFillToolpaths && (hasDrillToolpaths || hasThreadMillToolpaths) || (hasDrillToolpaths && hasThreadMillToolpaths))))
			{
				List<ToolpathSelectionType> choices = new List<ToolpathSelectionType>();
				if (hasFillToolpaths)
				{
					choices.Add(ToolpathSelectionType.Fill);
				}
				if (hasNormalToolpaths)
				{
					choices.Add(ToolpathSelectionType.Normal);
				}
				if (hasTextToolpaths)
				{
					choices.Add(ToolpathSelectionType.PrintHead);
				}
				if (hasDrillToolpaths)
				{
					choices.Add(ToolpathSelectionType.Drill);
				}
				if (hasThreadMillToolpaths)
				{
					choices.Add(ToolpathSelectionType.ThreadMill);
				}
				// A dialog closed without OK returns None, and nothing is edited.
				switch (this.SelectToolpathType(choices.ToArray()))
				{
				case ToolpathSelectionType.None:
					break;
				case ToolpathSelectionType.Normal:
					this.EditNormalToolpaths(selection);
					break;
				case ToolpathSelectionType.PrintHead:
					this.EditTextToolPaths(selection);
					break;
				case ToolpathSelectionType.Fill:
					this.EditEngravings(selection);
					break;
				case ToolpathSelectionType.Drill:
					this.EditDrillToolpaths(selection);
					break;
				case ToolpathSelectionType.ThreadMill:
					this.EditThreadMills(selection);
					break;
				}
				return;
			}
			// At most one kind is present here, so one branch at most runs. An empty selection
			// does nothing.
			if (hasTextToolpaths)
			{
				this.EditTextToolPaths(selection);
				return;
			}
			if (hasFillToolpaths)
			{
				this.EditEngravings(selection);
				return;
			}
			if (hasNormalToolpaths)
			{
				this.EditNormalToolpaths(selection);
				return;
			}
			if (hasDrillToolpaths)
			{
				this.EditDrillToolpaths(selection);
				return;
			}
			if (hasThreadMillToolpaths)
			{
				this.EditThreadMills(selection);
			}
		}

		/// <summary>
		///   Returns true if the selection contains any drill Toolpaths.
		/// </summary>
		private static bool HasDrillToolpaths(IEnumerable<Entity> a)
		{
			Entity entity = null;
			// Each individual entity is tested by kind: complex shapes through
			// AdditionalToolpaths, open contours through their linear toolpaths, and closed shapes
			// through their closed toolpaths. Other entity types are skipped, and the first drill
			// toolpath found returns true.
			foreach (Entity entity2 in ExtentionMethods.AllIndividualEntities(a))
			{
				entity = entity2;
				IComplexShape complexShape = entity as IComplexShape;
				if (complexShape != null)
				{
					foreach (ToolPath toolPath in complexShape.AdditionalToolpaths)
					{
						LinearToolPath linearToolPath = toolPath as LinearToolPath;
						if (linearToolPath != null && linearToolPath.IsDrillToolpath)
						{
							return true;
						}
					}
				}
				else
				{
					OpenContour openContour = entity as OpenContour;
					if (openContour != null)
					{
						foreach (LinearToolPath linearToolPath2 in openContour.GetLinearToolPaths())
						{
							if (linearToolPath2.IsDrillToolpath)
							{
								return true;
							}
						}
					}
					else
					{
						ClosedShape closedShape = entity as ClosedShape;
						if (closedShape != null)
						{
							using (IEnumerator<ClosedToolPath> enumerator3 = closedShape.GetClosedToolPaths().GetEnumerator())
							{
								while (enumerator3.MoveNext())
								{
									LinearToolPath linearToolPath3 = enumerator3.Current;
									if (linearToolPath3.IsDrillToolpath)
									{
										return true;
									}
								}
								// A closed shape without drill toolpaths moves on to the next
								// entity.
								continue;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		///   Returns true if the selection contains any fill Toolpaths.
		/// </summary>
		private static bool HasPendingFillToolpaths(IEnumerable<Entity> a)
		{
			Entity entity = null;
			foreach (Entity entity2 in ExtentionMethods.AllIndividualEntities(a))
			{
				entity = entity2;
				IComplexShape complexShape = entity as IComplexShape;
				if (complexShape != null)
				{
					// Complex shapes are checked through RawAdditionalToolpaths, and any Engraving
					// there counts as a fill.
					foreach (ToolPath toolPath in complexShape.RawAdditionalToolpaths)
					{
						if (toolPath is Engraving)
						{
							return true;
						}
					}
				}
				else
				{
					ClosedShape closedShape = entity as ClosedShape;
					if (closedShape != null)
					{
						// The fill and thread-mill lists are read under the shape's
						// ToolPathLockObject, so they are seen together under that lock.
						lock (closedShape.ToolPathLockObject)
						{
							int num = closedShape.FillCount();
							if (num == 0)
							{
								continue;
							}
							// A shape with fills and no thread mills counts at once.
							if (closedShape.ThreadMillCount() == 0)
							{
								return true;
							}
							// Otherwise only fills that are not cleanup passes and are not listed
							// in any thread mill's PrefillToolpathIndicies count. Example: fills
							// 0, 1, 2 with fill 2 a cleanup pass and prefill {0} leave {1}, which
							// gives true. This shape's result is returned directly.
							HashSet<int> hashSet = new HashSet<int>();
							for (int i = 0; i < num; i++)
							{
								if (!closedShape.GetFill(i).IsCleanupPass)
								{
									hashSet.Add(i);
								}
							}
							foreach (ThreadMill threadMill in closedShape.GetThreadMills())
							{
								foreach (int current in threadMill.PrefillToolpathIndicies)
								{
									if (hashSet.Contains(current))
									{
										hashSet.Remove(current);
									}
								}
							}
							return hashSet.Count > 0;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		///   Returns true if the selection contains any normal Toolpaths.
		/// </summary>
		private static bool HasNormalToolpaths(IEnumerable<Entity> a)
		{
			Entity entity = null;
			foreach (Entity entity2 in ExtentionMethods.AllIndividualEntities(a))
			{
				entity = entity2;
				IComplexShape complexShape = entity as IComplexShape;
				if (complexShape != null)
				{
					foreach (ToolPath toolPath in complexShape.AdditionalToolpaths)
					{
						LinearToolPath linearToolPath = toolPath as LinearToolPath;
						if (linearToolPath != null && linearToolPath.IsNormalToolpath)
						{
							return true;
						}
					}
				}
				else
				{
					OpenContour openContour = entity as OpenContour;
					if (openContour != null)
					{
						foreach (LinearToolPath linearToolPath2 in openContour.GetLinearToolPaths())
						{
							if (linearToolPath2.IsNormalToolpath)
							{
								return true;
							}
						}
					}
					else
					{
						ClosedShape closedShape = entity as ClosedShape;
						if (closedShape != null)
						{
							using (IEnumerator<ClosedToolPath> enumerator3 = closedShape.GetClosedToolPaths().GetEnumerator())
							{
								while (enumerator3.MoveNext())
								{
									LinearToolPath linearToolPath3 = enumerator3.Current;
									if (linearToolPath3.IsNormalToolpath)
									{
										return true;
									}
								}
								continue;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		///   Returns true if the selection contains any thread-mill Toolpaths.
		/// </summary>
		private static bool HasThreadMillToolpaths(IList<Entity> a)
		{
			Entity entity = null;
			foreach (Entity entity2 in ExtentionMethods.AllIndividualEntities(a))
			{
				entity = entity2;
				IComplexShape complexShape = entity as IComplexShape;
				if (complexShape != null)
				{
					// Complex shapes count when RawAdditionalToolpaths holds a ThreadMill, and
					// closed shapes count when ThreadMillCount is positive.
					foreach (ToolPath toolPath in complexShape.RawAdditionalToolpaths)
					{
						if (toolPath is ThreadMill)
						{
							return true;
						}
					}
				}
				else
				{
					ClosedShape closedShape = entity as ClosedShape;
					if (closedShape != null && closedShape.ThreadMillCount() > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		///   Returns true if the selection contains any printhead Toolpath.
		/// </summary>
		private static bool HasSimpleTextToolpaths(IEnumerable<Entity> a)
		{
			bool result = false;
			List<Entity> list = new List<Entity>(a);
			// The list is walked depth first: a complex shape's component shapes go to the front.
			// The SimpleText test comes first, so a SimpleText is never expanded, and the first
			// one with raw text toolpaths ends the search.
			while (list.Count > 0)
			{
				Entity entity = list[0];
				list.RemoveAt(0);

				SimpleText simpleText = entity as SimpleText;
				if (simpleText != null)
				{
					if (simpleText.RawTextToolPaths.Count > 0)
					{
						result = true;
						break;
					}
				}
				else
				{
					IComplexShape complexShape = entity as IComplexShape;
					if (complexShape != null)
					{
						list.InsertRange(0, complexShape.ComponentShapes);
					}
				}
			}
			return result;
		}

		/// <summary>
		///   Display a form allowing the user to select which form of toolpath they wish to edit.
		/// </summary>
		private ToolpathSelectionType SelectToolpathType(ToolpathSelectionType[] a)
		{
			ToolpathSelectionType result;
			// The dialog offers only the given choices, is disposed after use, and maps any result
			// other than OK to None.
			using (DynSelectEditToolpathType dynSelectEditToolpathType = new DynSelectEditToolpathType(a))
			{
				if (dynSelectEditToolpathType.ShowDialog() == DialogResult.OK)
				{
					ToolpathSelectionType selectedToolpathType = dynSelectEditToolpathType.SelectedToolpathType;
					result = selectedToolpathType;
				}
				else
				{
					result = ToolpathSelectionType.None;
				}
			}
			return result;
		}

		#endregion

		#region 4. Drill Editing Method

		/// <summary>
		///   Edit the drill toolpathing on the selection.
		/// </summary>
		private void EditDrillToolpaths(List<Entity> a)
		{
			// If the selection is not valid for toolpathing, nothing happens, not even ClearMode.
			if (this.m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Toolpath, true, "编辑钻头主轴路径", a))
			{
				this.ClearMode();

				// Complex shapes are flattened depth first into leaf entities, keeping their
				// order, for CollectToolPathSelection. The retoolpath call later still receives
				// the original list.
				List<Entity> list = new List<Entity>(a);
				List<Entity> list2 = new List<Entity>();
				while (list.Count > 0)
				{
					IComplexShape complexShape = list[0] as IComplexShape;
					if (complexShape == null)
					{
						list2.Add(list[0]);
						list.RemoveAt(0);
						continue;
					}
					list.RemoveAt(0);
                    list.InsertRange(0, complexShape.ComponentShapes);
				}
				LinearToolPath linearToolPath;
                List<string> invalidStrategies;
				// This gives one toolpath whose strategy seeds the dialog, plus the names of
				// invalid strategies. A null toolpath means there is nothing to edit.
				CollectToolPathSelection(list2, ToolpathSelectionType.Drill, out linearToolPath, out invalidStrategies);
				if (linearToolPath == null)
				{
					return;
				}
				// Invalid strategies are listed and the user confirms. Cancel aborts before any
				// change.
				if (invalidStrategies.Count > 0)
				{
					StringBuilder stringBuilder = new StringBuilder("策略选择此路径现在已被删除。");
					stringBuilder.Append(Environment.NewLine);
					foreach (string current in invalidStrategies)
					{
						stringBuilder.Append(current);
						stringBuilder.Append(Environment.NewLine);
					}
					stringBuilder.Append("请确认，你要继续吗?");
					DialogResult dialogResult = MessageBoxEx.Show(stringBuilder.ToString(), "刀路预警", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

					if (dialogResult == DialogResult.Cancel)
					{
						return;
					}
				}
				ToolpathingStrategy toolpathingStrategy = linearToolPath.Strategy;
				// The camera is frozen and a wait cursor shown. DoEvents lets the cursor change
				// appear before the dialog is built.
				this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
				this.DisplayForm.Cursor = Cursors.WaitCursor;
				Application.DoEvents();
				// The material name and thickness come from the sheet of the first entity in the
				// selection.
				Material workSheetMaterial = Globals.GetWorkSheetMaterial(a[0].SheetNumber);

				using (DynTemplateForm2 dynTemplateForm = new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, this.m_pdataSet.SelectionAllLayers, workSheetMaterial.Name, new double?(workSheetMaterial.Thickness)))
				{
					// The dialog works on a new strategy built from the current one, and its
					// result is read back only on OK.
					dynTemplateForm.CurrentStrategy = new ToolpathingStrategy(toolpathingStrategy);
					dynTemplateForm.Text = "钻头主轴路径";
					dynTemplateForm.DrillToolPathing = true;
					if (dynTemplateForm.ShowDialog() == DialogResult.OK)
					{
						Application.DoEvents();
						this.DisplayForm.Cursor = Cursors.WaitCursor;
						ToolpathingStrategy currentStrategy = dynTemplateForm.CurrentStrategy;
						// The edited strategy goes through ValidateToolpathInlay before it is
						// applied.
						ValidateToolpathInlay(currentStrategy);
						this.DisplayForm.Art3D.SuspendDisplayUpdate = true;
						this.m_pdataSet.EnableMutipleUndo();
                        // The selection is retoolpathed inside one undo group. Each message
                        // returned is shown in its own warning box.
                        List<string> list3 = ToolPathingTool.ReDrillToolpathSelection(a, currentStrategy, this.m_pdataSet);
                        this.m_pdataSet.DisableMutipleUndo();
						this.DisplayForm.Art3D.SuspendDisplayUpdate = false;
						if (list3 != null && list3.Count > 0)
						{
							foreach (string current2 in list3)
							{
								MessageBoxEx.Show(current2, "刀路预警", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
						// On OK, the mode is reset through Execute(""), the display is refreshed,
						// and the camera is unfrozen after a delay. The method returns early here.
						this.Execute("");
						this.DisplayForm.Cursor = Cursors.Default;
						this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
						this.DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
						return;
					}
				}
				// Any other dialog result unfreezes the camera at once, without applying anything.
				this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
			}
		}

		#endregion

		#region 5. Normal Editing Method

		/// <summary>
		///   Edit the normal toolpathing on the selection.
		/// </summary>
		private void EditNormalToolpaths(List<Entity> a)
		{
			// This matches the drill editor, except that the strategy is applied through
			// RetoolpathSelection and the dialog is not set to drill mode.
			if (this.m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Toolpath, true, "编辑钻头主轴路径", a))
			{
				this.ClearMode();
				// Leaf entities are gathered the same way, with complex shapes replaced by their
				// component shapes at the front of the work list.
				List<Entity> list = new List<Entity>(a);
				List<Entity> list2 = new List<Entity>();
				while (list.Count > 0)
				{
					IComplexShape complexShape = list[0] as IComplexShape;
					if (complexShape == null)
					{
						list2.Add(list[0]);
						list.RemoveAt(0);

					}
					else
					{
						list.RemoveAt(0);
						list.InsertRange(0, complexShape.ComponentShapes);
					}
				}
				LinearToolPath linearToolPath;
				List<string> list3;
				// A null toolpath means the selection has no normal toolpath to seed the dialog,
				// so the method stops.
				CollectToolPathSelection(list2, ToolpathSelectionType.Normal, out linearToolPath, out list3);
				if (linearToolPath == null)
				{
					return;
				}
				if (list3.Count > 0)
				{
					StringBuilder stringBuilder = new StringBuilder("策略起草这个刀路现在已被删除。");
					stringBuilder.Append(Environment.NewLine);
					foreach (string current in list3)
					{
						stringBuilder.Append(current);
						stringBuilder.Append(Environment.NewLine);
					}
					stringBuilder.Append("请确认，你要继续吗?");
					DialogResult dialogResult = MessageBoxEx.Show(stringBuilder.ToString(), "刀路预警", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
					if (dialogResult == DialogResult.Cancel)
					{
						return;
					}
				}
				ToolpathingStrategy toolpathingStrategy = linearToolPath.Strategy;
				this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = true;
				this.DisplayForm.Cursor = Cursors.WaitCursor;
				Application.DoEvents();
				Material workSheetMaterial = Globals.GetWorkSheetMaterial(a[0].SheetNumber);
				using (DynTemplateForm2 dynTemplateForm = new DynTemplateForm2(this, ToolpathDialogType.EditToolpath, null, this.m_pdataSet.SelectionAllLayers, workSheetMaterial.Name, new double?(workSheetMaterial.Thickness)))
				{
					dynTemplateForm.CurrentStrategy = new ToolpathingStrategy(toolpathingStrategy);
					dynTemplateForm.Text = "编辑刀路";
					if (dynTemplateForm.ShowDialog() == DialogResult.OK)
					{
						Application.DoEvents();
						this.DisplayForm.Cursor = Cursors.WaitCursor;
						ToolpathingStrategy currentStrategy = dynTemplateForm.CurrentStrategy;
						ValidateToolpathInlay(currentStrategy);
						this.DisplayForm.Art3D.SuspendDisplayUpdate = true;
						this.m_pdataSet.EnableMutipleUndo();
                        // RetoolpathSelection gets the original selection and the edited strategy,
                        // wrapped in one undo group. Any messages it returns are shown one by one.
                        List<string> list4 = ToolPathingTool.RetoolpathSelection(a, currentStrategy, this.m_pdataSet);
                        this.m_pdataSet.DisableMutipleUndo();
						this.DisplayForm.Art3D.SuspendDisplayUpdate = false;
						if (list4 != null && list4.Count > 0)
						{
							foreach (string current2 in list4)
							{
								MessageBoxEx.Show(current2, "刀路预警", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
						this.Execute("");
						this.DisplayForm.Cursor = Cursors.Default;
						this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
						this.DisplayForm.Art3D.m_CurrentView.FreezeCameraOffDelayed();
						return;
					}
				}
				// When the dialog is not confirmed, the camera is unfrozen at once and nothing is
				// changed.
				this.DisplayForm.Art3D.m_CurrentView.FreezeCamera = false;
			}
		}

		#endregion

		#endregion

		#endregion
	}
}

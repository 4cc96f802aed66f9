using System;
using System.Collections.Generic;
using System.Linq;
using ArtDataSet;
using SettingsData;
using SettingsData.Engraving;
using ArtGeometry;

namespace ArtToolPath
{
  /// <summary>
  /// entry point into all engraving operations 
  /// </summary>
  public class EngravingTool
  {
    /// <summary>
    /// Both planners share this database and worker; EngraveSelection picks one of them by the
    /// strategy's pattern.
    /// </summary>
    private ArtTSDataBase m_database;
    private NestingPlanner m_outlineEngraver;
    private EngravingPlanner m_hatchingEngraver;
    
    public EngravingTool(ArtTSDataBase database, System.ComponentModel.BackgroundWorker worker)
    {
      m_database = database;
      m_outlineEngraver = new NestingPlanner(database, worker);
      m_hatchingEngraver = new EngravingPlanner(database, worker);
    }

    /// <summary>
    /// Apply fills to all suitable shapes in selection
    /// </summary>
    /// <returns>list of 
    /// <list>
    /// <item>Entity - entity with the engraving fill</item>
    /// <item>Fill Index - the index of the engraving fill</item>
    /// </list>
    ///</returns>
    /// <param name="strategy"></param>
    public IList<KeyValuePair<Entity, int>> EngraveSelection(EngravingStrategy strategy)
    {
      // Only Outline and Hatching produce fills; any other pattern falls through to the empty list
      // below.
      switch (strategy.EngravingPattern)
      {
        default:
          break;
        case EngravingPattern.Linear:
          return m_outlineEngraver.EngraveSelection(strategy);
        case EngravingPattern.IslandFill:
          return m_hatchingEngraver.PlanSelectionEngraving(strategy);
      }
      return new List<KeyValuePair<Entity, int>>();
    }

    /// <summary>
    /// Recreate all engraving fills for selected shapes
    /// </summary>
    /// <param name="strategy"></param>
    internal void PrepareEngraving(EngravingStrategy strategy)
    {
      // Works on a copy because CleanEntities empties the list it is given.
      List<Entity> entities = new List<Entity>(m_database.Selection);
      CleanEntities(entities, strategy);
    }

    /// <summary>
    /// remove engravings.  If composite, recurse.  If closed, leave cleanup passes and thread mill prefills alone
    /// </summary>
    /// <param name="entities"></param>
    /// <param name="strategy"></param>
    internal void CleanEntities(List<Entity> entities, EngravingStrategy strategy)
    {
      // The list is a work queue taken from the front, so the caller's list is empty afterwards.
      while (entities.Count > 0)
      {
        Entity firstEntity = entities[0];
        entities.RemoveAt(0);
        IComplexShape complex = firstEntity as IComplexShape;

        //recurse into composite shapes
        if (complex != null)
        {
          //remove engravings on complex shape
          for(int i = complex.AdditionalToolpaths.Count - 1; i >= 0; i--)
          {
            //remove engraving
            Engraving engraving = complex.AdditionalToolpaths[i] as Engraving;
            if (engraving != null)
            {
              // Indices are visited from the end so each removal leaves the lower, unvisited
              // indices unchanged.
              m_database.RemoveToolPath(firstEntity, i);
            }
          }

          // Components go to the front, so a composite's children are cleaned before its remaining
          // siblings. The continue means a composite is never also treated as a closed shape.
          entities.InsertRange(0, complex.ComponentShapes);
          continue;
        }
        //on closed shapes leave the thread mill prefills alone
        ClosedShape closed = firstEntity as ClosedShape;
        if (closed != null)
        {
          // Held for the whole pass so the prefill indices and the fill list cannot change between
          // reading and removing.
          lock (closed.ToolPathLockObject)
          {
            IList<ThreadMill> mills = closed.GetThreadMills();
            // Collected before any removal, so these are positions in the fill list as it stands
            // now.
            List<int> prefillIndices = mills.SelectMany(mill => mill.PrefillToolpathIndicies).ToList();
            //remove engravings on a closed shape
            for (int i = closed.FillCount() - 1; i >= 0; i--)
            {
              Engraving engraving = closed.GetFill(i);
              // Cleanup passes and thread-mill prefills survive; every other engraving at this index is
              // removed.
              if (engraving != null && !engraving.IsCleanupPass && !prefillIndices.Contains(i))
              {
                m_database.RemoveFill(closed, i);
              }
            }
          }
        }
      }
      //graft new toolpaths onto shapes
      EngraveSelection(strategy);
    }

    /// <summary>
    /// Replaces the original toolpath segs with plunges, cuts and lifts for every pass.
    /// </summary>
    /// <param name="orig"></param>
    /// <param name="topHeight"></param>
    /// <param name="passes"></param>
    /// <param name="preCurve_static"></param>
    /// <param name="engraver_halfAngle_deg"></param>
    /// <param name="targetToolRadius"></param>
    /// <param name="distancePerPass"></param>
    /// <returns>Generic list of segmentTypes matching the segments in orig</returns>
    internal static IList<SegmentType> BuildPlungeSegments(List<DSegment2D> orig, double topHeight, int passes, bool preCurve_static, double engraver_halfAngle_deg, double targetToolRadius, double distancePerPass)
    {
      List<SegmentType> types = new List<SegmentType>();

      //precalc
      double slope = Math.Tan(engraver_halfAngle_deg / 180 * Math.PI);
      // orig is both input and output, so it is copied before being cleared. orig must hold at
      // least one segment, since its first start point is read next.
      List<DSegment2D> orig_copy = new List<DSegment2D>(orig);

      //  re-initialize
      orig.Clear();

      //first is the same for all passes
      DPoint2D start = orig_copy[0].P1;
      for (int i = 0; i < passes; ++i)
      {
        // Depth rises linearly to topHeight on the last pass. E.g. targetToolRadius 0.1, topHeight
        // 1.0, passes 3 gives 0.4, 0.7, 1.0. With passes of zero or less no segments are produced.
        double depth = targetToolRadius + (i + 1) / (double)passes * (topHeight - targetToolRadius); //notice no distinction between outside tangent and inside tangent tools.

        //add start pre curving or plunge.
        IList<DSegment2D> preCut1;
        if (preCurve_static)
        {

          preCut1 = CurvePreCut(orig_copy, slope, depth, distancePerPass);

          orig.AddRange(preCut1);

          //add segment types
          for (int j = 0; j < preCut1.Count; ++j)
          {
            types.Add(SegmentType.NonCutting);
          }
        }
        else
        {
          //plunge at the start point
          orig.Add(new DLine3D(start.X, start.Y, 0, start.X, start.Y, depth));
          // Every segment added to orig gets one matching entry in types, keeping both lists the
          // same length.
          types.Add(SegmentType.NonCutting);
        }

        //now the original
        DPoint2D lastEndPoint = null;
        for (int j = 0; j < orig_copy.Count; j++)
        {
          DSegment2D original = orig_copy[j];

          //gap between contiguous sections
          if (lastEndPoint != null && DPoint2D.Distance(lastEndPoint, original.P1) > distancePerPass)
          {
            // lastEndPoint is only set after the first segment, so j - 1 is always a valid index
            // here.
            DPoint2D P2 = orig_copy[j - 1].P2;

            //lift from end of previous line  
            orig.Add(new DLine3D(P2.X, P2.Y, depth, P2.X, P2.Y, 0));
            types.Add(SegmentType.Retract);

            //curve start move ahead
            if (preCurve_static)
            {
              // The ramp is built only from this section onward, so it cannot run back across the
              // gap.
              IList<DSegment2D> preCut2 = CurvePreCut(orig_copy.GetRange(j, orig_copy.Count - j), slope, depth, distancePerPass);

              orig.AddRange(preCut2);

              //add segment types
              for (int k = 0; k < preCut2.Count; k++)
              {
                types.Add(SegmentType.NonCutting);
              }

            }
            else
            {
              //plunge at the start of the next section
              start = orig_copy[j].P1;
              orig.Add(new DLine3D(start.X, start.Y, 0, start.X, start.Y, depth));
              types.Add(SegmentType.NonCutting);
            }
          }


          //add line/arc translated in Z
          //transform the original shape into 3d and translate in z.
          DArc2D arc2d = original as DArc2D;
          if (arc2d == null)
          {
            // Only lines and arcs can be lifted to 3D; any other segment type aborts the build.
            if (!(original is DLine2D)) throw new InvalidOperationException(Strings.S_8912844);

            original = new DLine3D(original.P1.X, original.P1.Y, depth, original.P2.X, original.P2.Y, depth);
          }
          else
          {
            original = new DArc3D(arc2d, depth);
          }

          orig.Add(original);
          types.Add(SegmentType.Powered);

          // Compared with the next segment's start to detect gaps.
          lastEndPoint = original.P2;
        }//next segment

        //lift at the end
        DPoint2D end = orig_copy[orig_copy.Count - 1].P2;
        // Every pass ends by lifting back to zero at the last segment's end point.
        orig.Add(new DLine3D(end.X, end.Y, depth, end.X, end.Y, 0));
        types.Add(SegmentType.Retract);
      }

      //can't garuantee that the left and right hand types are the same at this point
      if (types.Count != orig.Count) throw new InvalidOperationException();

      // types[k] describes orig[k].
      return types;
    }

    /// <summary>
    /// returns a preCutShape with cutter to target height
    /// </summary>
    /// <param name="candidates"></param>
    /// <param name="slope"></param>
    /// <param name="selectedDepth"></param>
    /// <param name="distancePerPass"></param>
    private static IList<DSegment2D> CurvePreCut(List<DSegment2D> candidates, double slope, double selectedDepth, double distancePerPass)
    {
      double preCutHeight = Globals.DefaultPlungeStartHeight;
      // Path length the ramp uses. E.g. preCutHeight 2, depth 0.5, slope 0.5 gives 2 - 1 = 1.
      double totalDistance = preCutHeight - selectedDepth / slope;

      //determine the pre-cut shape
      List<DSegment2D> preCuts = new List<DSegment2D>();
      DPoint2D lastEndPoint = null;
      double distance = totalDistance;
      double coveredLength = 0;
      int segmentEndIndex;      
      double lengthOfLastIncludedSegment; 

      // Collects segments from the front until totalDistance is covered or a gap ends the section.
      for (segmentEndIndex = 0; segmentEndIndex < candidates.Count; ++segmentEndIndex)
      {
        //if there's a gap between contiguous sections, stop.
        if (lastEndPoint != null && DPoint2D.Distance(lastEndPoint, candidates[segmentEndIndex].P1) > distancePerPass)
        {
          break;
        }
        lastEndPoint = candidates[segmentEndIndex].P2;

        lengthOfLastIncludedSegment = Methods.Length2D(candidates[segmentEndIndex]);

        // On an exact match the whole segment is used and no split is needed.
        if (lengthOfLastIncludedSegment == distance)
        {
          //in the case where the segment is exactly long enough - add in and stop.
          preCuts.Add(DSegment2D.Duplicate(candidates[segmentEndIndex]));
          coveredLength = totalDistance;
          break;
        }
        else if (lengthOfLastIncludedSegment < distance)
        {
          //if the segment is shorter than the remaining distance, include it and go on to the next one.
          distance -= lengthOfLastIncludedSegment;
          coveredLength += lengthOfLastIncludedSegment;
          preCuts.Add(DSegment2D.Duplicate(candidates[segmentEndIndex]));
        }
        else
        {
          //if it's longer than the remaining distance, create a sub-segment exactly long enough and stop.
          preCuts.Add(Methods.GetUntil2D(candidates[segmentEndIndex], distance));
          // Setting coveredLength to totalDistance marks the ramp length as fully reached.
          coveredLength = totalDistance;
          break;
        }
      }

      List<DSegment2D> preCut1 = new List<DSegment2D>();

      // If the section is shorter than one pass step, there is no room to ramp. The tool plunges
      // straight down from preCutHeight at the end of the last segment collected.
      if (coveredLength < distancePerPass)
      {
        //too little to curve on, plunge vertically at the last end point.
        preCut1.Add(new DLine3D(lastEndPoint.X, lastEndPoint.Y, preCutHeight, lastEndPoint.X, lastEndPoint.Y, selectedDepth));
        return preCut1;
      }

      if (coveredLength > totalDistance)
      {
        preCut1.AddRange(Methods.GetUntil2D(preCuts, distance));
      }
      else
      {
        preCut1.AddRange(preCuts);
      }

      //reverse the shape moving into the orig.
      DSegment2D.Swap(preCut1);

      // After the reversal the ramp ends at the section's start point. Heights run from
      // preCutHeight down to selectedDepth along it.
      preCut1 = Methods.ApplyHeights(preCut1, preCutHeight, selectedDepth, distancePerPass);

      return preCut1;
    }
  }//end class EngravingTool

  public class FillsWorkerParam
  {
    private ArtTSDataBase m_Database;
    private ArtDisplay.FormDisplay m_DisplayWindow;
    private DynEngravingForm m_engravingDialog;

    /// <summary>
    /// db and display are required; dlg may be null.
    /// </summary>
    public FillsWorkerParam(ArtTSDataBase db, ArtDisplay.FormDisplay display, DynEngravingForm dlg)
    {
      if (db == null)
      {
        throw new ArgumentNullException(Strings.S_8912845);
      }
      if (display == null)
      {
        throw new ArgumentNullException(Strings.S_8912846);
      }

      m_Database = db;
      m_DisplayWindow = display;
      m_engravingDialog = dlg;
    }

    public ArtDisplay.FormDisplay DisplayWindow
    {
      get { return m_DisplayWindow; }
    }

    public ArtTSDataBase DataSet
    {
      get { return m_Database; }
    }

    public DynEngravingForm EngravingDialog
    {
      get { return m_engravingDialog; }
    }
  }

  /// <summary>
  /// Snapshot of one mouse event. Values are set only in the constructor and exposed read-only.
  /// </summary>
  public class FinderArgs
  {
    private MouseEventType m_MouseEventType;
    private System.Windows.Forms.MouseButtons m_MouseButtons;
    private System.Drawing.Point m_MouseLocation;
    private bool m_IsDragging; 
    #region FinderArgs Constructor 

    public FinderArgs(MouseEventType mouseEventType, System.Windows.Forms.MouseButtons mouseButton, System.Drawing.Point mouseLocation, bool dragging)
    {
      m_MouseEventType = mouseEventType;
      m_MouseButtons = mouseButton;
      m_MouseLocation = mouseLocation;
      m_IsDragging = dragging;
    }
    #endregion

    #region FinderArgs Properties 
    public MouseEventType MouseEventType
    {
      get { return m_MouseEventType; }
    }

    public System.Windows.Forms.MouseButtons MouseButton
    {
      get { return m_MouseButtons; }
    }
    public System.Drawing.Point MouseLocation
    {
      get { return m_MouseLocation; }
    }
    public bool IsDragging
    {
      get { return m_IsDragging; }
    }
    #endregion
  }//end class FinderArgs
}

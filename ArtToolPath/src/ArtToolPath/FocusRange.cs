using ArtDataSet;
using ArtGeometry;
using System.Collections.Generic;
namespace ArtToolPath
{
  /// <summary>
  /// FocusRange describes a sub-section of a finely sliced shape
  /// </summary>
  public class FocusRange
  {
    /// <summary>
    /// top level entity to get ids from
    /// </summary>
    private Entity m_topLevelEntity;
    /// <summary>
    /// bottom level entity to get SubShapeSelectorPacks from
    /// </summary>
    private Entity m_focusEntity;
    /// <summary>
    /// Indices into FocusEntity.Segments; the end segment is included in full.
    /// </summary>
    private int m_segmentRangeIndexStart;
    private int m_segmentRangeIndexEnd;
    /// <summary>
    /// simplified way to reference a deep down path
    /// </summary>
    private List<int> m_idSequence;

    /// <summary>
    /// top level entity to get ids from
    /// </summary>
    public Entity TopLevelEntity
    {
      get { return m_topLevelEntity; }
      set { m_topLevelEntity = value; }
    }

    /// <summary>
    /// bottom level entity to get SubShapeSelectorPacks from
    /// </summary>
    public Entity FocusEntity
    {
      get { return m_focusEntity; }
      set { m_focusEntity = value; }
    }

    public int SegmentRangeIndexStart
    {
      get { return m_segmentRangeIndexStart; }
      set { m_segmentRangeIndexStart = value; }
    }

    public int SegmentRangeIndexEnd
    {
      get { return m_segmentRangeIndexEnd; }
      set { m_segmentRangeIndexEnd = value; }
    }

    /// <summary>
    /// simplified way to reference a deep down path
    /// </summary>
    public List<int> IdSequence
    {
      get { return m_idSequence; }
      set { m_idSequence = value; }
    }

    /// <summary>
    /// returns a section of the focus entity spanning from start to end.
    /// </summary>
    /// <returns></returns>
    public IList<DSegment2D> GetPaddedRange()
    {
      //get focus range
      double endlen = Methods.Length2D(FocusEntity.Segments[SegmentRangeIndexEnd]);
      //create a padded list of segments
      IList<DSegment2D> padded = Methods.GetSection(SegmentRangeIndexStart, 0, SegmentRangeIndexEnd, endlen, FocusEntity.Segments);

      //calculate padding length
      double len = Methods.Length2D(padded);

      int endOfPaddedIndex;
      double posInSegAtEndOfPadded;
      Methods.GetNextPoint(FocusEntity.Segments, FocusEntity is ClosedShape, SegmentRangeIndexEnd, endlen, len / 2, out endOfPaddedIndex, out posInSegAtEndOfPadded);
      int startOfPaddedIndex;
      double posInSegAtStartOfPadded;
      // The negative offset walks backward from the start of the range.
      Methods.GetNextPoint(FocusEntity.Segments, FocusEntity is ClosedShape, SegmentRangeIndexStart, 0, -len / 2, out startOfPaddedIndex, out posInSegAtStartOfPadded);

      return Methods.GetSection(startOfPaddedIndex, posInSegAtStartOfPadded, endOfPaddedIndex, posInSegAtEndOfPadded, FocusEntity.Segments);

    }
  }//end class FocusRange
}

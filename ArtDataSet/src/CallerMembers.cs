using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace ArtDataSet
{
    /// <summary>
    /// Kinds of segment in a planned engraving path.
    /// </summary>
    public enum SegmentType
    {
        NonCutting,
        Powered,
        Retract,
    }

    public abstract partial class Entity
    {
        /// <summary>
        /// Readonly, so every caller locks the same object for the life of the entity.
        /// </summary>
        private readonly object toolPathLockObject = new object();

        /// <summary>
        /// Held while the toolpaths of this entity are read or rebuilt.
        /// </summary>
        public object ToolPathLockObject
        {
            get { return toolPathLockObject; }
        }

        /// <summary>
        /// A closed shape can take a thread mill.
        /// </summary>
        public bool CanThreadMill
        {
            // True only for closed shapes; open contours and other entity types give false.
            get { return this is ClosedShape; }
        }

        /// <summary>
        /// True when this entity, or a shape it is built from, can take a thread mill.
        /// </summary>
        public bool SupportsThreadMilling
        {
            get
            {
                // Complex shapes are searched through their components to any depth.
                if (CanThreadMill)
                    return true;
                IComplexShape complex = this as IComplexShape;
                if (complex != null)
                    foreach (Entity component in complex.ComponentShapes)
                        if (component.SupportsThreadMilling)
                            return true;
                return false;
            }
        }

        protected static ThreadMill UpdatedThreadMill(ThreadMill mill, double dx, double dy, double dz, double dtheta)
        {
            // The copy keeps the mill's settings. Clear then drops the copied segments before the
            // moved ones are added, so none appear twice.
            ThreadMill updated = new ThreadMill(mill);
            updated.Clear();
            foreach (DSegment2D segment in mill)
                updated.Add(UpdatedSegment(segment, dx, dy, dz, dtheta));
            return updated;
        }
    }

    public partial class ClosedShape
    {
        private IList<ThreadMill> rawThreadMills = new List<ThreadMill>();
        private List<ThreadMill> threadMills;

        internal IList<ThreadMill> RawThreadMills
        {
            get { return rawThreadMills; }
        }

        public int ClosedToolPathCount()
        {
            // Counts the stored list, which matches the computed list because both hold one entry
            // per path.
            return RawToolPaths.Count;
        }

        public ClosedToolPath GetClosedToolPath(int index)
        {
            // Returns the moved copy; reading ToolPaths rebuilds it first if it is out of date.
            return ToolPaths[index];
        }

        public IList<ClosedToolPath> GetClosedToolPaths()
        {
            return ToolPaths;
        }

        public int GetClosedToolPathIndexOf(ClosedToolPath toolpath)
        {
            return GetIndexOf(toolpath);
        }

        public int FillCount()
        {
            return RawEngravings.Count;
        }

        public Engraving GetFill(int index)
        {
            return Engravings[index];
        }

        public IList<Engraving> GetFills()
        {
            return Engravings;
        }

        public int ThreadMillCount()
        {
            return rawThreadMills.Count;
        }

        public ThreadMill GetThreadMill(int index)
        {
            return GetThreadMills()[index];
        }

        public IList<ThreadMill> GetThreadMills()
        {
            if (ToolpathsNeedUpdate)
                UpdateToolPaths();
            return threadMills;
        }
    }

    public partial class OpenContour
    {
        public int LinearToolPathCount()
        {
            return RawToolPaths.Count;
        }

        public LinearToolPath GetLinearToolPath(int index)
        {
            return ToolPaths[index];
        }

        public IList<LinearToolPath> GetLinearToolPaths()
        {
            return ToolPaths;
        }
    }

    public partial class LinearToolPath
    {
        private bool isVCutReversePath;

        /// <summary>
        /// The reversed route of a V-cut cut in two directions.
        /// </summary>
        public bool IsVCutReversePath
        {
            get { return isVCutReversePath; }
            set { isVCutReversePath = value; }
        }

        /// <summary>
        /// Made with a drilling template.
        /// </summary>
        public bool IsDrillToolpath
        {
            // A path with no strategy counts as a normal path.
            get { return Strategy != null && Strategy.DrillPointToolPathing; }
        }

        public bool IsNormalToolpath
        {
            get { return !IsDrillToolpath; }
        }
    }

    public partial class ClosedToolPath
    {
        public ClosedToolPath(ICollection<DSegment2D> segments, ClosedShape shape, LeadinParameters leadinParams, int startSegmentNumber, double startPositionOnSegment, bool isInside)
            : this(segments, leadinParams, startSegmentNumber, startPositionOnSegment)
        {
        }

        public ClosedToolPath(ICollection<DSegment2D> segments, ClosedShape shape, LeadinParameters leadinParams, LeadoutParameters leadoutParams, int startSegmentNumber, double startPositionOnSegment, bool isInside)
            : this(segments, leadinParams, leadoutParams, startSegmentNumber, startPositionOnSegment)
        {
        }

        /// <summary>
        /// The lead-in as a path, or null when there is none.
        /// </summary>
        public IList<DSegment2D> LeadinSegments
        {
            get
            {
                DSegment2D segment = LeadinSegment;
                // Null, not an empty list, when there is no lead-in.
                return segment == null ? null : new List<DSegment2D> { segment };
            }
        }

        public IList<DSegment2D> LeadoutSegments
        {
            get
            {
                DSegment2D segment = LeadoutSegment;
                return segment == null ? null : new List<DSegment2D> { segment };
            }
        }
    }

    public partial class Engraving
    {
        public Engraving(IEnumerable<DSegment2D> segments, IList<SegmentType> segmentTypes)
            : base(segments)
        {
        }
    }
}

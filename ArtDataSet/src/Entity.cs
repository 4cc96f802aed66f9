/*
 * Entity is an abstract base for shapes that keep raw segments in local coordinates, together with
 * an offset (DX, DY, DZ) and a rotation DTheta, and that build world-space segments and bounds
 * only when asked. Setting any part of the transform marks the segments stale, which in turn marks
 * the toolpaths and bounds stale, and the next read of Segments or Bounds rebuilds and caches
 * them. Generate splits a tagged segment list into connected, same-layer runs, rounds their
 * corners and turns each run into a ClosedShape or OpenContour through MakeNewShape. Static
 * helpers copy toolpaths and engravings with a transform applied, and every entity takes its ID
 * from one shared static counter.
 */
namespace ArtDataSet
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using CaldaRen;
    using CaldaRen.DelegateTypes;
    using ArtGeometry;
    using SettingsData.Engraving;
    using SettingsData.Toolpathing;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// A tree node that pairs one entity with a list of child nodes; Children starts empty, and
    /// Current stays null until it is assigned.
    /// </summary>
    internal class HierarchyTreeClass
    {
        public Entity Current;
        public List<HierarchyTreeClass> Children;

        public HierarchyTreeClass()
        {
            Children = new List<HierarchyTreeClass>();
        }
    }

    public abstract partial class Entity
    {
        private bool isOutsideShape = true;
        private ClosedShape outsideShape;
        /// <summary>
        /// All three flags start true, so the first read of Segments or Bounds computes them from
        /// the raw segments.
        /// </summary>
        private bool segmentsNeedUpdate = true;
        private bool toolpathsNeedUpdate = true;
        private bool boundsNeedUpdate = true;
        /// <summary>
        /// Raw segments in local coordinates; transformedSegments holds the cached copies after
        /// rotation and translation.
        /// </summary>
        private IList<DSegment2D> segments = new List<DSegment2D>();
        /// <summary>
        /// Shared by every Entity; each constructor and AllocateNewID take its current value and
        /// then increment it, so IDs rise in creation order.
        /// </summary>
        private static int entityCounter = 0;
        private int entityID;
        private int sheetNumber = 0;
        private IList<DSegment2D> transformedSegments;
        /// <summary>
        /// The transform applied to the raw segments: first a rotation by dtheta about the local
        /// origin, then a translation by (dx, dy, dz).
        /// </summary>
        private double dx = 0, dy = 0, dz = 0, dtheta = 0;
        private Bounds bounds = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string layer = "";

        //values and overridden internal methods for all entities

        protected internal bool SegmentsNeedUpdate
        {
            get
            {
                return this.segmentsNeedUpdate;
            }
            set
            {
                // Setting the flag to true also marks toolpaths and bounds stale. Setting it to
                // false, as Segments does after a rebuild, leaves them stale, so Bounds still
                // recomputes from the new segments.
                if (value == true) 
                {
                    this.toolpathsNeedUpdate = true;
                    this.boundsNeedUpdate = true;
                }
                this.segmentsNeedUpdate = value;
            }
        }

        protected bool BoundsNeedUpdate
        {
            get
            {
                return this.boundsNeedUpdate;
            }
            private set
            {
                this.boundsNeedUpdate = value;
            }
        }

        protected Entity()
        {
            entityID = entityCounter++;
        }

        /// <summary>
        /// Deep-copies the raw segments with Duplicate, so the copy's geometry is independent of
        /// the source, and takes a fresh ID instead of the source's.
        /// </summary>
        protected Entity(Entity other)
        {
            entityID = entityCounter++;
            this.IsOutsideShape = other.IsOutsideShape;
            this.segments = new List<DSegment2D>();
            if (other != null)
            {
                foreach (DSegment2D segment in other.segments)
                {
                    this.segments.Add(DSegment2D.Duplicate(segment));
                }
                this.dx = other.dx;
                this.dy = other.dy;
                this.dz = other.dz;
                this.dtheta = other.dtheta;
                this.sheetNumber = other.sheetNumber;
                this.layer = other.layer;
            }
            // The transformed cache is not copied, so forcing a rebuild here makes the first read
            // of Segments derive it from the copied raw segments.
            this.SegmentsNeedUpdate = true;
        }

        /// <summary>
        /// Adds to the offset through the property setters, which mark segments, toolpaths and
        /// bounds stale; the raw segments themselves are not changed.
        /// </summary>
        internal virtual void Move(double dx, double dy, double dz)
        {
            this.DX += dx;
            this.DY += dy;
            this.DZ += dz;
        }

        /// <summary>
        /// Rotates the offset point about (centreX, centreY) and adds the angle to DTheta. Example:
        /// DX=2, DY=0, centre (1,0), radians π/2 gives prev (1,0), new DX = 1·0 − 0·1 + 1 = 1 and
        /// DY = 1·1 + 0 + 0 = 1, and DTheta grows by π/2.
        /// </summary>
        internal virtual void Rotate(double centreX, double centreY, double radians)
        {
            double prevDX = this.DX - centreX;
            double prevDY = this.DY - centreY;
            this.DX = prevDX * Math.Cos(radians) - prevDY * Math.Sin(radians) + centreX;
            this.DY = prevDX * Math.Sin(radians) + prevDY * Math.Cos(radians) + centreY;
            this.DTheta += radians;
        }

        /// <summary>
        /// Public entry to the internal virtual Move, so any subclass override still runs.
        /// </summary>
        public void UnsafeMove(double dx, double dy, double dz)
        {
            this.Move(dx, dy, dz);
        }

        public void UnsafeRotate(double centreX, double centreY, double radians)
        {
            this.Rotate(centreX, centreY, radians);
        }

        /// <summary>
        /// Replaces the whole transform instead of adding to it; each setter invalidates the
        /// caches, even when the value is unchanged.
        /// </summary>
        public void SetValues(double dx, double dy, double dz, double dtheta)
        {
            this.DX = dx;
            this.DY = dy;
            this.DZ = dz;
            this.DTheta = dtheta;
        }

        protected internal virtual bool ToolpathsNeedUpdate
        {
            get
            {
                return this.toolpathsNeedUpdate;
            }
            set
            {
                this.toolpathsNeedUpdate = value;
            }
        }

        public abstract void RemoveToolPaths();

        public abstract void RemoveToolPath(int toolpathIndex);

        public abstract ToolPath GetToolPath(int toolpathIndex);

        public abstract ToolPath GetRawToolPath(int toolpathIndex);

        protected internal abstract void UpdateToolPaths();

        public abstract IList<ToolPath> GetToolPaths();

        public abstract IList<ToolPath> GetRawToolPaths();

        public abstract int GetIndexOf(ToolPath toolpath);

        protected internal void AllocateNewID()
        {
            this.entityID = entityCounter++;
        }

        /// <summary>
        /// Raises the shared counter above an existing entity's ID so that later entities do not
        /// reuse it. Example: counter 10 and entity ID 40 give counter 41. The counter is never
        /// lowered here.
        /// </summary>
        internal static void UpdateEntityCounter(Entity entity)
        {
            if (entity.entityID >= entityCounter) { entityCounter = entity.entityID + 1; }
        }
        
        //properties

        //properties for all entities

        public bool IsOutsideShape
        {
            get
            {
                return this.isOutsideShape;
            }
            internal set
            {
                this.isOutsideShape = value;
            }
        }

        public ClosedShape OutsideShape
        {
            get
            {
                return this.outsideShape;
            }
            internal set
            {
                this.outsideShape = value;
            }
        }

        public virtual int SheetNumber
        {
            get
            {
                return this.sheetNumber;
            }
            internal set
            {
                this.sheetNumber = value;
            }
        }

        /// <summary>
        /// The setter marks the cached segments stale before it stores the value, and it does so
        /// even when the new value equals the old one.
        /// </summary>
        public virtual double DX
        {
            get
            {
                return this.dx;
            }
            protected set
            {
                this.SegmentsNeedUpdate = true;
                this.toolpathsNeedUpdate = true;
                this.dx = value;
            }
        }
        
        public virtual double DY
        {
            get
            {
                return this.dy;
            }
            protected set
            {
                this.SegmentsNeedUpdate = true;
                this.toolpathsNeedUpdate = true;
                this.dy = value;
            }
        }

        public virtual double DZ
        {
            get
            {
                return this.dz;
            }
            protected set
            {
                this.SegmentsNeedUpdate = true;
                this.toolpathsNeedUpdate = true;
                this.dz = value;
            }
        }
        
        public virtual double DTheta
        {
            get
            {
                return this.dtheta;
            }
            protected set
            {
                this.SegmentsNeedUpdate = true;
                this.toolpathsNeedUpdate = true;
                this.dtheta = value;
            }
        }

        /// <summary>
        /// The union of each transformed segment's bounds, cached until BoundsNeedUpdate is set
        /// again. A copy is returned so callers cannot change the cache, and the result is null
        /// when there are no segments.
        /// </summary>
        public virtual Bounds Bounds
        {
            get
            {
                if (this.BoundsNeedUpdate)
                {
                    this.bounds = null;
                    foreach (DSegment2D segment in this.Segments)
                    {
                        // The first segment seeds the result with a copy of its bounds; each later
                        // segment is merged in with Combine.
                        if (this.bounds == null) { this.bounds = new Bounds(segment.Bounds); }
                        else { this.bounds = this.bounds.Combine(segment.Bounds); }
                    }
                    this.BoundsNeedUpdate = false;
                }
                if (this.bounds == null) { return null; }
                return new Bounds(this.bounds);
            }
        }

        public int EntityID
        {
            get
            {
                return this.entityID;
            }
            // Besides storing the ID, raises the shared counter past it, so later new entities get
            // larger IDs.
            internal set
            {
                this.entityID = value;
                if (entityCounter <= this.entityID) { entityCounter = this.entityID + 1; }
            }
        }

        /// <summary>
        /// Rebuilds the world-space copies when they are stale and otherwise returns the same
        /// cached list. That list is not copied, so changes a caller makes to it last until the
        /// next rebuild.
        /// </summary>
        public IList<DSegment2D> Segments
        {
            get
            {
                if (this.SegmentsNeedUpdate)
                {
                    this.transformedSegments = new List<DSegment2D>();
                    DSegment2D temp;
                    foreach (DSegment2D segment in this.segments)
                    {
                        if (segment is DLine3D) { temp = new DLine3D((DLine3D)segment); }
                        else if (segment is DLine2D) { temp = new DLine2D((DLine2D)segment); }
                        else if (segment is DArc3D) { temp = new DArc3D((DArc3D)segment); }
                        else if (segment is DArc2D) { temp = new DArc2D((DArc2D)segment); }
                        else { throw new InvalidCastException(); }

                        // Rotating before moving turns the segment about the local origin rather
                        // than about the offset position.
                        temp.Rotate(this.DTheta);
                        temp.Move(this.DX, this.DY, this.DZ);
                        this.transformedSegments.Add(temp);
                    }
                    this.SegmentsNeedUpdate = false;
                }
                return this.transformedSegments;
            }
        }

        /// <summary>
        /// Expresses this entity's raw segments in the frame of another transform: its offset is
        /// subtracted, the difference is rotated by −dtheta, and the angles are subtracted.
        /// Example: this at (5,0) with π/2 and a frame at (3,0) with π/2 give relative (2,0), which
        /// rotates to (0,−2) with angle 0.
        /// </summary>
        public IList<DSegment2D> GetRelativeRawSegments(double dx, double dy, double dz, double dtheta)
        {
            double newRelativeX = this.DX - dx;
            double newRelativeY = this.DY - dy;
            double newRelativeZ = this.DZ - dz;
            double rotatedRelativeX = newRelativeX * Math.Cos(-dtheta) - newRelativeY * Math.Sin(-dtheta);
            double rotatedRelativeY = newRelativeX * Math.Sin(-dtheta) + newRelativeY * Math.Cos(-dtheta);
            double newRelativeTheta = this.DTheta - dtheta;

            List<DSegment2D> points = new List<DSegment2D>();
            DSegment2D temp;
            foreach (DSegment2D segment in this.segments)
            {
                if (segment is DLine3D) { temp = new DLine3D((DLine3D)segment); }
                else if (segment is DLine2D) { temp = new DLine2D((DLine2D)segment); }
                else if (segment is DArc3D) { temp = new DArc3D((DArc3D)segment); }
                else if (segment is DArc2D) { temp = new DArc2D((DArc2D)segment); }
                else { throw new InvalidCastException(); }

                temp.Rotate(newRelativeTheta);
                temp.Move(rotatedRelativeX, rotatedRelativeY, newRelativeZ);
                points.Add(temp);
            }
            return points;
        }

        /// <summary>
        /// The getter returns the live raw list, not a copy. The setter stores a duplicate of the
        /// list it is given and marks everything stale.
        /// </summary>
        public virtual IList<DSegment2D> RawSegments
        {
            get
            {
                return this.segments;
            }
            internal set
            {
                this.SegmentsNeedUpdate = true;
                this.segments = DSegment2D.Duplicate(value);
            }
        }

        /// <summary>
        /// The hash depends only on EntityID, so assigning EntityID changes the hash of an entity
        /// that may already be in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return this.EntityID.GetHashCode();
        }

        /// <summary>
        /// Uses no instance state: each segment is tagged with an empty layer string and passed to
        /// Generate, so all of them can join the same runs.
        /// </summary>
        public List<Entity> GenerateEntities(IList<DSegment2D> list, double tolerance)
        {
            List<Entity> entities = new List<Entity>();
            foreach (Entity entity in Entity.Generate(
                    new List<KeyValuePair<DSegment2D, string>>(
                    DelegateFunctions.Map(list, delegate(DSegment2D segment) { return new KeyValuePair<DSegment2D, string>(segment, ""); }))
                    , tolerance)) { entities.Add(entity); }
            return entities;
        }

        /// <summary>
        /// Throws on a null or empty list. Consecutive segments form a run when their layer strings
        /// are equal and a segment starts within tolerance of the previous one's end. Example: A
        /// (0,0)→(1,0), B (1,0)→(1,1) and C (5,5)→(6,5) on one layer give the runs [A,B] and [C].
        /// Each run is then corner-rounded and made into one entity.
        /// </summary>
        public static IList<Entity> Generate(IList<KeyValuePair<DSegment2D, string>> list, double tolerance)
        {
            if (list == null) { throw new ArgumentNullException("list"); }

            if (list.Count == 0) { throw new ArgumentException("must not be empty", "list"); }

            List<List<KeyValuePair<DSegment2D, string>>> runs = new List<List<KeyValuePair<DSegment2D, string>>>();
            List<KeyValuePair<DSegment2D, string>> currentRun = new List<KeyValuePair<DSegment2D, string>>();
            foreach (KeyValuePair<DSegment2D, string> segment in list)
            {
                if (currentRun.Count == 0)
                {
                    currentRun.Add(segment);
                }
                else
                {
                    if (segment.Value == currentRun[currentRun.Count - 1].Value && segment.Key.P13D.IsWithinDistance((currentRun[currentRun.Count - 1].Key).P23D, tolerance))
                    {
                        currentRun.Add(segment);
                    }
                    else
                    {
                        runs.Add(currentRun);
                        currentRun = new List<KeyValuePair<DSegment2D, string>>();
                        currentRun.Add(segment);
                    }
                }
            }
            // The last run is only closed off by this check, because the loop adds a run only when
            // a break is found.
            if (currentRun.Count > 0) { runs.Add(currentRun); }

            IList<DSegment2D> runSegments;
            foreach (List<KeyValuePair<DSegment2D, string>> run in runs)
            {
                if (run.Count == 0) { continue; }
                runSegments = new List<DSegment2D>();
                foreach (KeyValuePair<DSegment2D, string> pair in run) { runSegments.Add(pair.Key); }
                // The closed flag passed to RoundCorners is whether the run's first start lies
                // within tolerance of its last end, tested before rounding.
                runSegments = DSegment2D.RoundCorners(runSegments, tolerance, runSegments[0].P13D.IsWithinDistance(runSegments[runSegments.Count - 1].P23D, tolerance));
                string layer = run[0].Value;
                // The run is refilled in place with the rounded segments, and each one is tagged
                // with the run's first layer, which all of its members share because of the
                // grouping.
                run.Clear();
                foreach (DSegment2D segment in runSegments) { run.Add(new KeyValuePair<DSegment2D, string>(segment, layer)); }
            }

            List<Entity> entities = new List<Entity>();
            foreach (List<KeyValuePair<DSegment2D, string>> run in runs)
            {
                if (run.Count > 0)
                {
                    List<DSegment2D> segments = new List<DSegment2D>(DelegateFunctions.Map(run,
                        delegate(KeyValuePair<DSegment2D, string> kvp) { return kvp.Key; }));
                    entities.Add(Entity.MakeNewShape(segments, tolerance));
                    entities[entities.Count - 1].Layer = run[0].Value;
                }
            }
            return entities;
        }

        /// <summary>
        /// The shape type is chosen from the unfiltered list: a ClosedShape when the first start is
        /// within tolerance of the last end, otherwise an OpenContour.
        /// </summary>
        internal static Entity MakeNewShape(IList<DSegment2D> currentList, double tolerance)
        {
            Entity entity;
            if (currentList[0].P13D.IsWithinDistance(currentList[currentList.Count - 1].P23D, tolerance))
            {
                entity = new ClosedShape();
            }
            else
            {
                entity = new OpenContour();
            }
            // Drops segments whose start and end points compare equal.
            IList<DSegment2D> templist = new List<DSegment2D>(DelegateFunctions.Filter<DSegment2D>(currentList,
                delegate(DSegment2D item) { return item.P13D != item.P23D; }));
            if (templist.Count == 0)
            {
                // When every segment is degenerate, removes items from the front of the caller's
                // list until only its last segment remains, so the list passed in is changed.
                while (currentList.Count > 1) { currentList.RemoveAt(0); }
            }
            else
            {
                currentList = templist;
            }
            foreach (DSegment2D arc in DelegateFunctions.Map<DSegment2D, DSegment2D>(currentList,
                delegate(DSegment2D item)
                {
                    // Arcs with zero bulge are replaced by straight DLine3D segments between the
                    // same endpoints.
                    if (item is DArc2D && ((DArc2D)item).Bulge == 0)
                    { return new DLine3D(item.P13D, item.P23D); }
                    return item;
                })) { entity.segments.Add(arc); }
            if (entity.segments.Count == 0) { return null; }
            // The private fields are set directly, so the first reads of Segments and Bounds build
            // from the new raw segments.
            entity.boundsNeedUpdate = true;
            entity.segmentsNeedUpdate = true;
            return entity;
        }

        /// <summary>
        /// Uses reflection to find a public constructor whose single parameter is the runtime type
        /// itself. The protected Entity(Entity) constructor does not match, so a subclass needs its
        /// own public copy constructor; without one the result is null.
        /// </summary>
        public static Entity Clone(Entity original)
        {
            Type t = original.GetType();
            ConstructorInfo index = t.GetConstructor(new Type[1] { t });
            if (index != null) { return (Entity)index.Invoke(new object[1] { original }); }
            return null;
        }

        public virtual string Layer
        {
            [DebuggerStepThrough()]
            get { return this.layer; }
            // LayerChanging is raised first. If a handler sets Cancel, the layer is kept and
            // LayerChanged is not raised; otherwise both happen, even when the value is unchanged.
            set
            {
                if (!this.OnLayerChanging(value))
                {
                    this.layer = value;
                    this.OnLayerChanged();
                }
            }
        }

        /// <summary>
        /// The add and remove accessors are synchronized, so subscriptions from several threads are
        /// serialized.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler LayerChanged;
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler<ValueChangingEventArgs<string>> LayerChanging;

        private void OnLayerChanged()
        {
            if (this.LayerChanged != null) { this.LayerChanged(this, EventArgs.Empty); }
        }
        /// <summary>
        /// All handlers share one argument object, so the Cancel value left by the last handler to
        /// run decides the outcome. With no subscribers the change always goes ahead.
        /// </summary>
        private bool OnLayerChanging(string newValue)
        {
            if (this.LayerChanging != null)
            {
                ValueChangingEventArgs<string> arg = new ValueChangingEventArgs<string>();
                arg.Cancel = false;
                arg.Value = newValue;
                this.LayerChanging(this, arg);
                return arg.Cancel;
            }
            return false;
        }

        /// <summary>
        /// Works on a duplicate, rotating about the origin and then moving, the same order that
        /// Segments uses, so the source segment is left as it was.
        /// </summary>
        protected static DSegment2D UpdatedSegment(DSegment2D segment, double dx, double dy, double dz, double dtheta)
        {
            DSegment2D temp = DSegment2D.Duplicate(segment);
            temp.Rotate(dtheta);
            temp.Move(dx, dy, dz);
            return temp;
        }

        /// <summary>
        /// The segments are transformed into a new path and the strategy is copied, while the
        /// bridges and the pass flags are carried over unchanged.
        /// </summary>
        protected static LinearToolPath UpdatedOpenToolPath(LinearToolPath tp, double dx, double dy, double dz, double dtheta)
        {
            LinearToolPath updated = new LinearToolPath();
            updated.Strategy = new ToolpathingStrategy(tp.Strategy);
            DSegment2D temp;
            foreach (DSegment2D segment in tp)
            {
                temp = UpdatedSegment(segment, dx, dy, dz, dtheta);
                updated.Add(temp);
            }
            updated.Bridges.AddRange(tp.Bridges);
            updated.IsCleanupPass = tp.IsCleanupPass;
            updated.IsVCutReversePath = tp.IsVCutReversePath;
            return updated;
        }

        /// <summary>
        /// Leadin, leadout and strategy are copied only when present, and the start segment and
        /// position are kept, since only the segment coordinates change.
        /// </summary>
        protected static ClosedToolPath UpdatedClosedToolPath(ClosedToolPath tp, double dx, double dy, double dz, double dtheta)
        {
            ClosedToolPath updated = new ClosedToolPath();
            if (tp.Strategy != null) { updated.Strategy = new ToolpathingStrategy(tp.Strategy); }
            if (tp.Leadin != null) { updated.Leadin = new LeadinParameters(tp.Leadin); }
            if (tp.Leadout != null) { updated.Leadout = new LeadoutParameters(tp.Leadout); }
            updated.StartSegmentNumber = tp.StartSegmentNumber;
            updated.StartPositionOnSegment = tp.StartPositionOnSegment;
            DSegment2D temp;
            foreach (DSegment2D segment in tp)
            {
                temp = UpdatedSegment(segment, dx, dy, dz, dtheta);
                updated.Add(temp);
            }
            updated.Bridges.AddRange(tp.Bridges);
            // The link object is shared with tp rather than copied; its LinkPath is rebuilt from
            // RawLinkPath with the same transform.
            updated.NextLink = tp.NextLink;
            if (updated.NextLink != null)
            {
                updated.NextLink.LinkPath = new List<DSegment2D>(
                    DelegateFunctions.Map<DSegment2D, DSegment2D>(updated.NextLink.RawLinkPath,
                        delegate(DSegment2D oldSegment) { return Entity.UpdatedSegment(oldSegment, dx, dy, dz, dtheta); }));
            }
            updated.PreviousLink = tp.PreviousLink;
            updated.IsCleanupPass = tp.IsCleanupPass;
            updated.IsVCutReversePath = tp.IsVCutReversePath;
            return updated;
        }
    
        /// <summary>
        /// Copies the strategy when present, transforms each segment and keeps the cleanup flag.
        /// </summary>
        protected static Engraving UpdatedEngraving(Engraving engraving, double dx, double dy, double dz, double dtheta)
        {
            Engraving updated = new Engraving();
            if (engraving.Strategy != null) { updated.Strategy = new EngravingStrategy(engraving.Strategy); }
            DSegment2D temp;
            foreach (DSegment2D segment in engraving) 
            {
                temp = UpdatedSegment(segment, dx, dy, dz, dtheta);
                updated.Add(temp); 
            }
            updated.IsCleanupPass = engraving.IsCleanupPass;
            return updated;
        }

        public override string ToString()
        {
            return "EntityID: " + this.EntityID;
        }
    }
}

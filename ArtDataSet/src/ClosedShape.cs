/*
 * Models a closed outline that owns three ordered lists of machining passes (closed toolpaths,
 * engravings and thread mills) and child holes and open contours. The raw lists hold passes as
 * stored. UpdateToolPaths rebuilds derived copies offset by DX, DY and DTheta, and the ToolPaths
 * and Engravings getters call it lazily whenever ToolpathsNeedUpdate is set. RemoveToolPath,
 * GetToolPath, GetRawToolPath and GetIndexOf share one combined index: closed toolpaths first,
 * then engravings, then thread mills. CleanupPass links are re-pointed by list position whenever
 * passes are copied, and Move, Rotate and SheetNumber pass through to the children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using ArtGeometry;

namespace ArtDataSet
{
    /// <summary>
    /// An Entity that has closed form and can have toolpaths.
    /// </summary>
    public partial class ClosedShape : Entity
    {
        #region Construction

        /// <summary>
        /// Leaves every segment, pass and child list empty.
        /// </summary>
        public ClosedShape()
        {
        }

        /// <summary>
        /// Creates a shape from the given segments.
        /// </summary>
        /// <param name="segs"></param>
        public ClosedShape(IList<ArtGeometry.DSegment2D> segs)
        {
            // Appends the segments in their given order without calling any copy constructor, then
            // sets SegmentsNeedUpdate so the segment data is treated as stale.
            foreach(ArtGeometry.DSegment2D each in segs)
            {
                RawSegments.Add(each);
            }
            SegmentsNeedUpdate= true;
        }

        /// <summary>
        /// Deep-copies other: Entity state goes through the base constructor, and each pass and
        /// each child goes through its own copy constructor, so no pass or child object is shared
        /// with other.
        /// </summary>
        public ClosedShape(ClosedShape other) : base(other)
        {
            foreach(ClosedToolPath path in other.rawToolPaths)
            {
                rawToolPaths.Add(new ClosedToolPath(path));
            }
            foreach(Engraving engraving in other.rawEngravings)
            {
                rawEngravings.Add(new Engraving(engraving));
            }
            foreach(ThreadMill mill in other.rawThreadMills)
            {
                rawThreadMills.Add(new ThreadMill(mill));
            }
            // Each copy's CleanupPass is reset to the copy at the position the original's cleanup
            // pass holds in other's list. For example, if other.rawToolPaths[2] is cleaned up by
            // other.rawToolPaths[0], then rawToolPaths[2] here is linked to rawToolPaths[0]. A
            // cleanup pass must sit in the same list and be of the same type as the pass it
            // serves, or the cast or the lookup fails.
            for(int a = 0; a < other.rawToolPaths.Count; ++a)
            {
                if(other.rawToolPaths[a].CleanupPass != null)
                    rawToolPaths[a].CleanupPass = rawToolPaths[other.rawToolPaths.IndexOf((ClosedToolPath)other.rawToolPaths[a].CleanupPass)];
            }
            for(int a = 0; a < other.rawEngravings.Count; ++a)
            {
                if(other.rawEngravings[a].CleanupPass != null)
                    rawEngravings[a].CleanupPass = rawEngravings[other.rawEngravings.IndexOf((Engraving)other.rawEngravings[a].CleanupPass)];
            }
            for(int a = 0; a < other.rawThreadMills.Count; ++a)
            {
                if(other.rawThreadMills[a].CleanupPass != null)
                    rawThreadMills[a].CleanupPass = rawThreadMills[other.rawThreadMills.IndexOf((ThreadMill)other.rawThreadMills[a].CleanupPass)];
            }
            // Holes are read from the field, not the Holes property, so they are copied even when
            // other is not an outside shape. Each copy is marked as an inner shape and parented to
            // this one.
            foreach(ClosedShape hole in other.holes)
            {
                ClosedShape clone = new ClosedShape(hole);
                clone.IsOutsideShape = false;
                clone.OutsideShape = this;
                holes.Add(clone);
            }
            // Open contours are handled the same way: copied, marked inner and parented to this
            // shape.
            foreach(OpenContour contour in other.openContours)
            {
                OpenContour clone = new OpenContour(contour);
                clone.IsOutsideShape = false;
                clone.OutsideShape = this;
                openContours.Add(clone);
            }
        }
        #endregion
        #region Properties

        #region Holes, OpenContours

        /// <summary>
        /// Children of this shape when it is an outside shape. They are filled by the copy
        /// constructor and through RawHoles and RawOpenContours.
        /// </summary>
        private List<ClosedShape> holes = new List<ClosedShape>();
        private List<OpenContour> openContours = new List<OpenContour>();
        /// <summary>
		/// Get holes in the entity if it is an outside shape.
		/// </summary>
        internal IList<ClosedShape> RawHoles
		{
			[DebuggerStepThrough]
			get { return holes; }
		}
        /// <summary>
		/// Get open contours in the entity if it is an outside shape.
		/// </summary>
        internal IList<OpenContour> RawOpenContours
		{
			[DebuggerStepThrough]
			get { return openContours; }
		}                  

        /// <summary>
		/// Access to holes as IList.
		/// </summary>
		public IList<ClosedShape> Holes
		{
			// Callers get the live list only for an outside shape. Otherwise they get a new empty
			// list on each read, so anything added to it is lost.
			get 
				{ 
				// Only return holes if we are an outside shape
				if (IsOutsideShape)
					return holes;

				// Otherwise just return an empty ILlist
				return new List<ClosedShape>(); 
				}
		} 
        #endregion // Holes, OpenContours
        #region ClosedToolPaths, Engravings

        /// <summary>
        /// The raw lists hold the passes as assigned. toolPaths and engravings are derived copies
        /// built by UpdateToolPaths and stay null until its first run.
        /// </summary>
        private IList<ClosedToolPath> rawToolPaths = new List<ClosedToolPath>();
        private List<ClosedToolPath> toolPaths;
        private IList<Engraving> rawEngravings = new List<Engraving>();
        private IList<Engraving> engravings;

        /// <summary>
        /// Access to ClosedToolPaths associated with this entity
        /// </summary>
        internal IList<ClosedToolPath> RawToolPaths
        {
            // Replacing the list does not set ToolpathsNeedUpdate, so the derived lists keep their
            // old content until something else flags them.
            [DebuggerStepThrough]
            get { return rawToolPaths; }
            [DebuggerStepThrough]
            set { rawToolPaths = value; }
        }
        /// <summary>
        /// Access to ClosedToolPaths associated with this entity
        /// </summary>
        public IList<ClosedToolPath> ToolPaths
        {
            get
            {
                // Both public views share the single ToolpathsNeedUpdate flag, so reading either
                // one rebuilds all three derived lists.
                if (ToolpathsNeedUpdate)
                {
                    UpdateToolPaths();
                }
                return toolPaths;
            }
        }

        /// <summary>
        /// Access to Engravings associated with this entity
        /// </summary>
        internal IList<Engraving> RawEngravings
        {
            [DebuggerStepThrough]
            get { return rawEngravings; }
            [DebuggerStepThrough]
            set { rawEngravings = value; }
        }
        /// <summary>
		/// Access to Engravings associated with this entity
		/// </summary>
        public IList<Engraving> Engravings
        {
            get
            {
                if (ToolpathsNeedUpdate)
                {
                    UpdateToolPaths();
                }
                return engravings;
            }
        }
        /// <summary>
        /// Rebuilds all three derived lists from the raw ones in the same order, so raw index i and
        /// derived index i refer to the same pass. Each pass goes through its Updated helper with
        /// the entity's DX, DY, a z offset of 0 and DTheta. The flag is cleared only after all
        /// three lists exist.
        /// </summary>
        protected internal override void UpdateToolPaths()
        {
            toolPaths = new List<ClosedToolPath>();
            foreach(ClosedToolPath rawPath in rawToolPaths)
            {
                ClosedToolPath path = UpdatedClosedToolPath(rawPath, DX, DY, 0, DTheta);
                toolPaths.Add(path);
            }
            // Reset any pointers to CleanupPasses:
            for(int a = 0; a < rawToolPaths.Count; ++a)
            {
                if(rawToolPaths[a].CleanupPass != null)
                {
                    // A derived pass is linked to the derived pass at the position its raw pass's
                    // cleanup partner holds. For example, if raw[3].CleanupPass is raw[1], then
                    // toolPaths[3].CleanupPass becomes toolPaths[1].
                    toolPaths[a].CleanupPass = toolPaths[rawToolPaths.IndexOf((ClosedToolPath)rawToolPaths[a].CleanupPass)];
                }
            }
            engravings = new List<Engraving>();

            foreach(Engraving rawEngraving in rawEngravings)
            {
                Engraving engraving = UpdatedEngraving(rawEngraving, DX, DY, 0, DTheta);
                engravings.Add(engraving);
            }
            for(int a = 0; a < rawEngravings.Count; ++a)
            {
                if(rawEngravings[a].CleanupPass != null)
                {
                    engravings[a].CleanupPass = engravings[rawEngravings.IndexOf((Engraving)rawEngravings[a].CleanupPass)];
                }
            }
            threadMills = new List<ThreadMill>();
            foreach(ThreadMill rawMill in rawThreadMills)
            {
                threadMills.Add(UpdatedThreadMill(rawMill, DX, DY, 0, DTheta));
            }
            for(int a = 0; a < rawThreadMills.Count; ++a)
            {
                if(rawThreadMills[a].CleanupPass != null)
                {
                    threadMills[a].CleanupPass = threadMills[rawThreadMills.IndexOf((ThreadMill)rawThreadMills[a].CleanupPass)];
                }
            }
            ToolpathsNeedUpdate = false;
        }

        #endregion
        /// <summary>
        /// Direct access to the open contours for this ClosedShape
        /// </summary>
        public IList<OpenContour> OpenContours
        {
            [DebuggerStepThrough]
            get
            {
                return openContours;
            }
        }

                #endregion // Properties
        #region Methods
        #region ClosedToolpath, Engravings

        /// <summary>
		/// Removes all entries in RawToolPaths and RawEngravings
		/// </summary>
		public override void RemoveToolPaths()
		{
			// Clears only this shape's passes, so holes and open contours keep theirs. Setting the
			// flag makes the next read rebuild empty derived lists.
			rawToolPaths.Clear();
			rawEngravings.Clear();
			rawThreadMills.Clear();
			ToolpathsNeedUpdate = true;
		}

        /// <summary>
        /// Removes the ToolPath or Engraving at the specified index
        /// </summary>
        /// <param name="toolpathIndex"></param>
        public override void RemoveToolPath(int toolpathIndex)
        {
            // Maps the combined index onto one list. With 2 closed toolpaths and 3 engravings,
            // indices 0–1 remove toolpaths and 2–4 remove engravings (index 3 removes
            // rawEngravings[1]). Index 5 or more removes thread mills (index 6 removes
            // rawThreadMills[1]).
            if (toolpathIndex >= rawToolPaths.Count + rawEngravings.Count)
            {
                rawThreadMills.RemoveAt(toolpathIndex - rawToolPaths.Count - rawEngravings.Count);
            }
            else if (toolpathIndex >= rawToolPaths.Count)
            {
                rawEngravings.RemoveAt(toolpathIndex - rawToolPaths.Count);
            }
            else
            {
                rawToolPaths.RemoveAt(toolpathIndex);
            }
            ToolpathsNeedUpdate = true;
        }

        /// <summary>
		/// Returns a ToolPath or Engraving or this ClosedShape based on an index.
		/// </summary>
		/// <param name="toolpathIndex">Zero based index into the combined readonly lists of ToolPaths (first) and Engravings (second)</param>
		/// <returns>ToolPath or Engraving from the updated/modified list</returns>
		public override ToolPath GetToolPath(int toolpathIndex)
		{
			// Range tests use the raw list counts, which match the derived lengths after a
			// rebuild. The ToolPaths and Engravings getters rebuild first if needed.
			if (toolpathIndex < rawToolPaths.Count)
			{
				return ToolPaths[toolpathIndex];
			}
			if (toolpathIndex >= rawToolPaths.Count + rawEngravings.Count)
			{
				// Thread-mill indices are rebased past both earlier lists before delegating.
				return GetThreadMill(toolpathIndex - rawToolPaths.Count - rawEngravings.Count);
			}
			return Engravings[toolpathIndex - rawToolPaths.Count];
		}

		/// <summary>
		/// Returns RawToolPath or Engraving of this ClosedShape based on an index.
		/// </summary>
		/// <param name="toolpathIndex">Zero based index into the combined readonly lists of RawToolPaths (first) and RawEngravings (second)</param>
		/// <returns>ToolPath or Engraving from the modified list</returns>
		public override ToolPath GetRawToolPath(int toolpathIndex)
		{
			// Uses the same index layout as GetToolPath, but returns the stored, untransformed
			// passes without triggering a rebuild.
			if (toolpathIndex < rawToolPaths.Count)
			{
				return RawToolPaths[toolpathIndex];
			}
			if (toolpathIndex >= rawToolPaths.Count + rawEngravings.Count)
			{
				return rawThreadMills[toolpathIndex - rawToolPaths.Count - rawEngravings.Count];
			}
			return RawEngravings[toolpathIndex - rawToolPaths.Count];
        }

        /// <summary>
        /// Returns the index of a ToolPath if it is a component of this entity.
        /// </summary>
        /// <param name="toolpath"></param>
        /// <returns></returns>
        public override int GetIndexOf(ToolPath toolpath)
        {
            // Accepts either a raw pass or its derived copy. Each kind is looked up first in the
            // raw list and then in the derived list, and the position is offset into the combined
            // index. Any other ToolPath type, or a pass found in neither list, gives -1.
            ClosedToolPath path = toolpath as ClosedToolPath;
            if (path != null)
            {
                int result = rawToolPaths.IndexOf(path);
                if (result >= 0)
                {
                    return result;
                }
                else
                {
                    return ToolPaths.IndexOf(path);
                }
            }
            else
            {
                // must be Engraving
                Engraving engraving = toolpath as Engraving;
                if (engraving != null)
                {
                    int result = RawEngravings.IndexOf(engraving);
                    if (result >= 0)
                    {
                        return rawToolPaths.Count + result;
                    }
                    result = Engravings.IndexOf(engraving);
                    if (result >= 0)
                    {
                        return rawToolPaths.Count + result;
                    }
                    return -1;
                }
                else
                {
                    // Thread mills follow the engravings in the same index space.
                    ThreadMill mill = toolpath as ThreadMill;
                    if (mill == null)
                        return -1;
                    // For example, with 2 toolpaths and 3 engravings, the second thread mill (raw
                    // or derived) returns 6.
                    int result = rawThreadMills.IndexOf(mill);
                    if (result < 0)
                        result = GetThreadMills().IndexOf(mill);
                    return result < 0 ? -1 : rawToolPaths.Count + rawEngravings.Count + result;
                }
            }
        }
        #endregion
        #region Move, Rotate

        /// <summary>
        /// These position overrides only forward to Entity.
        /// </summary>
        public override double DX
        {
            get
            {
                return base.DX;
            }
        }

        public override double DY
        {
            get
            {
                return base.DY;
            }
        }

        public override double DZ
        {
            get
            {
                return base.DZ;
            }
        }

        public override double DTheta
        {
            get
            {
                return base.DTheta;
            }
        }
        public override string Layer
        {
            get
            {
                return base.Layer;
            }
            set
            {
                base.Layer = value;
            }
        }
        /// <summary>
        /// Moves this entity first, then its children by the same offsets. Holes follow only for an
        /// outside shape because Holes is empty otherwise, while open contours come straight from
        /// the field and always follow.
        /// </summary>
        internal override void Move(double dx, double dy, double dz)
        {
            base.Move(dx, dy, dz);
            foreach (ClosedShape child in Holes)
            {
                child.Move(dx, dy, dz);
            }
            foreach (OpenContour child in OpenContours)
            {
                child.Move(dx, dy, dz);
            }
        }

        /// <summary>
        /// Children are rotated about the same centre rather than their own, so the group keeps its
        /// layout.
        /// </summary>
        internal override void Rotate(double centreX, double centreY, double radians)
        {
            base.Rotate(centreX, centreY, radians);
            foreach (ClosedShape child in Holes)
            {
                child.Rotate(centreX, centreY, radians);
            }
            foreach (OpenContour child in OpenContours)
            {
                child.Rotate(centreX, centreY, radians);
            }
        }
        #endregion

        public override int SheetNumber
        {
            get
            {
                return base.SheetNumber;
            }
            // The value just stored in Entity is handed to the holes (outside shapes only, through
            // Holes) and to every open contour, so all parts of a shape report the same sheet.
            internal set
            {
                base.SheetNumber = value;
                foreach (ClosedShape child in Holes)
                {
                    child.SheetNumber = base.SheetNumber;
                }
                foreach (OpenContour child in OpenContours)
                {
                    child.SheetNumber = base.SheetNumber;
                }
            }
        }
        /// <summary>
        /// Returns only the closed toolpaths; engravings and thread mills are reached through
        /// GetToolPath. The foreach casts each item to LinearToolPath before it is added as a
        /// ToolPath.
        /// </summary>
        public override IList<ToolPath> GetToolPaths()
        {
            List<ToolPath> results = new List<ToolPath>();
            foreach (LinearToolPath path in ToolPaths)
            {
                results.Add(path);
            }
            return results;
        }

        /// <summary>
        /// Raw counterpart of GetToolPaths: it returns the same subset with the same cast and
        /// triggers no rebuild.
        /// </summary>
        public override IList<ToolPath> GetRawToolPaths()
        {
            List<ToolPath> results = new List<ToolPath>();
            foreach (LinearToolPath path in RawToolPaths)
            {
                results.Add(path);
            }
            return results;
        }

        #endregion // Methods
    }
}

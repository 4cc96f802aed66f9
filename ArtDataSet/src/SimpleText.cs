/*
 * Represents a line of vector text whose letters are separate entities. The main constructor turns
 * the letter segments into entities and nests them by geometric containment, so each outside shape
 * owns its holes and open contours. It keeps only top-level shapes in letterShapes and clones
 * every segment of those shapes into its own RawSegments. Besides the letters' own passes, it
 * keeps text-level linear toolpaths, stored raw and rebuilt with the entity's offsets on demand.
 * Toolpath removal and rebuilding, moves, rotations, and layer and sheet changes are passed down
 * to the letter shapes, and containment is decided by a winding-angle sum over each closed
 * outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SettingsData;
using ArtGeometry;

namespace ArtDataSet
{
    /// <summary>
    /// A vector simple line-text entity.
    /// </summary>
    public class SimpleText : Entity, IComplexShape
    {
        /// <summary>
        /// Holds top-level letter entities only. A shape attached as a hole or open contour by
        /// AddChild is removed from here and reached through its outside shape.
        /// </summary>
        private List<Entity> letterShapes = new List<Entity>();
        private string strText = "";
        private string strFont = "";
        private int styleID;
        private int length;
        private System.Drawing.FontStyle fontStyle;
        private double rotAngle;
        private double obliqueAng;
        private double baselineLength;
        private double relativeXScale;
        private double height;
        private ArtGeometry.Bounds bounds;
        private DPoint2D baseLocation;
        /// <summary>
        /// Holds the text-level passes as stored. textToolPaths holds copies offset by DX, DY and
        /// DTheta and stays null until UpdateTextToolPath first runs.
        /// </summary>
        private IList<LinearToolPath> rawTextToolPaths = new List<LinearToolPath>();
        private IList<LinearToolPath> textToolPaths;
        private bool textToolPathNeedsUpdate;
        #region Constructors
        // Default constructor.
        public SimpleText() {}
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"></param>
        public SimpleText(SimpleText other) : base(other)
        {
            // Letters are deep-copied by type, and ClosedShape's copy constructor also copies its
            // holes and open contours. Entities of any other type are not carried over.
            foreach (Entity shape in other.Shapes)
            {
                if (shape is ClosedShape)
                {
                    ClosedShape cloned = new ClosedShape((ClosedShape)shape);

                    letterShapes.Add(cloned);
                }
                else if (shape is OpenContour)
                {
                    letterShapes.Add(new OpenContour((OpenContour)shape));
                }
            }
            foreach (LinearToolPath path in other.rawTextToolPaths)
            {
                rawTextToolPaths.Add(new LinearToolPath(path));
            }
            strText = other.strText;
            strFont = other.strFont;
            styleID = other.styleID;
            length = other.length;
            fontStyle = other.fontStyle;
            rotAngle = other.rotAngle;
            obliqueAng = other.obliqueAng;
            relativeXScale = other.relativeXScale;
            height = other.height;
            baselineLength = other.baselineLength;
            baseLocation = new DPoint2D(other.baseLocation);
            // Cached bounds are not copied, so Bounds computes them from the copied letters on
            // first read. Setting the flag through the override also flags the text-level list and
            // every copied letter.
            ToolpathsNeedUpdate = true;
        }
        public SimpleText(string text, string fontname, FontStyle fontstyle, string layername, List<ArtGeometry.DSegment2D> textSegments, 
            double angle, double obliqueAngle,
            double xscale, double textheight, double baselineLength, DPoint2D baseLocation)
        {
            strText = text;
            strFont = fontname;
            fontStyle = fontstyle;
            rotAngle = angle;
            obliqueAng = obliqueAngle;
            relativeXScale = xscale;
            height = textheight;
            this.baselineLength = baselineLength;
            this.baseLocation = new DPoint2D(baseLocation);

            // GenerateEntities groups the segments using Globals.CleanUpTolerance.
            // ArrangeHierarchy then attaches nested shapes to their outside shapes and drops them
            // from letterShapes, so the loop below sees only top-level shapes.
            letterShapes = GenerateEntities(textSegments, Globals.CleanUpTolerance);
            ArrangeHierarchy(letterShapes);

            List<ArtGeometry.DSegment2D> segs = new List<ArtGeometry.DSegment2D>();
            foreach (Entity shape in letterShapes)
            {
                foreach (ArtGeometry.DSegment2D seg in shape.RawSegments)
                {
                    ArtGeometry.DSegment2D cloned;
                    // Each segment is cloned through the copy constructor of its concrete type.
                    // The 3D types are tested before the 2D ones so that, where a 3D type is also
                    // a 2D type, it is not cut down to its 2D part. Any other segment type throws
                    // InvalidCastException.
                    if (seg is DLine3D)
                    {
                        cloned = new DLine3D((DLine3D)seg);
                    }
                    else if (seg is DLine2D)
                    {
                        cloned = new DLine2D((DLine2D)seg);
                    }
                    else if (seg is DArc3D)
                    {
                        cloned = new DArc3D((DArc3D)seg);
                    }
                    else if (seg is DArc2D)
                    {
                        cloned = new DArc2D((DArc2D)seg);
                    }
                    else
                    {
                        throw new InvalidCastException();
                    }
                    segs.Add(cloned);
                }
            }
            // Goes through the Layer override, which also sets the layer on every letter and on
            // their holes and open contours.
            Layer = layername;
            RawSegments = segs;
            SegmentsNeedUpdate = true;
        }
        #endregion // Constructors
        #region Properties
        /// <summary>
        /// Text string to be displayed.
        /// </summary>
        public string Text
        {
            get { return strText; }
            set { strText = value; }
        }

        /// <summary>
        /// Name of font.
        /// </summary>
        public string FontName
        {
            get { return strFont; }
            internal set { strFont = value; }
        }
        /// <summary>
        /// font style (bold, italic etc.)
        /// </summary>
        public FontStyle FontStyle
        {
            get { return fontStyle; }
            internal set { fontStyle = value; }
        }
        /// <summary>
        /// Angle that a horizontal line of text is rotated.
        /// </summary>
        public double Angle
        {
	        get { return rotAngle;}
	        set { rotAngle = value;}
        }
        /// <summary>
        /// Angle that the Y axis of each letter is obliqued toward the X axis.
        /// </summary>
        public double ObliqueAngle
        {
	        get { return obliqueAng;}
	        set { obliqueAng = value;}
        }
        /// <summary>
        /// x scale factor : if xscale != 1 then font will be elongated or horizontally squashed.
        /// </summary>
        public double RelativeXScale
        {
            get { return relativeXScale; }
            internal set { relativeXScale = value; }
        }
        /// <summary>
        /// Height of capital letters.
        /// </summary>
        public double Height
        {
	        get { return height; }
            internal set { height = value; }
        }
        /// <summary>
        /// Length of the baseline. (horizontal displacement of 1st letter from last letter of text.)
        /// </summary>
        public double BaselineLength
        {
	        get { return baselineLength; }
            internal set { baselineLength = value; }
        }
        /// <summary>
        /// ArtCAD CAD-Paint style ID.
        /// </summary>
        public int ArtCadStyleID
        {
            get { return styleID; }
            set { styleID = value; }
        }
        /// <summary>
        /// Length of text string.
        /// </summary>
        public int Length
        {
	        // Length is a plain stored value; nothing here computes it from Text.
	        get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Base point of the text.
        /// </summary>
        public DPoint2D BaseLocation
        {
            get { return baseLocation; }
            internal set { baseLocation = value; }
        }
        public bool TextToolPathNeedsUpdate
        {
	        get { return textToolPathNeedsUpdate;}
	        internal set { textToolPathNeedsUpdate = value;}
        }
        public bool HasEngravings
        {
	        get { 
                // Only top-level closed letters are inspected, and reading their Engravings may
                // rebuild their derived passes.
                foreach (Entity e in Shapes)
                {
                    if (e is ClosedShape)
                    {
                        ClosedShape cs = (ClosedShape)e;
                        if (cs.Engravings.Count >0)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
            public bool HasClosedShapes
        {
	        // Returns true as soon as one top-level letter is a ClosedShape, and false when there
	        // are no letters.
	        get { foreach (Entity e in Shapes)
                {
                    if (e is ClosedShape)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        protected internal override bool ToolpathsNeedUpdate
        {
            get
            {
                return base.ToolpathsNeedUpdate;
            }
            set
            {
                // textToolPathNeedsUpdate takes the same value, but every letter is set to true
                // whatever the value, so clearing the flag here never clears a letter's flag.
                base.ToolpathsNeedUpdate = value;
                // also need to flag the tool paths held by the letters.
                textToolPathNeedsUpdate = value;
                foreach (Entity shape in LetterShapes)
                {
                    shape.ToolpathsNeedUpdate = true;
                }
            }
        }
        /// <summary>
        /// Toolpath generated by the text line.
        /// </summary>
        public IList<LinearToolPath> RawTextToolPaths
        {
            get { return rawTextToolPaths; }
        }
        /// <summary>
        /// Toolpath generated by the text line.
        /// </summary>
        public IList<LinearToolPath> TextToolPaths
        {
	        // Rebuilds if flagged, then returns a new list so callers cannot change the cached
	        // one. Before the first rebuild an empty list is returned.
	        get { if (textToolPathNeedsUpdate)
			        UpdateTextToolPath();
		        if (textToolPaths != null)
        		    // Return a copy of the tool path.
			        return new List<LinearToolPath>(textToolPaths);
		        else
			        return new List<LinearToolPath>();
            }
        }
        public IList<Entity> LetterShapes
        {
            get { return letterShapes; }
        }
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
        /// <summary>
        /// Holds only the text-level raw passes; unlike ToolPaths, the letters' passes are not
        /// included.
        /// </summary>
        public IList<ToolPath> RawToolPaths
        {
            get
            {
                return GetRawToolPaths();
            }
        }

        /// <summary>
        /// Returns the text-level derived passes followed by each letter's passes, built fresh on
        /// every read.
        /// </summary>
        public IList<ToolPath> ToolPaths
        {
            get { return GetToolPaths(); }
        }
        /// <summary>
        /// Returns the ToolPath at the given index.
        /// </summary>
        /// <param name="toolpathIndex">0-based index of the ToolPath to return</param>
        /// <returns>The ToolPath at the given index</returns>
        public override ToolPath GetToolPath(int toolpathIndex)
        {
            // The index space is ToolPaths: text passes first, then each letter's passes in
            // LetterShapes order.
            return ToolPaths[toolpathIndex];
        }
        /// <summary>
        /// Returns the raw ToolPath at the given index.
        /// </summary>
        /// <param name="toolpathIndex">0-based index of the ToolPath to return</param>
        /// <returns>The raw ToolPath at the given index</returns>
        public override ToolPath GetRawToolPath(int toolpathIndex)
        {
            // The index space is RawToolPaths, which holds only text-level passes.
            return RawToolPaths[toolpathIndex];
        }
        public override void RemoveToolPaths()
        {
            // Clears the text-level passes and then every letter's passes.
            RawTextToolPaths.Clear();
            TextToolPathNeedsUpdate = true;
            foreach (Entity child in LetterShapes)
            {
                child.RemoveToolPaths();
            }
        }
        /// <summary>
        /// Removes a TextToolPath or a ToolPath from one of the letterShapes.
        /// </summary>
        /// <param name="toolpathIndex"></param>
        public override void RemoveToolPath(int toolpathIndex)
        {
            // Uses a combined raw index: text-level passes first, then each letter's raw passes in
            // order. Take 2 text passes, letter A with 3 raw passes and letter B with 1. Index 4
            // becomes 2 and removes A's pass 2. Index 5 becomes 3, skips A's 3 to become 0 and
            // removes B's pass 0. Index 6 or more throws.
            if (toolpathIndex < 0)
            {
                throw new ArgumentOutOfRangeException("toolpathIndex");
            }
            if (rawTextToolPaths.Count > toolpathIndex)
            {
                rawTextToolPaths.RemoveAt(toolpathIndex);
                TextToolPathNeedsUpdate = true;
            }
            else
            {
                toolpathIndex -= rawTextToolPaths.Count;
                foreach (Entity child in letterShapes)
                {
                    int childToolPaths = child.GetRawToolPaths().Count;
                    if (childToolPaths > toolpathIndex)
                    {
                        child.RemoveToolPath(toolpathIndex);
                        return;
                    }
                    else
                    {
                        toolpathIndex -= childToolPaths;
                    }
                }
                throw new ArgumentOutOfRangeException("toolpathIndex");
            }
        }

        public override ArtGeometry.Bounds Bounds
        {
            get
            {
                // Bounds are the union of the top-level letters' bounds, recomputed when
                // SegmentsNeedUpdate is set or nothing is cached. With no letters they stay null.
                if (SegmentsNeedUpdate || (bounds == null))
                {
                    bounds = null;
                    foreach (Entity shape in Shapes)
                    {
                        if (bounds == null)
                        {
                            bounds = shape.Bounds;
                        }
                        else
                        {
                            bounds = bounds.Combine(shape.Bounds);
                        }
                    }
                }
                return bounds;
            }
        }

        internal override void Move(double dx, double dy, double dz)
        {
            // Letters move first, then this entity's own offsets through Entity. An outside
            // ClosedShape moves its own holes and open contours, so inner shapes are skipped here.
            foreach (Entity shape in Shapes)
            {
                if (shape is ClosedShape)
                {
                    if (shape.IsOutsideShape)  // Move() each ClosedShape only once.
                    {
                        ((ClosedShape)shape).Move(dx, dy, dz);
                    }
                }
                else if (shape is OpenContour)
                {
                    ((OpenContour)shape).Move(dx, dy, dz);
                }
            }
            base.Move(dx, dy, dz);
        }

        internal override void Rotate(double centreX, double centreY, double radians)
        {
            // Rotation follows the same order and skipping rule as Move, with every letter turned
            // about the same centre.
            foreach (Entity shape in Shapes)
            {
                if (shape is ClosedShape)
                {
                    if (shape.IsOutsideShape)  // Rotate() each ClosedShape only once.
                    {
                        ((ClosedShape)shape).Rotate(centreX, centreY, radians);
                    }
                }
                else if (shape is OpenContour)
                {
                    ((OpenContour)shape).Rotate(centreX, centreY, radians);
                }
            }
            base.Rotate(centreX, centreY, radians);
        }

        public override int SheetNumber
        {
            get
            {
                return base.SheetNumber;
            }
            internal set
            {
                // Every top-level letter gets the new sheet, and closed letters pass it on to
                // their children in their own setter.
                base.SheetNumber = value;
                foreach (Entity shape in LetterShapes)
                {
                    shape.SheetNumber = value;
                }
            }
        }

        /// <summary>
        /// Returns only text-level raw passes. RemoveToolPath, by contrast, counts into the
        /// letters' raw passes beyond this range.
        /// </summary>
        public override IList<ToolPath> GetRawToolPaths()
        {
            List<ToolPath> results = new List<ToolPath>();
            foreach (LinearToolPath path in RawTextToolPaths)
            {
                results.Add(path);
            }
            return results;
        }
        public override IList<ToolPath> GetToolPaths()
        {
            // Uses the same order as the ToolPaths property: text-level passes, then each letter's
            // GetToolPaths result.
            List<ToolPath> results = new List<ToolPath>();
            foreach (LinearToolPath path in TextToolPaths)
            {
                results.Add(path);
            }
            foreach (Entity child in LetterShapes)
            {
                results.AddRange(child.GetToolPaths());
            }
            return results;
        }
        public override int GetIndexOf(ToolPath toolpath)
        {
            // Searches only text-level passes, the raw list first and then the derived copies.
            // Passes owned by letters and non-linear passes give -1.
            LinearToolPath textPath = toolpath as LinearToolPath;
            if (textPath == null)
            {
                return -1;
            }
            int rawResult = rawTextToolPaths.IndexOf(textPath);
            if (rawResult >= 0)
            {
                return rawResult;
            }
            else
            {
                return TextToolPaths.IndexOf(textPath);
            }
        }        
        protected internal override void UpdateToolPaths()
        {
            // Rebuilds the text-level list, then asks each letter to rebuild its own.
            UpdateTextToolPath();
            foreach (Entity shape in LetterShapes)
            {
                shape.UpdateToolPaths();
            }
        }
        public IEnumerable<Entity> Shapes
        {
            get
            {
                // Yields letterShapes lazily, so the list must not change while a caller is
                // iterating.
                foreach (Entity shape in letterShapes)
                {
                    yield return shape;
                }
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
                // Sets this entity's layer, then each letter's, then for closed letters their
                // holes (non-empty only for outside shapes) and open contours.
                base.Layer = value;
                foreach (Entity shape in Shapes)
                {
                    shape.Layer = value;
                    if (shape is ClosedShape)
                    {
                        foreach (ClosedShape child in ((ClosedShape)shape).Holes)
                        {
                            child.Layer = value;
                        }
                        foreach (OpenContour contour in ((ClosedShape)shape).OpenContours)
                        {
                            contour.Layer = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Through IComplexShape the components are the top-level letters and the additional passes
        /// are the text-level ones, derived and raw respectively.
        /// </summary>
        IList<Entity> IComplexShape.ComponentShapes
        {
            get { return LetterShapes; }
        }

        IList<ToolPath> IComplexShape.AdditionalToolpaths
        {
            get 
            {
                List<ToolPath> results = new List<ToolPath>();
                foreach (LinearToolPath path in TextToolPaths)
                {
                    results.Add(path);
                }
                return results;
            }
        }
        IList<ToolPath> IComplexShape.RawAdditionalToolpaths
        {
            get 
            {
                List<ToolPath> results = new List<ToolPath>();
                foreach (LinearToolPath path in RawTextToolPaths)
                {
                    results.Add(path);
                }
                return results;
            }
        }
        #endregion // Properties

        #region Private Methods

        private void ArrangeHierarchy(List<Entity> originalList)
        {
            List<Entity> workList = new List<Entity>(originalList);
            List<HierarchyTreeClass> headNodes = new List<HierarchyTreeClass>();
            foreach (Entity shape in workList)
            {
                HierarchyTreeClass node = new HierarchyTreeClass();
                node.Current = shape;
                TreeAdd(headNodes, node);
            }
            headNodes = TreeCollapse(headNodes);
            foreach (HierarchyTreeClass node in headNodes)
            {
                // Open contours never gain children because IsWithinEntity2D never treats one as a
                // container; this check guards the cast.
                if (node.Current is ClosedShape)
                    foreach (HierarchyTreeClass child in node.Children)
                    {
                        AddChild((ClosedShape)node.Current, child.Current);
                    }
            }
        }

        private void TreeAdd(List<HierarchyTreeClass> parents, HierarchyTreeClass node)
        {
            // Inserts node into a list of sibling trees. Scanning from the end, every sibling that
            // lies inside node is removed and re-inserted under node. The first sibling that
            // contains node takes it in recursively and ends the scan, and if none does, node
            // joins the list itself.
            bool addedOrder = false;
            for (int parentId = parents.Count - 1; parentId >= 0; --parentId)
            {
                HierarchyTreeClass parent = parents[parentId];
                if (IsWithinEntity2D(node.Current, parent.Current))
                {
                    // Removing while counting down leaves unscanned positions unchanged; only
                    // already scanned ones shift.
                    parents.RemoveAt(parentId);
                    TreeAdd(node.Children, parent);
                }
                else if (IsWithinEntity2D(parent.Current, node.Current))
                {
                    TreeAdd(parent.Children, node);
                    addedOrder = true;
                    break;
                }
            }
            if (!addedOrder)
            {
                parents.Add(node);
            }
        }

        /// <summary>
        /// Checks whether the second entity lies within the first.
        /// </summary>
        /// <param name="e1"></param>
        /// <param name="e2"></param>
        /// <returns></returns>
        private bool IsWithinEntity2D(Entity e1, Entity e2)
        {
            // Answers whether e2 lies inside e1. An open contour is never a container, and
            // otherwise e1 must be a ClosedShape for the cast below.
            if (e1 is OpenContour)
            {
                return false;
            }
            else
            {
                Bounds b1 = e1.Bounds;
                Bounds b2 = e2.Bounds;
                // Disjoint bounding boxes rule out containment without any angle sums.
                if (b1.XMax < b2.XMin || b1.XMin > b2.XMax || b1.YMax < b2.YMin || b1.YMin > b2.YMax)
                {
                    return false;
                }
                ClosedShape cs1 = (ClosedShape)e1;
                // An open contour counts as inside when any endpoint or midpoint of any of its
                // segments is inside cs1.
                if (e2 is OpenContour)
                {
                    //Any point inside cs1 => Points that define e2 (since e2 will be the smaller entity, definitely)
                    foreach (ArtGeometry.DSegment2D seg2 in e2.Segments)
                    {
                        if (IsWithin2D(cs1, seg2.P1.X, seg2.P1.Y) ||
                            IsWithin2D(cs1, seg2.P2.X, seg2.P2.Y) ||
                            IsWithin2D(cs1, seg2.Midpoint.X, seg2.Midpoint.Y))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    //Any point outside cs1 => Points that define e2 (test entire resulting shape)
                    foreach (ArtGeometry.DSegment2D seg2 in e2.Segments)
                    {
                        // A closed shape counts as inside only when every endpoint and midpoint of
                        // every segment is inside cs1.
                        if (!IsWithin2D(cs1, seg2.P1.X, seg2.P1.Y) ||
                            !IsWithin2D(cs1, seg2.P2.X, seg2.P2.Y) ||
                            !IsWithin2D(cs1, seg2.Midpoint.X, seg2.Midpoint.Y))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        private bool IsWithin2D(ClosedShape closedShape, double x, double y)
        {
            // Winding test: the signed angles each segment subtends at the point add up to about
            // ±360 degrees when the point is enclosed and about 0 when it is not, and 180 splits
            // the two cases. For example, a square around the point gives four turns of +90, a
            // total of 360, so the point is inside.
            double angle = 0;
            foreach (ArtGeometry.DSegment2D seg in closedShape.Segments)
            {
                angle = angle + DeltaAngle2D(seg, x, y);
            }
            return (angle > 180 || angle < -180);
        }

        private double DeltaAngle2D(ArtGeometry.DSegment2D segment, double x, double y)
        {
            // Returns the signed angle in degrees that the segment sweeps as seen from the point.
            // For a line, a result from AngleRadians above π is shifted down by 2π into the
            // negative range.
            if (segment is DLine2D)
            {
                double result = DPoint2D.AngleRadians(segment.P1, new DPoint2D(x, y), segment.P2);
                if (result > Math.PI)
                {
                    result = result - 2 * Math.PI;
                }
                return result * 180 / Math.PI;
            }
            else if (segment is DArc2D)
            {
                // The arc is copied so Swap does not change the shape's own segment. A clockwise
                // arc is swapped to run the other way, and its result is negated at the end.
                DArc2D arc = new DArc2D((DArc2D)segment);
                bool clockwise = (arc.IncludedAngleInRadians < 0);
                if (clockwise)
                {
                    arc.Swap();
                }
                DPoint2D centre = arc.Centre;
                double radius = arc.Radius;
                double dxCentre = centre.X - x;
                double dyCentre = centre.Y - y;
                double result = DPoint2D.AngleRadians(arc.P1, new DPoint2D(x, y), arc.P2);
                // From a point outside the arc's circle, an arc subtends less than π, so an angle
                // of π or more is taken as negative there. Inside the circle, larger sweeps are
                // kept.
                if (dxCentre * dxCentre + dyCentre * dyCentre > radius * radius &&
                    (result >= Math.PI))
                {
                    result = result - 2 * Math.PI;
                }
                if (clockwise)
                {
                    result = -result;
                }
                return result * 180 / Math.PI;
            }
            else
            {
                // Any other segment type is rejected.
                throw new ArgumentException("Invalid Entity Type");
            }
        }

        private List<HierarchyTreeClass> TreeCollapse(List<HierarchyTreeClass> tree)
        {
            // Keeps every node of the tree with its direct children and promotes grandchildren to
            // top level, collapsing their own subtrees the same way and clearing them from their
            // parents. Nesting depths 0, 2, 4 become heads and depths 1, 3, 5 become their
            // children.
            List<HierarchyTreeClass> newTree = new List<HierarchyTreeClass>();
            foreach (HierarchyTreeClass node in tree)
            {
                newTree.Add(node);
                foreach (HierarchyTreeClass child in node.Children)
                {
                    newTree.AddRange(TreeCollapse(child.Children));
                    child.Children.Clear();
                }
            }
            return newTree;
        }

        private void AddChild(ClosedShape outside, Entity inside)
        {
            if (outside == null)
            {
                throw new ArgumentNullException("outside");
            }
            if (inside == null)
            {
                throw new ArgumentNullException("inside");
            }

            // Makes sure the container is flagged as an outside shape; given the null check above,
            // a container not yet flagged is always flipped.
            if (!outside.IsOutsideShape)
            {
                ClosedShape outShape = outside;
                if (outShape == null || !outShape.IsOutsideShape ||
                    (outShape.RawHoles.Count <= 0 && outShape.RawOpenContours.Count <= 0))
                {
                    outside.IsOutsideShape = !outside.IsOutsideShape;
                }
            }
            // An inner entity flagged as outside is unflagged when it is an open contour or a
            // closed shape that owns no holes or open contours yet. A closed shape already owning
            // children keeps its flag.
            if (inside.IsOutsideShape)
            {
                ClosedShape insShape = inside as ClosedShape;
                if (insShape == null || !insShape.IsOutsideShape ||
                    (insShape.RawHoles.Count <= 0 && insShape.RawOpenContours.Count <= 0))
                {
                    inside.IsOutsideShape = !inside.IsOutsideShape;
                }
            }
            // Closed inner shapes become holes and anything else is cast to OpenContour, so other
            // entity types throw here.
            ClosedShape holeShape = inside as ClosedShape;
            if (holeShape != null)
            {
                outside.RawHoles.Add(holeShape);
            }
            else
            {
                // Must be: "else if (inside is OpenContour)"
                outside.RawOpenContours.Add((OpenContour)inside);
            }
            // The child is parented and removed from letterShapes, leaving only top-level letters
            // there.
            inside.OutsideShape = outside;
            if (LetterShapes.Contains(inside))
            {
                LetterShapes.Remove(inside);
            }
        }
        private void UpdateTextToolPath()
        {
            // Derived copies use the entity's DX, DY and DTheta with a z offset of 0, in raw list
            // order.
            textToolPaths = new List<LinearToolPath>();
            foreach (LinearToolPath rawPath in rawTextToolPaths)
            {
                textToolPaths.Add(UpdatedOpenToolPath(rawPath, DX, DY, 0, DTheta));
            }
        }
        #endregion // Private Methods
    }
}

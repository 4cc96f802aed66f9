/*
 * Builds a small WinForms dialog that asks for an integer column count, plus data classes used
 * while ordering toolpath cuts. StartPointInfo describes one chain of toolpaths joined by links:
 * it keeps the head toolpath (shape and index) and, by following NextLink, the last toolpath in
 * the chain with its end point. StartPointInfoCollection gathers the chain heads of outside shapes
 * on the current worksheet and keeps each one both in a flat list and in groups keyed by main
 * tool. Callers can then look up, remove or refresh a chain by its head or its last toolpath.
 * Stored points change only when the Update methods are called after links are edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;

namespace ArtToolPath
{
    // -------------------------------------------------------------------------
    public class DynColumnInput : Form
    {
        // ---------------------------------------------------------------------
        private IContainer components;
        private Button     buttonCancel;
        private Button     buttonOK;
        /// <summary>
        /// Holds the typed column count; its text decides both whether OK is enabled and what
        /// Columns returns.
        /// </summary>
        private TextBox    textBox1;

        // ---------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose; base.Dispose runs in
            // every case so the form's own handles are freed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ---------------------------------------------------------------------
        private void InitializeComponent()
        {
            buttonCancel = new Button();
            buttonOK = new Button();
            textBox1 = new TextBox();
            Label label1 = new Label();
            SuspendLayout();
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(34, 8);
            label1.Name = "label1";
            label1.Size = new Size(105, 13);
            label1.TabIndex = 6;
            label1.Text = "How many columns?";
            //
            // buttonCancel
            //
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(95, 71);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(77, 22);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "&Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonOK
            //
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Enabled = false;
            buttonOK.Location = new Point(12, 71);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(77, 22);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "&OK";
            buttonOK.UseVisualStyleBackColor = true;
            //
            // textBox1
            //
            textBox1.Location = new Point(38, 34);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(102, 20);
            textBox1.TabIndex = 4;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            //
            // DynColumnInput
            //
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(185, 102);
            ControlBox = false;
            Controls.Add(buttonCancel);
            Controls.Add(label1);
            Controls.Add(buttonOK);
            Controls.Add(textBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DynColumnInput";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Automatic Cut Ordering";
            ResumeLayout(false);
            PerformLayout();
        }

        // ---------------------------------------------------------------------
        public DynColumnInput()
        {
            // Builds the controls; OK starts disabled and stays so until the text box holds text
            // that parses as an integer.
            InitializeComponent();
        }

        // ---------------------------------------------------------------------
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            int Value;
            // TryParse accepts any Int32 text, so "0", "-3" or "+5" enable OK, while "", "2.5" or
            // a number past Int32 range keep it disabled; the parsed value is discarded here.
            buttonOK.Enabled = int.TryParse(textBox1.Text, out Value);
        }

        // ---------------------------------------------------------------------
        public int Columns
        {
            get
            {
                // Parses the text again on every read, so read it only after the dialog closes
                // with OK; only then is the text known to parse, and int.Parse throws on anything
                // else.
                return int.Parse(textBox1.Text);
            }
        }
    }

    // =========================================================================
    internal class DrillPointItem
    {
        // ---------------------------------------------------------------------
        private ClosedShape cs;
        /// <summary>
        /// Pairs a closed shape with a 2D location and has no behavior of its own.
        /// </summary>
        private DPoint2D    location;

        // ---------------------------------------------------------------------
        [Browsable(false)]
        public ClosedShape Shape
        {
            // Browsable(false) hides Shape from a PropertyGrid, so only Location shows there.
            get { return cs; }
            set { cs = value; }
        }

        // ---------------------------------------------------------------------
        public DPoint2D Location
        {
            get { return location; }
            set { location = value; }
        }
    }

    // =========================================================================
    internal class StartPointInfo
    {
        // ---------------------------------------------------------------------
        private DPoint3D  startPoint;
        private DPoint3D  endPoint;
        /// <summary>
        /// Lazily built [X, Y, Z] copies of the two points; they stay null until first read and are
        /// reset to null by the Update methods, so the next read rebuilds them from the current
        /// point.
        /// </summary>
        private double [] startPointAsArray;
        private double [] endPointAsArray;
        /// <summary>
        /// Head of the chain, as passed to the constructor or as found by UpdateStartPoint.
        /// </summary>
        private ClosedShape source;
        private int workSheet;
        private int toolPathIndex;
        /// <summary>
        /// Last shape and toolpath index reached by following NextLink from the head; they equal
        /// the head when the chain has a single toolpath.
        /// </summary>
        private ClosedShape finalShape;
        private int finalToolpathIndex;
        /// <summary>
        /// Top-level entities owning the two ends; null for chains collected directly from a
        /// top-level ClosedShape, and replaced by a link's root entity whenever a link is followed.
        /// </summary>
        private Entity initialRootShape;
        private Entity finalRootShape;

        // ---------------------------------------------------------------------
        public Entity InitialRootShape
        {
            get { return initialRootShape; }
            set { initialRootShape = value; }
        }

        // ---------------------------------------------------------------------
        public Entity FinalRootShape
        {
            get { return finalRootShape; }
            set { finalRootShape = value; }
        }

        // ---------------------------------------------------------------------
        public int FinalToolpathIndex
        {
            get { return finalToolpathIndex; }
            set { finalToolpathIndex = value; }
        }

        // ---------------------------------------------------------------------
        public ClosedShape FinalShape
        {
            get { return finalShape; }
            set { finalShape = value; }
        }

        // ---------------------------------------------------------------------
        public DPoint3D StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        // ---------------------------------------------------------------------
        public DPoint3D EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        // ---------------------------------------------------------------------
        public double [] StartPointAsArray
        {
            get
            {
                // Built once and cached; for a start point (1, 2, 3) the array is {1, 2, 3}, and
                // it stays null while startPoint is null.
                if (startPointAsArray == null && startPoint != null)
                {
                    startPointAsArray      = new double[3];
                    startPointAsArray[0] = startPoint.X;
                    startPointAsArray[1] = startPoint.Y;
                    startPointAsArray[2] = startPoint.Z;
                }
                return startPointAsArray;
            }
        }

        // ---------------------------------------------------------------------
        public double [] EndPointAsArray
        {
            get
            {
                if (endPointAsArray == null && endPoint != null)
                {
                    endPointAsArray      = new double[3];
                    endPointAsArray[0] = endPoint.X;
                    endPointAsArray[1] = endPoint.Y;
                    endPointAsArray[2] = endPoint.Z;
                }
                return endPointAsArray;
            }
        }

        // ---------------------------------------------------------------------
        public ClosedShape Entity
        {
            // Despite its name, this is the head shape of the chain; the owning top-level entity
            // is InitialRootShape.
            get { return source; }
            set { source = value; }
        }

        // ---------------------------------------------------------------------
        public int WorkSheet
        {
            get { return workSheet; }
            set { workSheet = value; }
        }

        // ---------------------------------------------------------------------
        public int ToolPathIndex
        {
            get { return toolPathIndex; }
            set { toolPathIndex = value; }
        }

        // ---------------------------------------------------------------------
        internal void UpdateEndPoint()
        {
            finalShape          = source;
            finalToolpathIndex  = toolPathIndex;
            // Starts at the head and follows NextLink, moving each step to the link's destination
            // shape and toolpath index. For A[0]→B[1]→C[0], finalShape ends as C with index 0, and
            // endPoint becomes C's toolpath 0 end point. The loop stops only at a toolpath with no
            // NextLink.
            LinkData             nextLink = finalShape.ToolPaths[finalToolpathIndex].NextLink;
            LinkData             lastLink = null;

            while (nextLink != null)
            {
                lastLink            = nextLink;
                finalShape          = nextLink.Destination;
                finalToolpathIndex  = nextLink.DestinationToolpathIndex;
                nextLink            = finalShape.ToolPaths[finalToolpathIndex].NextLink;
            }

            endPoint                = finalShape.ToolPaths[finalToolpathIndex].EndPoint;
            // Clears the cache so EndPointAsArray is rebuilt from the new endPoint.
            endPointAsArray         = null;

            // When no link was followed, finalRootShape keeps its earlier value.
            if (lastLink != null)
            {
                finalRootShape      = lastLink.DestinationRootEntity;
            }
        }

        // ---------------------------------------------------------------------
        internal void UpdateStartPoint()
        {
            // Walks backward from the current last toolpath, not from the old head, so a toolpath
            // newly linked in front of the chain becomes the head. The initial root starts as the
            // final root, so a one-toolpath chain gets the same root at both ends.
            source              = finalShape;
            toolPathIndex       = finalToolpathIndex;
            initialRootShape    = finalRootShape;
            LinkData             link = source.ToolPaths[toolPathIndex].PreviousLink;
            LinkData             lastLink = null;

            while (link != null)
            {
                lastLink            = link;
                source              = link.Source;
                toolPathIndex       = link.SourceToolpathIndex;
                link                = source.ToolPaths[toolPathIndex].PreviousLink;
            }

            // Takes the start point from the head reached by the backward walk, then clears its
            // cached array.
            startPoint              = source.ToolPaths[toolPathIndex].StartPoint;
            startPointAsArray       = null;

            if (lastLink != null)
            {
                // Only a followed link supplies a new root; with no previous links the root copied
                // from finalRootShape stands.
                initialRootShape    = lastLink.SourceRootEntity;
            }
        }

        // ---------------------------------------------------------------------
        public StartPointInfo(ClosedShape cs, int toolpathIndex, Entity rootShape)
        {
            // Does not walk PreviousLink itself, so callers must pass a chain head: the
            // collection's constructor keeps only toolpaths with no PreviousLink, and Add walks
            // back first. The end side is then derived by UpdateEndPoint.
            source              = cs;
            toolPathIndex       = toolpathIndex;
            startPoint          = cs.ToolPaths[toolPathIndex].StartPoint;
            initialRootShape    = finalRootShape = rootShape;
            UpdateEndPoint();
            workSheet           = cs.SheetNumber;
        }
    }

    // =========================================================================
    internal class StartPointInfoCollection
    {
        // ---------------------------------------------------------------------
        private IList<StartPointInfo> allPoints = new List<StartPointInfo>();
        /// <summary>
        /// Keys are MainTool objects from each head toolpath's strategy. They are matched with
        /// ToolTypeBuilder.EqualTools rather than dictionary equality, so one key stands for every
        /// equal tool.
        /// </summary>
        private IDictionary<object, IList<StartPointInfo>> groups = new Dictionary<object, IList<StartPointInfo>>();

        // ---------------------------------------------------------------------
        internal IList<StartPointInfo> AllPoints
        {
            get { return allPoints; }
        }

        // ---------------------------------------------------------------------
        internal IDictionary<object, IList<StartPointInfo>> Groups
        {
            get { return groups; }
        }

        // ---------------------------------------------------------------------
        public StartPointInfoCollection(ArtTSDataBase dataset)
        {
            // Works on a copy of the worksheet's entities and consumes it from the front; the
            // dataset's own collection is not changed.
            List<Entity> remainingShapes = new List<Entity>(dataset.EntitiesOnSheetNumber(Globals.WorkSheet));

            while (remainingShapes.Count > 0)
            {
                Entity entity = remainingShapes[0];
                remainingShapes.RemoveAt(0);

                // Entities that are not outside shapes are skipped, along with everything nested
                // in them.
                if (entity.IsOutsideShape)
                {
                    ClosedShape cs = entity as ClosedShape;

                    if (cs != null)
                    {
                        for (int tp = 0; tp < cs.ToolPaths.Count; ++tp)
                        {
                            // A one-segment toolpath whose two ends coincide is a single point and
                            // starts no chain.
                            if (cs.ToolPaths[tp].Count == 1 &&
                                cs.ToolPaths[tp][0].P1 == cs.ToolPaths[tp][0].P2)
                            {
                                // we don't do anything with point tool paths
                                continue;
                            }
                            // Only chain heads are taken. A toolpath that has a cleanup pass is
                            // skipped unless it is itself a cleanup pass.
                            if (cs.ToolPaths[tp].PreviousLink == null &&
                                (cs.ToolPaths[tp].CleanupPass == null || cs.ToolPaths[tp].IsCleanupPass))
                            {
                                // Counterclockwise toolpaths are left out; this direction test
                                // applies only to top-level closed shapes, not to components of
                                // complex shapes.
                                if (!DSegment2D.IsCounterClockwise(cs.ToolPaths[tp]))
                                {
                                    StartPointInfo spi = new StartPointInfo(cs, tp, null);
                                    AddStartPoint(spi);
                                }
                            }
                        }
                    }
                    else
                    {
                        IComplexShape comp = entity as IComplexShape;

                        if (comp != null)
                        {
                            // Breadth-first walk over the component tree using a work list, with
                            // nested complex shapes appended to its end.
                            List<Entity> moreShapes = new List<Entity>(comp.ComponentShapes);

                            while (moreShapes.Count > 0)
                            {
                                Entity e = moreShapes[0];
                                moreShapes.RemoveAt(0);

                                // Components that are not outside shapes are skipped, together
                                // with their own children.
                                if (e.IsOutsideShape)
                                {
                                    ClosedShape cs1 = e as ClosedShape;

                                    if (cs1 != null)
                                    {
                                        for (int tp = 0; tp < cs1.ToolPaths.Count; ++tp)
                                        {
                                            if (cs1.ToolPaths[tp].Count == 1 &&
                                                cs1.ToolPaths[tp][0].P1 == cs1.ToolPaths[tp][0].P2)
                                            {
                                                // we don't do anything with point tool paths
                                                continue;
                                            }
                                            // Component heads skip the cleanup and direction tests
                                            // and record the top-level complex entity as their
                                            // root.
                                            if (cs1.ToolPaths[tp].PreviousLink == null)
                                            {
                                                StartPointInfo spi = new StartPointInfo(cs1, tp, entity);
                                                AddStartPoint(spi);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        IComplexShape comp1 = e as IComplexShape;

                                        if (comp1 != null)
                                        {
                                            moreShapes.AddRange(comp1.ComponentShapes);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        // ---------------------------------------------------------------------
        internal StartPointInfo Add(ClosedShape closedShape, int toolpathIndex, Entity rootEntity)
        {
            // Walks PreviousLink back to the chain head, so the entry is built from the head
            // whichever toolpath is passed; passing C[0] of A[0]→B[1]→C[0] registers A[0]. No
            // check is made for an entry already holding that chain.
            for (LinkData link = closedShape.ToolPaths[toolpathIndex].PreviousLink;
                link != null;
                link = closedShape.ToolPaths[toolpathIndex].PreviousLink)
            {
                closedShape     = link.Source;
                toolpathIndex   = link.SourceToolpathIndex;
            }

            StartPointInfo spi  = new StartPointInfo(closedShape, toolpathIndex, rootEntity);
            AddStartPoint(spi);

            return spi;
        }

        // ---------------------------------------------------------------------
        private void AddStartPoint(StartPointInfo spi)
        {
            allPoints.Add(spi);
            // Groups by the main tool of the head toolpath's strategy.
            object grouper          = spi.Entity.ToolPaths[spi.ToolPathIndex].Strategy.MainTool;
            bool foundGrouper       = false;

            // Linear scan; on a match the existing key object is reused, so the entry joins that
            // key's list instead of starting a new group.
            foreach (object group in groups.Keys)
            {
                if (ToolTypeBuilder.EqualTools(grouper, group))
                {
                    foundGrouper    = true;
                    grouper         = group;
                    break;
                }
            }

            if (!foundGrouper)
            {
                // First entry for this tool: its tool object becomes the key that later equal
                // tools map to.
                groups.Add(grouper, new List<StartPointInfo>());
            }

            groups[grouper].Add(spi);
        }

        // ---------------------------------------------------------------------
        internal void Remove(ClosedShape closedShape, int toolpathIndex)
        {
            // Searches from the end and matches an entry by either its last toolpath or its head;
            // only the first match found is removed.
            for (int i = allPoints.Count - 1; i >= 0; --i)
            {
                if ((allPoints[i].FinalShape == closedShape && allPoints[i].FinalToolpathIndex == toolpathIndex) ||
                    (allPoints[i].Entity == closedShape && allPoints[i].ToolPathIndex == toolpathIndex))
                {
                    StartPointInfo spi = allPoints[i];
                    allPoints.RemoveAt(i);

                    // Takes the entry out of the one group list that holds it; a group left empty
                    // stays in Groups.
                    foreach (IList<StartPointInfo> list in groups.Values)
                    {
                        if (list.Remove(spi))
                        {
                            break;
                        }
                    }

                    break;
                }
            }
        }

        // ---------------------------------------------------------------------
        internal void UpdateEndPoint(ClosedShape closedShape, int toolpathIndex)
        {
            // Refreshes every matching entry, not just the first; call this after a link at the
            // end of a chain changes.
            for (int i = allPoints.Count - 1; i >= 0; --i)
            {
                if ((allPoints[i].FinalShape == closedShape && allPoints[i].FinalToolpathIndex == toolpathIndex) ||
                    (allPoints[i].Entity == closedShape && allPoints[i].ToolPathIndex == toolpathIndex))
                {
                    allPoints[i].UpdateEndPoint();
                }
            }
        }

        // ---------------------------------------------------------------------
        internal void UpdateStartPoint(ClosedShape closedShape, int toolpathIndex)
        {
            // Refreshes every matching entry's head by walking back from its last toolpath; call
            // this after a link in front of a chain changes.
            for (int i = allPoints.Count - 1; i >= 0; --i)
            {
                if ((allPoints[i].FinalShape == closedShape && allPoints[i].FinalToolpathIndex == toolpathIndex) ||
                    (allPoints[i].Entity == closedShape && allPoints[i].ToolPathIndex == toolpathIndex))
                {
                    allPoints[i].UpdateStartPoint();
                }
            }
        }

        // ---------------------------------------------------------------------
        internal StartPointInfo this[ClosedShape closedShape, int toolpathIndex]
        {
            get
            {
                // Same back-walk as Add, so passing any toolpath of a chain reaches its head
                // before the search.
                for (LinkData link = closedShape.ToolPaths[toolpathIndex].PreviousLink;
                    link != null;
                    link = closedShape.ToolPaths[toolpathIndex].PreviousLink)
                {
                    closedShape     = link.Source;
                    toolpathIndex   = link.SourceToolpathIndex;
                }

                // Returns the matching entry with the highest list index, meaning the one added
                // last, or null when none matches.
                for (int i = allPoints.Count - 1; i >= 0; --i)
                {
                    if  ((allPoints[i].FinalShape == closedShape && allPoints[i].FinalToolpathIndex == toolpathIndex) ||
                        (allPoints[i].Entity == closedShape && allPoints[i].ToolPathIndex == toolpathIndex))
                    {
                        return allPoints[i];
                    }
                }

                return null;
            }
        }
    }

    // =========================================================================
    internal class BridgeReplacement
    {
        /// <summary>
        /// Public fields with no behavior: an entity and toolpath index, with the PreviousInfo
        /// bridge settings, the PreviousStartingPoint and a cleanup-bridge flag.
        /// </summary>
        public ArtDataSet.Entity Entity;
        public int ToolpathIndex;
        public SettingsData.Bridge PreviousInfo;
        public ArtGeometry.DPoint2D PreviousStartingPoint;
        public bool IsCleanupBridge;
    }

    // =========================================================================
    internal class LeadinReplacement
    {
        /// <summary>
        /// Public fields with no behavior: a closed shape and toolpath index together with a
        /// PreviousConnectionPoint.
        /// </summary>
        public ClosedShape Entity;
        public int ToolpathIndex;
        public DPoint3D PreviousConnectionPoint;
    }
}

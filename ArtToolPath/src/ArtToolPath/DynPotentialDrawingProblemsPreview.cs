/*
 * Steps through a list of focus ranges one at a time and draws each one in three views. The first
 * is a close-up of its padded range, with arcs marking joints. The second is fitted to its
 * top-level entity, with a dashed box around the range. The third shows the whole sheet. Each view
 * builds a ViewTransform on its first paint from the current range and caches it in a field; the
 * navigation and remove handlers clear all three fields and invalidate the panels so the next
 * paint refits to the new current index. Edit records the current range in EditRange and closes;
 * the check box mirrors the inverse of Globals.CheckDrawingsForErrors, read on Load and written
 * back on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using ArtDataSet;
using ArtGeometry;
using DataTools;
using SettingsData;



namespace ArtToolPath
{
    public class DynPotentialDrawingProblemsPreview : Form
    {
        /// <summary>
        /// Fitted to the current range's padded bounds and used by FocusPreviewPaint for
        /// TopPreviewPanel; null means it is rebuilt on the next paint.
        /// </summary>
        private ViewTransform topTransform;
        /// <summary>
        /// Fitted to the current top-level entity's bounds and used for BottomPreviewPanel; null
        /// means it is rebuilt on the next paint.
        /// </summary>
        private ViewTransform bottomTransform;
        /// <summary>
        /// Fitted to the sheet outline and used for TopPreviewContainer, not TopPreviewPanel,
        /// despite the similar names.
        /// </summary>
        private ViewTransform sheetTransform;

        /// <summary>
        /// The dialog's own copy of the constructor's list; RemoveButtonClicked shrinks it.
        /// </summary>
        private List<FocusRange> focusRanges;
        /// <summary>
        /// Zero-based index of the range all three views draw; the navigation handlers wrap it so
        /// it stays inside focusRanges.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Stays null unless EditButtonClicked assigns it.
        /// </summary>
        private FocusRange editRange;

        private IContainer components = null;
        private CheckBox DoNotCheckCheckBox;
        private Button PreviousButton;
        private Button NextButton;
        private Panel TopPreviewPanel;
        private Panel TopPreviewContainer;
        private Panel BottomPreviewPanel;
        private GroupBox SheetPreviewGroupBox;
        private GroupBox BottomPreviewGroupBox;
        private GroupBox TopPreviewGroupBox;
        private Button RemoveButton;
        private Button EditButton;
        private Button DoNotChangeButton;
        private TextBox DetailsTextBox;

        public DynPotentialDrawingProblemsPreview(IList<FocusRange> focii)
        {

            // A null or empty list is rejected before any controls are built, so every paint
            // handler can index focusRanges at the starting index of 0.
            if (focii == null ||focii.Count == 0)
            {
                throw new ArgumentException(StringLookup.wa(-147117366), StringLookup.wa(-147117780));

            }
            InitializeComponent();

            // Copying into a new List means removals change only this dialog's list, not the
            // caller's.
            this.focusRanges = new List<FocusRange>(focii);
            // The initial text joins a looked-up label with the total count; the navigation
            // handlers later replace it with a position-and-count form.
            this.DetailsTextBox.Text=StringLookup.wa(-147117792)+this.focusRanges.Count;
        }


        /// <summary>
        /// Controls whether or not the Do Not Check checkBox is visible
        /// </summary>
        public bool ShowDoNotCheckCheckBox
        {
            get
            {
                return this.DoNotCheckCheckBox.Visible;
            }
            set
            {
                this.DoNotCheckCheckBox.Visible = value;
            }
        }


        /// <summary>
        /// The FocusRange to be edited. set to null if dialog result 
        /// was something other than OK
        /// </summary>
        public FocusRange EditRange
        {
            get
            {
                // Only EditButtonClicked assigns the backing field, so after closing through
                // Remove, Do not change or the window's close box this still returns null.
                return this.editRange;
            }
        }

        private void DynPotentialDrawingProblemsPreviewFormClosing(object sender, FormClosingEventArgs e)
        {
            // The check box is phrased negatively, so its state is stored inverted; this runs on
            // every close path, Edit included.
            Globals.CheckDrawingsForErrors = !this.DoNotCheckCheckBox.Checked;
        }

        //set the checkbox initial state
        private void DynPotentialDrawingProblemsPreviewLoad(object sender, EventArgs e)
        {
            // Replaces the Checked = true set in InitializeComponent, so the box reflects the
            // global each time the form loads.
            this.DoNotCheckCheckBox.Checked = !Globals.CheckDrawingsForErrors;
        }

        private void TopPreviewPaint(object sender, PaintEventArgs e)
        {
            // The sheet outline is read again on every paint, but the transform is rebuilt only
            // after a handler has cleared it.
            var sheetShape = Globals.GetWorkSheetMaterial().GetSheetShape();
            //create the view transform if null
            if(this.sheetTransform == null)
            {
                // Starting at opposite infinities lets the first point set every bound; point[0]
                // is taken as X and point[1] as Y. An outline with no points would pass the
                // infinities through unchanged.
                var minX = double.PositiveInfinity;
                var minY = double.PositiveInfinity;
                var maxX = double.NegativeInfinity;
                var maxY = double.NegativeInfinity;

                foreach(var point in sheetShape)
                {
                    if (point[0] < minX)
                    {
                        minX = point[0];
                    }
                    if (point[0] > maxX)
                    {
                        maxX = point[0];
                    }
                    if (point[1] < minY)
                    {
                        minY = point[1];
                    }
                    if (point[1] > maxY)
                    {
                        maxY = point[1];
                    }
                }

                // Fitted to the container's size at first paint; a later resize is not picked up
                // until a navigation handler clears the field.
                this.sheetTransform = new ViewTransform(minX, minY, maxX, maxY, this.TopPreviewContainer.Width, this.TopPreviewContainer.Height, 3);
            }
            
        
            using (var pen = new Pen(Color.Green))
            {
                this.sheetTransform.DrawShape(e.Graphics, pen, sheetShape);   //sheet boundary as polygon
            }
            //drawings as point pairs; not polygons
            var source = new Entity[] { this.focusRanges[this.currentIndex].TopLevelEntity }.AllIndividualEntities();
            // Both are deferred queries, so source is enumerated once per drawing loop; entities
            // outside the sheet are drawn blue and the rest red.
            var inside = source.Where(dde => !dde.IsOutsideShape);
            var outside = source.Where(dde => dde.IsOutsideShape);
            using (var pen = new Pen(Color.Red))
            {
                foreach (var dataEntity in inside)
                {
                    this.sheetTransform.DrawLine(e.Graphics, pen, dataEntity.Segments);
                }
            }
            using (var pen = new Pen(Color.Blue))
            {
                foreach (var dataEntity2 in outside)
                {
                    this.sheetTransform.DrawLine(e.Graphics, pen, dataEntity2.Segments);
                }
            }
           
        }

        private void BottomPreviewPaint(object sender, PaintEventArgs e)
        {
            //create view transform if null
            if(this.bottomTransform == null)
            {
                // Fitted to the whole top-level entity, so this view frames the entity while the
                // sheet outline and the range box pass through the same transform.
                var b = this.focusRanges[this.currentIndex].TopLevelEntity.Bounds;
                this.bottomTransform = new ViewTransform(b.XMin, b.YMin, b.XMax, b.YMax, this.BottomPreviewPanel.Width, this.BottomPreviewPanel.Height, 10);
            }
            IList<double[]> sheetShape = Globals.GetWorkSheetMaterial().GetSheetShape();
            using (var pen = new Pen(Color.Green))
            {
                //draw the sheet boundary
                this.bottomTransform.DrawShape(e.Graphics, pen, sheetShape);   //sheet boundary as polygon
            }
            //drawings as point pairs; not polygons
            var source = new Entity[] { this.focusRanges[this.currentIndex].TopLevelEntity }.AllIndividualEntities();
            var inside = from dde in source
                    where !dde.IsOutsideShape
                    select dde;
            var outside = from dde in source
                    where dde.IsOutsideShape
                    select dde;

            using (var h = new Pen(Color.Red))
            {
                foreach (var dataEntity in inside)
                {
                    this.bottomTransform.DrawLine(e.Graphics, h, dataEntity.Segments);
                }
            }
            using (var h = new Pen(Color.Blue))
            {
                foreach (var dataEntity2 in outside)
                {
                    this.bottomTransform.DrawLine(e.Graphics, h, dataEntity2.Segments);
                }
            }
                //now draw an rectangle that bounds the selected range
                //we're drawing the boundary of the pixel region, 
                //so we pad the width and height appropriately
                using (var h = new Pen(Color.Red, 2))
                {
                    h.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    var segmentBounds =
                        ArtGeometry.Bounds.GetBounds(this.focusRanges[this.currentIndex].GetPaddedRange());

                    // World (XMin, YMax) maps to tl and (XMax, YMin) to tr, so tr serves as the
                    // corner opposite tl; the width and height below are measured from tl to tr.
                    var tl = this.bottomTransform.GetGraphPoint(segmentBounds.XMin, segmentBounds.YMax);

                    var tr = this.bottomTransform.GetGraphPoint(segmentBounds.XMax, segmentBounds.YMin);
                                        

                    // A box narrower than 6 pixels is widened by splitting the shortfall across
                    // both sides, with the odd pixel going to tl. Width 3 gives a shortfall of 3,
                    // so tl moves 2 left and tr moves 1 right, ending at 6. Width 2 moves each
                    // side by 2.
                    var width = tr.X - tl.X;
                    //want the width to be at least 6 pixels
                    var needsMorePad = 6 - width;

                    if (needsMorePad > 0)
                    {
                        if (needsMorePad == 1)
                            tl = tl - new Size(1, 0);//arbitrary break-tie
                        else if ((needsMorePad % 2) == 0)
                        {
                            needsMorePad /= 2;
                            tl = tl - new Size(needsMorePad, 0);
                            tr = tr + new Size(needsMorePad, 0);
                        }
                        else
                        {
                            needsMorePad /= 2;
                            tl = tl - new Size(needsMorePad + 1, 0);//arbitrary break-tie
                            tr = tr + new Size(needsMorePad, 0);
                        }
                    }

                    // The same padding is applied vertically, with the odd pixel moving tl upward;
                    // width 5 or height 5 gives a shortfall of 1, which moves only tl.
                    var height = tr.Y - tl.Y;
                    //want the height to be at least 6 pixels
                    needsMorePad = 6 - height;
                    if (needsMorePad > 0)
                    {
                        if (needsMorePad == 1)
                            tl = tl - new Size(0, 1);//arbitrary break-tie
                        else if ((needsMorePad % 2) == 0)
                        {
                            needsMorePad /= 2;
                            tl = tl - new Size(0, needsMorePad);
                            tr = tr + new Size(0, needsMorePad);
                        }
                        else
                        {
                            needsMorePad /= 2;
                            tl = tl - new Size(0, needsMorePad + 1);//arbitrary break-tie
                            tr = tr + new Size(0, needsMorePad);
                        }
                    }

                    // The other two corners take one coordinate from each of tl and tr, so the
                    // four lines below trace the closed outline tl, tl2, tr, br.
                    var tl2 = new Point(tr.X,tl.Y);

                    var br = new Point(tl.X, tr.Y);


                    //segment rectangle
                    e.Graphics.DrawLine(h, tl, tl2);
                    e.Graphics.DrawLine(h, tl2, tr);
                    e.Graphics.DrawLine(h, tr, br);
                    e.Graphics.DrawLine(h, br, tl);
                }
            
        }

        private void FocusPreviewPaint(object sender, PaintEventArgs e)
        {
            // Fetched once because the padded range drives both this view's fit and the purple
            // outline drawn later.
            var paddedRange = this.focusRanges[this.currentIndex].GetPaddedRange();
            //create view transform if null
            if (this.topTransform == null)
            {
                var rangeBounds = ArtGeometry.Bounds.GetBounds(paddedRange);
                // Fitted so the padded range fills TopPreviewPanel at the panel's size on first
                // paint.
                this.topTransform = new ViewTransform(rangeBounds.XMin, rangeBounds.YMin, rangeBounds.XMax, rangeBounds.YMax, this.TopPreviewPanel.Width, this.TopPreviewPanel.Height, 15);
            }
            IList<double[]> sheetShape = Globals.GetWorkSheetMaterial().GetSheetShape();
            using (var pen = new Pen(Color.Green))
            {
                this.topTransform.DrawShape(e.Graphics, pen, sheetShape);   //sheet boundary as polygon
            }
            //drawings as point pairs; not polygons
            var source = new Entity[] { this.focusRanges[this.currentIndex].TopLevelEntity }.AllIndividualEntities();
            var inside = source.Where(dde => !dde.IsOutsideShape);
            var outside = source.Where(dde => dde.IsOutsideShape);
            using (var pen = new Pen(Color.Red))
            {
                foreach (var dataEntity in inside)
                {
                    this.topTransform.DrawLine(e.Graphics, pen, dataEntity.Segments);
                }
            }
            using (var pen = new Pen(Color.Blue))
            {
                foreach (var dataEntity in outside)
                {
                    this.topTransform.DrawLine(e.Graphics, pen, dataEntity.Segments);
                }
            }
            //the selected range
            using (var pen = new Pen(Color.Purple))
            {
                this.topTransform.DrawLine(e.Graphics, pen, paddedRange);
            }
            //arrows at the sharp corners of the selected range
            using (var pen = new Pen(Color.Red, 2))
            {
                // Adds one arc for each joint that GetArrowArcAngles reports, all drawn through
                // this view's transform.
                var arrowArcAngles = this.GetArrowArcAngles(this.focusRanges[this.currentIndex]);
                foreach (var arrowArcAngle in arrowArcAngles)
                {
                    this.topTransform.DrawArrowArc(e.Graphics, pen, arrowArcAngle);
                }
            }
        }

        /// <summary>
        /// Collects an arc for each joint around the range whose turn is at most 120 degrees. It
        /// checks the joint entering SegmentRangeIndexStart, each joint inside the range, and the
        /// joint leaving SegmentRangeIndexEnd. For an open entity of 5 segments with start 1 and
        /// end 2, the joints checked are 0→1, 1→2 and 2→3. Closed shapes wrap around the segment
        /// list; open ones stop at its ends.
        /// </summary>
        private IList<ArrowArcAngle> GetArrowArcAngles(FocusRange FocusRange)
        {
            var focusEntityIsClosedShape = FocusRange.FocusEntity is ClosedShape;

            var list = new List<ArrowArcAngle>();

            var current = FocusRange.SegmentRangeIndexStart;

            // An entry joint exists only when a segment comes before the start; for a closed shape
            // that includes wrapping from segment 0 back to the last segment.
            if (current != 0 || focusEntityIsClosedShape)
            {
                var before = current - 1;
                if (before < 0)
                {
                    before = FocusRange.FocusEntity.Segments.Count - 1;
                }
                // The end tangent of the earlier segment is compared with the start tangent of the
                // later one, so the angle measures the change of direction at their meeting point.
                var incoming = FocusRange.FocusEntity.Segments[before].Tangent2();
                var outgoing = FocusRange.FocusEntity.Segments[current].Tangent1();
                var cross = incoming.ToVector3D().Cross(outgoing.ToVector3D()).Dot(Vector3D.K);
                var dot = incoming.Dot(outgoing);
                double angle;
                if (cross >= 0.0)
                {
                    angle = Math.Acos(dot);
                }
                else
                {
                    angle = -Math.Acos(dot);
                }
                // Example: incoming (1,0) and outgoing (0,1) give a cross of 1 and a dot of 0, so
                // the angle is +π/2, or 90 degrees, which passes. A straight joint gives an angle
                // of 0, which also passes and takes the else branch.
                if (Math.Abs(angle) / 3.1415926535897931 * 180.0 <= 120.0)
                {
                    // IncludedAngle moves the turn by π toward zero, giving the opposite sign: a
                    // +90-degree turn gives -90, and a +30-degree turn gives -150. StartAngle is a
                    // quarter turn off the incoming Direction, and Centre is P1 of the outgoing
                    // segment.
                    if (angle > 0.0)
                    {
                        list.Add(new ArrowArcAngle
                                     {
                                         Centre = FocusRange.FocusEntity.Segments[current].P1,
                                         StartAngle = incoming.Direction + 1.5707963267948966,
                                         IncludedAngle = angle - 3.1415926535897931
                                     });
                    }
                    else
                    {
                        list.Add(new ArrowArcAngle
                                    {
                                        Centre = FocusRange.FocusEntity.Segments[current].P1,
                                        StartAngle = incoming.Direction - 1.5707963267948966,
                                        IncludedAngle = angle + 3.1415926535897931
                                    });
                    }
                }
            }
            // previous and current now name the joint after the start segment. For an open entity
            // whose start is its last segment there is no such joint, so only the entry arc is
            // returned.
            var previous = current;
            current++;
            if (current == FocusRange.FocusEntity.Segments.Count)
            {
                if (focusEntityIsClosedShape)
                {
                    current = 0;
                }
                else
                {
                    return list;
                }
            }
            while (true)
            {
                var incoming = FocusRange.FocusEntity.Segments[previous].Tangent2();
                var outgoing = FocusRange.FocusEntity.Segments[current].Tangent1();
                var cross = incoming.ToVector3D().Cross(outgoing.ToVector3D()).Dot(Vector3D.K);
                // Here the joint's angle comes from Acos of the dot term, signed by the cross term
                // so its sign follows the turn direction.
                var turn = cross >= 0.0 ? Math.Acos(incoming.Dot(outgoing)) : -Math.Acos(incoming.Dot(outgoing));
                if (Math.Abs(turn) / 3.1415926535897931 * 180.0 <= 120.0)
                {
                    if (turn > 0.0)
                    {
                        list.Add(new ArrowArcAngle
                                    {
                                        Centre = FocusRange.FocusEntity.Segments[current].P1,
                                        StartAngle = incoming.Direction + 1.5707963267948966,
                                        IncludedAngle = turn - 3.1415926535897931
                                    });
                    }
                    else
                    {
                        list.Add(new ArrowArcAngle
                                    {
                                        Centre = FocusRange.FocusEntity.Segments[current].P1,
                                        StartAngle = incoming.Direction - 1.5707963267948966,
                                        IncludedAngle = turn + 3.1415926535897931
                                    });
                    }
                }
                // Stops after the joint leaving the end segment. For an open entity it also stops
                // once the last segment has been reached, so the wrap to 0 below is only reached
                // for closed shapes.
                if (previous == FocusRange.SegmentRangeIndexEnd || (!focusEntityIsClosedShape && current == FocusRange.FocusEntity.Segments.Count - 1))
                {
                    break;
                }
                previous = current;
                current++;
                if (current == FocusRange.FocusEntity.Segments.Count)
                {
                    current = 0;
                }
            }
            return list;
        }

        private void DonotChangeClicked(object sender, EventArgs e)
        {
            // Closes without assigning editRange, so the caller sees a null EditRange.
            this.Close();
        }

        private void RemoveButtonClicked(object sender, EventArgs e)
        {
            if (this.focusRanges.Count == 1)
            {
                this.Close();
            }
            this.focusRanges.RemoveAt(this.currentIndex);
            // Removing the final entry leaves currentIndex one past the end, so it steps back;
            // otherwise the next range has already shifted into the same index.
            if (this.currentIndex == this.focusRanges.Count)
            {
                this.currentIndex--;
            }
            this.DetailsTextBox.Text = this.currentIndex + 1 + StringLookup.wa(-147117801) + this.focusRanges.Count;
            // Clearing all three transforms makes each paint handler refit to the range that is
            // now current.
            this.topTransform = null;
            this.bottomTransform = null;
            this.sheetTransform = null;
            this.TopPreviewPanel.Invalidate();
            this.BottomPreviewPanel.Invalidate();
            this.TopPreviewContainer.Invalidate();
        }

        private void NextButtonClicked(object sender, EventArgs e)
        {
            // Wraps from the last range back to the first.
            this.currentIndex++;
            if (this.currentIndex == this.focusRanges.Count)
            {
                this.currentIndex = 0;
            }
            // Shown one-based, with a looked-up separator between position and count; index 1 of 5
            // ranges reads as 2.
            this.DetailsTextBox.Text = this.currentIndex + 1 + StringLookup.wa(-147117801) + this.focusRanges.Count;
            this.topTransform = null;
            this.bottomTransform = null;
            this.sheetTransform = null;
            this.TopPreviewPanel.Invalidate();
            this.BottomPreviewPanel.Invalidate();
            this.TopPreviewContainer.Invalidate();
        }

        private void PreviousButtonClicked(object sender, EventArgs e)
        {
            // Wraps from the first range back to the last.
            this.currentIndex--;
            if (this.currentIndex < 0)
            {
                this.currentIndex = this.focusRanges.Count - 1;
            }
            this.DetailsTextBox.Text = this.currentIndex + 1 + StringLookup.wa(-147117801) + this.focusRanges.Count;
            this.topTransform = null;
            this.bottomTransform = null;
            this.sheetTransform = null;
            this.TopPreviewPanel.Invalidate();
            this.BottomPreviewPanel.Invalidate();
            this.TopPreviewContainer.Invalidate();
        }

        private void EditButtonClicked(object sender, EventArgs e)
        {
            // Stored for the caller to read through EditRange after the form has closed.
            this.editRange = this.focusRanges[this.currentIndex];
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only during explicit disposal; the base call runs in
            // every case.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the handlers. TopPreviewPanel paints the
        /// focus close-up through FocusPreviewPaint, and BottomPreviewPanel paints the entity view.
        /// TopPreviewContainer, inside the sheet group box, paints the whole sheet through
        /// TopPreviewPaint.
        /// </summary>
        private void InitializeComponent()
        {
            this.DoNotCheckCheckBox = new CheckBox();
            this.PreviousButton = new Button();
            this.NextButton = new Button();
            this.TopPreviewPanel = new Panel();
            this.BottomPreviewPanel = new Panel();
            this.TopPreviewContainer = new Panel();
            this.SheetPreviewGroupBox = new GroupBox();
            this.BottomPreviewGroupBox = new GroupBox();
            this.TopPreviewGroupBox = new GroupBox();
            this.RemoveButton = new Button();
            this.EditButton = new Button();
            this.DoNotChangeButton = new Button();
            this.DetailsTextBox = new TextBox();
            this.SheetPreviewGroupBox.SuspendLayout();
            this.BottomPreviewGroupBox.SuspendLayout();
            this.TopPreviewGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DoNotCheckCheckBox
            // 
            this.DoNotCheckCheckBox.AutoSize = true;
            this.DoNotCheckCheckBox.Checked = true;
            this.DoNotCheckCheckBox.CheckState = CheckState.Checked;
            this.DoNotCheckCheckBox.Location = new Point(12, 443);
            this.DoNotCheckCheckBox.Name = StringLookup.wa(-147117809);
            this.DoNotCheckCheckBox.Size = new Size(594, 17);
            this.DoNotCheckCheckBox.TabIndex = 4;
            this.DoNotCheckCheckBox.Text = StringLookup.wa(-147117705);
            this.DoNotCheckCheckBox.UseVisualStyleBackColor = true;
            // 
            // PreviousButton
            // 
            this.PreviousButton.Image = ImageResources.ea();
            this.PreviousButton.Location = new Point(12, 239);
            this.PreviousButton.Name = StringLookup.wa(-147117572);
            this.PreviousButton.Size = new Size(24, 23);
            this.PreviousButton.TabIndex = 5;
            this.PreviousButton.UseVisualStyleBackColor = true;
            this.PreviousButton.Click += new EventHandler(this.PreviousButtonClicked);
            // 
            // NextButton
            // 
            this.NextButton.Image = ImageResources.ej();
            this.NextButton.Location = new Point(843, 239);
            this.NextButton.Name = StringLookup.wa(-147117589);
            this.NextButton.Size = new Size(26, 23);
            this.NextButton.TabIndex = 0;
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new EventHandler(this.NextButtonClicked);
            // 
            // TopPreviewPanel
            // 
            this.TopPreviewPanel.Location = new Point(6, 19);
            this.TopPreviewPanel.Name = StringLookup.wa(-147117607);
            this.TopPreviewPanel.Size = new Size(482, 400);
            this.TopPreviewPanel.TabIndex = 0;
            this.TopPreviewPanel.Paint += new PaintEventHandler(this.FocusPreviewPaint);
            // 
            // BottomPreviewPanel
            // 
            this.BottomPreviewPanel.Location = new Point(6, 19);
            this.BottomPreviewPanel.Name = StringLookup.wa(-147117631);
            this.BottomPreviewPanel.Size = new Size(283, 229);
            this.BottomPreviewPanel.TabIndex = 0;
            this.BottomPreviewPanel.Paint += new PaintEventHandler(this.BottomPreviewPaint);
            // 
            // TopPreviewContainer
            // 
            this.TopPreviewContainer.BackColor = SystemColors.Control;
            this.TopPreviewContainer.Location = new Point(6, 19);
            this.TopPreviewContainer.Name = StringLookup.wa(-147118039);
            this.TopPreviewContainer.Size = new Size(283, 140);
            this.TopPreviewContainer.TabIndex = 0;
            this.TopPreviewContainer.Paint += new PaintEventHandler(this.TopPreviewPaint);
            // 
            // SheetPreviewGroupBox
            // 
            this.SheetPreviewGroupBox.Controls.Add(this.TopPreviewContainer);
            this.SheetPreviewGroupBox.Location = new Point(542, 272);
            this.SheetPreviewGroupBox.Name = StringLookup.wa(-147118063);
            this.SheetPreviewGroupBox.Size = new Size(295, 165);
            this.SheetPreviewGroupBox.TabIndex = 8;
            this.SheetPreviewGroupBox.TabStop = false;
            this.SheetPreviewGroupBox.Text = StringLookup.wa(-147117955);
            // 
            // BottomPreviewGroupBox
            // 
            this.BottomPreviewGroupBox.Controls.Add(this.BottomPreviewPanel);
            this.BottomPreviewGroupBox.Location = new Point(542, 12);
            this.BottomPreviewGroupBox.Name = StringLookup.wa(-147117967);
            this.BottomPreviewGroupBox.Size = new Size(295, 254);
            this.BottomPreviewGroupBox.TabIndex = 7;
            this.BottomPreviewGroupBox.TabStop = false;
            this.BottomPreviewGroupBox.Text = StringLookup.wa(-147117987);
            // 
            // TopPreviewGroupBox
            // 
            this.TopPreviewGroupBox.Controls.Add(this.TopPreviewPanel);
            this.TopPreviewGroupBox.Location = new Point(42, 12);
            this.TopPreviewGroupBox.Name = StringLookup.wa(-147117999);
            this.TopPreviewGroupBox.Size = new Size(494, 425);
            this.TopPreviewGroupBox.TabIndex = 6;
            this.TopPreviewGroupBox.TabStop = false;
            this.TopPreviewGroupBox.Text = StringLookup.wa(-147117891);
            // 
            // RemoveButton
            // 
            this.RemoveButton.Location = new Point(403, 465);
            this.RemoveButton.Name = StringLookup.wa(-147117920);
            this.RemoveButton.Size = new Size(75, 23);
            this.RemoveButton.TabIndex = 2;
            this.RemoveButton.Text = StringLookup.wa(-147117939);
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new EventHandler(this.RemoveButtonClicked);
            // 
            // EditButton
            // 
            this.EditButton.Location = new Point(233, 465);
            this.EditButton.Name = StringLookup.wa(-147117825);
            this.EditButton.Size = new Size(75, 23);
            this.EditButton.TabIndex = 1;
            this.EditButton.Text = StringLookup.wa(-147114839);
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new EventHandler(this.EditButtonClicked);
            // 
            // DoNotChangeButton
            // 
            this.DoNotChangeButton.Location = new Point(573, 466);
            this.DoNotChangeButton.Name = StringLookup.wa(-147117842);
            this.DoNotChangeButton.Size = new Size(75, 23);
            this.DoNotChangeButton.TabIndex = 3;
            this.DoNotChangeButton.Text = StringLookup.wa(-147117864);
            this.DoNotChangeButton.UseVisualStyleBackColor = true;
            this.DoNotChangeButton.Click += new EventHandler(this.DonotChangeClicked);
            // 
            // DetailsTextBox
            // 
            this.DetailsTextBox.BorderStyle = BorderStyle.None;
            this.DetailsTextBox.Location = new Point(731, 440);
            this.DetailsTextBox.Name = StringLookup.wa(-147117882);
            this.DetailsTextBox.Size = new Size(100, 13);
            this.DetailsTextBox.TabIndex = 9;
            this.DetailsTextBox.Text = StringLookup.wa(-147116242);
            this.DetailsTextBox.TextAlign = HorizontalAlignment.Right;
            // 
            // DynPotentialDrawingProblemsPreview
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(881, 500);
            this.Controls.Add(this.DetailsTextBox);
            this.Controls.Add(this.DoNotChangeButton);
            this.Controls.Add(this.EditButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.TopPreviewGroupBox);
            this.Controls.Add(this.BottomPreviewGroupBox);
            this.Controls.Add(this.SheetPreviewGroupBox);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.DoNotCheckCheckBox);
            this.Name = StringLookup.wa(-147116252);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringLookup.wa(-147116165);
            this.FormClosing += new FormClosingEventHandler(this.DynPotentialDrawingProblemsPreviewFormClosing);
            this.Load += new EventHandler(this.DynPotentialDrawingProblemsPreviewLoad);
            this.SheetPreviewGroupBox.ResumeLayout(false);
            this.BottomPreviewGroupBox.ResumeLayout(false);
            this.TopPreviewGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        
    }
}

/*
 * Prints nesting and shop reports by drawing an XML page layout once for each worksheet, driven by
 * the WinForms PrintDocument page events. OnPrintPage loads the layout on first use and lets one
 * of the print-range helpers fill a queue of sheet numbers along with the current sheet, its
 * entities and material. PrintSheet then draws the head of that queue on a BackgroundWorker while
 * the UI thread pumps messages until a static flag is cleared. The worker walks the layout rows,
 * drawing timing tables, field text from ReportText, fixed text, a scaled picture of the nested
 * parts, barcodes and images onto the page Graphics. Timing figures come from
 * SortAndProcessCutOrder, which replays the sheet's cut order per tool, and usage figures come
 * from Cost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using CaldaRen;
using CaldaRen.Barcode;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using DataTools;
using AnnotatedGeometricData = ArtManagedLibrary.MachineOutput.AnnotatedGeometricData;

namespace ToolShop
{
    /// <summary>
    /// Class describing the printing documnet and the controller.
    /// </summary>
    public sealed class SheetPrintDocument : PrintDocument
    {
        /// <summary>
        /// Supplies the layout file path and the printer, paper size, paper source and orientation
        /// choices that SetSourceParameters applies.
        /// </summary>
        private PrintingSettings printSettings;

        //print position information
        private int xStart;    // leftEdge is the left edge of printable area
        private int yStart;    //in hundreths of an inch
        /// <summary>
        /// Height and width of the margin area, copied from MarginBounds on each page, so like the
        /// start fields they are in hundredths of an inch.
        /// </summary>
        private int printHeight;
        private int printWidth;
        /// <summary>
        /// Besides scaling, DrawPath passes half of this value to ToLines when turning segments
        /// into lines. The sheet graphic sets it to 1, and it stays 1 until the next page
        /// recomputes it in OnPrintPage.
        /// </summary>
        private double printMag;
        /// <summary>
        /// The current sheet's material. The range helpers set it before each page, and ReportText,
        /// Cost, the sheet graphic and the timing pass read it.
        /// </summary>
        private Material currSheet;
        /// <summary>
        /// Number of the sheet being printed, used for field text, material lookups, progress
        /// labels and the cut order read by the timing pass.
        /// </summary>
        private int currSheetNum;
        /// <summary>
        /// Queue of sheet numbers still to print, whose head is the sheet of the current page. Null
        /// means no job has started, which tells the range helpers to build it; OnEndPrint sets it
        /// back to null.
        /// </summary>
        private List<int> currSheets;

        /// <summary>
        /// Entities drawn and costed for the current sheet: every entity on the sheet, or the
        /// database selection when printing a selection.
        /// </summary>
        private IEnumerable<Entity> currEntities;

        /// <summary>
        /// A new worker is created for every page that has a Pages table.
        /// </summary>
        private BackgroundWorker reportGenerator;

        /// <summary>
        /// Static, so every instance shares it: a page from one document waits in PrintSheet while
        /// a page from any other instance is still being generated.
        /// </summary>
        private static bool printing = false;
        
        //external components we'll be interacting with
        private FormMain parent;
        /// <summary>
        /// May be null. When set, its title gets the layout path appended once the layout has been
        /// loaded.
        /// </summary>
        private PrintPreviewDialog preview;
        private PrintMode printMode;
        /// <summary>
        /// The constructor leaves this unset. SetDatabase has to be called before the first page,
        /// because the range helpers and the timing pass read entities and cut order from it.
        /// </summary>
        private ArtTSDataBase database;
        /// <summary>
        /// Loaded on the first page and then kept for the life of the object, so later jobs reuse
        /// it even if the layout path in the settings is changed.
        /// </summary>
        private DataSet layoutData = null;

        /// <summary>
        /// Stores the callers and applies page and printer settings at once, so they are in place
        /// before a preview or print dialog reads DefaultPageSettings.
        /// </summary>
        public SheetPrintDocument(FormMain caller, PrintingSettings settings, PrintPreviewDialog pView, PrintMode type)
        {
            SetSourceParameters(caller, settings, pView, type);
        }

        /// <summary>
        /// Get the current data set
        /// </summary>
        /// <returns></returns>
        public ArtTSDataBase GetDatabase()
        {
            return database;
        }

        /// <summary>
        /// Set the current data set
        /// </summary>
        /// <param name="data"></param>
        public void SetDatabase(ArtTSDataBase data)
        {
            database = data;
        }

        /// <summary>
        /// Start printing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Free up resources.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            // Clearing the queue makes the range helpers build a fresh list for the next job, for
            // example when a preview is followed by a real print from the same object.
            currSheets = null;
            base.OnEndPrint(e);
        }

        /// <summary>
        /// Print a page. For a multi-sheet print, this is called once per sheet.
        /// </summary>
        /// <param name="e">Where to print the sheet and some flags</param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // The base call raises the PrintPage event for any other subscribers before the report
            // is drawn.
            base.OnPrintPage(e);

                // The layout is read only once. A path with a directory part is used as given, a
                // bare file name is resolved through Globals.GetFullPath, and when no path is set
                // a built-in template is chosen by print mode.
                if (layoutData == null)
                {
                    //initialid layout
                    layoutData = new DataSet();
                    if ((printSettings.LayoutFilePath != null) && (printSettings.LayoutFilePath.Length > 0))
                    {
                        // Holds only the directory part of the layout path; an empty result means
                        // a bare file name was given.
                        string filename = System.IO.Path.GetDirectoryName(printSettings.LayoutFilePath);
                        if (filename.Length > 0)
                            layoutData.ReadXml(printSettings.LayoutFilePath);
                        else
                            layoutData.ReadXml(Globals.GetFullPath(printSettings.LayoutFilePath));
                    }
                    else
                    {
                        // With no layout path, print modes other than ReportPrint and NestingPrint
                        // load nothing. The data set then has no Pages table, and PrintSheet
                        // leaves the page blank.
                        if (printMode == PrintMode.ReportPrint)
                            layoutData.ReadXml(System.IO.Path.Combine(Globals.DesignerTemplatesDir, "The shop report.pat"));
                        else if (printMode == PrintMode.NestingPrint)
                            layoutData.ReadXml(System.IO.Path.Combine(Globals.DesignerTemplatesDir, "The nesting report.pat"));
                    }

                    if (preview != null)
                    {
                        preview.Text += ": " + printSettings.LayoutFilePath + "...";
                    }
                }

            // This is the page Graphics. Every drawing step for the page goes onto it, including
            // those made by the worker thread.
            Graphics gr = e.Graphics;

            // MarginBounds is in hundredths of an inch. The translation below moves the origin to
            // its corner, so every LeftPosition and TopPosition in the layout is measured from the
            // margin.
            xStart = e.MarginBounds.Left;
            yStart = e.MarginBounds.Top;
            printHeight = e.MarginBounds.Height;
            printWidth = e.MarginBounds.Width;

            // Ratio of worksheet size to printable size, taking the smaller of the height ratio
            // and the width ratio.
            printMag = Math.Min(Globals.WorkSheetHeight / printHeight, Globals.WorkSheetWidth / printWidth);

            gr.TranslateTransform(xStart, yStart);

            // Each helper fills the sheet queue on the first page of a job. For AllPages and
            // SomePages it also reloads the current sheet from the queue head on every page.
            switch (PrinterSettings.PrintRange)
            {
                case PrintRange.CurrentPage:
                    CurrentPage(e, gr);
                    break;
                case PrintRange.AllPages:
                    AllPage(e, gr);
                    break;
                case PrintRange.Selection:
                    SelectionPage(e, gr);
                    break;
                case PrintRange.SomePages:
                    SomePages(e, gr);
                    break;
            }

            // Each page prints the head of the queue and then removes it. HasMorePages stays true
            // while sheets remain, so the framework calls back for the next one; an empty queue
            // prints nothing and ends the job.
            if (currSheets.Count > 0)
            {
                PrintSheet(gr);
                currSheets.RemoveAt(0);
                if (currSheets.Count > 0)
                    e.HasMorePages = true;
                else
                    e.HasMorePages = false;
            }

        }

        /// <summary>
        /// Handle the actual printing of a sheet. Runs in a separate thread
        /// to prevent the report generator from freezing the entire program
        /// </summary>
        /// <param name="gr"></param>
        private void PrintSheet(Graphics gr)
        {
            // Rows to draw come from the layout's Pages table; without that table the page is left
            // blank.
            if (layoutData.Tables["Pages"] != null)
            {
                // Pumps messages while any page is still being generated, because the flag is
                // static and may belong to another instance.
                while (printing)
                    Application.DoEvents();

                // The progress bar on the main form is shown before the worker starts;
                // FinishedPrinting hides it again.
                parent.ShowProgressBar(true);
                printing = true;
                reportGenerator = new BackgroundWorker();
                reportGenerator.DoWork += new DoWorkEventHandler(SheetGeneratorWala);
                reportGenerator.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FinishedPrinting);
                reportGenerator.ProgressChanged += new ProgressChangedEventHandler(UpdateProgressBar);
                reportGenerator.WorkerReportsProgress = true;
                // The worker runs SheetGeneratorWala with this page's Graphics and layout packed
                // into a ReportContext, and draws straight onto that Graphics.
                reportGenerator.RunWorkerAsync(new ReportContext(gr, layoutData));

                //wait for rest of program to finish before returning
                while (printing)
                    Application.DoEvents();
            }
        }

        private void UpdateProgressBar(object sender, ProgressChangedEventArgs e)
        {
            // Only the percentage is forwarded; the page label sent as user state is not used.
            parent.UpdateProgressBar(e.ProgressPercentage);
        }

        private void FinishedPrinting(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs whether the worker finished or threw. A page whose generation failed
            // still prints whatever was drawn before the failure, and the failure is shown.
            parent.ShowProgressBar(false);
            if (e.Error != null)
                parent.ShowErrorFormWithException(FormMain.sPrintError, FormMain.sNestReport, e.Error);
            // Clearing the flag releases the wait loops in PrintSheet, so the page can complete.
            printing = false;
        }

        /// <summary>
        /// Get the text to be printed as a nesting field. 
        /// </summary>
        /// <param name="fieldType">Type of text to retun</param>
        /// <param name="data">timing data. For printing multiple sheets, needed for some reports.</param>
        /// <returns></returns>
        private string ReportText(string fieldType, WorkTimeLog data)
        {
            string retVal;
            // Tags are matched in upper case, so layout tags are case-insensitive. Any unknown tag
            // yields an empty string, and that field prints blank.
            switch (fieldType.ToString().ToUpper())
            {
                case "FILENAME":
                    // A sheet with no output file name yields an empty string instead of an error.
                    retVal = Path.GetFileName(currSheet.OutputFileName ?? "");
                    break;
                case "PATH":
                    retVal = currSheet.OutputFileName ?? "";
                    break;
                case "TOOLS":
                    retVal = string.Empty;

                    // Adds one line per tool that has timing data, as index:label. When the tool
                    // changer had no entry for that number, the unknown-tool text is used. Without
                    // timing data the field is empty.
                    if (data != null)
                        foreach (LayerInfo tool in data.entries.Values)
                        {
                            if (tool.IsMarked)
                                retVal = retVal + tool.Index + ":" + tool.Label + Environment.NewLine;
                            else
                                retVal = retVal + tool.Index + ":" + Resources.Strings.UnknownToolName + Environment.NewLine;
                        }
                    break;
                case "REMNANT":
                    retVal = string.Empty;
                    // Prints the timing log's Amount, which SortAndProcessCutOrder fills with the
                    // summed XY cutting and plunge distance.
                    if (data != null)
                        retVal = Units.GetString(data.Amount) + Units.UnitPostfix;
                    break;
                case "PERCENTREMAINING":
                    retVal = string.Empty;
                    // The text comes from the timing log's own summary; the field is empty when no
                    // timing pass ran.
                    if (data != null)
                        retVal = data.GetSummary();
                    break;
                case "USAGE":
                    // Worklist walk: each complex shape is replaced by its components until only
                    // leaves remain, and only closed shapes add to the total. A closed shape is
                    // costed whole even if it is also complex, because the ClosedShape test comes
                    // first.
                    double totalCost = 0;
                    List<Entity> remaining = new List<Entity>(currEntities);
                    while (remaining.Count > 0)
                    {
                        Entity ent = remaining[0];
                        remaining.RemoveAt(0);
                        if (ent is ClosedShape)
                            totalCost += Cost((ClosedShape)ent, currSheet);
                        else if (ent is IComplexShape)
                        {
                            foreach (Entity component in ((IComplexShape)ent).ComponentShapes)
                                remaining.Add(component);
                        }
                    }
                    // Cost over sheet area as a percentage. Example: a total of 50 on a 10 by 20
                    // sheet prints 50 (25%).
                    retVal = String.Format("{0} ({1}%)", totalCost, totalCost / currSheet.Height / currSheet.Width * 100);
                    break;
                case "COORDS":
                    // Width and then height, joined by the resource separator, with the unit
                    // suffix added once at the end.
                    retVal = Units.GetString(currSheet.Width) + Resources.Strings.ReportDimensionSeparator
                        + Units.GetString(currSheet.Height) + Units.UnitPostfix;
                    break;
                case "WIDTH":
                    retVal = Units.GetString(currSheet.Width) + Units.UnitPostfix;
                    break;
                case "HEIGHT":
                    retVal = Units.GetString(currSheet.Height) + Units.UnitPostfix;
                    break;
                case "MATERIALNAME":
                    retVal = currSheet.Name;
                    break;
                case "THICKNESS":
                    retVal = Units.GetString(currSheet.Thickness) + Units.UnitPostfix;
                    break;
                case "SHEET":
                    retVal = currSheetNum.ToString();
                    break;
                case "MATERIALID":
                    // Material id and stock type are looked up by sheet number through Globals,
                    // not taken from currSheet.
                    retVal = Globals.GetWorkSheetMaterial(currSheetNum).Id.ToString();
                    break;
                case "TYPE":
                    retVal = Globals.WorksheetManager.GetWorkSheetMaterial(currSheetNum).IsRemnant ? Resources.Strings.ReportRemnantType : Resources.Strings.ReportStockType;
                    break;
                case "COMPANY":
                    // Contact fields come straight from the Globals settings and do not depend on
                    // the sheet.
                    retVal = Globals.ContactBusinessName;
                    break;
                case "EMAIL":
                    retVal = Globals.ContactEmailAddress;
                    break;
                case "PERSON":
                    retVal = Globals.ContactEmployeeName;
                    break;
                case "FAX":
                    retVal = Globals.ContactFaxNumber;
                    break;
                case "PHONE":
                    retVal = Globals.ContactPhoneNumber;
                    break;
                case "ADDRESS":
                    retVal = Globals.ContactPostalAddress;
                    break;
                case "URL":
                    retVal = Globals.ContactWebsiteURL;
                    break;
                case "LONGDATETIME":
                    // Date fields apply resource format strings to the current time at the moment
                    // the row is drawn.
                    retVal = String.Format(Resources.Strings.ReportLongDateTime, DateTime.Now);
                    break;
                case "SHORTDATETIME":
                    retVal = String.Format(Resources.Strings.ReportShortDateTime, DateTime.Now);
                    break;
                case "LONGDATE":
                    retVal = String.Format(Resources.Strings.ReportLongDate, DateTime.Now);
                    break;
                case "SHORTDATE":
                    retVal = String.Format(Resources.Strings.ReportShortDate, DateTime.Now);
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Get the total cost of one run. Can be expanded to include more cost factors.
        /// </summary>
        /// <param name="ent">Part to cut</param>
        /// <param name="dbSheet">Sheet the part is on</param>
        /// <returns>Total cost of the run</returns>
        private static double Cost(ClosedShape ent, Material dbSheet)
        {
            double retVal = 0;

            // Parts with no toolpaths cost nothing.
            if (ent.GetToolPaths().Count == 0)
                return 0;

            // The base cost is the part's outline area. The absolute value removes the sign, which
            // depends on the winding direction.
            retVal = Math.Abs(ArtGeometry.Methods.Area(ent.Segments));

            // Include the edge-cut penalty for any edge pieces.
            if (ent.IsOutsideShape)
            {
                // Edge parts pay extra for the kerf of their first closed toolpath: cut width
                // times path length, including lead-in and lead-out. Example: a width of 0.25 and
                // a length of 40 plus 2 for the leads adds 10.5, so an area of 100 becomes 110.5.
                if (ent.ClosedToolPathCount() > 0)
                {
                    ClosedToolPath outsideToolPath = ent.GetClosedToolPath(0);
                    // Cut width falls back to 0 when the tool has no such value or the value is
                    // not a double, and the edge penalty then disappears.
                    double cutWidth = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(
                        outsideToolPath.Strategy.MainTool, SettingsData.Toolpathing.ToolParameter.CutWidth.Name, typeof(double?)) as double? ?? 0;
                    double length = ArtGeometry.Methods.Length2D(outsideToolPath);
                    if (outsideToolPath.LeadinSegments != null)
                        length += ArtGeometry.Methods.Length2D(outsideToolPath.LeadinSegments);
                    if (outsideToolPath.LeadoutSegments != null)
                        length += ArtGeometry.Methods.Length2D(outsideToolPath.LeadoutSegments);
                    retVal += cutWidth * length;
                }
            }

            // Adjustment for remnants
            if (dbSheet.IsRemnant)
            {
                // Remnants scale the cost by how much of the part lies on the sheet. A four-point
                // outline is treated as a rectangle and compared by bounding boxes; any other
                // point count is clipped as a true polygon.
                IList<double[]> sheetShape = dbSheet.GetSheetShape();
                if (sheetShape.Count == 4)
                {
                    Bounds entityBounds = ent.Bounds;
                    // Starting from NoBounds, each outline point widens the box until it covers
                    // the whole sheet shape.
                    Bounds sheetBounds = Bounds.NoBounds;
                    foreach (double[] shape in dbSheet.GetSheetShape())
                        sheetBounds = sheetBounds.Combine(new DPoint2D(shape[0], shape[1]));

                    // If its not in the bounds, zero it out
                    if (!entityBounds.Intersects2D(sheetBounds))
                        return 0;

                    // adjust based on location
                    double areaFactor = entityBounds.GetIntersection(sheetBounds).Area / entityBounds.Area;
                    // Example: a 10 by 10 part box that overlaps the sheet box by 10 by 4 gives a
                    // factor of 0.4, so a cost of 110.5 becomes 44.2.
                    return retVal * areaFactor;
                }
                else
                {
                    // The points become a closed ring of lines; the edge added after the loop
                    // joins the last point back to the first.
                    var polygonPoints = new List<DPoint2D>();
                    foreach (double[] shape in dbSheet.GetSheetShape())
                    {
                        polygonPoints.Add(new DPoint2D(shape[0], shape[1]));
                    }

                    List<DSegment2D> polygonSegments = new List<DSegment2D>();
                    for (int i = 0; i < polygonPoints.Count - 1; i++)
                    {
                        polygonSegments.Add(new DLine2D(polygonPoints[i], polygonPoints[i + 1]));
                    }
                    polygonSegments.Add(new DLine2D(polygonPoints[polygonPoints.Count - 1], polygonPoints[0]));

                    //Path given should be the longest part path. Take it unless this close shape has no toolpath, or if the first outside toolpath vector (only take the first so we don't include lead ins of edge pieces)
                    //is smaller than the whole entity.
                    IList<DSegment2D> entityPath = ent.Segments;
                    if (ent.IsOutsideShape && ent.ClosedToolPathCount() > 0 && ent.GetClosedToolPath(0).Bounds.Area > ent.Bounds.Area)
                    {
                        entityPath = ent.GetClosedToolPath(0);
                    }

                    //Use the PathBoolean class to intersect the sheet polygon with the path, then sum the areas of the returned lists
                    IList<IList<DSegment2D>> entityNotPolygon = PathBoolean.DoBoolean(PathBoolean.ClipType.ctIntersection, polygonSegments, entityPath, new List<IList<DSegment2D>>(), new List<IList<DSegment2D>>());

                    // The intersection may come back as several separate pieces, so their absolute
                    // areas are summed.
                    double totalArea = 0;
                    foreach (IList<DSegment2D> open in entityNotPolygon)
                    {
                        totalArea += Math.Abs(ArtGeometry.Methods.Area(open));
                    }

                    // The clipped area is divided by the area of the same path, so a part lying
                    // fully on the sheet gives 1, as in the bounding box cases.
                    double decayPercentage = totalArea / Math.Abs(ArtGeometry.Methods.Area(entityPath));

                    return retVal * decayPercentage;
                }

            }
            else
            {
                // adjust based on location
                Bounds entityBounds = ent.Bounds;
                // Stock sheets always use the bounding-box overlap, whatever the outline's point
                // count, so a part overhanging the sheet edge is charged only for the covered
                // share.
                Bounds sheetBounds = Bounds.NoBounds;
                foreach (double[] shape in dbSheet.GetSheetShape())
                    sheetBounds = sheetBounds.Combine(new DPoint2D(shape[0], shape[1]));

                // If it's not on the bounds, zero it out
                if (!entityBounds.Intersects2D(sheetBounds))
                    return 0;

                double areaFactor = entityBounds.GetIntersection(sheetBounds).Area / entityBounds.Area;
                return retVal * areaFactor;
            }
        }

        /// <summary>
        /// Generate the page on the background worker.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SheetGeneratorWala(object sender, DoWorkEventArgs e)
        {
            DataRow currRow;
            // Called first on the worker thread, before any resource text or numbers are formatted
            // here.
            Globals.SetCulture();

            // This local hides the FormMain field of the same name. Inside this method, parent is
            // the worker, and ReportProgress goes through it.
            BackgroundWorker parent = (BackgroundWorker)sender;
            ReportContext parameters = (ReportContext)e.Argument;
            
            int completed = 0;
            int total = 0;
            // The timing pass runs only when the layout has a Toolpathing row. It sets total to
            // the number of cut steps and leaves completed equal to it, so the page rows continue
            // the same progress count.
            DataRow[] nestedParts = parameters.GetDataSet().Tables["Pages"].Select("KindTag='Toolpathing'");
            WorkTimeLog dat = null;
            if (nestedParts.Length > 0)
                dat = SortAndProcessCutOrder(parent, ref total, ref completed);

            // Example: 40 cut steps and 10 layout rows give a total of 50, so the first row
            // reports 80 percent. With no rows, the loop below never runs, so total is never zero
            // when it is divided by.
            if (parameters.GetDataSet().Tables["Pages"].Rows.Count > 0)
                total += parameters.GetDataSet().Tables["Pages"].Rows.Count;

            foreach (DataRow dr in parameters.GetDataSet().Tables["Pages"].Rows)
            {
                currRow = dr;

                // Progress is reported before each row is drawn. It stays within 0 to 100 because
                // completed is never allowed past total.
                parent.ReportProgress(100 * completed / total, string.Format(Resources.Strings.PrintPageLabel, currSheetNum));
                if (completed < total)
                    completed++;

                // text
                if (currRow["KindTag"].ToString().ToUpper() == "TEXT")
                {
                    // ohh, the things I do for pretty prints
                    if (dat == null)
                        continue;
                    // Timing table, which is skipped when no timing pass ran. Column 0 holds tool
                    // names and each other column holds one Reading value. Every column gets one
                    // line per tool in the same order, so the lines across the columns form one
                    // row per tool.
                    List<string> outputStrings = new List<string>();
                    outputStrings.Add(Resources.Strings.TimingInfoHeading);
                    outputStrings.Add(Resources.Strings.ReportToolingHeader);
                    outputStrings.Add(Resources.Strings.ReportXYFeedHeader);
                    outputStrings.Add(Resources.Strings.ReportZFeedHeader);
                    outputStrings.Add(Resources.Strings.ReportXYFeedStats);
                    outputStrings.Add(Resources.Strings.ReportToolLift);
                    // Columns 1 to 5 get the timestamp count, the second value, the first value as
                    // a distance, the fourth value, and the third value as a distance. With no
                    // tool entries, only column 0 gets a line, the no-tool text.
                    if (dat.entries.Count > 0)
                    {
                        foreach (LayerInfo currTool in dat.entries.Values)
                        {
                            if (currTool.IsMarked)
                                outputStrings[0] += Environment.NewLine + currTool.Label;
                            else
                                outputStrings[0] += Environment.NewLine + Resources.Strings.UnknownToolName;

                            outputStrings[1] += Environment.NewLine + currTool.Parent.GetTimestamp().ToString();
                            outputStrings[2] += Environment.NewLine + currTool.Parent.GetSecondValue().ToString(Resources.Strings.PrintTimeSpanFormat);
                            outputStrings[3] += Environment.NewLine + Units.GetString(currTool.Parent.GetFirstValue()) + Units.UnitPostfix;
                            outputStrings[4] += Environment.NewLine + currTool.Parent.GetFourthValue().ToString(Resources.Strings.PrintTimeSpanFormat);
                            outputStrings[5] += Environment.NewLine + Units.GetString(currTool.Parent.GetThirdValue()) + Units.UnitPostfix;
                        }
                    }
                    else
                        outputStrings[0] += Environment.NewLine + Resources.Strings.ReportNoTool;

                    //create font & brush
                    FontStyle style = FontStyle.Regular;
                    // Style flags combine, so a row may be bold, italic and underlined at once.
                    if (Convert.ToBoolean(currRow["Bold"]))
                        style |= FontStyle.Bold;
                    if (Convert.ToBoolean(currRow["Italic"]))
                        style |= FontStyle.Italic;
                    if (Convert.ToBoolean(currRow["Underline"]))
                        style |= FontStyle.Underline;

                    //Print text
                    Font aFont = new Font(currRow["FontFamily"].ToString(), Convert.ToSingle(currRow["FontSize"]), style, GraphicsUnit.Point);
                    // FontColor holds an ARGB integer exactly as stored in the layout.
                    SolidBrush aBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(currRow["FontColor"])));

                    //draw a line before&after the text
                    Pen linepen = new Pen(Color.Gray);
                    linepen.EndCap = LineCap.Round;
                    linepen.StartCap = LineCap.Round;
                    linepen.DashStyle = DashStyle.Dash;

                    //Approximately fit in space
                    int index = 0;
                    // runningWidth holds the tallest column height measured so far; it sets the
                    // length of the separators and the position of the bottom rule.
                    float runningWidth = 0;
                    float runningXOffset = Convert.ToInt32(currRow["LeftPosition"].ToString());
                    float runningYOffset = Convert.ToInt32(currRow["TopPosition"]);
                    // Columns are drawn left to right, each starting 8 units after the previous
                    // column's measured width. A dashed separator sits 4 units left of each column
                    // start and after the last column. Example: a start of 100 with widths 60 and
                    // 45 gives columns at 100 and 168 and separators at 96, 164 and 217.
                    foreach (string teststring in outputStrings)
                    {
                        SizeF size = parameters.GetGraphics().MeasureString(teststring, aFont);
                        parameters.GetGraphics().DrawString(teststring, aFont, aBrush, runningXOffset, runningYOffset);
                        // Each separator uses the height known when it is drawn, and that height
                        // can only grow from column to column.
                        runningWidth = (int)System.Math.Max(runningWidth, size.Height);
                        if (index == 0)
                        {
                            parameters.GetGraphics().DrawLine(linepen, runningXOffset - 4, runningYOffset, runningXOffset - 4, runningYOffset + runningWidth);
                        }

                        runningXOffset += (int)size.Width + 8;
                        parameters.GetGraphics().DrawLine(linepen, runningXOffset - 4, runningYOffset, runningXOffset - 4, runningYOffset + runningWidth);
                        index++;
                    }

                    //line under heading
                    float underlineY = (int)(parameters.GetGraphics().MeasureString(Resources.Strings.ReportToolingHeader, aFont).Height * 0.9f);
                    // Three horizontal rules span from the first separator to the last: one at 90
                    // percent of a heading line's height, one along the top and one along the
                    // bottom.
                    parameters.GetGraphics().DrawLine(linepen,
                        Convert.ToInt32(currRow["LeftPosition"].ToString()) - 4,
                        runningYOffset + underlineY,
                        runningXOffset - 4,
                        runningYOffset + underlineY);

                    parameters.GetGraphics().DrawLine(linepen,
                        Convert.ToInt32(currRow["LeftPosition"].ToString()) - 4,
                        runningYOffset,
                        runningXOffset - 4,
                        runningYOffset);

                    parameters.GetGraphics().DrawLine(linepen,
                        Convert.ToInt32(currRow["LeftPosition"].ToString()) - 4,
                        runningYOffset + runningWidth,
                        runningXOffset - 4,
                        runningYOffset + runningWidth);
                }
                // dynamic text
                else if (currRow["Categories"].ToString() == "DynamicText")
                {
                    // do its thing
                    string text = ReportText(currRow["KindTag"].ToString(), dat);
                    // Dynamic text: KindTag names the field that ReportText fills in from the
                    // current sheet and timing data.
                    FontStyle style1 = FontStyle.Regular;
                    if (Convert.ToBoolean(currRow["Bold"]))
                        style1 |= FontStyle.Bold;
                    if (Convert.ToBoolean(currRow["Italic"]))
                        style1 |= FontStyle.Italic;
                    if (Convert.ToBoolean(currRow["Underline"]))
                        style1 |= FontStyle.Underline;

                    //Print text
                    Font aFont = new Font(currRow["FontFamily"].ToString(), Convert.ToSingle(currRow["FontSize"]), style1, GraphicsUnit.Point);
                    SolidBrush aBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(currRow["FontColor"])));

                    //center-align
                    int position = int.Parse(currRow["LeftPosition"].ToString());
                    // DrawString at a point anchors the text by its alignment. Centered text is
                    // therefore moved to the middle of the box, and right-aligned text to its
                    // right edge. Example: left 100 and width 80 give x 140 when centered and 180
                    // when right-aligned. Without an Alignment column the text starts at the left
                    // position.
                    StringFormat fmt = new StringFormat();
                    if (currRow.Table.Columns.Contains("Alignment"))
                        if (currRow["Alignment"].ToString().Contains("Center"))
                        {
                            fmt.Alignment = StringAlignment.Center;
                            position += int.Parse(currRow["Width"].ToString()) / 2;
                        }
                        else if (currRow["Alignment"].ToString().Contains("Right"))
                        {
                            fmt.Alignment = StringAlignment.Far;
                            position += int.Parse(currRow["Width"].ToString());
                        }
                    parameters.GetGraphics().DrawString(text, aFont, aBrush,
                                   position,
                        int.Parse(currRow["TopPosition"].ToString()),
                                   fmt);
                }
                else if (currRow["Source"].ToString() == "SourceText")
                {
                    // Fixed text from the row's Text column, laid out inside the row's box.
                    // Alignment applies within that box, and long text wraps there.
                    FontStyle style1 = FontStyle.Regular;
                    if (Convert.ToBoolean(currRow["Bold"]))
                        style1 |= FontStyle.Bold;
                    if (Convert.ToBoolean(currRow["Italic"]))
                        style1 |= FontStyle.Italic;
                    if (Convert.ToBoolean(currRow["Underline"]))
                        style1 |= FontStyle.Underline;

                    //Print text
                    Font aFont = new Font(currRow["FontFamily"].ToString(), Convert.ToSingle(currRow["FontSize"]), style1, GraphicsUnit.Point);
                    SolidBrush aBrush = new SolidBrush(Color.FromArgb(Convert.ToInt32(currRow["FontColor"])));

                    //center-align
                    StringFormat fmt = new StringFormat();
                    if (currRow.Table.Columns.Contains("Alignment"))
                        if (currRow["Alignment"].ToString().Contains("Center"))
                            fmt.Alignment = StringAlignment.Center;
                        else if (currRow["Alignment"].ToString().Contains("Right"))
                            fmt.Alignment = StringAlignment.Far;


                    parameters.GetGraphics().DrawString(currRow["Text"].ToString(),
                        aFont,
                        aBrush,
                        new RectangleF(
                            Convert.ToSingle(currRow["LeftPosition"]),
                            Convert.ToSingle(currRow["TopPosition"]),
                            Convert.ToSingle(currRow["Width"]),
                            Convert.ToSingle(currRow["Height"])),
                        fmt);
                }
                else if (currRow["Source"].ToString() == "Image")
                {
                    // Sheet graphic: draws the current sheet's parts into a bitmap at one pixel
                    // per sheet unit, then scales the bitmap into the row's box.
                    if (currRow["KindTag"].ToString() == "SheetGraphic")
                    {
                        // Size of the row's box in page units, which are hundredths of an inch
                        // measured from the margin.
                        int backWidth = System.Convert.ToInt32(currRow["Width"]);
                        int backHeight = System.Convert.ToInt32(currRow["Height"]);

                        //Set the printMag to enlarge it to the correct scale of 8.5x11 in needed
                        printMag = System.Math.Min(currSheet.Height / backHeight, currSheet.Width / backWidth);

                        ArtGeometry.Vector2D backTranslations = new ArtGeometry.Vector2D(0, 0);

                        // Writes gray into the stored line-colour setting before the pen is built
                        // from it. The outline pen is therefore gray, and the stored value changes
                        // as well.
                        Properties.Settings.Default.NstRptLineColor = Color.Gray;
                        // The gray pen draws parts with no outside shape and the sheet outline;
                        // the light gray pen below draws parts that have one.
                        Pen tTPath = new Pen(Properties.Settings.Default.NstRptLineColor, (float)Properties.Settings.Default.NstRptLineWidth);
                        tTPath.StartCap = LineCap.Round;
                        tTPath.DashStyle = DashStyle.Solid;

                        Color aColor = Color.LightGray;
                        Pen tBPath = new Pen(aColor, (float)Properties.Settings.Default.NstRptLineWidth);
                        tBPath.StartCap = LineCap.Round;
                        tBPath.DashStyle = DashStyle.Solid;

                        // With printMag at 1, DrawPath passes 0.5 to ToLines for the parts drawn
                        // below.
                        printMag = 1;

                        // Width and height are truncated to whole pixels. The transparent clear
                        // keeps the page visible behind the drawing.
                        Bitmap backMap = new Bitmap((int)currSheet.Width, (int)currSheet.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        Graphics newback = Graphics.FromImage(backMap);
                        newback.Clear(Color.FromArgb(0, Color.White));

                        //Scale based on page layout
                        float bWidth = backMap.Width;
                        float bHeight = backMap.Height;

                        // Fits the image to the box: scale so its width equals the box width, and
                        // if it is then too tall, scale again so its height equals the box height.
                        // Example: a 2440 by 1220 sheet in a 400 by 300 box becomes 400 by 200,
                        // which fits.
                        bHeight *= backWidth / bWidth;
                        bWidth *= backWidth / bWidth;
                        if (bHeight > backHeight)
                        {
                            bWidth *= backHeight / bHeight;
                            bHeight *= backHeight / bHeight;
                        }
                        // Ratio of printed size to bitmap size, about 0.164 in that example. Label
                        // font sizes are divided by it so they keep a set size after scaling.
                        float ODtoID = bWidth / backMap.Width;

                        //Print Nested Parts.
                        int PartCount = 0;
                        // Counts the parts so the progress total can include one step per part.
                        foreach (Entity unusedEntity in currEntities)
                        {
                            PartCount++;
                        }
                        int back = 0;
                        foreach (Entity eago in currEntities)
                        {
                            // Progress here covers the layout rows plus this sheet's parts.
                            parent.ReportProgress(100 * (completed + back) / (total + PartCount), string.Format(Resources.Strings.PrintPageLabel, currSheetNum));
                            if (eago.OutsideShape == null)
                            {
                                // mag 1 and zero vectors draw each part in raw sheet coordinates
                                // straight into the bitmap.
                                PrintEntity(newback, eago, 1, backTranslations, Vector2D.Zero, tTPath, false);
                            }
                            else
                            {
                                PrintEntity(newback, eago, 1, backTranslations, Vector2D.Zero, tBPath, false);
                            }
                            back++;
                        }

                        //Printing part filenames
                        if (Properties.Settings.Default.NstRptShowPartFilenames)
                        {
                            // A part gets a label only if it has a filename property and a
                            // bounding box both wider and taller than 1 unit.
                            foreach (Entity part in currEntities)
                            {
                                //Try to get the filename if it has one.
                                string filelabel = part.PropertyGetValIfExist("FILENAME", false).ToString();
                                if (!string.IsNullOrEmpty(filelabel) && part.Bounds.Width > 1 && part.Bounds.Height > 1)
                                {
                                    // Temporarily flips the y axis so that y maps to bitmap height
                                    // minus y; the text then reads upright once the whole bitmap
                                    // is flipped at the end. The two calls after DrawString undo
                                    // this in reverse order.
                                    newback.ScaleTransform(1, -1);
                                    newback.TranslateTransform(0, -backMap.Height);
                                    filelabel = Path.GetFileNameWithoutExtension(filelabel);
                                    //Figure out where in the part to print the note on the part. Part should have enough free space that it doesn't overlap too much.
                                    //Also, part needs to have a decent sized bounding box or else the filename won't print right at all.
                                    double minDimension = (part.Bounds.Width < part.Bounds.Height) ? part.Bounds.Width : part.Bounds.Height;
                                    // Font size is the smaller of half the part's shorter side,
                                    // truncated, and 12 points scaled into bitmap units, but never
                                    // below 1. Example: with a ratio of 0.164 the cap is about 73,
                                    // so a 100 by 40 part gets 20.
                                    float fontSize = Math.Min((int)(minDimension / 2), 12.0f / ODtoID);
                                    if (fontSize < 1)
                                    {
                                        fontSize = 1;
                                    }
                                    // Labels use the default system font family at the size chosen
                                    // above.
                                    Font nameFont = new Font(SystemFonts.DefaultFont.FontFamily, fontSize, FontStyle.Regular, GraphicsUnit.Point);
                                    // The box's top is the bitmap height minus YMax, so that under
                                    // the flipped axis it covers the part's own y range.
                                    RectangleF drawingRectangle = new RectangleF((float)part.Bounds.XMin, backMap.Height - (float)part.Bounds.YMax, (float)part.Bounds.Width, (float)part.Bounds.Height);
                                    StringFormat format = new StringFormat(StringFormatFlags.NoClip);
                                    format.Alignment = StringAlignment.Center;
                                    format.LineAlignment = StringAlignment.Center;
                                    // Parts taller than wide get vertical text. A label longer
                                    // than the available side is shrunk in proportion, but not
                                    // below 5 points scaled into bitmap units.
                                    if (drawingRectangle.Width < drawingRectangle.Height)
                                    {
                                        format.FormatFlags |= StringFormatFlags.DirectionVertical | StringFormatFlags.DirectionRightToLeft;
                                        // Measured with the vertical flags, so Height is the
                                        // label's length along the part.
                                        SizeF stringsize = newback.MeasureString(filelabel, nameFont, new PointF(drawingRectangle.X, drawingRectangle.Y), format);
                                        if (stringsize.Height > drawingRectangle.Height)
                                        {
                                            nameFont = new Font(nameFont.FontFamily, Math.Max(nameFont.SizeInPoints * (drawingRectangle.Height / stringsize.Height), 5.0f / ODtoID), FontStyle.Regular, GraphicsUnit.Point);
                                        }
                                    }
                                    else
                                    {
                                        SizeF stringsize = newback.MeasureString(filelabel, nameFont);
                                        if (stringsize.Width > drawingRectangle.Width)
                                        {
                                            nameFont = new Font(nameFont.FontFamily, Math.Max(nameFont.SizeInPoints * (drawingRectangle.Width / stringsize.Width), 5.0f / ODtoID), FontStyle.Regular, GraphicsUnit.Point);
                                        }
                                    }
                                    // NoClip lets a label run past the part's box instead of being
                                    // cut off.
                                    newback.DrawString(filelabel, nameFont, Brushes.Black, drawingRectangle, format);
                                    newback.TranslateTransform(0, backMap.Height);
                                    newback.ScaleTransform(1, -1);
                                }
                            }
                        }

                        //Reset for the next page
                        completed += back;
                        // Parts are added to both counters, so the rows after this one keep a
                        // consistent percentage.
                        total += PartCount;

                        // Centers the scaled image in the box, and each half of the leftover space
                        // is truncated to a whole unit. In the example, (300 minus 200) over 2
                        // shifts the image down by 50.
                        ArtGeometry.Vector2D offset = new ArtGeometry.Vector2D((int)((backWidth - bWidth) / 2), (int)((backHeight - bHeight) / 2));
                        System.Drawing.Drawing2D.GraphicsPath p1 = new System.Drawing.Drawing2D.GraphicsPath();
                        //Outline the sheet shape.
                        IList<double[]> wslist = currSheet.GetSheetShape();
                        // temp holds the previous point: each point after the first adds a line
                        // from it, and the final line closes the outline back to the first point.
                        double[] temp = null;
                        foreach (double[] arr in wslist)
                        {
                            if (temp != null)
                            {
                                p1.AddLine((float)temp[0], (float)temp[1], (float)arr[0], (float)arr[1]);
                            }
                            temp = arr;
                        }
                        p1.AddLine((float)temp[0], (float)temp[1], (float)wslist[0][0], (float)wslist[0][1]);
                        newback.DrawPath(tTPath, p1);

                        //Rotate the image for x export
                        backMap.RotateFlip(RotateFlipType.Rotate180FlipX);

                        // The Rotate180FlipX call above is a vertical flip, turning the sheet's
                        // y-up coordinates into image rows. The image is then drawn at the row
                        // position plus the centering offset, scaled to the fitted size.
                        parameters.GetGraphics().DrawImage(backMap, System.Convert.ToInt32(currRow["LeftPosition"].ToString()) + (int)offset.X, System.Convert.ToInt32(currRow["TopPosition"].ToString()) + (int)offset.Y, bWidth, bHeight);

                        // The bitmap and its Graphics are released once the image has been drawn
                        // onto the page.
                        newback.Dispose();
                        backMap.Dispose();
                    }
                    else if (currRow["KindTag"].ToString().ToLower().StartsWith("barcode"))
                    {
                        // Barcode tags have the form barcode-symbology-field. Splitting into at
                        // most three parts keeps any further hyphens inside the field name, and
                        // tags with fewer parts draw nothing.
                        string[] refInfo = currRow["KindTag"].ToString().Split(new char[] { '-' }, 3);

                        if (refInfo.Length >= 3)
                        {
                            // The encoded text is the same field text that ReportText gives
                            // dynamic text rows.
                            string customText = ReportText(refInfo[2], dat);
                            // Enum.Parse is outside the try, so an unknown symbology name ends the
                            // whole worker run. FinishedPrinting then shows the error, and the
                            // rows after this one are not drawn.
                            BarcodeSymbology barcodeType = (BarcodeSymbology)Enum.Parse(typeof(BarcodeSymbology), refInfo[1], true);

                            // Any failure while building or drawing the barcode is swallowed, so
                            // that row stays blank and the other rows still print.
                            try
                            {
                                Image barcode = BarcodeDrawFactory.GetSymbology(barcodeType).Draw(customText,
                                    (int)(Convert.ToInt32(currRow["Height"]) * 0.8),
                                    Convert.ToInt32(currRow["Height"]),
                                    (int)(Convert.ToInt32(currRow["Width"]) * 0.8),
                                    Convert.ToInt32(currRow["Width"])); // yes they're backwards, no you're not crazy
                                parameters.GetGraphics().DrawImage(barcode,
                                    Convert.ToInt32(currRow["LeftPosition"]),
                                    Convert.ToInt32(currRow["TopPosition"]),
                                    Convert.ToInt32(currRow["Width"]),
                                    Convert.ToInt32(currRow["Height"]));
                            }
                            catch
                            {
                                // do nothing
                            }
                        }
                    }
                    else
                    {
                        // Images are first read as base64 data from ReferenceInfo. If that fails,
                        // KindTag is tried as a file path, and if that fails too nothing is drawn.
                        // The streams stay open until DrawImage finishes, which Image.FromStream
                        // needs.
                        try
                        {
                            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(currRow["ReferenceInfo"].ToString())))
                            using (BufferedStream buffer = new BufferedStream(stream))
                                parameters.GetGraphics().DrawImage(Image.FromStream(buffer),
                                    Convert.ToInt32(currRow["LeftPosition"]),
                                    Convert.ToInt32(currRow["TopPosition"]),
                                    Convert.ToInt32(currRow["Width"]),
                                    Convert.ToInt32(currRow["Height"]));
                        }
                        catch
                        {
                            // wasn't a base 64 string ... is it a path?
                            try
                            {
                                parameters.GetGraphics().DrawImage(Image.FromFile(currRow["KindTag"].ToString()),
                                    Convert.ToInt32(currRow["LeftPosition"]),
                                    Convert.ToInt32(currRow["TopPosition"]),
                                    Convert.ToInt32(currRow["Width"]),
                                    Convert.ToInt32(currRow["Height"]));
                            }
                            catch
                            {
                                // do nothing
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepare the report for printing
        /// </summary>
        /// <param name="e"></param>
        /// <param name="gr"></param>
        private void SomePages(PrintPageEventArgs e, Graphics gr)
        {
            // The list is built only on the first page of a job. It holds every sheet number from
            // FromPage to ToPage that exists as a worksheet, in ascending order. Example: pages 1
            // to 5 with worksheets 2, 4 and 7 give the queue 2, 4.
            if (currSheets == null)
            {
                currSheets = new List<int>();

                for (int i = PrinterSettings.FromPage; i <= PrinterSettings.ToPage; i++)
                {
                    //check if this sheet is one we have
                    if (Globals.GetWorkSheets().Contains(i))
                        currSheets.Add(i);
                }
            }

            // On each page the current sheet number, entities and material are reloaded from the
            // queue head, which OnPrintPage removes after printing.
            if (currSheets.Count > 0)
            {
                currEntities = database.EntitiesOnSheetNumber(currSheets[0]);
                currSheet = Globals.GetWorkSheetMaterial(currSheets[0]);
                currSheetNum = currSheets[0];
            }
        }

        /// <summary>
        /// Set current sheet
        /// </summary>
        /// <param name="e"></param>
        /// <param name="gr"></param>
        private void CurrentPage(PrintPageEventArgs e, Graphics gr)
        {
            // Single-sheet job for the worksheet currently open. All state is set once, because
            // there is only one page.
            if (currSheets == null)
            {
                currSheets = new List<int>();
                currEntities = database.EntitiesOnSheetNumber(Globals.WorkSheet);
                currSheet = Globals.GetWorkSheetMaterial(Globals.WorkSheet);
                currSheetNum = Globals.WorkSheet;
                currSheets.Add(currSheetNum);
            }
        }

        /// <summary>
        /// Prepare the report for printing
        /// </summary>
        /// <param name="e"></param>
        /// <param name="gr"></param>
        private void AllPage(PrintPageEventArgs e, Graphics gr)
        {
            // Queues every worksheet, in the order GetWorkSheets returns them.
            if (currSheets == null)
            {
                currSheets = new List<int>();
                currSheets.AddRange(Globals.GetWorkSheets());
            }
            if (currSheets.Count > 0)
            {
                currEntities = database.EntitiesOnSheetNumber(currSheets[0]);
                currSheet = Globals.GetWorkSheetMaterial(currSheets[0]);
                currSheetNum = currSheets[0];
            }
        }

        /// <summary>
        /// Set the current selection to what we'll print
        /// </summary>
        /// <param name="e"></param>
        /// <param name="gr"></param>
        private void SelectionPage(PrintPageEventArgs e, Graphics gr)
        {
            //Special case - print the selection on the current sheet
            if (currSheets == null)
            {
                // Only the selected entities are drawn and costed, using the current worksheet's
                // material and number. The timing pass still uses the cut order of the whole
                // sheet.
                currEntities = database.Selection;
                currSheets = new List<int>();
                currSheet = Globals.GetWorkSheetMaterial(Globals.WorkSheet);
                currSheetNum = Globals.WorkSheet;
                currSheets.Add(currSheetNum);
            }
        }

        /// <summary>
        /// Print the actual shape.
        /// </summary>
        /// <param name="gr">Graphics to draw onto</param>
        /// <param name="ent">Shape to print</param>
        /// <param name="mag">Amount to magify the shape by</param>
        /// <param name="vec">Translate shape by this much</param>
        /// <param name="refPosOnSheet">Reference position (where the shape is on the sheet). Used to shift shape back home</param>
        /// <param name="pen">Pen to draw the shape lines</param>
        private void PrintEntity(Graphics gr, Entity ent, double mag, Vector2D vec, Vector2D refPosOnSheet, Pen pen, bool fill)
        {
            // All contours of the entity go into one path, so each part is drawn or filled with a
            // single call. The calls in SheetGeneratorWala pass false for fill, so parts are
            // outlined.
            GraphicsPath p2 = new GraphicsPath();
            PrintOpenContour(ent, mag, vec, refPosOnSheet, pen, fill, ref p2);
            // Alternate fill mode leaves nested contours such as holes empty when the path is
            // filled.
            p2.FillMode = FillMode.Alternate;
            if (!fill)
                gr.DrawPath(pen, p2);
            else
                gr.FillPath(pen.Brush, p2);
        }

        /// <summary>
        /// Recursively print the blocks.
        /// </summary>
        /// <param name="contour"></param>
        /// <param name="mag"></param>
        /// <param name="vec"></param>
        /// <param name="refPosOnSheet"></param>
        /// <param name="pen"></param>
        /// <param name="g1"></param>
        private void PrintOpenContour(Entity contour, double mag, Vector2D vec, Vector2D refPosOnSheet, Pen pen, bool fill, ref GraphicsPath g1)
        {
            // Get the draw path & the controur that was clicked
            OpenContour outer = contour as OpenContour;
            // Dispatch is by type, in order: open contour, closed shape, complex shape. Any other
            // entity adds nothing to the path.
            if (outer != null)
            {
                //Don't print it if it's in an invisible layer
                if (!database.LayerSet[contour.Layer].Visible)
                    return;

                // Only the segments are added here. The pen and fill arguments are handed down the
                // recursion without being used.
                DrawPath(ref g1, contour.Segments, mag, vec, refPosOnSheet);

                return;
            }

            // A closed shape's own layer controls only its outline. Its holes and open contours
            // are still drawn when their own layers are visible.
            ClosedShape shape = contour as ClosedShape;
            if (shape != null)
            {
                // Print the outer profile
                if (database.LayerSet[shape.Layer].Visible)
                    DrawPath(ref g1, contour.Segments, mag, vec, refPosOnSheet);

                // draw the holes
                foreach (ClosedShape hole in (shape).Holes)
                {
                    // Hidden holes are skipped here, and the recursive call checks the layer
                    // again.
                    if (!database.LayerSet[hole.Layer].Visible)
                        continue;

                    PrintOpenContour(hole, mag, vec, refPosOnSheet, pen, fill, ref g1);
                }
                //Print the open blocks included in THIS contour
                foreach (Entity open in shape.OpenContours)
                {
                    if (database.LayerSet[open.Layer].Visible)
                        PrintOpenContour(open, mag, vec, refPosOnSheet, pen, fill, ref g1);
                }
                return;
            }

            //Print component shapes
            IComplexShape complex = contour as IComplexShape;
            // Components recurse, so nested complex shapes are flattened into the same path.
            if (complex != null)
            {
                foreach (Entity bo in complex.ComponentShapes)
                {
                    if (database.LayerSet[bo.Layer].Visible)
                        PrintOpenContour(bo, mag, vec, refPosOnSheet, pen, fill, ref g1);
                }
            }

        }

        /// <summary>
        /// Print a toolpath.
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="thePath"></param>
        /// <param name="mag"></param>
        /// <param name="vec"></param>
        /// <param name="refPosOnSheet"></param>
        /// <param name="pen"></param>
        private void PrintToolPath(Graphics gr, ToolPath thePath, double mag, Vector2D vec, Vector2D refPosOnSheet, Pen pen)
        {
            // The main path, lead-in and lead-out become separate figures in one path, drawn with
            // a single call.
            GraphicsPath p1 = new GraphicsPath();

            DrawPath(ref p1, thePath, mag, vec, refPosOnSheet);
            // Print the leadin and leadout
            ClosedToolPath toolpath = thePath as ClosedToolPath;
            if (toolpath != null)
            {
                IList<DSegment2D> leadIn = toolpath.LeadinSegments;
                if (leadIn != null)
                    DrawPath(ref p1, leadIn, mag, vec, refPosOnSheet);

                IList<DSegment2D> leadOut = toolpath.LeadoutSegments;
                if (leadOut != null)
                    DrawPath(ref p1, leadOut, mag, vec, refPosOnSheet);
            }

            gr.DrawPath(pen, p1);
        }

        /// <summary>
        /// Draw a path into the given graphics object.
        /// This method makes sure lines are contiguous; ClosedToolPath scalloping (and probably other transformations of ClosedToolPath) can produce discontiguous line segments, which caused the example
        /// line in the print preview to disappear.  
        /// 
        /// Print equivalent of ToolshopForm.DrawPath.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="segments"></param>
        /// <param name="mag"></param>
        /// <param name="offset"></param>
        /// <param name="scale"></param>
        private void DrawPath(ref GraphicsPath path, IList<DSegment2D> segments, double mag, Vector2D offset, Vector2D scale)
        {
            //See ToolshopForm.DrawPath
            List<PointF> pts = new List<PointF>();
            // ToLines receives half of printMag and pi/20. The point list takes the first line's
            // start and then every line's end, so consecutive lines are joined even when a segment
            // starts away from the previous end.
            foreach (DLine2D line in ArtGeometry.Methods.ToLines(segments, printMag / 2, Math.PI / 20))
            {
                // Each point becomes (p minus offset) times mag plus scale. Example: p at (10, 5)
                // with offset (2, 1), mag 2 and scale (100, 50) gives (116, 58).
                float x = (float)((line.P2.X - offset.X) * mag + scale.X);
                float y = (float)((line.P2.Y - offset.Y) * mag + scale.Y);
                if (pts.Count == 0)
                {
                    float x0 = (float)((line.P1.X - offset.X) * mag + scale.X);
                    float y0 = (float)((line.P1.Y - offset.Y) * mag + scale.Y);
                    pts.Add(new PointF(x0, y0));
                }
                pts.Add(new PointF(x, y));
            }
            // Each call starts a new figure, so separate contours in one path are not joined to
            // one another.
            path.StartFigure();
            path.AddLines(pts.ToArray());
        }

        /// <summary>
        /// Set per-caller used parameters
        /// </summary>
        /// <param name="caller"></param>
        /// <param name="settings"></param>
        /// <param name="pView"></param>
        /// <param name="type"></param>
        private void SetSourceParameters(FormMain caller, PrintingSettings settings, PrintPreviewDialog pView, PrintMode type)
        {
            parent = caller;
            printSettings = settings;
            preview = pView;
            printMode = type;

            // A fresh PrinterSettings reflects the system default printer and its page settings;
            // it is the fallback for each value that was not saved.
            PrinterSettings get = new PrinterSettings();

            //Check that all of the settings work; if they don't, reset them to the default.
            if (Properties.Settings.Default.NstRptMargins != null)
            {
                // Saved margins are used when present. Otherwise zero margins are tried, and the
                // saved value is cleared if that throws.
                DefaultPageSettings.Margins = Properties.Settings.Default.NstRptMargins;
            }
            else
            {
                try { DefaultPageSettings.Margins = new Margins(0, 0, 0, 0); }
                catch (Exception) { Properties.Settings.Default.NstRptMargins = null; }
            }

            // Paper size, printer name and paper source follow the same pattern. The saved choice
            // is used when present, otherwise the default printer's value. If reading the default
            // throws, the saved choice is cleared, or an empty printer name is used.
            if (printSettings.PrintSize != null)
            {
                DefaultPageSettings.PaperSize = printSettings.PrintSize;
            }
            else
            {
                try { DefaultPageSettings.PaperSize = get.DefaultPageSettings.PaperSize; }
                catch (Exception) { printSettings.PrintSize = null; }
            }

            // Orientation is always taken from the settings, with no fallback.
            DefaultPageSettings.Landscape = printSettings.PrintLandscape;

            if (printSettings.PrinterName != null && printSettings.PrinterName.Length > 0)
            {
                PrinterSettings.PrinterName = printSettings.PrinterName;
            }
            else
            {
                try { PrinterSettings.PrinterName = get.PrinterName; }
                catch (Exception) { PrinterSettings.PrinterName = string.Empty; }
            }

            if (printSettings.PrintSource != null)
            {
                DefaultPageSettings.PaperSource = printSettings.PrintSource;
            }
            else
            {
                try { DefaultPageSettings.PaperSource = get.DefaultPageSettings.PaperSource; }
                catch (Exception) { printSettings.PrintSource = null; }
            }
        }

        /// <summary>
        /// Return the bounds of the measured string.
        /// </summary>
        /// <param name="gr"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <returns></returns>
        public static RectangleF MeasureStringBounds(Graphics gr, string txt, Font fnt)
        {
            // Make a modifiable StringFormat object.
            StringFormat string_format = new StringFormat();

            // Create a RectangleF to hold the sizes as we go along.
            RectangleF layout_rect = new RectangleF(0, 0, 1000, 1000);

            // Make an array of character ranges.
            CharacterRange[] ranges = new CharacterRange[]
                {
                    // Measure the whole string.
                    new CharacterRange(0, txt.Length)
                };

            // Create an array to hold regions returned by
            // the StringFormat's MeasureCharacterRanges method.
            Region[] regions = new Region[1];

            // Put the ranges into the format.
            string_format.SetMeasurableCharacterRanges(ranges);

            // Get the region.
            regions = gr.MeasureCharacterRanges(txt, fnt, layout_rect, string_format);

            // Get its bounds.
            layout_rect = regions[0].GetBounds(gr);
            // Measures the whole string as one character range inside a 1000 by 1000 layout box,
            // so text beyond that box wraps or is cut off. It returns the region's bounds grown by
            // 1 in both width and height.
            return new RectangleF(layout_rect.X, layout_rect.Y, layout_rect.Width + 1, layout_rect.Height + 1);
        }

        /// <summary>
        /// Do initial pass thru the data and get the Time Summary info ready to print into the report
        /// </summary>
        /// <param name="aBackgroundWorker">worker to report progress to</param>
        /// <param name="total">number of cut steps</param>
        /// <param name="completed">number of processed cut steps</param>
        private WorkTimeLog SortAndProcessCutOrder(BackgroundWorker aBackgroundWorker, ref int total, ref int completed)
        {
            // Replays the current sheet's cut order to estimate distances and times, collected per
            // tool number.
            WorkTimeLog timer = new WorkTimeLog();

            // running totals
            double grandTotalTime = 0;
            double grandTotalXYMove = 0;

            DPoint3D lastPoint = new DPoint3D(0, 0, 0);

            // Lift and change times are converted from seconds to minutes. The other terms are
            // distance divided by a speed, and the grand total becomes Duration through
            // FromMinutes, so all terms are summed as minutes.
            double toolLiftTime = TimeSpan.FromSeconds(Globals.CostToolLiftTime).TotalMinutes;
            double toolChangeTime = TimeSpan.FromSeconds(Globals.CostToolChangeTime).TotalMinutes;
            double correctionFactor = Globals.CostCutTimeCorrectionFactor;
            double travellingSpeed = Globals.DefaultTravellingSpeed;
            double zRapidSpeed = Globals.DefaultZRapidSpeed;
            // Uses currSheetNum, which the range helpers set before the page started.
            double thickness = Globals.GetWorkSheetMaterial(currSheetNum).Thickness;
            Type feedRateType = typeof(double?);

            List<KeyValuePair<Entity, int>> cutOrder = new List<KeyValuePair<Entity, int>>(database.CutOrderOfSheet(currSheetNum));
            // The cut order is turned into steps, each with a tool number, a tool and lists of
            // path segments; all geometry below comes from these steps.
            IList<AnnotatedGeometricData> cutList = ArtManagedLibrary.MachineOutput.SortAndProcessCutOrder(cutOrder, currSheetNum);

            Dictionary<int, Reading> sortedTimings = new Dictionary<int, Reading>();

            // -1 means no step has been seen yet, so the first step sets the tool without charging
            // a change.
            int lastToolNumber = -1;

            // total and completed are the caller's progress counters; after the loop, completed
            // equals total.
            total = cutList.Count;
            // One tool change is charged up front, then one more whenever consecutive steps use
            // different tools. Example: tools 1, 1, 2, 1 give three changes.
            grandTotalTime += toolChangeTime;

            // the main draw loop
            for (completed = 0; completed < total; completed++)
            {
                aBackgroundWorker.ReportProgress(100 * completed / total, string.Format(Resources.Strings.PrintPageLabel, currSheetNum));
                AnnotatedGeometricData data = cutList[completed];

                int toolUsed = data.ToolNumber;
                if (lastToolNumber == -1)
                    lastToolNumber = toolUsed;
                else if (lastToolNumber != toolUsed)
                {
                    grandTotalTime += toolChangeTime;
                    lastToolNumber = toolUsed;
                }
                // Each tool gets one Reading, created at its first step, which collects that
                // tool's step count, distances and times.
                if (!sortedTimings.ContainsKey(toolUsed))
                    sortedTimings.Add(toolUsed, new Reading());

                // Figure out how long it takes to get to the start point of this data
                // start is set to the startpoint of the first segment
                // Start the entire process at (0, 0, 0)
                DPoint2D start = null;
                // Start is the first point of the first non-empty path list.
                for (int i = 0; i < data.Path.Count; i++)
                {
                    if (data.Path[i].Count != 0)
                    {
                        start = data.Path[i][0].P1;
                        break;
                    }
                }
                // A step with no segments at all is skipped, even though its tool change and
                // Reading were already recorded.
                if (start == null)
                    continue;

                Reading timing = sortedTimings[toolUsed];

                // Get the toolpathing displacement time
                if ((lastPoint.X != start.X) || (lastPoint.Y != start.Y))
                {
                    // Rapid move from the previous step's end, or from the origin for the first
                    // step, at travelling speed. The distance goes into the third value and the
                    // time into the fourth. Example: 100 units at speed 5000 adds 0.02.
                    double toolpathDisplacement = DPoint2D.Distance(
                        new DPoint2D(lastPoint.X, lastPoint.Y),
                        new DPoint2D(start.X, start.Y));
                    double thisPointTime = toolpathDisplacement / travellingSpeed;
                    grandTotalTime += thisPointTime;
                    timing.SetThirdValue(timing.GetThirdValue() + toolpathDisplacement);
                    timing.SetFourthValue(timing.GetFourthValue() + thisPointTime);
                }

                // Add in time for the shapeout
                timing.SetTimestamp(timing.GetTimestamp() + 1);
                // The timestamp count grows by one for the step plus one for each retract found
                // inside it.
                GenerateCostForSegments(data, thickness, SettingsData.Globals.ToolpathingTolerance,
                    SettingsData.Globals.DefaultPlungeStartHeight, SettingsData.Globals.DefaultTravellingHeight, out double xyDistance, out double toolpathDisplacementDistance, out int numShapes, 
                    out double zDistanceDown, out double zDistanceUp);
                timing.SetTimestamp(timing.GetTimestamp() + numShapes);
                // The first value and the grand total both include plunge distance as well as XY
                // cutting distance.
                timing.SetFirstValue(timing.GetFirstValue() + xyDistance);
                timing.SetFirstValue(timing.GetFirstValue() + zDistanceDown);
                grandTotalXYMove += xyDistance;
                grandTotalXYMove += zDistanceDown;

                // Feed time is XY distance over the XY feed rate plus plunge distance over the Z
                // feed rate. A missing XY rate adds no XY time, and a missing Z rate charges the
                // fixed tool lift time instead. Example: 300 units at 1500 adds 0.2.
                double? xyFeedRate = (double?)ToolParameter.GetPropertyValue(data.Tool, ToolParameter.XYFeedRate.Name, feedRateType);
                if (xyFeedRate != null)
                {
                    var timeStamp = xyDistance / (double)xyFeedRate.Value;
                    timing.SetSecondValue(timing.GetSecondValue() + timeStamp);
                    grandTotalTime += timeStamp;
                }

                double? feedrate = (double?)ToolParameter.GetPropertyValue(data.Tool, ToolParameter.ZFeedRate.Name, feedRateType);
                if (feedrate != null)
                {
                    var timeStamp = zDistanceDown / (double)feedrate.Value;
                    timing.SetSecondValue(timing.GetSecondValue() + timeStamp);
                    grandTotalTime += timeStamp;
                }
                else
                {
                    timing.SetSecondValue(timing.GetSecondValue() + toolLiftTime);
                    grandTotalTime += toolLiftTime;
                }

                // Travel between retracts inside the step goes at travelling speed, and the rise
                // to travel height at Z rapid speed; both add to the third and fourth values.
                if (toolpathDisplacementDistance > 0)
                {
                    var displacementTime = toolpathDisplacementDistance / travellingSpeed;
                    grandTotalTime += displacementTime;
                    timing.SetThirdValue(timing.GetThirdValue() + toolpathDisplacementDistance);
                    timing.SetFourthValue(timing.GetFourthValue() + displacementTime);
                }

                //Move the z axis up to the travelling height
                if (zDistanceUp > 0)
                {
                    var extraUpwardTime = zDistanceUp / zRapidSpeed;
                    grandTotalTime += extraUpwardTime;
                    timing.SetThirdValue(timing.GetThirdValue() + zDistanceUp);
                    timing.SetFourthValue(timing.GetFourthValue() + extraUpwardTime);
                }

                // Go to end point
                DPoint2D end = null;
                // End is the last point of the last non-empty path list; one exists because the
                // step was not skipped.
                for (int i = data.Path.Count - 1; i >= 0; i--)
                {
                    if (data.Path[i].Count != 0)
                    {
                        end = data.Path[i][data.Path[i].Count - 1].P2;
                        break;
                    }
                }
                // Z is reset to 0, because only the XY part is used for the next rapid move.
                lastPoint = new DPoint3D(end.X, end.Y, 0);

            }    // done loop through each point and sheet

            // Move back to (0,0)
            if ((lastPoint.X != 0) || (lastPoint.Y != 0))
            {
                // The return to the origin is charged to the tool of the last step.
                double toolpathDisplacement = DPoint2D.Distance(
                    new DPoint2D(lastPoint.X, lastPoint.Y),
                    new DPoint2D(0, 0));
                double thisPointTime = toolpathDisplacement / travellingSpeed;
                grandTotalTime += thisPointTime;
                // The key exists because every step adds its tool's Reading before any step can be
                // skipped.
                Reading lastTiming = sortedTimings[lastToolNumber];
                lastTiming.SetThirdValue(lastTiming.GetThirdValue() + toolpathDisplacement);
                lastTiming.SetFourthValue(lastTiming.GetFourthValue() + thisPointTime);
            }

            lastPoint = new DPoint3D(0, 0, 0);

            // The correction factor scales only the grand total, not the per-tool readings.
            grandTotalTime *= correctionFactor;

            if (sortedTimings.Count > 0)
            {
                // Tool names come from the tool changer table. Numbers missing from it stay
                // unmarked and print as unknown tools.
                var x = SettingsData.Toolpathing.ToolChangerType.GetToolChanger();
                foreach (var pair in sortedTimings)
                {
                    var tool = new LayerInfo();
                    if (x.ContainsKey(pair.Key))
                    {
                        tool.Label = x[pair.Key].ToolName;
                        tool.IsMarked = true;
                    }
                    tool.Index = pair.Key;
                    tool.Parent = pair.Value;
                    timer.AddEntry(pair.Key, tool);
                }
            }

            // Amount is the summed XY and plunge distance, and Duration is the corrected total
            // time.
            timer.Amount = grandTotalXYMove;
            timer.Duration = TimeSpan.FromMinutes(grandTotalTime);
            return timer;
        }

        /// <summary>
        /// Generate how long it takes to cut one side of a part at the specified cost.
        /// </summary>
        /// <param name="aData">Part set to cut</param>
        /// <param name="thickness">Sheet thickness</param>
        /// <param name="deltaTarget">Target tolerance</param>
        /// <param name="plungeStartHeight">Height at which plunging starts</param>
        /// <param name="travelRise">Travelling height</param>
        /// <param name="xyDistance">x-y distance of path</param>
        /// <param name="toolpathDisplacementDistance">distance moved between shapes</param>
        /// <param name="numShapes">number of shapes cut</param>
        /// <param name="zDistanceDown">distance moved down on the z axis</param>
        /// <param name="zDistanceUp">distance moved up on the z axis</param>
        private static void GenerateCostForSegments(AnnotatedGeometricData aData, double thickness, double deltaTarget, double plungeStartHeight, double travelRise,
            out double xyDistance, out double toolpathDisplacementDistance, out int numShapes, out double zDistanceDown, out double zDistanceUp)
        {
            var closedAreaPath = aData.Path;
            xyDistance = 0;
            toolpathDisplacementDistance = 0;
            zDistanceDown = 0;
            zDistanceUp = 0;
            numShapes = 0;
            // first marks the very first segment, which has no previous point to compare against.
            bool first = true;

            Vector3D lastPoint = new Vector3D();

            foreach (IList<DSegment2D> currentPath in closedAreaPath)
            {
                if (currentPath.Count == 0)
                    continue;

                foreach (DSegment2D segment in currentPath)
                {
                    // Start of the segment in 3D. Its end is read below, and becomes the previous
                    // point for the next segment.
                    var currentPoint = segment.P13D.ToVector3D();

                    // At the first segment, travel height minus plunge start is added upward, and
                    // plunge start down to the segment's start depth is added downward.
                    if (first)
                    {
                        first = false;
                        zDistanceUp += travelRise - plungeStartHeight;
                        zDistanceDown += plungeStartHeight - currentPoint.Z;
                    }
                    else
                    {
                        // Later segments compare their start with the previous end, and
                        // AddIterationToTotals decides whether a retract happened between them.
                        AddIterationToTotals(deltaTarget, plungeStartHeight, travelRise, lastPoint, currentPoint,
                            ref toolpathDisplacementDistance, ref zDistanceDown, ref zDistanceUp, ref numShapes);
                    }

                    var currentPointTwo = segment.P23D.ToVector3D();
                    var delta = currentPointTwo - currentPoint;
                    // A segment with no XY change is a pure vertical move, counted up or down by
                    // the sign of its Z change. Any other segment adds its 3D length to the XY
                    // distance.
                    if (delta.X == 0 && delta.Y == 0)
                    {
                        if (delta.Z > 0)
                            zDistanceUp += delta.Length;
                        else
                            zDistanceDown += delta.Length;
                    }
                    else
                    {
                        xyDistance += ArtGeometry.Methods.Length3D(segment);
                    }
                    lastPoint = currentPointTwo; // always the last point in linked lists, since second iteration handles first point
                }       // end through each segment in the shape
            }           // end through each open shape (trash can)

            // A final rise from the last point to travel height closes the step. The caller only
            // calls this once the step has a segment, so lastPoint is a real point here.
            zDistanceUp += travelRise - lastPoint.Z;
        }

        /// <summary>
        /// Deal with breaking up one segment into cuts in the XY and Z directions.
        /// </summary>
        /// <param name="maxZDist"></param>
        /// <param name="plungeStartHeight"></param>
        /// <param name="travelRise"></param>
        /// <param name="lastPoint"></param>
        /// <param name="currentPoint"></param>
        /// <param name="toolpathDisplacementDistance"></param>
        /// <param name="zDistanceDown"></param>
        /// <param name="zDistanceUp"></param>
        /// <param name="numShapes"></param>
        private static void AddIterationToTotals(double maxZDist, double plungeStartHeight, double travelRise, Vector3D lastPoint, Vector3D currentPoint,
            ref double toolpathDisplacementDistance, ref double zDistanceDown, ref double zDistanceUp, ref int numShapes)
        {
            var delta = currentPoint - lastPoint;
            // Gaps no longer than maxZDist, which is the toolpathing tolerance the caller passes,
            // count as continuous and add nothing.
            double toolpathDisplacement = delta.Length;
            if (toolpathDisplacement > maxZDist)
            {
                //Remove the z component from the move if its small. This assumes that we're starting and ending the xy move at the same z height.
                var displacementWithout3d = delta.ToVector2D();
                double placementxydisplacment = displacementWithout3d.Length;
                // A gap that is short in XY and mostly vertical is counted as a Z move of its full
                // 3D length.
                if (placementxydisplacment < maxZDist && placementxydisplacment < Math.Abs(delta.Z))
                {
                    if (delta.Z > 0)
                        zDistanceUp += delta.Length;
                    else
                        zDistanceDown += delta.Length;
                }
                else
                {
                    // Any other gap counts as a retract, travel and plunge: a rise from the last
                    // point to travel height if below it, the XY travel, travel height minus
                    // plunge start added upward, and plunge start down to the new depth. Example:
                    // from (0, 0, -5) to (50, 0, -5) with travel height 10 and plunge start 2
                    // gives 23 up, 50 travel and 7 down.
                    ++numShapes;
                    if (lastPoint.Z < travelRise)
                    {
                        zDistanceUp += travelRise - lastPoint.Z;
                    }
                    toolpathDisplacementDistance += placementxydisplacment;
                    zDistanceUp += travelRise - plungeStartHeight;
                    zDistanceDown += plungeStartHeight - currentPoint.Z;
                }
            }
        }
    }
}

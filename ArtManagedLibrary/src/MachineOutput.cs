/*
 * Writes the toolpaths of an art data set as plain-text NC (G-code) files on a background worker,
 * one file per sheet. WriteMachineOutput starts a fresh BackgroundWorker whose DoWork calls
 * WriteMachFile2, which picks the sheets, writes a material header, fetches the cut order and
 * streams the lines produced by GenerateNCCode. The lines come from a pipeline: ExtractOutputData
 * turns cut-order entries into AnnotatedToolpath items, GenerateGeometricData turns those into
 * AnnotatedGeometricData (adding a pre-pierce entry where the strategy asks for one), and SortData
 * regroups them by tool or shape. The per-entry generators then emit rapid, plunge, movement and
 * raise lines, with tool parameter lines between them. Settings are read from static SettingsData
 * members while the run is in progress.
 */
namespace ArtManagedLibrary {
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    using ArtDataSet;

    using ArtGeometry;
    using DataTools;
    using SettingsData;
    using SettingsData.Engraving;
    using SettingsData.Toolpathing;

    /// <summary>
    /// Holds one BackgroundWorker at a time. Handlers subscribed through its events are attached to
    /// each worker only when WriteMachineOutput starts it.
    /// </summary>
    public class MachineOutput : IDisposable {
        /// <summary>
        /// These two delegates collect the subscribers of the ProgressChanged and
        /// RunWorkerCompleted events. A run gets only the handlers present when WriteMachineOutput
        /// is called, so subscribe before calling it.
        /// </summary>
        private ProgressChangedEventHandler progressChanged;
        private RunWorkerCompletedEventHandler runWorkerCompleted;


        private BackgroundWorker backgroundWorker; // To facilitate the use of the background worker
        private ArtTSDataBase dataSet;
        private Form exportDialog;
        /// <summary>
        /// Cleared at the start of each run and filled on the worker thread as each file is opened.
        /// It is therefore complete only after RunWorkerCompleted has fired, and a file that failed
        /// partway through writing is still listed.
        /// </summary>
        private List<string> exportedFilenames = new List<string>();


        // Constructor
        public MachineOutput(ArtTSDataBase dataSet) {
            this.dataSet = dataSet; // Let's get our hands on the dataset
            backgroundWorker = null;
            runWorkerCompleted = null;
            progressChanged = null;
        }

        /// <summary>
        /// The export options dialog goes back to the completion handlers in the result.
        /// </summary>
        public MachineOutput(ArtTSDataBase dataSet, Form exportDialog)
            : this(dataSet) {
            this.exportDialog = exportDialog;
        }

        /// <summary>
        /// Set by the host from the export dialog's preview option.
        /// </summary>
        public bool PreviewOnExport { get; set; }

        /// <summary>
        /// Files written by the last run, one per sheet.
        /// </summary>
        public IList<string> ExportedFilenames {
            // Returns the live list rather than a copy, so a caller holding it sees it cleared and
            // refilled by the next run.
            get { return exportedFilenames; }
        }

        /// <summary>
        /// Releases the worker if there is one and clears the field. A repeated Dispose then does
        /// nothing, and a later WriteMachineOutput still works because it builds a new worker.
        /// </summary>
        public void Dispose() {
            if (backgroundWorker != null) {
                backgroundWorker.Dispose();
                backgroundWorker = null;
            }
        }


        // Attempt to write out our toolpath information as a .mach file
        public void WriteMachineOutput(string cncFileName, ExportModeEnum exportMode) {
            backgroundWorker = new BackgroundWorker();

            // DoWork and the completed and progress handlers are added on every call.
            // A new worker is made each time, so the handlers do not stack up.
            if (backgroundWorker != null) {
                backgroundWorker.DoWork += new DoWorkEventHandler(BackGroundWorker_DoWork);
                if (runWorkerCompleted != null) {
                    backgroundWorker.RunWorkerCompleted += runWorkerCompleted;
                }
                if (progressChanged != null) {
                    backgroundWorker.ProgressChanged += progressChanged;
                }
                backgroundWorker.WorkerReportsProgress = true;

                ExportParameters parameters = new ExportParameters(cncFileName, exportMode);
                // The file name and mode travel to DoWork as the worker argument. RunWorkerAsync
                // returns at once and the export runs on a thread-pool thread.
                backgroundWorker.RunWorkerAsync(parameters);
            }
        }

        /// <summary>
        /// Stores handlers instead of attaching them to a worker. Removing a handler after a run
        /// has started does not detach it from that run's worker.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged {
            add {
                this.progressChanged += value;
            }
            remove {
                this.progressChanged -= value;
            }
        }

        /// <summary>
        /// Same storage rule as ProgressChanged. The completed args' Result carries the
        /// ResultParameters built in DoWork, and an exception escaping WriteMachFile2 arrives in
        /// the args' Error instead.
        /// </summary>
        public event RunWorkerCompletedEventHandler RunWorkerCompleted {
            add {
                this.runWorkerCompleted += value;
            }
            remove {
                this.runWorkerCompleted -= value;
            }
        }


        [Category("Machine Output"), Bindable(true), Description("Incremental radius from previous x,y coordinate (default FALSE)")]
        private void BackGroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            // Runs on the worker thread. The cast relies on the argument type that
            // WriteMachineOutput passes.
            ExportParameters parameters = (ExportParameters)e.Argument;
            e.Result = new ResultParameters(WriteMachFile2(parameters.FileName, parameters.ExportMode), exportDialog);
        }

        // Private function to take care of the actual writing of files
        private bool WriteMachFile2(string cncFileName, ExportModeEnum exportMode) {
            System.IO.StreamWriter outputStream = null;


            Boolean resultOkay = true;
            exportedFilenames.Clear();

            if (dataSet == null) {
                return resultOkay;
            }

            if (resultOkay) {
                IList<KeyValuePair<Entity, int>> cutOrderList = null;
                List<int> sheetsToCut = new List<int>();
                // AllSheets writes every work sheet to its own file. Every other mode writes one
                // file, under the given name, for the current sheet.
                if (exportMode == ExportModeEnum.AllSheets) {
                    sheetsToCut = new List<int>(SettingsData.Globals.GetWorkSheets());
                }
                else {
                    sheetsToCut.Add(SettingsData.Globals.WorkSheet);
                }

                foreach (int sheet in sheetsToCut) {
                    try {
                        // Gives the directory part with a trailing backslash so the per-sheet name
                        // below lands in the same folder. For a bare file name it is empty or
                        // null, and the sheet file then gets a name relative to the current
                        // directory.
                        string folder = Path.GetDirectoryName(cncFileName);
                        if (!string.IsNullOrEmpty(folder) && folder[folder.Length - 1] != '\\') {
                            folder += @"\";
                        }
                        string file = cncFileName;
                        if (exportMode == ExportModeEnum.AllSheets) {
                            // The sheet number goes between the base name and the extension. For
                            // out\part.nc and sheet 3 the file is out\part3.nc.
                            file = folder + Path.GetFileNameWithoutExtension(cncFileName) + sheet.ToString() + Path.GetExtension(cncFileName);
                        }
                        // Creates or overwrites the file. The name is recorded before anything is
                        // written to it.
                        outputStream = new System.IO.StreamWriter(file);
                        exportedFilenames.Add(file);

                        // Generate the header information
                        outputStream.WriteLine("(MATERIAL = " + SettingsData.Globals.CurrentMaterial.Name + ")");
                        outputStream.WriteLine("(GAUGE = " + SettingsData.Globals.CurrentMaterial.Thickness + ")");
                        outputStream.WriteLine("(SHEET LENGTH X WIDTH = " + SettingsData.Globals.CurrentMaterial.Width + " X " + SettingsData.Globals.CurrentMaterial.Height + ")");


                        if (exportMode == ExportModeEnum.SelectionOnly) {
                            // In SelectionOnly mode the selection's cut order is used whatever the
                            // sheet. The sheet loop then runs only once, for the current sheet.
                            cutOrderList = dataSet.CutOrderOfSelection(dataSet.Selection);
                        }
                        else {
                            cutOrderList = dataSet.CutOrderOfSheet(sheet);
                        }

                        // Make adjustments based on whether or not we're exporting a specific layer
                        if (SettingsData.Ordering.OutputSpecificLayers) {
                            // Narrows the chosen list to the configured layers after the mode has
                            // picked it.
                            cutOrderList = dataSet.CutOrderOfLayers(cutOrderList, SettingsData.Ordering.OutputLayerList);
                        }

                        // GenerateNCCode builds and sorts the geometry up front but yields lines
                        // lazily. Errors from the line generators, such as the
                        // InvalidCastException from GenerateMovement, are therefore thrown here
                        // while the file is being written, and land in the catch below.
                        foreach (string s in GenerateNCCode(cutOrderList)) {
                            outputStream.WriteLine(s);
                        }
                    }
                    catch (InvalidCastException ice) {
                        // Shown from the worker thread with no owner window. The sheet's file
                        // keeps whatever was written before the failure.
                        MessageBox.Show(null, ice.Message, "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        resultOkay = false;
                    }
                    finally {
                        // Must close
                        if (outputStream != null) {
                            // Closing flushes the writer. Resetting the field to null keeps the
                            // next sheet's finally from closing this writer again if that sheet
                            // fails before it opens its own.
                            outputStream.Close();
                            outputStream = null;
                        }
                    }
                }

            }

            return resultOkay;

        }

        /// <summary>
        /// Lazily yields one entry per toolpath. A linear, non-cleanup toolpath whose strategy has
        /// pre-piercing gets a pre-pierce entry immediately before its own entry, which is the
        /// order EnsureEssentialPrecedences later checks for.
        /// </summary>
        private static IEnumerable<AnnotatedGeometricData> GenerateGeometricData(IEnumerable<AnnotatedToolpath> data) {
            foreach (AnnotatedToolpath atp in data) {
                // If we find a pre-pierce linear toolpath, we should put some sequencing values to do that
                LinearToolPath ltp = atp.ToolPath as LinearToolPath;

                if (ltp != null && !ltp.IsCleanupPass && ltp.Strategy.HasPrePiercing) {
                    AnnotatedGeometricData agd = new AnnotatedGeometricData();
                    agd.ExternalShapeID = atp.ExternalShapeID;
                    agd.IsExternal = atp.IsExternal;
                    agd.IsPrepiercingToolpath = true;
                    // The pre-pierce data is wrapped as a path list holding a single path, so
                    // GenerateNCCode handles it like any other entry.
                    agd.Path = new IList<DSegment2D>[] { DataTools.Methods.GetPrePiercingData(ltp) };
                    agd.ShapeID = atp.ShapeID;
                    agd.ToolpathingStrategy = ltp.Strategy;
                    yield return agd;
                }

                yield return GetGeometricData(atp);
            }
            yield break;
        }

        /// <summary>
        /// Copies the identifiers and the output path, then records the strategy according to the
        /// toolpath type; MainTool later reads whichever strategy was set. A toolpath that is
        /// neither LinearToolPath nor Engraving throws InvalidOperationException, which
        /// WriteMachFile2 does not catch.
        /// </summary>
        private static AnnotatedGeometricData GetGeometricData(AnnotatedToolpath atp) {
            AnnotatedGeometricData agd = new AnnotatedGeometricData();

            agd.ExternalShapeID = atp.ExternalShapeID;
            agd.IsExternal = atp.IsExternal;
            agd.IsPrepiercingToolpath = false; // This generator deals with exact tool-paths
            agd.Path = DataTools.Methods.GetToolpathOutputData(atp.ToolPath);
            agd.ShapeID = atp.ShapeID;
            agd.ToolpathIndex = atp.ToolpathIndex;
            LinearToolPath ltp = atp.ToolPath as LinearToolPath;
            if (ltp == null) {
                ArtDataSet.Engraving engraving = atp.ToolPath as ArtDataSet.Engraving;
                if (engraving == null) {
                    throw new InvalidOperationException("Unknown Toolpath Type");
                }
                else {
                    agd.EngravingStrategy = engraving.Strategy;
                }
            }
            else {
                agd.ToolpathingStrategy = ltp.Strategy;
            }
            return agd;
        }

        /// <summary>
        /// Starts from one list holding everything and splits each group by tool number or shape,
        /// level by level. The default order begins with CutOrder, which ends the loop at
        /// once, so without an override the data keeps its cut order.
        /// </summary>
        private static IEnumerable<AnnotatedGeometricData> SortData(IEnumerable<AnnotatedGeometricData> data) {
            // This is the default sorted list
            List<List<AnnotatedGeometricData>> separatedLists = new List<List<AnnotatedGeometricData>>();
            // Copying into a List runs the lazy input once, so every later step works on fixed
            // data.
            separatedLists.Add(new List<AnnotatedGeometricData>(data));

            OutputOrderingEnum[] orderingPreferences = null;
            if (SettingsData.Ordering.OverrideCutOrder) {
                orderingPreferences = SettingsData.Ordering.OuputOrderingPreferences;
            }
            else {
                orderingPreferences = new OutputOrderingEnum[] { OutputOrderingEnum.CutOrder, OutputOrderingEnum.ToolNumber, OutputOrderingEnum.ShapeNumber };
            }
            // Each level refines the groups made by the levels before it. A preference other than
            // ToolNumber, ShapeNumber or CutOrder leaves the groups unchanged.
            for (int currentHierarchyLevel = 0; currentHierarchyLevel < orderingPreferences.Length; currentHierarchyLevel++) {
                // Ordering by cut order ends the sorting
                if (orderingPreferences[currentHierarchyLevel] == OutputOrderingEnum.CutOrder) {
                    break;
                }

                switch (orderingPreferences[currentHierarchyLevel]) {
                    case OutputOrderingEnum.ToolNumber:
                    // Walking backwards lets each group be replaced in place by its subgroups
                    // without shifting the groups still to visit. Example: one group [a (tool 2),
                    // b (tool 1), c (tool 2)] with ToolNumberOrdering 1, 2 becomes [b], [a, c].
                    for (int c = separatedLists.Count - 1; c >= 0; c--) {
                        List<AnnotatedGeometricData> currentList = separatedLists[c];
                        separatedLists.RemoveAt(c);
                        separatedLists.InsertRange(c, ToolNumberSort(currentList));
                    }
                    break;

                    case OutputOrderingEnum.ShapeNumber:
                    for (int c = separatedLists.Count - 1; c >= 0; c--) {
                        List<AnnotatedGeometricData> currentList = separatedLists[c];
                        separatedLists.RemoveAt(c);
                        separatedLists.InsertRange(c, ShapeNumberSort(currentList));
                    }
                    break;
                }
            }

            // Flattening keeps the group order and, within each group, the order the sorts left.
            List<AnnotatedGeometricData> newList = new List<AnnotatedGeometricData>();
            foreach (List<AnnotatedGeometricData> l in separatedLists) {
                newList.AddRange(l);
            }
            
            return newList;
        }

        /// <summary>
        /// Splits one group into a subgroup per ShapeID and keeps the entries' relative order
        /// inside each subgroup. A pre-pierce entry and its cut share a ShapeID, so they stay
        /// together.
        /// </summary>
        private static IEnumerable<List<AnnotatedGeometricData>> ShapeNumberSort(List<AnnotatedGeometricData> currentList) {
            // The step starts with a List containing everything.  Then this sorting operation will, on that list, sort the whole list
            // Should be named more appropriately, it doesn't just sort by shape numbers, it sorts by shape number and by order of when
            // features need to take place which, at the moment, only includes the pre-piercing moves.

            List<int> shapeNumbers = new List<int>();
            foreach (AnnotatedGeometricData agd in currentList) {
                shapeNumbers.Add(agd.ShapeID);
            }

            // Removes earlier duplicates and keeps the last occurrence of each ID, so subgroups
            // are ordered by where each shape last appears. Example: IDs 5, 7, 5 become 7, 5. When
            // the 5 at index 0 is removed, the current item shifts down one place, and c-- follows
            // it.
            for (int c = shapeNumbers.Count - 1; c >= 0; c--) {
                for (int d = c - 1; d >= 0; d--) {
                    if (shapeNumbers[c] == shapeNumbers[d]) {
                        shapeNumbers.RemoveAt(d);
                        c--;
                    }
                }
            }

            // This dictionary contains a list of toolpath information organized by their shape number
            Dictionary<int, List<AnnotatedGeometricData>> processedList = new Dictionary<int, List<AnnotatedGeometricData>>();
            foreach (AnnotatedGeometricData agd in currentList) {
                if (!processedList.ContainsKey(agd.ShapeID)) {
                    processedList.Add(agd.ShapeID, new List<AnnotatedGeometricData>());
                }
                processedList[agd.ShapeID].Add(agd);
            }

            // This is the list of toolpaths in order
            List<List<AnnotatedGeometricData>> finalList = new List<List<AnnotatedGeometricData>>();
            // Every ShapeID in the group was listed above, so this loop moves every subgroup into
            // finalList.
            foreach (int i in shapeNumbers) {
                if (processedList.ContainsKey(i)) {
                    finalList.Add(processedList[i]);
                    processedList.Remove(i);
                }
            }

            if (processedList.Count != 0) {
                finalList.AddRange(processedList.Values);
            }

            // Sorts the final list appropriately
            EnsureEssentialPrecedences(finalList);

            return finalList;
        }

        /// <summary>
        /// Groups entries by the tool number of each entry's MainTool, so a pre-pierce entry falls
        /// into its main tool's group, not the pre-piercing tool's. Groups follow
        /// SettingsData.Ordering.ToolNumberOrdering, and tool numbers that list leaves out come
        /// after the listed ones.
        /// </summary>
        private static List<List<AnnotatedGeometricData>> ToolNumberSort(List<AnnotatedGeometricData> currentList) {

            Dictionary<int, List<AnnotatedGeometricData>> processedList = new Dictionary<int, List<AnnotatedGeometricData>>();
            foreach (AnnotatedGeometricData agd in currentList) {
                // If GetPropertyValue yields null, the (int) unboxing throws
                // NullReferenceException. GetToolNumber, by contrast, maps null to -1.
                int currentToolNumber = (int)SettingsData.Toolpathing.ToolParameter.GetPropertyValue(agd.MainTool, ToolParameter.ToolNumber.Name, typeof(int));
                if (!processedList.ContainsKey(currentToolNumber)) {
                    processedList.Add(currentToolNumber, new List<AnnotatedGeometricData>());
                }
                processedList[currentToolNumber].Add(agd);
            }

            List<List<AnnotatedGeometricData>> finalList = new List<List<AnnotatedGeometricData>>();
            foreach (int i in SettingsData.Ordering.ToolNumberOrdering) {
                if (processedList.ContainsKey(i)) {
                    finalList.Add(processedList[i]);
                    processedList.Remove(i);
                }
            }

            if (processedList.Count != 0) {
                finalList.AddRange(processedList.Values);
            }

            EnsureEssentialPrecedences(finalList);

            return finalList;            
        }

        /// <summary>
        /// Checks that each pre-pierce entry has its cut (same ShapeID and ToolpathIndex) later in
        /// the output, looking at its own group after it and then at all later groups. If no such
        /// cut is found, the entry moves directly before the nearest earlier match in its own
        /// group. Failing that, it is moved into a new group of its own, inserted just before its
        /// current group. The method works in place, from the last group and last entry backwards.
        /// </summary>
        private static void EnsureEssentialPrecedences(List<List<AnnotatedGeometricData>> separatedLists) {
            for (int i = separatedLists.Count - 1; i >= 0; i--) {
                for (int j = separatedLists[i].Count - 1; j >= 0; j--) {
                    if (separatedLists[i][j].IsPrepiercingToolpath) {
                        bool placed = false;

                        // Look for the matching toolpath after it in the same list
                        for (int k = j + 1; k < separatedLists[i].Count && !placed; k++) {
                            if (separatedLists[i][k].ShapeID == separatedLists[i][j].ShapeID && separatedLists[i][k].ToolpathIndex == separatedLists[i][j].ToolpathIndex) {
                                placed = true;
                            }
                        }

                        // Look for the matching toolpath in the lists that follow
                        for (int k = i + 1; k < separatedLists.Count && !placed; k++) {
                            for (int l = 0; l < separatedLists[k].Count && !placed; l++) {
                                if (separatedLists[k][l].ShapeID == separatedLists[i][j].ShapeID && separatedLists[k][l].ToolpathIndex == separatedLists[i][j].ToolpathIndex) {
                                    placed = true;
                                }
                            }
                        }                   
                         
                        // Now search for an instance of it earlier, preferrably in the same list
                        for (int k = j - 1; k >= 0 && !placed; k--) {
                            if (separatedLists[i][k].ShapeID == separatedLists[i][j].ShapeID && separatedLists[i][k].ToolpathIndex == separatedLists[i][j].ToolpathIndex) {
                                // Move the current index
                                AnnotatedGeometricData temp = separatedLists[i][j];
                                separatedLists[i].RemoveAt(j);
                                // Inserting at k puts the pre-pierce entry just ahead of its
                                // match, which moves up to k + 1.
                                separatedLists[i].Insert(k, temp);
                                // j++ offsets the loop's j-- so that the entry which shifted into
                                // slot j is still examined.
                                j++;
                                placed = true;
                            }
                        }

                        // If we didn't work that out, search through the lists for earlier members of this area then put it after that one
                        for (int k = i - 1; k >= 0 && !placed; k--) {
                            for (int l = 0; l < separatedLists[k].Count && !placed; l++) {
                                if (separatedLists[k][l].ShapeID == separatedLists[i][j].ShapeID && separatedLists[k][l].ToolpathIndex == separatedLists[i][j].ToolpathIndex) {
                                    AnnotatedGeometricData temp = separatedLists[i][j];
                                    separatedLists[i].RemoveAt(j);
                                    // The new group at index i sits after group k, which holds the
                                    // match, and ahead of the rest of the entry's old group.
                                    separatedLists.Insert(i, new List<AnnotatedGeometricData>());
                                    separatedLists[i].Add(temp);
                                    // The old group has moved to i + 1, and i++ keeps the inner
                                    // loop working on it.
                                    i++;
                                    placed = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries one cut-order entry's toolpath and shape identifiers from ExtractOutputData to
        /// GenerateGeometricData.
        /// </summary>
        private class AnnotatedToolpath {

            private ToolPath toolPath;
            public ToolPath ToolPath {
                [DebuggerStepThrough] get { return toolPath; }
                [DebuggerStepThrough] set { toolPath = value; }
            }
            private int externalShapeID;
            public int ExternalShapeID {
                [DebuggerStepThrough] get { return externalShapeID; }
                [DebuggerStepThrough] set { externalShapeID = value; }
            }

            private bool isExternal;
            public bool IsExternal {
                [DebuggerStepThrough] get { return isExternal; }
                [DebuggerStepThrough] set { isExternal = value; }
            }

            private int shapeID;
            public int ShapeID {
                [DebuggerStepThrough] get { return shapeID; }
                [DebuggerStepThrough] set { shapeID = value; }
            }

            private int toolpathIndex;
            public int ToolpathIndex {
                [DebuggerStepThrough] get { return toolpathIndex; }
                [DebuggerStepThrough] set { toolpathIndex = value; }
            }

        }

        private class Constraint {

            private int earlier;
            public int Earlier {
                get { return earlier; }
                set { earlier = value; }
            }

            private int later;
            public int Later {
                get { return later; }
                set { later = value; }
            }
        }

        /// <summary>
        /// One unit of NC output: a toolpath or a pre-pierce step, with its paths, shape
        /// identifiers and strategy. Linear and pre-pierce entries set the toolpathing strategy,
        /// and engravings set the engraving strategy.
        /// </summary>
        public class AnnotatedGeometricData {

            /// <summary>
            /// Each instance takes the next value of this static counter, so IDs are unique within
            /// the process and keep rising across exports.
            /// </summary>
            static private int counter;
            private int _id;
            public int ID { [DebuggerStepThrough] get { return _id; } }

            private SettingsData.Toolpathing.ToolpathingStrategy toolpathingStrategy;
            public SettingsData.Toolpathing.ToolpathingStrategy ToolpathingStrategy {
                [DebuggerStepThrough] get { return toolpathingStrategy; }
                [DebuggerStepThrough] set { toolpathingStrategy = value; }
            }

            private SettingsData.Engraving.EngravingStrategy engravingStrategy;
            public SettingsData.Engraving.EngravingStrategy EngravingStrategy {
                [DebuggerStepThrough] get { return engravingStrategy; }
                [DebuggerStepThrough] set { engravingStrategy = value; }
            }

            /// <summary>
            /// The outer list holds separate paths, each a list of segments. GenerateNCCode skips
            /// empty paths and treats each non-empty one as its own cut, with its own rapid, plunge
            /// and raise.
            /// </summary>
            private IList<IList<DSegment2D>> path;
            public IList<IList<DSegment2D>> Path {
                [DebuggerStepThrough] get { return path; }
                [DebuggerStepThrough] set { path = value; }
            }


            public AnnotatedGeometricData() {
                this._id = AnnotatedGeometricData.counter++;
            }

            private int externalShapeID;
            public int ExternalShapeID {
                [DebuggerStepThrough] get { return externalShapeID; }
                [DebuggerStepThrough] set { externalShapeID = value; }
            }

            private bool isExternal;
            public bool IsExternal {
                [DebuggerStepThrough] get { return isExternal; }
                [DebuggerStepThrough] set { isExternal = value; }
            }

            private int shapeID;
            public int ShapeID {
                [DebuggerStepThrough] get { return shapeID; }
                [DebuggerStepThrough] set { shapeID = value; }
            }

            private int toolpathIndex;
            public int ToolpathIndex {
                get { return toolpathIndex; }
                set { toolpathIndex = value; }
            }


            private bool isPrepiercingToolpath;
            public bool IsPrepiercingToolpath {
                [DebuggerStepThrough] get { return isPrepiercingToolpath; }
                [DebuggerStepThrough] set { isPrepiercingToolpath = value; }
            }

            /// <summary>
            /// The tool that cuts this entry: the pre-piercing tool for a pre-pierce entry.
            /// </summary>
            public object Tool {
                get { return GetToolObject(this); }
            }

            /// <summary>
            /// Number of the tool that cuts this entry, -1 when it has none.
            /// </summary>
            public int ToolNumber {
                get { return GetToolNumber(Tool); }
            }

            /// <summary>
            /// Uses the toolpathing strategy when it is set, otherwise the engraving strategy; for
            /// a pre-pierce entry this is still the main cutting tool. With neither strategy set,
            /// the engraving branch throws NullReferenceException.
            /// </summary>
            public object MainTool {
                get {
                    if (toolpathingStrategy != null) {
                        return toolpathingStrategy.MainTool;
                    }
                    else {
                        return engravingStrategy.Tool;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the ToolNumber property by reflection and yields tool-select words: "T{n}
        /// (Pre-Pierce)" first for a pre-pierce entry, then "T{n}" for the main tool. Main tool 4
        /// with pre-pierce tool 2 gives "T2 (Pre-Pierce)" then "T4". Because this is an iterator, a
        /// missing property throws only when the result is enumerated.
        /// </summary>
        private static IEnumerable<string> GenerateParameters(AnnotatedGeometricData agd) {
            // Depending on what's been made available in SettingsData, for example RPM, Cutting speed, piercing time, etc., we could do something useful with these
            if (agd.IsPrepiercingToolpath) {
                PropertyInfo toolNumberInfo = agd.ToolpathingStrategy.PrepiercingTool.GetType().GetProperty(ToolParameter.ToolNumber.Name);
                if (toolNumberInfo == null) {
                    throw new InvalidOperationException("There is no Tool Number property defined for the current pre-piercing tool.");
                }
                int toolPrepiercingToolNumberValue = (int)toolNumberInfo.GetGetMethod().Invoke(agd.ToolpathingStrategy.PrepiercingTool, new object[] { });
                yield return String.Format("T{0} (Pre-Pierce)", toolPrepiercingToolNumberValue);
            } // endif


            PropertyInfo toolInfo = agd.MainTool.GetType().GetProperty(ToolParameter.ToolNumber.Name);
            if (toolInfo == null) {
                    throw new InvalidOperationException("There is no Tool Number property defined for the current tool.");
     
            }
            int toolNumberValue = (int)toolInfo.GetGetMethod().Invoke(agd.MainTool, new object[] { });
            yield return String.Format("T{0}", toolNumberValue);
        }

        /// <summary>
        /// A straight feed move to the depth, written with two decimals; the feed word appears only
        /// when a rate is given. Depth -1.5 at 200 gives "G1 Z-1.50 F200".
        /// </summary>
        private static IEnumerable<string> GeneratePlunge(double depth, double? maxPlunge) {
            if (maxPlunge.HasValue) {
                yield return string.Format("G1 Z{0:F2} F{1}", depth, maxPlunge.Value);
            }
            else {
                yield return string.Format("G1 Z{0:F2}", depth);
            }
        }

        /// <summary>
        /// Lifts the tool to one unit above surfaceHeight (0 when null), emits the end-cut lines,
        /// then rapids to the travelling height, or to that same level when no travelling height is
        /// set. With immediateStop the feed lift is skipped. Example: surface 0.5, no travelling
        /// height, no rates and immediateStop false give "G1 Z1.5", then the end-cut lines, then
        /// "G0 Z1.5".
        /// </summary>
        private static IEnumerable<string> GenerateRaiseCutter(double? travellingHeight, double? maxPlunge, double? maxZFeedRate, IEnumerable<string> endCutParameters, double? surfaceHeight, bool immediateStop) {
            double zLevel = (surfaceHeight ?? 0) + 1;
            if (!immediateStop) {
                if (maxPlunge != null) {
                    yield return string.Format("G1 Z{0} F{1}", zLevel, maxPlunge.Value);
                }
                else {
                    yield return string.Format("G1 Z{0}", zLevel);
                }
            }

            if (endCutParameters != null) {
                foreach (string s in endCutParameters) {
                    yield return s;
                }
            }

            if (travellingHeight.HasValue) {
                if (maxZFeedRate.HasValue) {
                    yield return string.Format("G0 Z{0:F2} F{1}", travellingHeight, maxZFeedRate.Value);
                }
                else {
                    yield return string.Format("G0 Z{0:F2}", travellingHeight);
                }
            }
            else {
                if (maxZFeedRate.HasValue) {
                    yield return string.Format("G0 Z{0} F{1}", zLevel, maxZFeedRate.Value);
                }
                else {
                    yield return string.Format("G0 Z{0}", zLevel);
                }
            }
        }

        /// <summary>
        /// Retracts to the travelling height if one is set, rapids in XY to the destination, then
        /// comes down by rapid to the larger of the surface height (0 when null) and 1. A surface
        /// of -2 gives Z1 and a surface of 3 gives Z3, ready for the plunge that follows. Callers
        /// pass the travelling speed as maxXYFeedRate.
        /// </summary>
        private static IEnumerable<string> GenerateRapid(DPoint2D destination, double? maxZFeedRate, double? maxXYFeedRate, double? travellingHeight, double? surfaceHeight, bool immediateStop) {
            if (travellingHeight.HasValue) {
                if (maxZFeedRate.HasValue) {
                    yield return string.Format("G0 Z{0:F2} F{1}", travellingHeight.Value, maxZFeedRate.Value);
                }
                else {
                    yield return string.Format("G0 Z{0:F2}", travellingHeight.Value);
                }
            }

            if (maxXYFeedRate.HasValue) {
                yield return string.Format("G0 X{0:F2} Y{1:F2} F{2}", destination.X, destination.Y, maxXYFeedRate.Value);
            }
            else {
                yield return string.Format("G0 X{0:F2} Y{1:F2}", destination.X, destination.Y);
            }

            if (immediateStop) {
                double zLevel = Math.Max(surfaceHeight ?? 0, 1);
                if (maxZFeedRate.HasValue) {
                    yield return string.Format("G0 Z{0} F{1}", zLevel, maxZFeedRate.Value);
                }
                else {
                    yield return string.Format("G0 Z{0}", zLevel);
                }
            }
            else {
                double zLevel = Math.Max(surfaceHeight ?? 0, 1);
                if (maxZFeedRate.HasValue) {
                    yield return string.Format("G0 Z{0} F{1}", zLevel, maxZFeedRate.Value);
                }
                else {
                    yield return string.Format("G0 Z{0}", zLevel);
                }
            }

        }

        private static IEnumerable<string> GenerateMovement(DSegment2D segment, double? maxPlunge, double? maxXYFeed) {
            // Uses the plunge rate for a segment that drops more in Z than it travels in XY, and
            // the XY rate otherwise; " F<rate>" is written only when the chosen rate exists. XY
            // length 0.5 with Z going from 0 to -2 uses maxPlunge, while XY length 10 with the
            // same drop uses maxXYFeed.
            string speedCase = (
                maxPlunge != null &&
                ArtGeometry.Methods.Length2D(segment) < Math.Abs(segment.Z2 - segment.Z1) ?
                maxPlunge : maxXYFeed).HasValue
                ? string.Concat(" F", (maxPlunge != null &&
                ArtGeometry.Methods.Length2D(segment) < Math.Abs(segment.Z2 - segment.Z1) ?
                maxPlunge : maxXYFeed).Value) : "";

            // Lines, and arcs whose bulge is within PrecisionTolerance of zero, are written as
            // straight G1 moves to the 3D end point.
            if (segment is DLine2D || (segment is DArc2D &&
                Math.Abs(((DArc2D)(segment)).Bulge) < DataTools.Methods.PrecisionTolerance)) {
                DPoint3D p23 = segment.P23D;
                yield return string.Format("G1 X{0:F2} Y{1:F2} Z{2:F2}{3}", p23.X, p23.Y, p23.Z, speedCase);
            }
            else if (segment is DArc2D) {
                DArc2D d2 = (DArc2D)(segment);
                double eX = 0;
                double eY = 0;

                double centreX = 0;
                double centreY = 0;

                double endAngle = d2.EndAngleInRadians;
                double radius = d2.Radius;
                DPoint2D centre = d2.Centre;

                centreX = centre.X;
                centreY = centre.Y;

                // The end point is rebuilt from the centre, radius and end angle rather than read
                // from the segment.
                eX = centreX + Math.Cos(endAngle) * radius;
                eY = centreY + Math.Sin(endAngle) * radius;

                if (d2.IncludedAngleInDegrees > 0) {
                    yield return string.Format("G3 X{0:F2} Y{1:F2} I{2:F2} J{3:F2}{4}", eX, eY, centreX, centreY, speedCase);
                }
                else {
                    yield return string.Format("G2 X{0:F2} Y{1:F2} I{2:F2} J{3:F2}{4}", eX, eY, centreX, centreY, speedCase);
                }
            }
            else {
                // WriteMachFile2 catches this exception type, shows a warning and moves on to the
                // next sheet.
                throw new InvalidCastException("Must be either Line or arc");
            }

        }



        /// <summary>
        /// Emits every path of one entry. Each non-empty path gets travel parameters, a rapid to
        /// its start, start-cut parameters, a plunge, one movement line per segment and a final
        /// raise. A gap larger than checkTolerance between consecutive segments repeats the raise,
        /// travel, rapid and plunge before the next segment.
        /// </summary>
        private static IEnumerable<string> GenerateNCCode(AnnotatedGeometricData agd) {
            /* This function is really the crux of the output of NC code for now, and will need to be modified to reflect the type of CNC machine used and 
             * any options contained in the product
            */

            object tool = agd.MainTool;
            Type feedRateType = typeof(double?);
            // Rates are read by property name from the tool object and are nullable. Every
            // generator below leaves out the F word when a rate is null.
            double? zFeedRate = (double?)ToolParameter.GetPropertyValue(tool, ToolParameter.ZFeedRate.Name, feedRateType);
            double? maxZFeedRate = (double?)ToolParameter.GetPropertyValue(tool, ToolParameter.MaxZFeedRate.Name, feedRateType);

            // If z-axis feedRate exceeds the max feed rate, override it
            if (zFeedRate > maxZFeedRate && zFeedRate.HasValue && maxZFeedRate.HasValue) {
                maxZFeedRate = zFeedRate;
            }

            double? xyFeedRate = (double?)ToolParameter.GetPropertyValue(tool, ToolParameter.XYFeedRate.Name, feedRateType);

            double? defaultXYFeed = xyFeedRate;
            double? travSpeed = SettingsData.Globals.DefaultTravellingSpeed;
            // The travel speed is raised to the XY feed when the feed is faster; it is used only
            // as the XY rate of rapids. A default travel speed of 1000 with an XY feed of 1500
            // gives 1500.
            if (defaultXYFeed > travSpeed && defaultXYFeed.HasValue && travSpeed.HasValue) {
                travSpeed = defaultXYFeed;
            }

            double? travHeight = SettingsData.Globals.DefaultTravellingHeight;

            // half ends up holding the full cut width, or 0 when the lookup returns null.
            double half = 0;
            object cutWidthValue = SettingsData.Toolpathing.ToolParameter.GetPropertyValue(agd.MainTool, ToolParameter.CutWidth.Name, typeof(double));
            if (cutWidthValue != null) {
                half = (double)cutWidthValue;
            }
            // The gap tolerance between segments is half the cut width, at least 0.01. A width of
            // 0.1 gives 0.05, and no width gives 0.01.
            double checkTolerance = Math.Max(half / 2, 0.01);

            bool setExplicitCornerMovements = false;
            // Only the presence of an ExactStart property on the tool's type counts, not its
            // value. The result is the immediateStop argument of the raise and rapid generators.
            PropertyInfo exactStartProperty = agd.MainTool.GetType().GetProperty(SettingsData.Toolpathing.ToolParameter.ExactStart.Name);
            if (exactStartProperty != null) {
                setExplicitCornerMovements = true;
            }


            for (int i = 0; i < agd.Path.Count; i++) {


                // Skip paths without any segments
                if (agd.Path[i].Count == 0) {
                    continue;
                }

                foreach (string s in GenerateParameters(agd, SequenceLocations.WhileTravelling)) {
                    yield return s;
                }

                // Uses P1 and Z1 of the first segment, so the rapid descends to max(Z1, 1) before
                // the plunge to Z1.
                foreach (string s in GenerateRapid(agd.Path[i][0].P1, maxZFeedRate, travSpeed, travHeight, agd.Path[i][0].Z1, setExplicitCornerMovements)) {
                    yield return s;
                }

                foreach (string s in GenerateParameters(agd, SequenceLocations.StartCut)) {
                    yield return s;
                }


                foreach (string s in GeneratePlunge(agd.Path[i][0].Z1, zFeedRate)) {
                    yield return s;
                }

                DSegment2D previousSegment = null;
                foreach (DSegment2D s in agd.Path[i]) {
                    // In the case that the previous endpoint is not exactly the current starting point it means we need
                    // to do a Z move
                    if (previousSegment != null && !previousSegment.P2.IsWithinDistance(s.P1, checkTolerance)) {
                        // Raises from the previous end point but never from below 0: a Z2 of -2
                        // raises to Z1 when no travelling height is set.
                        double neededZ = Math.Max(0, previousSegment.Z2);
                        // The EndCut parameter lines are fetched before the call, because that
                        // GenerateParameters overload is not an iterator; they are then emitted
                        // inside the raise.
                        foreach (string str in GenerateRaiseCutter(travHeight, zFeedRate, maxZFeedRate, GenerateParameters(agd, SequenceLocations.EndCut), neededZ, setExplicitCornerMovements)) {
                            yield return str;
                        }
                        foreach (string str in GenerateParameters(agd, SequenceLocations.WhileTravelling)) {
                            yield return str;
                        }

                        foreach (string str in GenerateRapid(s.P1, maxZFeedRate, travSpeed, travHeight, s.Z1, setExplicitCornerMovements)) {
                            yield return str;
                        }
                        foreach (string str in GenerateParameters(agd, SequenceLocations.StartCut)) {
                            yield return str;
                        }

                        foreach (string str in GeneratePlunge(s.Z1, zFeedRate)) {
                            yield return str;
                        }
                    }

                    // Generate the point to point movement for this segment
                    foreach (string str in GenerateMovement(s, zFeedRate, xyFeedRate)) {
                        yield return str;
                    }

                    previousSegment = s;
                }

                // Empty paths were skipped, so at least one segment was processed and
                // previousSegment is set here.
                double? zOne = (previousSegment == null) ? null : (double?)Math.Max(0, previousSegment.Z2);

                foreach (string str in GenerateRaiseCutter(travHeight, zFeedRate, maxZFeedRate, GenerateParameters(agd, SequenceLocations.EndCut), zOne, setExplicitCornerMovements)) {
                    yield return str;
                }

            }
            yield break;
        }

        /// <summary>
        /// Wraps the per-entry output in job-level parameter lines. Tool-change parameter lines are
        /// emitted for the first entry and whenever the tool number differs from the previous
        /// entry's. data is enumerated up to three times, so it needs to be a materialised
        /// collection, which is what the callers pass.
        /// </summary>
        private static IEnumerable<string> GenerateNCCode(IEnumerable<AnnotatedGeometricData> data) {
            int? toolNumber = null;

            foreach (string s in GenerateParameters(data, SequenceLocations.JobStart)) {
                yield return s;
            }

            foreach (AnnotatedGeometricData agd in data) {
                int newToolNumber;
                if (agd.IsPrepiercingToolpath) {
                    // A pre-pierce entry switches to the pre-piercing tool's number, so change
                    // lines appear before it, and again before its main cut when the numbers
                    // differ. Tools without a number all count as -1, so moving between two such
                    // tools emits no change lines.
                    newToolNumber = GetToolNumber(agd.ToolpathingStrategy.PrepiercingTool);
                }
                else {
                    newToolNumber = GetToolNumber(agd.MainTool);
                }

                if (!toolNumber.HasValue || newToolNumber != toolNumber.Value) {
                    toolNumber = newToolNumber;
                    foreach (string s in GenerateParameters(agd, SequenceLocations.NewTool)) {
                        yield return s;
                    }
                    foreach (string s in GenerateParameters(agd, SequenceLocations.AfterToolChanged)) {
                        yield return s;
                    }
                }
                foreach (string s in GenerateNCCode(agd)) {
                    yield return s;
                }
            }

            foreach (string s in GenerateParameters(data, SequenceLocations.JobEnd)) {
                yield return s;
            }
            yield break;
        }

        /// <summary>
        /// Building the geometry list and sorting it happen here, so toolpath-type errors surface
        /// at this call. The returned line sequence is lazy and runs as the caller enumerates it.
        /// </summary>
        private static IEnumerable<string> GenerateNCCode(IList<KeyValuePair<Entity, int>> cutOrderList) {
            IEnumerable<AnnotatedToolpath> queueData = ExtractOutputData(cutOrderList);

            IEnumerable<AnnotatedGeometricData> gCodeData = new List<AnnotatedGeometricData>(GenerateGeometricData(queueData));

            gCodeData = new List<AnnotatedGeometricData>(SortData(gCodeData));

            return GenerateNCCode(gCodeData);
        }


        /// <summary>
        /// The cut order's toolpaths as output data, in the order NC output writes them. The
        /// sheet number is not needed for this.
        /// </summary>
        public static IList<AnnotatedGeometricData> SortAndProcessCutOrder(IList<KeyValuePair<Entity, int>> cutOrderList, int sheet) {
            return new List<AnnotatedGeometricData>(SortData(GenerateGeometricData(ExtractOutputData(cutOrderList))));
        }

        /// <summary>
        /// Lazy: entity properties are read only as GenerateGeometricData pulls each item. The
        /// short-circuit || means OutsideShape is dereferenced only when it is not null.
        /// </summary>
        private static IEnumerable<AnnotatedToolpath> ExtractOutputData(IList<KeyValuePair<Entity, int>> cutOrderList) {
            foreach (KeyValuePair<Entity, int> cutOrderEntry in cutOrderList) {
                AnnotatedToolpath atp = new AnnotatedToolpath();
                atp.IsExternal = cutOrderEntry.Key.IsOutsideShape || cutOrderEntry.Key.OutsideShape == null; // The last part is a stopgap for shapes that aren't in a shape
                if (!atp.IsExternal) {
                    atp.ExternalShapeID = cutOrderEntry.Key.OutsideShape.EntityID;
                }
                atp.ShapeID = cutOrderEntry.Key.EntityID;
                atp.ToolPath = cutOrderEntry.Key.GetToolPath(cutOrderEntry.Value);
                yield return atp;
            }
            yield break;
        }

        /// <summary>
        /// Not an iterator, so the argument check runs, and throws ArgumentException, at the call
        /// itself. JobStart and JobEnd need the whole entry collection and return each distinct
        /// parameter string from all entries' tools once. Every other location needs a single entry
        /// and returns its tool's strings unchanged.
        /// </summary>
        private static IEnumerable<string> GenerateParameters(object inputObject, SequenceLocations sequenceLocation) {
            /* Generates a number of G-code commands (or what-have-you) which are to be retrieved from the current tool object.
             * 
             * Parameters:
             * inputObject - Either an enumerable containing AnnotatedGeometricData s or an object containing ParameterField markings about the
             *               desired parameter information ie. RPM, or M05 etc.  It is an object instead of a generic type, because it may accept
             *               a number of other types of data, for example TTL or a Selection Item.
             * SequenceLocations sequenceLocation - An *enumerable* type designating the location (with respect to the machine process)
             */

            switch (sequenceLocation) {
                case SequenceLocations.JobStart:
                case SequenceLocations.JobEnd:
                // This means they get together all the tools in the data
                IEnumerable<AnnotatedGeometricData> agdData = inputObject as IEnumerable<AnnotatedGeometricData>;
                if (agdData == null) {
                    throw new ArgumentException("With these locations, the entire set of data must me given", "inputObject");
                }
                // The dictionary will make certain no duplicate entries occur
                Dictionary<string, string> generatedEntries = new Dictionary<string, string>();
                foreach (AnnotatedGeometricData agd in agdData) {
                    object currentTool = GetToolObject(agd);
                    // Two entries whose tools return the same start line give that line only once.
                    foreach (string outputString in ToolParameter.GetToolParameters(currentTool, sequenceLocation)) {
                        if (!generatedEntries.ContainsKey(outputString)) {
                            generatedEntries.Add(outputString, null);
                        }
                    }
                }
                return generatedEntries.Keys;

                default:
                // This indicates we only need to deal with the current dude
                AnnotatedGeometricData inputToolData = inputObject as AnnotatedGeometricData;
                if (inputToolData == null) {
                    throw new ArgumentException("With these locations, the AnnotatedGeometricData", "inputObject");
                }
                object thisTool = GetToolObject(inputToolData);
                return ToolParameter.GetToolParameters(thisTool, sequenceLocation);

            }
        }

        /// <summary>
        /// Pre-pierce entries resolve to the strategy's pre-piercing tool and all others to
        /// MainTool. Parameter lines and the Tool property both use this choice.
        /// </summary>
        private static object GetToolObject(AnnotatedGeometricData agd) {
            object currentTool = null;
            if (agd.IsPrepiercingToolpath) {
                currentTool = agd.ToolpathingStrategy.PrepiercingTool;
            }
            else {
                currentTool = agd.MainTool;
            }
            return currentTool;
        }

        /// <summary>
        /// Maps a tool without a readable number to -1, so such tools compare equal in the
        /// tool-change check.
        /// </summary>
        private static int GetToolNumber(object tool) {
            object toolNumberValue = ToolParameter.GetPropertyValue(tool, ToolParameter.ToolNumber.Name, typeof(int));
            if (toolNumberValue != null) {
                return (int)toolNumberValue;
            }
            return -1;
        }


    }
}

/*
 * Keeps the program's numbered worksheets, each holding a Material, in one static
 * LinkedListDictionary that also tracks a current entry, and keeps the material library's stock in
 * step with them. Adding or setting a sheet takes one from stock, and deleting or replacing a
 * sheet gives it back; every stock change rewrites a SOAP cache file. Sheet adds, removals and
 * property changes go onto an undo stack of compound steps, which can be batched. Loading a saved
 * set first counts what it needs against the library; when stock is short, a dialog on the main
 * form's thread writes new stock in one OleDb transaction, and only then are the sheets rebuilt.
 * Construction settles any cached sheets; Release settles the live ones and deletes the cache.
 */
using System;
using System.ComponentModel;
using System.Data;
using AccessEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;
using System.Xml;

using System.Windows.Forms;

using ArtMessageBox;

using CaldaRen;
using CaldaRen.DelegateTypes;

using ArtGeometry;


namespace SettingsData
{
    /// <summary>
    /// All instances share the static sheet map. Each instance has its own undo stack and its own
    /// event subscribers, so events and undo history belong to the instance that made the change.
    /// </summary>
    public class WorksheetManager
    {
        /// <summary>
        /// These delegate instances are kept so SetWorkSheetData can call BeginInvoke and EndInvoke
        /// on the same object, and so calls can be marshalled to the main form through Invoke.
        /// </summary>
        private substituteMissingMaterialsDelagate substitureMissingMaterialsFunction;
        private DeleteAllWorkSheetsDelegate deleteAllWorkSheetsFunction;
        private missingMaterialsShowDialogDelagate missingMaterialsShowDialogFunction;
        
        /// <summary>
        /// Backing fields for the custom events below. The add and remove accessors swap each one
        /// atomically rather than changing it in place.
        /// </summary>
        private EventHandler currentSheetNumberChanged;
        private EventHandler currentWorksheetMaterialChanged;
        private EventHandler currentWorksheetDeleted;

        /// <summary>
        /// Raised for both additions and removals; the change type in SheetEventArgs tells them
        /// apart.
        /// </summary>
        private EventHandler<SheetEventArgs> worksheetAddedOrDeleted;

        /// <summary>
        /// The undo stack. Each inner list is one compound step that Undo reverses as a whole, and
        /// the newest list is last. Outside batching, each action gets a one-item list of its own.
        /// </summary>
        private List<List<undoableAction>> undoableActionsLists = new List<List<undoableAction>>();
        /// <summary>
        /// True between EnableMutipleUndo and DisableMutipleUndo. While it is set, a top inner list
        /// always exists and new actions are appended to it.
        /// </summary>
        private bool batchingUndos = false;
        /// <summary>
        /// Set when a change that cannot be undone arrives during a batch, so DisableMutipleUndo
        /// clears the whole stack once the batch ends.
        /// </summary>
        private bool batchHasActions = false;

        // Undo buffers
        private EventHandler undoableActionStarted;
        /// <summary>
        /// Raised when a batch ends; the started event above is raised when a batch begins.
        /// </summary>
        private EventHandler undoableActionFinished;
        /// <summary>
        /// Raised by ClearUndoBuffers when asked. The partial event comes from
        /// ClearUndoBufferMaxCompoundSteps when it trims the oldest steps.
        /// </summary>
        private EventHandler undoBufferFullyCleared;
        private EventHandler undoBufferPartiallyCleared;
        /// <summary>
        /// Forwards material property changes from any sheet, both changes recorded for undo and
        /// changes caused by an undo.
        /// </summary>
        private EventHandler<SheetEventArgs> sheetPropertiesChanged;

        /// <summary>
        /// isOK comes from settling the cache file left by an earlier session. It is true when
        /// there is no file, when the file was read, or when it was corrupt and skipped. It is
        /// false when the user cancelled a file error or the file held no sheet map.
        /// </summary>
        public WorksheetManager(out bool isOK)
        {
            isOK = loadWorksheetCacheFile();
        }

        /// <summary>
        /// Static, so every WorksheetManager sees and edits the same sheets. Keys are sheet
        /// numbers, and the dictionary also remembers which entry is current.
        /// </summary>
        private static LinkedListDictionary<int, Material> worksheetMaterials =
            new LinkedListDictionary<int, Material>();

        /// <summary>
        /// Returns the current sheet's material, or null when no sheets exist. WorkSheetWidth and
        /// the other size properties dereference the result, so they need at least one sheet.
        /// </summary>
        public Material GetWorkSheetMaterial()
        {
            if (worksheetMaterials == null ||
                worksheetMaterials.Count <= 0)
                return null;

            return worksheetMaterials.CurrentValue;
        }

        /// <summary>
        /// Builds a new list, so callers can keep or enumerate it while sheets are added or
        /// removed; an empty map gives an empty list.
        /// </summary>
        public IEnumerable<Material> GetWorkSheetMaterials()
        {
            List<Material> list = new List<Material>();
            
            if (worksheetMaterials != null)
                foreach (Material material in worksheetMaterials.Values)
                    list.Add(material);

            return list;
        }


        /// <summary>
        /// Throws ArgumentException for an unknown number instead of returning null. It does not
        /// change which sheet is current.
        /// </summary>
        public Material GetWorkSheetMaterial(int sheetNo)
        {
            if (worksheetMaterials == null ||
                !worksheetMaterials.ContainsKey(sheetNo))
                throw new ArgumentException("No work with that number exists.", "sheetNo");

            // Don't automatically update.  We are, after all, just asking to
            // grab information about the given worksheet.
            return worksheetMaterials[sheetNo];
        }

        /// <summary>
        /// Returns the first sheet, in the map's enumeration order, whose name equals the
        /// upper-cased argument and whose thickness is exactly equal; otherwise -1. A stored name
        /// containing lower-case letters never matches. Once at least one sheet exists, a null
        /// material name throws.
        /// </summary>
        public int FindWorkSheetByMaterialAndThickness(string material, double thickness)
        {
            int closestSheet = -1;
            
            foreach (KeyValuePair<int, Material> kvp in worksheetMaterials)
            {
                if (kvp.Value.Name == material.ToUpper() && kvp.Value.Thickness == thickness)
                {
                    closestSheet = kvp.Key;
                    break;
                }
            }

            return closestSheet;
        }

        /// <summary>
        /// Returns currentWorksheet itself when it matches. Otherwise returns the matching sheet
        /// number nearest to it, or -1 when nothing matches. Name and thickness are compared as in
        /// FindWorkSheetByMaterialAndThickness.
        /// </summary>
        public int FindClosestWorkSheetByMaterialAndThickness(
            string material,
            double thickness,
            int currentWorksheet)
        {
            List<int> acceptableMaterialList = new List<int>();
            foreach (KeyValuePair<int, Material> kvp in worksheetMaterials)
            {
                if (kvp.Value.Name == material.ToUpper() && kvp.Value.Thickness == thickness)
                {
                    // An exact hit on the current sheet ends the search at once, before any
                    // distance is measured.
                    if (kvp.Key == currentWorksheet)
                        return currentWorksheet;

                    acceptableMaterialList.Add(kvp.Key);
                }
            }

            int closestSheet = -1;
            // Starts at Int32.MaxValue so the first candidate always replaces it.
            int difference = Int32.MaxValue;
            // The scan runs backwards and replaces only on a strictly smaller distance, so on a
            // tie the later match in enumeration order wins. With matches 2 and 6 around current
            // 4, both differ by 2, and 6, seen first, is kept.
            for (int ctr = acceptableMaterialList.Count - 1; ctr >= 0; --ctr)
            {
                int absDiff = Math.Abs(acceptableMaterialList[ctr]-currentWorksheet);

                if( absDiff < difference )
                {
                    closestSheet = acceptableMaterialList[ctr];
                    difference = absDiff;
                }
            }

            return closestSheet;
        }

        /// <summary>
        /// Replaces the current sheet's material: the old material returns to stock, the new one is
        /// taken from stock, and the property-change handler moves to the new object. With no
        /// sheets, it creates sheet 1 instead, which copies the material and records an undo step.
        /// The replace path stores the passed object itself and records no undo step. Both paths
        /// raise CurrentWorksheetMaterialChanged.
        /// </summary>
        public void SetWorkSheetMaterial(Material material)
        {
            if (material == null)
                throw new ArgumentNullException("material");

            if (worksheetMaterials == null)
                worksheetMaterials = new LinkedListDictionary<int, Material>();

            if (worksheetMaterials.Count < 1)
                AddWorkSheet(1, material);
            else
            {
                // The outgoing material returns to stock first. removeFromInventory runs after the
                // swap, so the cache it rewrites already holds the new material.
                addToInventory(worksheetMaterials.CurrentValue);

                // Unhooking stops later edits to the replaced object from reaching this manager's
                // undo stack.
                worksheetMaterials.CurrentValue.SheetPropertyChanged -= worksheetSheetPropertyChanged;

                worksheetMaterials.CurrentValue = material;

                worksheetMaterials.CurrentValue.SheetPropertyChanged += worksheetSheetPropertyChanged;

                removeFromInventory(material);

            }
            // let the current entry sync too.
            OnCurrentWorkSheetMaterialChanged();
        }

        /// <summary>
        /// Swaps the material of a given sheet and moves the property-change handler, but leaves
        /// stock, undo and events alone. Unknown numbers and null materials throw.
        /// </summary>
        public void SetWorkSheetMaterial(int sheetNo, Material material)
        {
            if (worksheetMaterials == null ||
                !worksheetMaterials.ContainsKey(sheetNo))
                throw new ArgumentException("No work with that number exists.", "sheetNo");

            if (material == null)
                throw new ArgumentNullException("material");

            worksheetMaterials[sheetNo].SheetPropertyChanged -= worksheetSheetPropertyChanged;

            worksheetMaterials[sheetNo] = material;

            worksheetMaterials[sheetNo].SheetPropertyChanged += worksheetSheetPropertyChanged;
        }

        /// <summary>
        /// The getter returns 1 when the map is empty. The setter rejects numbers below 1 and, once
        /// sheets exist, any number not in the map. Setting the number that is already current does
        /// nothing and raises no event.
        /// </summary>
        [Bindable(true), Description("Current WorkSheet."), Category("Work")]
        public int WorkSheet
        {
            get
            {
                // We'll return the worksheet number as the value.
                return (worksheetMaterials.Count == 0 ? 1 : worksheetMaterials.CurrentKey);
            }
            set
            {
                if (value <= 0)
                    throw new ArgumentException("Work sheet of this number does not exist.", "value");
                // The current worksheet will not be set
                else if (worksheetMaterials != null &&
                         worksheetMaterials.Count > 0 &&
                         !worksheetMaterials.ContainsKey(value))
                    throw new ArgumentException("Work sheet of this number does not exist.", "value");
                else if (value != worksheetMaterials.CurrentKey)
                {
                    // Only a real change moves the current entry and notifies
                    // CurrentSheetNumberChanged subscribers.
                    worksheetMaterials.SetCurrentEntry(value);
                    OnCurrentSheetNumberChanged();
                }
            }
        }

        /// <summary>
        /// Walks the keys in enumeration order and stops one step after passing currentWorkSheet,
        /// so minKey ends on the first key larger than it. With keys 1, 2, 5 and current 2, the
        /// result is 5. When no key is larger, or the map is empty, a positive currentWorkSheet
        /// comes back unchanged.
        /// </summary>
        public int GetNextWorkSheet(int currentWorkSheet)
        {
            int minKey = -1;
            foreach (int key in worksheetMaterials.Keys)
            {
                if (minKey > currentWorkSheet)
                    break;

                minKey = key;
            }

            if (minKey > currentWorkSheet)
                return minKey;
            else
                return currentWorkSheet;
        }

        /// <summary>
        /// Adds a sheet based on the globally chosen material and makes it current.
        /// </summary>
        public int AddWorkSheet()
        {
            return AddWorkSheet(Globals.GetWorkSheetMaterial());
        }

        /// <summary>
        /// Numbers the new sheet one above the highest existing number, so gaps are never filled:
        /// keys 1 and 3 give 4, and no sheets give 1. The sheet gets a new Material built from the
        /// library row that findNextMaterialLibraryRow picks; the passed object only guides that
        /// search. Throws ApplicationException when no row is found, before any sheet is added.
        /// </summary>
        public int AddWorkSheet(Material mat)
        {
            int maxSheetNum = 0;
            int workSheetNum = 1;
            foreach (int SheetNumber in worksheetMaterials.Keys)
            {
                if (maxSheetNum < SheetNumber)
                {
                    maxSheetNum = SheetNumber;
                }
            }
            workSheetNum = maxSheetNum + 1;

            // Find a new sheet for this material other than the current one
            ToolShopDataSet.MaterialLibraryRow materialRow =
                findNextMaterialLibraryRow(mat);

            if (materialRow == null)
                throw new ApplicationException("Could not find a new sheet with that material and thickness.");

            Material m = new Material(materialRow);

            // fromUndo is false, so stock is taken and an AddSheet undo step is recorded.
            AddWorkSheet(workSheetNum, m, false);


            // Setting the property makes the new sheet current and raises
            // CurrentSheetNumberChanged.
            WorkSheet = workSheetNum;

            return workSheetNum;
        }

        /// <summary>
        /// Passing null for the excluded IDs turns on the checks of the material's own library row.
        /// </summary>
        private static ToolShopDataSet.MaterialLibraryRow findNextMaterialLibraryRow(Material material)
        {
            return FindNextMaterialLibraryRow(material, null);
        }

        /// <summary>
        /// Picks a library row for a new sheet, returning at the first hit in this order: the
        /// material's own row if in stock; same name and thickness (the true query, then the false
        /// one); same-name default-size rows; any same-name row; any default-size row; then any
        /// row. In stock means InfiniteQuantity or Quantity above 0, and only the last stages
        /// ignore stock. A non-null notSuitable skips both own-row checks and excludes its IDs
        /// everywhere.
        /// </summary>
        public static ToolShopDataSet.MaterialLibraryRow FindNextMaterialLibraryRow(
            Material material,
            List<int> notSuitable)
        {
            // Without an exclusion list, the material's own library row wins whenever it still has
            // stock.
            if (notSuitable == null)
            {
                ToolShopDataSet.MaterialLibraryRow materialRow = MaterialLibrary.FindByMaterialID(material.Id);
                if (materialRow != null)
                {
                    if (materialRow.InfiniteQuantity ||
                        materialRow.Quantity > 0)
                        return materialRow;
                }
            }

            //Check for a material with the same name, thickness & with the same sheet sizes as current material, and with sheet quantities > 0
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in
                        MaterialLibrary.FindByMaterialAndThickness(
                                    material.Name,
                                    material.Thickness,
                                    true))
            {
                // With an exclusion list, rows that are out of stock or listed are skipped, and
                // the first remaining row is returned.
                if (notSuitable != null)
                {
                    if ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                        || notSuitable.Contains(materialRow.MaterialID))
                        continue;
                    else
                        return materialRow;
                }
                else
                {
                    if (materialRow.InfiniteQuantity ||
                        materialRow.Quantity > 0)
                        return materialRow;
                }
            }

            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in
                        MaterialLibrary.FindByMaterialAndThickness(
                                    material.Name,
                                    material.Thickness,
                                    false))
            {
                if (notSuitable != null)
                {
                    if ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                        || notSuitable.Contains(materialRow.MaterialID))
                        continue;
                    else
                        return materialRow;
                }
                else
                {
                    if (materialRow.InfiniteQuantity ||
                        materialRow.Quantity > 0)
                        return materialRow;
                }
            }

            // One snapshot of all rows serves every remaining name-based and general pass.
            ToolShopDataSet.MaterialLibraryRow[] rows = MaterialLibrary.GetRows();

            //Grab any entry with the same name, which is a default sheet & has quantity remaining
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in rows)
            {
                // Exact, case-sensitive name match, unlike FindWorkSheetByMaterialAndThickness,
                // which upper-cases its argument.
                if (material.Name == materialRow.MaterialName)
                {
                    if (notSuitable != null)
                    {
                        if (!materialRow.DefaultSheetSize || ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                            || notSuitable.Contains(materialRow.MaterialID)))
                            continue;
                        else
                            return materialRow;
                    }
                    else
                        if (materialRow.DefaultSheetSize &&
                            (materialRow.InfiniteQuantity ||
                             materialRow.Quantity > 0))
                            return materialRow;
                }
            }

            //Grab any entry with the same name which has quantity remaining
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in rows)
            {
                if (material.Name == materialRow.MaterialName)
                {
                    if (notSuitable != null)
                    {
                        if ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                            || notSuitable.Contains(materialRow.MaterialID))
                            continue;
                        else
                            return materialRow;
                    }
                    else
                        if (materialRow.InfiniteQuantity ||
                            materialRow.Quantity > 0)
                            return materialRow;
                }
            }

            //Grab any entry which is a default sheet & has quantity remaining
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in rows)
            {

                // Default-size rows of any material with stock, reached once no row of the same
                // name qualifies.
                if (notSuitable != null)
                {
                    if (!materialRow.DefaultSheetSize || ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                        || notSuitable.Contains(materialRow.MaterialID)))
                        continue;
                    else
                        return materialRow;
                }
                else
                    if (materialRow.DefaultSheetSize &&
                        (materialRow.InfiniteQuantity ||
                         materialRow.Quantity > 0))
                        return materialRow;

            }

            //Grab any entry which has quantity remaining
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in rows)
            {
                // Any row with stock, regardless of name or size.
                if (notSuitable != null)
                {
                    if ((!materialRow.InfiniteQuantity && materialRow.Quantity <= 0)
                        || notSuitable.Contains(materialRow.MaterialID))
                        continue;
                    else
                        return materialRow;
                }
                else
                    if (materialRow.InfiniteQuantity ||
                        materialRow.Quantity > 0)
                        return materialRow;

            }

            // Fall back to the material itself, regardless of the
            // quantity in stock
            if (notSuitable == null)
            {
                // Everything else is out of stock, so the material's own row is used even at zero
                // quantity.
                ToolShopDataSet.MaterialLibraryRow materialRow = MaterialLibrary.FindByMaterialID(material.Id);
                if (materialRow != null)
                    return materialRow;
            }

            // Otherwise take any suitable entry
            foreach (ToolShopDataSet.MaterialLibraryRow materialRow in rows)
            {
                // Last resort: the first row in the library, or the first one not excluded,
                // whatever its stock.
                if (notSuitable != null)
                {
                    if (notSuitable.Contains(materialRow.MaterialID))
                        continue;
                    else
                        return materialRow;
                }
                else
                    return materialRow;
            }

            // Reached only when the library has no rows, or every row is excluded, and the own-row
            // lookup found nothing.
            return null;
        }

        /// <summary>
        /// Rejects a number already in use, then stores a copy of the material, so the caller's
        /// object never carries this sheet's handler or later edits.
        /// </summary>
        public void AddWorkSheet(int sheetNumber, Material material)
        {
            if (worksheetMaterials.ContainsKey(sheetNumber))
                throw new ArgumentException("Work sheet of this number already exist.",
                                            "sheetNumber");

            // Don't mess up the actual worksheet that passed out, 
            // since we're explicitly avoiding overwriting the original
            // material
            material = new Material(material);

            AddWorkSheet(sheetNumber, material, false);
        }

        /// <summary>
        /// Used by the public add and by Undo. The handler is hooked before the sheet enters the
        /// map, and stock is taken after, so the cache rewritten by removeFromInventory is written
        /// while the new sheet is already in the map. Undo passes fromUndo true, so re-adding a
        /// removed sheet pushes no new undo step.
        /// </summary>
        private void AddWorkSheet(int sheetNumber, Material newMaterial, bool fromUndo)
        {
            newMaterial.SheetPropertyChanged += worksheetSheetPropertyChanged;

            worksheetMaterials.Add(sheetNumber, newMaterial);

            removeFromInventory(newMaterial);
  
            if (!fromUndo)
                addUndoableAction(newMaterial, Material.ChangeType.AddSheet, sheetNumber);

            // Raised last, after stock and undo are settled.
            onWorksheetAdded(newMaterial, fromUndo, sheetNumber);
        }

        /// <summary>
        /// Hands out the map's own Keys property. DeleteAllWorkSheets copies it into a list before
        /// deleting.
        /// </summary>
        public ICollection<int> GetWorkSheets()
        {
            return worksheetMaterials.Keys;
        }


        /// <summary>
        /// Pairs each sheet number with its display name, for example 3 with "Sheet 3".
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> GetWorkSheetEntries()
        {
            ICollection<int> keys = GetWorkSheets();

            return DelegateFunctions.Map<int, KeyValuePair<int, string>>(
                keys,
                aWorksheet => new KeyValuePair<int, string>(aWorksheet, GetWorkSheetName(aWorksheet)));
        }

        /// <summary>
        /// Display names only, in the map's enumeration order, as produced by GetWorkSheetName.
        /// </summary>
        public IEnumerable<string> GetWorkSheetNames()
        {
            ICollection<int> keys = GetWorkSheets();

            return DelegateFunctions.Map<int, string>(
                keys,
                aWorksheet => GetWorkSheetName(aWorksheet));
        }

        /// <summary>
        /// Descriptive labels from GetWorkSheetNameWithMaterialInfo for every sheet; an unknown
        /// number would throw there.
        /// </summary>
        public IEnumerable<string> GetWorkSheetNamesWithMaterialInfo()
        {
            ICollection<int> keys = GetWorkSheets();

            return DelegateFunctions.Map<int, string>(
                keys,
                aWorksheet => GetWorkSheetNameWithMaterialInfo(aWorksheet));
        }

        /// <summary>
        /// Save snapshot built from the shared sheet map.
        /// </summary>
        public MaterialSetSaveData_1_5_0 GetWorkSheetSaveData()
        {
            return new MaterialSetSaveData_1_5_0( worksheetMaterials );
        }

        /// <summary>
        /// Proto form of the same save data; SetWorkSheetData accepts it by converting it back.
        /// </summary>
        public MaterialSetSaveData_1_5_0_Proto GetWorkSheetSaveDataProto()
        {
            return new MaterialSetSaveData_1_5_0_Proto(worksheetMaterials);
        }

        /// <summary>
        /// Converts the proto form and runs the full load path below.
        /// </summary>
        public bool SetWorkSheetData(MaterialSetSaveData_1_5_0_Proto data)
        {
            return SetWorkSheetData(new MaterialSetSaveData_1_5_0(data.SavedData));
        }
    
        /// <summary>
        /// Replaces all sheets with a saved set in stages. It counts how many sheets each material
        /// needs, checks each count against library stock, asks the user through a dialog to cover
        /// any shortfall, then resets the sheets and adds the saved ones. A cancelled or failed
        /// dialog returns false, cancels the parser worker and leaves the current sheets as they
        /// were. An empty saved set needs nothing, changes nothing and returns true.
        /// </summary>
        public bool SetWorkSheetData( MaterialSetSaveData_1_5_0 data )
        {
            int CurrentIndex = -1;
            QuantityMaterial CurrentQuantityMaterial = null;
            // Stays true when nothing is short, so skipping the dialog counts as success.
            bool substituted = true;

            Predicate<QuantityMaterial> isQuantityMatch;

            List<QuantityMaterial> materialRequirements = new List<QuantityMaterial>();

            foreach (KeyValuePair<int, Material> kvp in data.SavedData)
            {
                // Quick lambda that takes a QuantitiyMaterial and finds out if it
                // has the same name, thickness, height, data of the current value
                // in the enumerator
                isQuantityMatch = a =>
                                      a.Name == kvp.Value.Name &&
                                      a.Thickness == kvp.Value.Thickness &&
                                      a.Width == kvp.Value.Width &&
                                      a.Height == kvp.Value.Height;

                // See if this material currently exists on the quantity list
                // (we do a linear search, but whatever)
                CurrentIndex = materialRequirements.FindIndex(isQuantityMatch);

                // It didn't exist; create a new quantity material and add it
                if (CurrentIndex == -1)
                {
                    // A QuantityMaterial copies the sheet's material and starts at one needed. Two
                    // saved sheets with the same name, thickness, width and height share one entry
                    // with QuantityNeeded 2.
                    CurrentQuantityMaterial = new QuantityMaterial(kvp.Value);
                    CurrentQuantityMaterial.QuantityNeeded = 1;

                    materialRequirements.Add(CurrentQuantityMaterial);
                }
                    // Otherwise, just increment the quantity needed
                else
                {
                    materialRequirements[CurrentIndex].QuantityNeeded = materialRequirements[CurrentIndex].QuantityNeeded + 1;
                }
            }

            // Figure out if the library has enough quantity in it; if it doesn't
            // well we'll see about that below
            ToolShopDataSet.MaterialLibraryRow[] materialRows;
            foreach (QuantityMaterial materialRequirement in materialRequirements)
            {
                // Only the first matching row is used for each requirement in the checks below.
                materialRows =
                            MaterialLibrary.Find(
                            materialRequirement.Name,
                            materialRequirement.Thickness,
                            materialRequirement.Width,
                            materialRequirement.Height,
                            false,
                            CurrencyOptions.All);

                // For a finite, non-negative row that looks short, each non-remnant sheet now
                // loaded with the same dimensions adds one to that row's stock. Example: need 2,
                // stock 1, one such sheet loaded; stock becomes 2 and the requirement falls
                // through to Available.
                if (materialRows != null &&
                    materialRows.Length > 0 &&
                    !materialRows[0].InfiniteQuantity &&
                    !materialRows[0].NegativeQuantity &&
                    materialRows[0].Quantity < materialRequirement.QuantityNeeded)
                {
                    foreach (Material materialOnWorkSheet in Globals.GetWorkSheetMaterials())
                    {
                        if (!materialOnWorkSheet.IsRemnant &&
                            materialOnWorkSheet.Name == materialRows[0].MaterialName &&
                            materialOnWorkSheet.Thickness == materialRows[0].MaterialThickness &&
                            materialOnWorkSheet.Width == materialRows[0].MaterialWidth &&
                            materialOnWorkSheet.Height == materialRows[0].MaterialHeight)
                        {
                            materialRows[0].Quantity += 1;
                        }
                    }
                }

                // If nothing keyed off of the name exists, the number in stock is
                // 0, or we are still short of the amount needed, we have to add it
                if (materialRows == null ||
                    (materialRows != null &&
                     materialRows.Length < 1) ||
                    (materialRows != null &&
                    materialRows.Length > 0 &&
                    !materialRows[0].InfiniteQuantity && !materialRows[0].NegativeQuantity &&
                    materialRows[0].Quantity < materialRequirement.QuantityNeeded))
                {
                    // Setup the quantity available for the box
                    if (materialRows != null &&
                        materialRows.Length > 0)
                    {
                        // On the shortfall path, the available count and library ID come from the
                        // first row when there is one.
                        materialRequirement.QuantityAvailable = materialRows[0].Quantity;
                        materialRequirement.SetId(materialRows[0].MaterialID);
                    }
                    else
                    {
                        materialRequirement.QuantityAvailable = 0;
                    }

                    // We can add an extra quantity if we don't have enough
                    if (materialRows != null &&
                        materialRows.Length > 0 &&
                        !materialRows[0].InfiniteQuantity && !materialRows[0].NegativeQuantity &&
                        materialRows[0].Quantity < materialRequirement.QuantityNeeded)
                    {
                        // QuantityNeeded becomes the shortfall: a need of 3 against stock of 1
                        // leaves 2 to add.
                        materialRequirement.QuantityNeeded = materialRequirement.QuantityNeeded - materialRows[0].Quantity;
                        materialRequirement.Status = QuantityMaterial.MaterialStatusEnum.AddExtraQuantity;
                    }
                    else // otherwise it's completely missing
                        materialRequirement.Status = QuantityMaterial.MaterialStatusEnum.Missing;
                }
                    // There're enough in each worksheet variant, just check in this and move on
                else
                {
                    if (materialRows != null &&
                        materialRows.Length > 0)
                    {
                        materialRequirement.SetId(materialRows[0].MaterialID);
                        materialRequirement.QuantityAvailable = materialRows[0].Quantity;
                    }

                    // Rows with infinite or negative quantity always end up here, whatever the
                    // count.
                    materialRequirement.Status = QuantityMaterial.MaterialStatusEnum.Available;
                }
            }

            // Loop through the quantity requirements and setup the LinkedListDictionary<int, Material>
            // to match.  We do this in one pass after the first.
            LinkedListDictionary<int, Material> newWorksheetMaterials = new LinkedListDictionary<int,Material>();
            foreach (KeyValuePair<int, Material> value in data.SavedData)
            {
                // Copies, so the dialog's replacements and later ID changes never touch the saved
                // data itself.
                newWorksheetMaterials.Add(value.Key, new Material(value.Value));
            }

            // A deferred query; Count() below evaluates it against the statuses just set.
            var missingMaterials =
                            from a in materialRequirements
                            where a.Status == QuantityMaterial.MaterialStatusEnum.Missing
                            || a.Status == QuantityMaterial.MaterialStatusEnum.AddExtraQuantity
                            orderby a.Name, a.Thickness, a.Width, a.Height
                            select a;

            // If we found one, well..
            if (missingMaterials.Count() > 0)
            {
                // Show the dialog asking to add new materials
                substitureMissingMaterialsFunction = new substituteMissingMaterialsDelagate(substituteMissingMaterials);
                // Runs substituteMissingMaterials on a thread-pool thread and blocks here until it
                // finishes; that method shows the dialog on the main form's thread through Invoke.
                // The list and dictionary are edited in place, which is how the dialog's new IDs
                // and replacement materials reach the code below.
                IAsyncResult asyncResult = substitureMissingMaterialsFunction.BeginInvoke(
                                ref materialRequirements,
                                ref newWorksheetMaterials,
                                null,
                                null);
                asyncResult.AsyncWaitHandle.WaitOne();
                asyncResult.AsyncWaitHandle.Close();
                // EndInvoke returns the dialog's success flag and copies back the ref arguments.
                substituted = substitureMissingMaterialsFunction.EndInvoke(
                                ref materialRequirements,
                                ref newWorksheetMaterials,
                                asyncResult);
            }

            // Abandoning the load also cancels the parser worker if one exists; no sheet has been
            // touched yet.
            if (!substituted)
            {
                BackgroundWorker parserWorker = Globals.GetATSParserBackgroundWorker();
                if (parserWorker != null)
                    parserWorker.CancelAsync();

                return false;
            }

            // If we get here, we've added anything that needed to be added, 
            // set our newWorksheetMaterials list to the new info (which 
            // could very well be the same information)
                int numTimesDeleted = 0;
                // Each saved sheet is copied again and given the library ID its requirement now
                // holds, which the dialog may have changed by adding rows.
                foreach (KeyValuePair<int, Material> kvp in newWorksheetMaterials)
                {
                    Material modifiableMaterial = new Material(kvp.Value);

                    int matchingID = materialRequirements.FindIndex(
                                    a =>
                                        a.Name == kvp.Value.Name &&
                                        a.Thickness == kvp.Value.Thickness &&
                                        a.Width == kvp.Value.Width &&
                                        a.Height == kvp.Value.Height);

                    if (matchingID != -1)
                        modifiableMaterial.SetId(materialRequirements[matchingID].Id);

                    // Runs only before the first add. All sheets are deleted on the main form's
                    // thread, and sheet 1 is recreated from the first saved entry's material. Any
                    // saved entry whose number then already exists, including 1, is not added
                    // again.
                    if (numTimesDeleted == 0)
                    {
                        deleteAllWorkSheetsFunction = new DeleteAllWorkSheetsDelegate( DeleteAllWorkSheets );
                        Globals.MdiParent.Invoke(deleteAllWorkSheetsFunction, modifiableMaterial);
                        ++numTimesDeleted;
                    }

                    // AddWorkSheet copies the material, takes stock and records an undo step for
                    // each added sheet.
                    if (!GetWorkSheets().Contains(kvp.Key))
                        this.AddWorkSheet(kvp.Key, modifiableMaterial);
                }

                // A saved set without a sheet 1 keeps its own numbers, so the sheet 1 made by the
                // reset goes back to stock.
                if (numTimesDeleted > 0 && !newWorksheetMaterials.ContainsKey(1))
                    Globals.MdiParent.Invoke(new Action<int>(DeleteWorkSheet), 1);

            return true;
        }

        /// <summary>
        /// Runs on the thread-pool thread started by SetWorkSheetData and hands the dialog to the
        /// main form's thread. Invoke passes the arguments in an object array, so only in-place
        /// edits of the list and dictionary reach the caller, not reassignments.
        /// </summary>
        private bool substituteMissingMaterials(
                ref List<QuantityMaterial> missingMaterialList,
                ref LinkedListDictionary<int, Material> newWorksheetMaterials)
        {
            missingMaterialsShowDialogFunction = new missingMaterialsShowDialogDelagate(missingMaterialsShowDialog);

            return (bool)Globals.MdiParent.Invoke(
                            missingMaterialsShowDialogFunction,
                            new object[] { missingMaterialList, newWorksheetMaterials });
        }

        /// <summary>
        /// Shows the missing-material dialog and applies the user's entries to the library in one
        /// transaction. QuantityEntered selects the action: a positive count adds stock or a new
        /// row, -1 makes stock infinite, -2 marks it negative, -3 adds one remnant per sheet
        /// needed, and -4 swaps the matching saved sheets to the current material. Zero matches no
        /// branch. Any failure rolls back and returns false, and cancelling returns false without
        /// touching the library.
        /// </summary>
        private bool missingMaterialsShowDialog(
                ref List<QuantityMaterial> missingMaterialList,
                ref LinkedListDictionary<int, Material> newWorksheetMaterials )
        {
            Boolean retVal = true;
            
            // The wait cursor is turned off while the modal dialog is up and restored afterwards
            // only if it was on.
            Boolean cachedUseWaitCursor = Application.UseWaitCursor;

            if( cachedUseWaitCursor )
                Application.UseWaitCursor = false;

            // The dialog receives the requirement list by ref and fills in QuantityEntered on each
            // entry.
            DynAddMissingMaterial dlg = new DynAddMissingMaterial(ref missingMaterialList);
            
            DialogResult dr = dlg.ShowDialog(Globals.MdiParent);

            if (dr == DialogResult.OK)
            {
                // Add all of the missing materials to the material library
                // Only the ones in the worksheetMaterials set
                OleDbConnection conn = new OleDbConnection(Globals.ToolShopConnectionString_Local);
                OleDbTransaction trans = null;
                ToolShopDataSet.MaterialLibraryRow matRow = null;
                try
                {
                    conn.Open();
                    // A ReadCommitted transaction; every library change below uses it, and it is
                    // committed only if all of them succeed.
                    trans = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Available requirements are left out, so only shortfalls are written.
                    var matsToAdd = from a in missingMaterialList
                                    where a.Status == QuantityMaterial.MaterialStatusEnum.AddExtraQuantity
                                    || a.Status == QuantityMaterial.MaterialStatusEnum.Missing
                                    orderby a.Name, a.Thickness, a.Width, a.Height
                                    select a;

                    ToolShopDataSet.MaterialLibraryRow[] matrows;
                    
                    foreach (QuantityMaterial materialRequirement in matsToAdd)
                    {
                        // 1. An additional quantity was entered for a material
                        // that already exists, so add it to the library's quantity
                        if (materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.AddExtraQuantity &&
                            materialRequirement.QuantityEntered > 0)
                        {
                            // The row is looked up again inside the transaction before its count
                            // is raised: stock of 1 plus 2 entered gives 3.
                            matrows = MaterialLibrary.Find(
                                                conn,
                                                trans,
                                                materialRequirement.Name,
                                                materialRequirement.Thickness,
                                                materialRequirement.Width,
                                                materialRequirement.Height,
                                                false, 
                                                CurrencyOptions.All);

                            if (matrows != null && matrows.Length > 0)
                            {
                                matrows[0].Quantity += materialRequirement.QuantityEntered;
                                MaterialLibrary.Update(conn, trans, matrows[0]);
                            }
                            else
                            {
                                // After a rollback, retVal is false, so the loop stops and Commit
                                // is skipped.
                                trans.Rollback();
                                retVal = false;
                            }
                        }
                        else if (materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.Missing &&
                                 materialRequirement.QuantityEntered > 0)
                        {
                            // 2. Otherwise, it doesn't exist, add it to the library
                            // with the entered quantity
                            matRow =
                                MaterialLibrary.Add(
                                    conn,
                                    trans,
                                    materialRequirement.Name,
                                    materialRequirement.Width,
                                    materialRequirement.Height,
                                    materialRequirement.Thickness,
                                    true, // isDefault = true,
                                    false, // is default sheet size = false,
                                    false, // isInfinite = false,
                                    false, // IsNegative = false
                                    materialRequirement.QuantityEntered, // the number to set 
                                    String.Empty);
        
                            // The new row's ID is stored on the requirement, so the sheets rebuilt
                            // by SetWorkSheetData point at it.
                            if (matRow != null)
                                materialRequirement.SetId(matRow.MaterialID);
                            else
                            {
                                trans.Rollback();
                                retVal = false;
                            }
                        }
                        // infinite
                        else if( materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.AddExtraQuantity &&
                                 materialRequirement.QuantityEntered == -1 )
                        {
                            matrows =
                                MaterialLibrary.Find(
                                            conn,
                                            trans,
                                            materialRequirement.Name,
                                            materialRequirement.Thickness,
                                            materialRequirement.Width,
                                            materialRequirement.Height,
                                            false,
                                            CurrencyOptions.All);
            
                            if (matrows != null && matrows.Length > 0)
                            {
                                // For infinite stock, the count is zeroed and the negative flag
                                // cleared, so only the infinite flag applies.
                                matrows[0].Quantity = 0;
                                matrows[0].InfiniteQuantity = true;
                                matrows[0].NegativeQuantity = false;
                                MaterialLibrary.Update(conn, trans, matrows[0]);
                            }
                            else
                            {
                                trans.Rollback();
                                retVal = false;
                            }
                        }
                        else if( materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.Missing &&
                                 materialRequirement.QuantityEntered == -1 )
                        {
                            // The easy one, it doesn't exist, so we'll add it
                            // w/ infinite quantity
                            matRow =
                                MaterialLibrary.Add(
                                    conn,
                                    trans,
                                    materialRequirement.Name,
                                    materialRequirement.Width,
                                    materialRequirement.Height,
                                    materialRequirement.Thickness,
                                    true, // isDefault = true,
                                    false, // is default sheet size = false,
                                    true, // isInfinite = true,
                                    false, // IsNegative = false
                                    0, // the number to set
                                    String.Empty);

                            if (matRow != null)
                                materialRequirement.SetId(matRow.MaterialID);
                            else
                            {
                                trans.Rollback();
                                retVal = false;
                            }
                        }
                        // Negative Quantity
                        else if (materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.AddExtraQuantity &&
                                 materialRequirement.QuantityEntered == -2 )
                        {
                            matrows =
                                MaterialLibrary.Find(
                                            conn,
                                            trans,
                                            materialRequirement.Name,
                                            materialRequirement.Thickness,
                                            materialRequirement.Width,
                                            materialRequirement.Height,
                                            false,
                                            CurrencyOptions.All);
            
                            if (matrows != null && matrows.Length > 0)
                            {
                                // Set this to negative quantity
                                matrows[0].NegativeQuantity = true;
                                MaterialLibrary.Update(conn, trans, matrows[0]);
                            }
                            else
                            {
                                trans.Rollback();
                                retVal = false;
                            }

                        }
                        else if( materialRequirement.Status == QuantityMaterial.MaterialStatusEnum.Missing &&
                                 materialRequirement.QuantityEntered == -2 )
                        {
                            // It doesn't exist, so we'll add it
                            // w/ negative quantity
                            matRow =
                                MaterialLibrary.Add(
                                    conn,
                                    trans,
                                    materialRequirement.Name,
                                    materialRequirement.Width,
                                    materialRequirement.Height,
                                    materialRequirement.Thickness,
                                    true, // isDefault = true,
                                    false, // is default sheet size = false,
                                    false, // isInfinite = false,
                                    true, // IsNegative = true
                                    0, // Quantity set to zero.
                                    String.Empty);

                            if (matRow != null)
                                materialRequirement.SetId(matRow.MaterialID);
                            else
                            {
                                trans.Rollback();
                                retVal = false;
                            }
                        }
                        else if( materialRequirement.QuantityEntered == -3 )
                        {
                            // Remnant
                            // For the amount in the material requirement, add remnants
                            // of the given name
                            for (int addremctr = 0; addremctr < materialRequirement.QuantityNeeded; ++addremctr)
                            {
                                // Each remnant becomes its own library row, and the requirement
                                // keeps only the last row's ID.
                                matRow =
                                    MaterialLibrary.AddRemnant(
                                        conn,
                                        trans,
                                        materialRequirement.Name,
                                        materialRequirement.Width,
                                        materialRequirement.Height,
                                        materialRequirement.Thickness);

                                if (matRow != null)
                                    materialRequirement.SetId(matRow.MaterialID);
                                else
                                {
                                    trans.Rollback();
                                    retVal = false;
                                    break;
                                }    
                            }
                        }
                        else if( materialRequirement.QuantityEntered == -4 )
                        {
                            // Undefined
                            // It's already set to default, so just set the newWorksheetMatrials
                            for (int chgctr = 0; chgctr < newWorksheetMaterials.Count; ++chgctr)
                            {
                                // Every saved sheet with the same name, thickness, width and
                                // height is replaced by a copy of the global current material. The
                                // dictionary is edited in place, so SetWorkSheetData sees the
                                // change.
                                if (materialRequirement.Name ==
                                    newWorksheetMaterials.ElementAt(chgctr).Value.Name)
                                {
                                    if (materialRequirement.Thickness ==
                                         newWorksheetMaterials.ElementAt(chgctr).Value.Thickness)
                                    {
                                        if (materialRequirement.Width ==
                                             newWorksheetMaterials.ElementAt(chgctr).Value.Width)
                                        {
                                            if (materialRequirement.Height ==
                                                 newWorksheetMaterials.ElementAt(chgctr).Value.Height)
                                            {
                                                int whichMatToSet = 
                                                    newWorksheetMaterials.ElementAt(chgctr).Key;

                                        // We dont need to salvage the quantity or material
                                        // line parameters in this case, because there was no sheet by 
                                        // this name.
                                                newWorksheetMaterials[whichMatToSet] = new Material(Globals.CurrentMaterial);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Stops at the first failure; the transaction has already been rolled back
                        // by then.
                        if (!retVal)
                            break;
                    }
                    
                    // Commit the multiple values entered
                    if (retVal)
                        trans.Commit();
                }
                // Rollback if an exception was encountered.
                catch (Exception e)
                {
                    // trans is null when Open or BeginTransaction threw, so there is nothing to
                    // roll back.
                    if (trans != null)
                        trans.Rollback();

                    retVal = false;

                    // Any exception here is reported as a parse failure, and the load is
                    // abandoned.
                    ArtMessageBox.MessageBoxEx.Show("Parsing Error:"
                        + System.Environment.NewLine + e.Message
                        + System.Environment.NewLine + System.Environment.NewLine
                        + "The file cannot be parsed, likely due to front-end Time&Material items.  Please remove"
                        + " these items & re-release the job", "ToolShop Exception");
                    
                }
                finally
                {
                    // Closed on every path, after either commit or rollback.
                    conn.Close();
                }
            }
            else
            {
                retVal = false;
            }

            // Disposed on both the OK and the cancel paths.
            dlg.Dispose();

            if (cachedUseWaitCursor)
                Application.UseWaitCursor = true;

            return retVal;
        }

        /// <summary>
        /// Deletes the current sheet as a user action: stock is returned or remnants added, and
        /// undo is updated to match.
        /// </summary>
        public void DeleteWorkSheet()
        {
            deleteWorkSheet(worksheetMaterials.CurrentKey, false);
        }

        public void DeleteWorkSheet(int sheetNo)
        {
            deleteWorkSheet(sheetNo, false);
        }

        /// <summary>
        /// Resets to a single sheet 1 built from sheet 1's material; throws ArgumentException when
        /// there is no sheet 1.
        /// </summary>
        public void DeleteAllWorkSheets()
        {
            DeleteAllWorkSheets(GetWorkSheetMaterial(1));
        }

        /// <summary>
        /// defMaterial is copied before any deletion because it may be one of the sheets about to
        /// be removed and settled. After each sheet is deleted through the normal path, sheet 1 is
        /// recreated from the copy, which takes stock and records an undo step, and is made
        /// current.
        /// </summary>
        public void DeleteAllWorkSheets(Material defMaterial)
        {
            Material mat = new Material(defMaterial);

            // We want to remove each one-by-one so that if anyone has an
            // event on the removal of each worksheet they do what they need
            // to properly.
            List<int> list = new List<int>(worksheetMaterials.Keys);

            // The keys were copied first because deleteWorkSheet removes entries from the map
            // being walked.
            foreach (int key in list)
            {
                deleteWorkSheet(key, false);
            }

            AddWorkSheet(1, mat);
            // Set directly rather than through WorkSheet, so no CurrentSheetNumberChanged is
            // raised here; the material-changed event follows.
            worksheetMaterials.SetCurrentEntry(1);
            OnCurrentWorkSheetMaterialChanged();
        }

        /// <summary>
        /// Removes one sheet and settles it, and the current-sheet check must come before Remove.
        /// During an undo, the sheet simply returns to stock. Otherwise, a released sheet adds its
        /// remnants to the library and empties the undo stack. An unreleased sheet returns to stock
        /// and records a RemoveSheet step that Undo can re-add.
        /// </summary>
        private void deleteWorkSheet(int sheetNo, bool fromUndo)
        {
            Material mat = worksheetMaterials[sheetNo];

            bool deletedCurrentSheet = (sheetNo == worksheetMaterials.CurrentKey);

            worksheetMaterials.Remove(sheetNo);

            // We don't care anymore if something gets removed
            mat.SheetPropertyChanged -= worksheetSheetPropertyChanged;

            // Only add it again to the inventory if it hasn't actually
            // been done, that way we don't even have to remove it if we delete before
            // ever releasing.  In that case, a delete just represents never adding the 
            // sheet at all.
            bool shouldRemoveUndo = !fromUndo && !mat.AlreadyOutputted;

            // Doing something undo related, want to just add it back
            // to the inventory blindly
            if (fromUndo)
                addToInventory(mat);
            else
            {
                // If this sheet was already released, its remnants go to the library
                if (mat.AlreadyOutputted)
                {
                    addRemnantsToLibrary(mat);

                    // Clearing raises UndoBufferFullyCleared, and no RemoveSheet step is recorded
                    // for a released sheet.
                    ClearUndoBuffers(true);
                }
                else
                {
                    // Put this back in the pool
                    addToInventory(mat);
                    addUndoableAction(mat, Material.ChangeType.RemoveSheet, sheetNo);
                }
            }


            // Subscribers get shouldRemoveUndo true only when a user deletes an unreleased sheet.
            onWorksheetDeleted(mat, deletedCurrentSheet, shouldRemoveUndo, fromUndo, sheetNo);
        }



        /// <summary>
        /// Throws NullReferenceException when there are no sheets, because GetWorkSheetMaterial
        /// then returns null; the height and thickness properties below behave the same way.
        /// </summary>
        [Bindable(true), Description("Work sheet width."),
        Category("Work")]
        public double WorkSheetWidth
        {
            get
            {
                return GetWorkSheetMaterial().Width;
            }
        }

        [Bindable(true), Description("Work sheet height."),
        Category("Work")]
        public double WorkSheetHeight
        {
            get
            {
                return GetWorkSheetMaterial().Height;
            }
        }

        [Bindable(true), Description("Work sheet thickness."),
        Category("Work")]
        public double WorkSheetThickness
        {
            get
            {
                return GetWorkSheetMaterial().Thickness;
            }
        }

        /// <summary>
        /// Null when no sheets exist. The setter goes through SetWorkSheetMaterial, so null throws
        /// ArgumentNullException and stock moves from the old material to the new one.
        /// </summary>
        [Bindable(true), Description("Work sheet thickness."),
        Category("Work")]
        public Material CurrentMaterial
        {
            get
            {
                return worksheetMaterials.Count > 0 ?
                worksheetMaterials.CurrentValue : null;
            }
            set
            {
                Material valueCopy = value;
                SetWorkSheetMaterial(valueCopy);
            }
        }

        /// <summary>
        /// The "Sheet " prefix is six characters long, which TryGetWorkSheetNumber relies on.
        /// </summary>
        public static string GetWorkSheetName(int sheetNumber)
        {
            return "Sheet " + sheetNumber;
        }

        /// <summary>
        /// Builds a label from the sheet number, name, thickness with the unit suffix, width x
        /// height, and a remnant tag when it applies. Unknown numbers throw from
        /// GetWorkSheetMaterial.
        /// </summary>
        public string GetWorkSheetNameWithMaterialInfo(int sheetNumber)
        {
            string remnantDescription = String.Empty;
            Material m = (GetWorkSheetMaterial(sheetNumber));
            if (m.IsRemnant)
                remnantDescription = " [Remnant]";

            return sheetNumber +
                   ": " +
                   m.Name +
                   "-" +
                   Units.GetNumberString(m.Thickness, Globals.NumNoThousands) +
                   Units.UnitPostfix +
                   "-" +
                   Units.GetNumberString(m.Width, Globals.NumNoThousands) +
                   " x " +
                   Units.GetNumberString(m.Height, Globals.NumNoThousands) +
                   remnantDescription;
        }

        /// <summary>
        /// Parses whatever follows the first six characters without checking them: "Sheet 12" gives
        /// 12. Null, or a string of six characters or fewer, gives false with 0.
        /// </summary>
        public bool TryGetWorkSheetNumber( string sheetName, out int sheetNumber)
        {
            if (sheetName == null ||
                sheetName.Length <= 6)
            {
                sheetNumber = 0;
                return false;
            }

            return Int32.TryParse(sheetName.Substring(6), out sheetNumber);
        }

        /// <summary>
        /// Lock-free subscribe: read the field, build the combined delegate, and swap it in only if
        /// the field still holds what was read. If another thread changed it in between,
        /// CompareExchange returns the newer value and the loop retries with it.
        /// </summary>
        public event EventHandler CurrentSheetNumberChanged
        {
            add
            {
                EventHandler original;
                EventHandler current = currentSheetNumberChanged;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref currentSheetNumberChanged, newEvent, original);
                }
                while (current != original);
            }
            // Removal uses the same retry loop with Delegate.Remove; removing a handler that is
            // not subscribed leaves the list unchanged.
            remove
            {
                EventHandler original;
                EventHandler current = currentSheetNumberChanged;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref currentSheetNumberChanged, newEvent, original);
                }
                while (current != original);

            }
        }

        /// <summary>
        /// Same compare-and-swap accessors as CurrentSheetNumberChanged.
        /// </summary>
        public event EventHandler CurrentWorksheetMaterialChanged
        {
            add
            {
                EventHandler original;
                EventHandler current = currentWorksheetMaterialChanged;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref currentWorksheetMaterialChanged, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = currentWorksheetMaterialChanged;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref currentWorksheetMaterialChanged, newEvent, original);
                }
                while (current != original);

            }
        }
		
		/// <summary>
		/// Same compare-and-swap accessors; raised only when the deleted sheet was the current one.
		/// </summary>
		public event EventHandler CurrentWorksheetDeleted
		{
            add
            {
                EventHandler original;
                EventHandler current = currentWorksheetDeleted;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref currentWorksheetDeleted, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = currentWorksheetDeleted;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref currentWorksheetDeleted, newEvent, original);
                }
                while (current != original);

            }
        }

        /// <summary>
        /// Same compare-and-swap accessors, for SheetEventArgs handlers.
        /// </summary>
        public event EventHandler<SheetEventArgs> WorksheetAddedOrDeleted
        {
            add
            {
                EventHandler<SheetEventArgs> original;
                EventHandler<SheetEventArgs> current = worksheetAddedOrDeleted;

                do
                {
                    original = current;
                    EventHandler<SheetEventArgs> newEvent = (EventHandler<SheetEventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler<SheetEventArgs>>(
                        ref worksheetAddedOrDeleted, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler<SheetEventArgs> original;
                EventHandler<SheetEventArgs> current = worksheetAddedOrDeleted;

                do
                {
                    original = current;
                    EventHandler<SheetEventArgs> newEvent = (EventHandler<SheetEventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler<SheetEventArgs>>(
                            ref worksheetAddedOrDeleted, newEvent, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Raised with a null sender, so subscribers read the new number from WorkSheet.
        /// </summary>
        private void OnCurrentSheetNumberChanged()
        {
            if (currentSheetNumberChanged != null)
                currentSheetNumberChanged(null, new EventArgs());
        }

        /// <summary>
        /// Also raised with a null sender; subscribers read CurrentMaterial.
        /// </summary>
        private void OnCurrentWorkSheetMaterialChanged()
        {
            if (currentWorksheetMaterialChanged != null)
                currentWorksheetMaterialChanged(null, new EventArgs());
        }

        /// <summary>
        /// Deleting the current sheet first raises the sheet-number event, then the current-deleted
        /// event with the removed material as sender. WorksheetAddedOrDeleted is raised for every
        /// deletion.
        /// </summary>
        private void onWorksheetDeleted(Material material, bool deletedCurrentSheet, bool shouldRemoveUndo, bool fromUndo, int sheetNum)
        {
            if (deletedCurrentSheet)
            {
                OnCurrentSheetNumberChanged();

                if (currentWorksheetDeleted != null)
                    currentWorksheetDeleted(material, new EventArgs());
            }

            if (worksheetAddedOrDeleted != null)
                worksheetAddedOrDeleted(material,
                    new SheetEventArgs(
                        Material.ChangeType.RemoveSheet,
                        shouldRemoveUndo,
                        fromUndo,
                        sheetNum ));
        }

        /// <summary>
        /// Additions always report true for the undo flag, unlike deletions.
        /// </summary>
        private void onWorksheetAdded(Material material, bool fromUndo, int sheetNum)
        {
            if (worksheetAddedOrDeleted != null)
                worksheetAddedOrDeleted(material,
                    new SheetEventArgs(
                        Material.ChangeType.AddSheet,
                        true,
                        fromUndo,
                        sheetNum ));
        }

        /// <summary>
        /// True while undo steps are being batched into one compound step.
        /// </summary>
        public bool IsMultipleStepEnabled
        {
            get { return batchingUndos; }
        }

        /// <summary>
        /// Count of compound undo steps. It throws InvalidOperationException while batching, so
        /// callers must end a batch before asking.
        /// </summary>
        public int NumUndoableSteps
        {
            get
            {
                if (batchingUndos)
                    throw new InvalidOperationException();
             
                int retVal = undoableActionsLists.Count;

                // To maintain proper display I'm ensuring there is an empty
                // action in the undoableActionsLists.Count while we're actively
                // batching data.  But we want to return that there is no
                // undoable action.
                if (undoableActionsLists.Count > 0)
                {
                    if (batchingUndos &&
                        undoableActionsLists[undoableActionsLists.Count - 1].Count == 0)
                        retVal--;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Same compare-and-swap accessors; raised by EnableMutipleUndo.
        /// </summary>
        public event EventHandler UndoableActionStarted 
        {
            add
            {
                EventHandler original;
                EventHandler current = undoableActionStarted;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref undoableActionStarted, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = undoableActionStarted;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref undoableActionStarted, newEvent, original);
                }
                while (current != original);

            }
        }

        /// <summary>
        /// Same compare-and-swap accessors; raised by DisableMutipleUndo.
        /// </summary>
        public event EventHandler UndoableActionFinished
        {
            add
            {
                EventHandler original;
                EventHandler current = undoableActionFinished;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref undoableActionFinished, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = undoableActionFinished;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref undoableActionFinished, newEvent, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessors; raised when the whole undo stack is emptied.
        /// </summary>
        public event EventHandler UndoBufferFullyCleared
        {
            add
            {
                EventHandler original;
                EventHandler current = undoBufferFullyCleared;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref undoBufferFullyCleared, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = undoBufferFullyCleared;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref undoBufferFullyCleared, newEvent, original);
                }
                while (current != original);
            }

        }

        /// <summary>
        /// Same compare-and-swap accessors; raised when the oldest steps are trimmed.
        /// </summary>
        public event EventHandler UndoBufferPartiallyCleared
        {
            add
            {
                EventHandler original;
                EventHandler current = undoBufferPartiallyCleared;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                        ref undoBufferPartiallyCleared, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler original;
                EventHandler current = undoBufferPartiallyCleared;

                do
                {
                    original = current;
                    EventHandler newEvent = (EventHandler)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler>(
                            ref undoBufferPartiallyCleared, newEvent, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Same compare-and-swap accessors; raised from worksheetSheetPropertyChanged.
        /// </summary>
        public event EventHandler<SheetEventArgs> SheetPropertiesChanged
        {
            add
            {
                EventHandler<SheetEventArgs> original;
                EventHandler<SheetEventArgs> current = sheetPropertiesChanged;

                do
                {
                    original = current;
                    EventHandler<SheetEventArgs> newEvent = (EventHandler<SheetEventArgs>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange<EventHandler<SheetEventArgs>>(
                        ref sheetPropertiesChanged, newEvent, original);
                }
                while (current != original);
            }
            remove
            {
                EventHandler<SheetEventArgs> original;
                EventHandler<SheetEventArgs> current = sheetPropertiesChanged;

                do
                {
                    original = current;
                    EventHandler<SheetEventArgs> newEvent = (EventHandler<SheetEventArgs>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange<EventHandler<SheetEventArgs>>(
                            ref sheetPropertiesChanged, newEvent, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Pops the newest compound step and reverses its actions from last to first. An added
        /// sheet is deleted, a removed sheet is re-added with the same Material object, and any
        /// other change is undone by the material itself. The fromUndo flag keeps these reversals
        /// from pushing new steps. Throws while batching or when nothing is left.
        /// </summary>
        public void Undo()
        {
            if (batchingUndos)
                throw new ApplicationException(
                    "Need to end multiple undo blocks before attempting to actually undo individual steps.");

            if (undoableActionsLists.Count == 0)
                throw new ApplicationException(
                    "There are no remaining actions to undo.");

            List<undoableAction> lastUndoList =
                undoableActionsLists[undoableActionsLists.Count - 1];

            undoableActionsLists.RemoveAt(undoableActionsLists.Count - 1);

            for (int ctr = lastUndoList.Count - 1; ctr >= 0; --ctr)
            {
                if (lastUndoList[ctr].ChangeType == Material.ChangeType.AddSheet)
                {
                    deleteWorkSheet(lastUndoList[ctr].WorksheetNumber, true);
                }
                else if (lastUndoList[ctr].ChangeType == Material.ChangeType.RemoveSheet)
                {
                    AddWorkSheet(lastUndoList[ctr].WorksheetNumber,
                                 lastUndoList[ctr].Material,
                                 true);
                }
                else
                {
                    lastUndoList[ctr].Material.DoUndo();
                }
            }
        }

        /// <summary>
        /// Empties the stack. While batching, one empty list is put back, because addUndoableAction
        /// appends to the top list without checking that it exists.
        /// </summary>
        public void ClearUndoBuffers(bool raiseEvent = true)
        {
            undoableActionsLists.Clear();
            if (batchingUndos)
                undoableActionsLists.Add(new List<undoableAction>());

            if (raiseEvent)
                OnUndoBufferFullyCleared();
        }

        /// <summary>
        /// Trims the oldest steps from the front so that at most maxSteps remain: 7 steps with a
        /// limit of 5 drops the first 2. While batching, an empty top list is not counted, so 6
        /// lists with an empty top and a limit of 5 drop nothing. No event is raised when nothing
        /// is trimmed.
        /// </summary>
        public void ClearUndoBufferMaxCompoundSteps(int maxSteps, bool raiseEvent = true)
        {
            if (maxSteps < undoableActionsLists.Count)
            {
                int howManyToRemove = undoableActionsLists.Count - maxSteps;

                if (batchingUndos)
                {
                    if (undoableActionsLists.Count > 0 &&
                        undoableActionsLists[undoableActionsLists.Count - 1].Count == 0)
                        howManyToRemove--;
                }
            
                undoableActionsLists.RemoveRange(0, howManyToRemove);

                if (raiseEvent)
                    OnUndoBufferPartiallyCleared();

            }
        }

        /// <summary>
        /// Opens a batch by pushing an empty compound step for later actions to share; a second
        /// open without a close throws.
        /// </summary>
        public void EnableMutipleUndo()
        {
            if (batchingUndos)
                throw new Exception(
                    "Attempting to enable multiple undos when they are already enabled");

            undoableActionsLists.Add(new List<undoableAction>());
            batchingUndos = true;

            OnUndoableActionStarted();
        }

        /// <summary>
        /// Closes the batch, drops its list if it stayed empty, and raises UndoableActionFinished.
        /// If a non-undoable change happened during the batch, the whole stack is cleared
        /// afterwards, which raises UndoBufferFullyCleared.
        /// </summary>
        public void DisableMutipleUndo()
        {
            if (!batchingUndos)
                throw new Exception(
                    "Attempting to disable multiple undos when they are not enabled.");

            // If we didn't actually do anything while we had multiple undos enabled,
            // we need to clear the empty thing
            if( undoableActionsLists[undoableActionsLists.Count - 1].Count == 0 )
                undoableActionsLists.RemoveAt(undoableActionsLists.Count - 1);

            batchingUndos = false;

            bool handlePartialUI = batchHasActions;
            batchHasActions = false;

            OnUndoableActionFinished();

            if (handlePartialUI)
                ClearUndoBuffers();
        }

        /// <summary>
        /// These four raisers pass this manager as the sender, unlike the sheet events above.
        /// </summary>
        private void OnUndoableActionStarted()
        {
            if (undoableActionStarted != null)
                undoableActionStarted(this, new EventArgs());
        }

        private void OnUndoableActionFinished()
        {
            if (undoableActionFinished != null)
                undoableActionFinished(this, new EventArgs());
        }

        private void OnUndoBufferFullyCleared()
        {
            if (undoBufferFullyCleared != null)
                undoBufferFullyCleared(this, new EventArgs());
        }

        private void OnUndoBufferPartiallyCleared()
        {
            if (undoBufferPartiallyCleared != null)
                undoBufferPartiallyCleared(this, new EventArgs());
        }

        /// <summary>
        /// Hooked on every sheet's material. Changes made by an undo are only forwarded, never
        /// recorded. Other changes are recorded and forwarded; if a change cannot be undone, the
        /// stack is cleared at once, or when the current batch ends.
        /// </summary>
        private void worksheetSheetPropertyChanged(object sender, MaterialChangedEventArgs e)
        {
            // Rollbacks do not record an action on the undo actions buffer,
            if (e.IsUndo)
            {
                if (sheetPropertiesChanged != null)
                    sheetPropertiesChanged(this,
                               new SheetEventArgs(e.ChangeType,
                                                  false,
                                                  e.IsUndo));
            }
            else // Otherwise,
            {
                // Add the undoable action
                if( e.ChangeType == Material.ChangeType.AlreadyOutput )
                    saveCachedLibrary();
                
                // An AlreadyOutput change has already rewritten the cache file above. Like every
                // other change, it is recorded here even though the stack may be cleared just
                // below.
                addUndoableAction((Material)sender, e.ChangeType, e.SheetNumber);

                if (sheetPropertiesChanged != null)
                    sheetPropertiesChanged(this,
                               new SheetEventArgs(e.ChangeType,
                                                  e.IsUndoable));

                if (!e.IsUndoable)
                {
                    // If we're batching up undos, we're done, but just leave
                    // the undos in there, and we'll handle everything else
                    // when we're done batching
                    if (batchingUndos)
                    {
                        // Deferred, so DisableMutipleUndo clears the stack once the batch closes.
                        batchHasActions = true;
                    }
                    else
                        ClearUndoBuffers();
                }
            }
        }

        // Adds an undoable action to the current list of actions on the top of the stack
        // (and adds another list if there isn't one).
        private void addUndoableAction(Material sheet, Material.ChangeType changeType, int sheetNumber)
        {
            // The action keeps a reference to the live Material, which Undo later re-adds or asks
            // to undo.
            undoableAction action = new undoableAction(sheet, changeType, sheetNumber);

            if (batchingUndos)
                undoableActionsLists[undoableActionsLists.Count - 1].Add(action);
            else
            {
                // Outside a batch, every action is a compound step of its own.
                List<undoableAction> undos = new List<undoableAction>();
                undos.Add(action);
                undoableActionsLists.Add(undos);
            }
        }

        // Take a sheet out of the inventory
        private void removeFromInventory(Material material)
        {
            // Finite stock drops by one with no check against zero, so 0 becomes -1. Infinite
            // rows, and materials without a library row, are left alone. The cache file is
            // rewritten in every case.
            ToolShopDataSet.MaterialLibraryRow row = MaterialLibrary.FindByMaterialID(material.Id);
            if (row != null)
            {
                if (!row.InfiniteQuantity)
                {
                    row.Quantity -= 1;
                    MaterialLibrary.Update(row);
                }
            }

            saveCachedLibrary();
        }

        // Add a sheet back to the inventory
        // Note that we do not refresh potential remnants.
        // Done because this is typically cancelling a release.
        private void addToInventory(Material material)
        {
            // Mirror of removeFromInventory: finite stock rises by one, then the cache is
            // rewritten.
            ToolShopDataSet.MaterialLibraryRow row = MaterialLibrary.FindByMaterialID(material.Id);
            if (row != null)
            {
                if (!row.InfiniteQuantity)
                {
                    row.Quantity += 1;
                    MaterialLibrary.Update(row);
                }
            }

            saveCachedLibrary();
        }

        /// <summary>
        /// Settles the sheets recorded in a previous session's cache file with the library, as
        /// Release does for live sheets, without loading them as sheets. No file returns true. I/O
        /// and access errors offer a retry. Corrupt or wrong-type content is reported and treated
        /// as OK. A cancelled error, or a file without a sheet map, returns false.
        /// </summary>
        private bool loadWorksheetCacheFile()
        {
            bool isOK = false;

            // Loading it off the disk
            FileStream fs = null;
            BufferedStream s = null;

            String fileName = Globals.GetFullPath(Globals.MaterialCacheFilename);

            if (!File.Exists(fileName))
                return true;

            WorksheetCacheFile cacheFile = null;
            Object o = null;

            Boolean retry = true;
            while (retry)
            {
                Boolean doretry = false;
                try
                {
                    fs = new FileStream(fileName, FileMode.Open);
                    s = new BufferedStream(fs);

                    try
                    {
                        SoapFormatter objectFormatter = new SoapFormatter();
                        // The custom binder resolves the types named in the file while it is being
                        // read.
                        objectFormatter.Binder = new GenericArtSerializationBinder();

                        o = objectFormatter.Deserialize(s);

                    }
                    catch (SerializationException ex)
                    {
                        MessageBoxEx.Show("Fatal error opening the selected file. The file appears to be corrupt." +
                            Environment.NewLine + Environment.NewLine +
                            ex.Message,
                            "FABmatic Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        // A corrupt file is reported but not fatal; the caller is told to carry
                        // on.
                        isOK = true;

                    }
                    catch (XmlException ex)
                    {
                        MessageBoxEx.Show("Fatal error opening the selected file. The file appears to be corrupt." +
                            Environment.NewLine + Environment.NewLine +
                            ex.Message,
                            "FABmatic Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        isOK = true;
                    }
                    finally
                    {
                        // Closing the buffered stream here also covers the serialization failures
                        // above.
                        s.Close();
                    }

                    if (o != null)
                    {
                        try
                        {
                            cacheFile = ((WorksheetCacheFile)o);
                        }
                        catch (InvalidCastException ex)
                        {
                            cacheFile = null;

                            MessageBoxEx.Show("Fatal error opening the selected file. The file appears to be corrupt." +
                            Environment.NewLine + Environment.NewLine +
                            ex.Message,
                            "FABmatic Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                            isOK = true;
                        }
                    }
                }
                catch (IOException ex)
                {
                    doretry = MessageBoxEx.Show(ex.Message + Environment.NewLine + Environment.NewLine +
                        "Would you like to close the file and try again?",
                        "FABmatic Error",
                        MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Warning) == DialogResult.Retry;
                }
                catch (UnauthorizedAccessException ux)
                {
                    doretry = MessageBoxEx.Show(ux.Message + Environment.NewLine + Environment.NewLine +
                        "Would you like to close the file and try again?",
                        "FABmatic Error",
                        MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Warning) == DialogResult.Retry;
                }
                finally
                {
                    // Runs on every attempt. The retry flag comes only from the user's answer, so
                    // a successful read ends the loop.
                    if (fs != null)
                        fs.Close();

                    if (doretry)
                        retry = true;
                    else
                        retry = false;
                }
            }

            if (cacheFile != null && cacheFile.GetMapWorksheetNumToWorksheetMat() != null)
            {
                foreach (Material cachedMaterial in cacheFile.GetMapWorksheetNumToWorksheetMat().Values)
                {
                    // Each cached sheet returns its stock, or adds its remnants if it was
                    // released, and each call also rewrites the cache file from the current
                    // sheets.
                    sustitute(cachedMaterial);
                }
                isOK = true;
            }

            return isOK;
        }

        /// <summary>
        /// Overwrites the cache file with a SOAP snapshot built from this manager. Failures are
        /// shown to the user rather than thrown, so stock changes go ahead even when the cache
        /// cannot be written.
        /// </summary>
        private void saveCachedLibrary()
        {
            try
            {
                using (FileStream fs = File.Open(Globals.GetFullPath(SettingsData.Globals.MaterialCacheFilename),
                                       System.IO.FileMode.Create))
                {
                    SoapFormatter objectFormatter = new SoapFormatter();
                    objectFormatter.Serialize(fs, new WorksheetCacheFile(this));
                }
            }
            catch (Exception e)
            {
                ArtMessageBox.MessageBoxEx.Show("Unable to create the machine data file: "
                    + Globals.GetFullPath(Globals.MaterialCacheFilename)
                    + System.Environment.NewLine + System.Environment.NewLine + e.Message, "FABmatic Error");
            }
        }

        // Add the remnants of a released sheet to the library, or
        // give a sheet that was never released back to the inventory
        private void sustitute(Material material)
        {
            if (material.AlreadyOutputted)
                addRemnantsToLibrary(material);
            else
                addToInventory(material);
        }

        /// <summary>
        /// Adds one new library entry per leftover shape, each described by
        /// Material.CreateRemnantDescription. Nothing happens when there are no potential remnants
        /// or the material is not set to add them.
        /// </summary>
        private static void addRemnantsToLibrary(Material material)
        {
            if (material.PotentialRemnants != null && material.AddRemnantWhenReleased)
            {
                foreach (IList<double[]> leftOver in material.PotentialRemnants)
                {
                    Material newRemnant = new Material(material, Material.CreateRemnantDescription(leftOver, true));
                    
                    MaterialLibrary.Add( newRemnant );
                }
            }
        }

        /// <summary>
        /// Final settlement, skipped on a forced exit. Every sheet returns its stock or adds its
        /// remnants, remnant rows with no finite stock left are removed, and the cache file is
        /// deleted so the next construction has nothing to settle again. The sheet map itself is
        /// not cleared.
        /// </summary>
        public void Release()
        {
            if (!Globals.IsForceExit())
            {
                // Loop through all of the sheets and settle them with
                // the library
                foreach (Material material in worksheetMaterials.Values)
                {
                    sustitute(material);
                }

                // Loop through all of the matrial in the library and remove any
                // that are remnants and have their quantity available at
                // or below zero
                foreach (ToolShopDataSet.MaterialLibraryRow row in
                    MaterialLibrary.GetRows())
                {
                    if (row != null &&
                            row.Remnant &&
                            !row.InfiniteQuantity &&
                            row.Quantity <= 0)
                    {
                        MaterialLibrary.Remove(row);
                    }
                }

                // Failure to delete the cache file is ignored.
                String cacheFile = Globals.GetFullPath(Globals.MaterialCacheFilename);
                if (File.Exists(cacheFile))
                {
                    try
                    {
                        File.Delete(cacheFile);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// One recorded change: the material reference, what happened and to which sheet number;
        /// Undo reads all three.
        /// </summary>
        private sealed class undoableAction
        {
            private Material material;
            private Material.ChangeType changeType;
            private int worksheetNumber;

            public undoableAction(
                Material sheet,
                Material.ChangeType changeType,
                int sheetNumber)
            {
                material = sheet;
                this.changeType = changeType;
                worksheetNumber = sheetNumber;

            }

            public Material Material
            {
                get { return material; }
                set { material = value; }
            }

            public Material.ChangeType ChangeType
            {
                get { return changeType; }
            }

            public int WorksheetNumber
            {
                get { return worksheetNumber; }
            }

            public void ReloadMaterial()
            {
                material.DoUndo();
            }
        }

        /// <summary>
        /// A copy of a saved sheet's material plus the counts the missing-material dialog works
        /// with. QuantityNeeded starts as the number of saved sheets and may be cut to the
        /// shortfall. QuantityAvailable is the library count, and QuantityEntered holds the user's
        /// count or a negative code that missingMaterialsShowDialog reads. Status starts as
        /// Missing.
        /// </summary>
        public class QuantityMaterial : Material
        {
            private int quantityNeeded;
            private int quantityAvailable;
            private int quantityEntered;
            private MaterialStatusEnum status = MaterialStatusEnum.Missing;

            public QuantityMaterial(Material other)
                : base(other)
            {
            }

            public int QuantityAvailable
            {
                get { return quantityAvailable; }
                set { quantityAvailable = value; }
            }

            public int QuantityNeeded
            {
                get { return quantityNeeded; }
                set { quantityNeeded = value; }
            }

            public int QuantityEntered
            {
                get { return quantityEntered; }
                set { quantityEntered = value; }
            }

            public MaterialStatusEnum Status
            {
                get { return status; }
                set { status = value; }
            }

            /// <summary>
            /// Available needs no action, Missing has no library row, and AddExtraQuantity has a
            /// row with too little finite stock.
            /// </summary>
            public enum MaterialStatusEnum
            {
                Available = 0,
                Missing = 1,
                AddExtraQuantity = 2,
            }
        }

        /// <summary>
        /// Signature for the dialog call made through Invoke with an object array of the two
        /// arguments.
        /// </summary>
        private delegate bool missingMaterialsShowDialogDelagate(
            ref List<QuantityMaterial> p,
            ref LinkedListDictionary<int, Material> worksheetMaterials );
        
        private delegate void DeleteAllWorkSheetsDelegate(
            Material material);

        /// <summary>
        /// EndInvoke on this delegate hands back the ref arguments along with the bool result.
        /// </summary>
        private delegate bool substituteMissingMaterialsDelagate(
            ref List<QuantityMaterial> missingMaterialList,
            ref LinkedListDictionary<int, Material> newWorksheetMaterials);
    }
}

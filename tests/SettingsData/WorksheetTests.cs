using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SettingsData;
using Xunit;

namespace ToolShop.Tests
{
    public class WorksheetTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public WorksheetTests() { Assert.True(folder.Start()); }

        public void Dispose() { folder.Dispose(); }

        static int Stock(Material material)
        {
            return MaterialLibrary.FindByMaterialID(material.Id).Quantity;
        }

        // A sheet set not to give a remnant when it is released keeps that choice when the job
        // is saved and opened again.
        [Fact]
        public void SheetsKeepTheirRemnantChoiceWhenSaved()
        {
            var sheet = new Material_Proto { Width = 1000, Height = 500, AddRemnantWhenReleased = false };
            Material_Proto saved = ProtoBuf.Serializer.DeepClone(sheet);
            Assert.False(new Material(saved).AddRemnantWhenReleased);
        }

        // Job sheets take stock from the library and give it back when deleted; the cache file
        // lets the next start give back the sheets the last run still held.
        [Fact]
        public void SheetsAreAddedFoundAndDeletedWithTheirStock()
        {
            Material oak = folder.SelectMaterial("oak", 2440, 1220, 18, 5);
            WorksheetManager sheets = Globals.WorksheetManager;
            Assert.Equal(4, Stock(oak));

            int second = sheets.AddWorkSheet(oak);
            Assert.Equal(new[] { 1, 2 }, sheets.GetWorkSheets().OrderBy(n => n));
            Assert.Equal(3, Stock(oak));
            Assert.Equal(1, sheets.FindWorkSheetByMaterialAndThickness("oak", 18));
            Assert.True(System.IO.File.Exists(folder.File(Globals.MaterialCacheFilename)));

            sheets.DeleteWorkSheet(second);
            Assert.Equal(new[] { 1 }, sheets.GetWorkSheets());
            Assert.Equal(4, Stock(oak));

            Assert.True(folder.Start());
            Assert.Equal(5, Stock(oak));
        }
    

        // Undo takes back a change of a sheet's size, a deleted sheet and an added sheet, each
        // time with the stock as it was; the sheet list names each sheet with its material.
        [Fact]
        public void UndoTakesBackSheetChangesDeletionsAndAdditions()
        {
            Material pine = folder.SelectMaterial("pine", 2440.5, 1220, 18, 5);
            WorksheetManager sheets = Globals.WorksheetManager;
            sheets.ClearUndoBuffers();
            int second = sheets.AddWorkSheet(pine);
            Assert.Equal("2: PINE-18mm-2440.5 x 1220", sheets.GetWorkSheetNameWithMaterialInfo(second));

            sheets.GetWorkSheetMaterial(second).Width = 1000;
            sheets.Undo();
            Assert.Equal(2440.5, sheets.GetWorkSheetMaterial(second).Width);

            sheets.DeleteWorkSheet(second);
            Assert.Equal(4, Stock(pine));
            sheets.Undo();
            Assert.Equal(new[] { 1, 2 }, sheets.GetWorkSheets().OrderBy(n => n));
            Assert.Equal(3, Stock(pine));

            sheets.Undo();
            Assert.Equal(new[] { 1 }, sheets.GetWorkSheets());
            Assert.Equal(4, Stock(pine));
        }
    

        // A job needing more than 100 sheets of a material the library lacks asks what to do
        // with it, and the count needed is entered as it is.
        [Fact]
        public void MissingMaterialsAreAskedForAlsoAbove100Sheets()
        {
            Material pine = folder.SelectMaterial("pine", 2440, 1220, 18, -1);
            var missing = new List<WorksheetManager.QuantityMaterial> { new WorksheetManager.QuantityMaterial(pine) { QuantityNeeded = 150 } };
            using (var dialog = new DynAddMissingMaterial(ref missing))
            using (new DialogAnswers(f => f != dialog ? null : (Action)(() =>
            {
                DialogAnswers.Find<TableLayoutPanel>(dialog, "tableLayout").Controls.OfType<ComboBox>().First().SelectedIndex = 0;
                DialogAnswers.Find<Button>(dialog, "okButton").PerformClick();
            })))
            {
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
            Assert.Equal(150, missing[0].QuantityEntered);
        }

        // Inventory picked for a material the stock is short of, then changed to another choice,
        // no longer keeps OK from taking inventory for a material the stock has enough of.
        [Fact]
        public void InventoryChoiceChangedAwayFromAShortageNoLongerBlocksOK()
        {
            Material pine = folder.SelectMaterial("pine", 2440, 1220, 18, 2);
            var missing = new List<WorksheetManager.QuantityMaterial>
            {
                new WorksheetManager.QuantityMaterial(pine) { QuantityNeeded = 5 },
                new WorksheetManager.QuantityMaterial(pine) { QuantityNeeded = 1 }
            };
            DialogResult result;
            using (var dialog = new DynAddMissingMaterial(ref missing))
            using (var answers = new DialogAnswers(f => f != dialog ? null : (Action)(() =>
            {
                ComboBox[] actions = DialogAnswers.Find<TableLayoutPanel>(dialog, "tableLayout").Controls.OfType<ComboBox>().ToArray();
                actions[0].SelectedIndex = 4;
                actions[0].SelectedIndex = 1;
                actions[1].SelectedIndex = 4;
                DialogAnswers.Find<Button>(dialog, "okButton").PerformClick();
                if (dialog.Visible)
                    DialogAnswers.Find<Button>(dialog, "button1").PerformClick();
            })))
            {
                result = dialog.ShowDialog();
                Assert.Empty(answers.Messages);
            }
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { -1, -4 }, missing.Select(m => m.QuantityEntered));
        }

        // A job saved after its sheet 1 was deleted opens with its own sheets under their own
        // numbers, each taking one sheet from stock.
        [Fact]
        public void SavedSheetsWithoutSheet1OpenAsSaved()
        {
            Material oak = folder.SelectMaterial("oak", 2440, 1220, 18, 5);
            var saved = new CaldaRen.LinkedListDictionary<int, Material>();
            saved.Add(2, new Material(oak));
            saved.Add(3, new Material(oak));
            using (new AtpHost())
                Assert.True(Globals.WorksheetManager.SetWorkSheetData(new MaterialSetSaveData_1_5_0(saved)));
            Assert.Equal(new[] { 2, 3 }, Globals.WorksheetManager.GetWorkSheets().OrderBy(n => n));
            Assert.Equal(3, Stock(oak));
        }

        // A new sheet takes the current sheet's stock while some is left, then another sheet of
        // that material and thickness, and when none is left the current sheet's material again.
        [Fact]
        public void NewSheetsTakeStockThatIsLeft()
        {
            Material birch = folder.SelectMaterial("birch", 2500, 1250, 12, 1);
            var other = MaterialLibrary.Add("birch", 1250, 1250, 12, false, false, false, false, 1, string.Empty);
            WorksheetManager sheets = Globals.WorksheetManager;

            int second = sheets.AddWorkSheet(birch);
            Assert.Equal(other.MaterialID, sheets.GetWorkSheetMaterial(second).Id);
            Assert.Equal(0, MaterialLibrary.FindByMaterialID(other.MaterialID).Quantity);
            int third = sheets.AddWorkSheet(birch);
            Assert.Equal(birch.Id, sheets.GetWorkSheetMaterial(third).Id);
            Assert.Equal(-1, Stock(birch));
        }
    }
}

using System;
using SettingsData;
using Xunit;

namespace ToolShop.Tests
{
    public class MaterialLibraryTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public void Dispose() { folder.Dispose(); }

        static bool DatabaseOK()
        {
            bool forceExit = true;
            bool ok = ProgramFolder.WithoutDialog(() => MaterialLibrary.IsDatabaseOK(out forceExit));
            Assert.False(forceExit);
            return ok;
        }

        // The start check brings the shipped database up to date, then stock is added, found,
        // changed and removed as the material library and the worksheets do it.
        [Fact]
        public void StockMaterialsAreAddedFoundChangedAndRemoved()
        {
            Assert.True(DatabaseOK());

            var row = MaterialLibrary.Add("oak", 2440, 1220, 18, true, false, false, false, 5, string.Empty);
            Assert.NotNull(row);
            Assert.Equal("OAK", MaterialLibrary.FindByMaterialID(row.MaterialID).MaterialName);
            Assert.Equal(row.MaterialID, Assert.Single(MaterialLibrary.Find("Oak", 18, 2440, 1220, false, 1)).MaterialID);

            row.Quantity = 3;
            MaterialLibrary.Update(row);
            Assert.Equal(3, MaterialLibrary.FindByMaterialID(row.MaterialID).Quantity);

            Assert.True(MaterialLibrary.Remove(row));
            Assert.Null(MaterialLibrary.FindByMaterialID(row.MaterialID));
        }

        // Every start runs the check; the second one finds the index the first one made.
        [Fact]
        public void DatabaseCheckPassesOnTheNextStartToo()
        {
            Assert.True(DatabaseOK());
            Assert.True(DatabaseOK());
        }
    

        // The material library form edits the library through its binding source and writes the
        // whole table back; the next fill finds the new sheet with its values.
        [Fact]
        public void LibraryFormEditsAreWrittenBackToTheDatabase()
        {
            Assert.True(DatabaseOK());
            MaterialLibrary.DatasetFill();
            var view = MaterialLibrary.NewRow((System.Data.DataRowView)MaterialLibrary.BindingSource.AddNew());
            view["MaterialName"] = "ALU";
            view["MaterialWidth"] = 2000.0;
            view["MaterialHeight"] = 1000.0;
            view["MaterialThickness"] = 3.0;
            MaterialLibrary.CommitChangesToDataset(null);
            ProgramFolder.WithoutDialog(() => { MaterialLibrary.DatasetUpdateToMDB(null); return true; });

            var row = Assert.Single(MaterialLibrary.GetRows("alu"));
            Assert.True(row.MaterialID > 0);
            Assert.Equal(2000.0, row.MaterialWidth);
            Assert.True(row.InfiniteQuantity);
            MaterialLibrary.DatasetFill();
            Assert.Single(MaterialLibrary.DatasetGetRows("ALU"));
        }

        // Searches for a number of sheets count only stock that is counted; remnant searches
        // give remnants only.
        [Fact]
        public void FindCountsOnlyCountedStockWhenSheetsAreNeeded()
        {
            Assert.True(DatabaseOK());
            var counted = MaterialLibrary.Add("mdf", 2440, 1220, 18, true, false, false, false, 2, string.Empty);
            var endless = MaterialLibrary.Add("mdf", 2440, 1220, 18, false, false, true, false, 0, string.Empty);
            var remnant = MaterialLibrary.Add("mdf", 2440, 1220, 18, false, true, false, false, 1, string.Empty);

            Assert.Equal(2, MaterialLibrary.Find("mdf", 18, 2440, 1220, false, 0).Length);
            Assert.Equal(counted.MaterialID, Assert.Single(MaterialLibrary.Find("mdf", 18, 2440, 1220, false, 1)).MaterialID);
            Assert.Equal(remnant.MaterialID, Assert.Single(MaterialLibrary.Find("mdf", 18, 2440, 1220, true, 1)).MaterialID);
            Assert.NotEqual(endless.MaterialID, counted.MaterialID);
        }
    }
}

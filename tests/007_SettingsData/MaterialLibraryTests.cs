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
    }
}

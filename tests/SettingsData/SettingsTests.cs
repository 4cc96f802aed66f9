using System;
using System.Configuration;
using System.Drawing;
using SettingsData;
using Xunit;

namespace ToolShop.Tests
{
    public class SettingsTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public void Dispose() { folder.Dispose(); }

        static void NextStart()
        {
            var settings = typeof(Globals).Assembly.GetType("SettingsData.Properties.Settings");
            ((ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null)).Reload();
        }

        // Globals writes a changed setting at once; the next start reads it back, and the settings
        // nobody changed keep their default values.
        [Fact]
        public void GlobalsWritesItsSettingsAndTheNextStartReadsThem()
        {
            float gridSize = Globals.GridSizeX + 1;
            Globals.GridSizeX = gridSize;
            Globals.ColorGrid = Color.Transparent;

            NextStart();

            Assert.Equal(gridSize, Globals.GridSizeX);
            Assert.Equal(Color.DimGray, Globals.ColorGrid);
            Assert.Equal("Millimeters", Globals.DXFFileUnits);
        }
    }
}

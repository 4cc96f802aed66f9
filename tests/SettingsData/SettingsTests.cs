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

        // A length typed with a unit is read in that unit, whatever unit the program shows; a bare
        // number is read in the unit shown.
        [Fact]
        public void LengthsTypedWithAUnitAreReadInThatUnit()
        {
            UnitType shown = Globals.UIUnits;
            Globals.UIUnits = UnitType.Inches;
            try
            {
                Assert.Equal(25.0, Units.FromUnitString("25mm"), 6);
                Assert.Equal(25.4, Units.FromUnitString("1"), 6);
                // A sign is kept, and the point is a decimal point also where the culture writes a comma.
                Cultures.InCulture("de-DE", () => Assert.Equal(-1.5, Units.FromUnitString("-1.5mm"), 6));
            }
            finally
            {
                Globals.UIUnits = shown;
            }
        }
    }
}

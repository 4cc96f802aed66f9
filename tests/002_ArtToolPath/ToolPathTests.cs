using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using ToolShop;
using Xunit;

namespace ToolShop.Tests
{
    public class ToolPathTests
    {
        // The host's loader creates the module's one public form and keys it by the assembly's
        // title.
        [Fact]
        public void LoaderKeysTheModuleAsToolPath()
        {
            using (Form main = new Form())
            {
                AssemblyLoader loader = new AssemblyLoader(main);
                Assert.True(loader.LoadAssembly(Path.Combine(Host.BinFolder, "ArtToolPath.dll")));
                OrderedDictionary modules = loader.LOADLIBRARY(null);
                Assert.IsType<ArtToolPath.FormToolPath>(modules["TOOLPATH"]);
                ((Form)modules["TOOLPATH"]).Dispose();
            }
        }

        // Toolpathing the selection offsets an outside shape outwards by half the cut width, with
        // round corners, and a hole inwards.
        [Fact]
        public void ToolpathingTheSelectionOffsetsOutlineAndHole()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape outer = bench.Shape(ToolPathBench.Square(0, 0, 100), ToolPathBench.Square(40, 40, 20));
                ClosedShape hole = outer.Holes[0];
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 2.0)));

                Assert.Equal(1, outer.ClosedToolPathCount());
                Bounds around = Bounds.GetBounds(outer.GetClosedToolPath(0));
                Assert.Equal(-1, around.XMin, 6);
                Assert.Equal(101, around.YMax, 6);
                Assert.Contains(outer.GetClosedToolPath(0), s => s is DArc2D);
                Assert.Equal(1, hole.ClosedToolPathCount());
                Bounds inside = Bounds.GetBounds(hole.GetClosedToolPath(0));
                Assert.Equal(41, inside.XMin, 6);
                Assert.Equal(59, inside.YMax, 6);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtCad;
using ArtDataSet;
using ArtGeometry;
using AxVECAD_OCXLib;
using SettingsData;
using Xunit;
using static ToolShop.Tests.Shapes;

namespace ToolShop.Tests.ArtCadHost
{
    /// <summary>The host interface the settings reach by name (Globals.MainInterface).</summary>
    public interface IToolShop
    {
        bool MainObjects_Contains(string moduleName);
    }

    /// <summary>
    /// Stands in for the main window the module reaches through Globals: it keeps the commands
    /// the module sends to Execute. While it lives, Globals' program folder is a temp folder
    /// its cached main window is this one and work sheet 1 exists; all is put back on Dispose.
    /// </summary>
    public sealed class ArtCadTestHost : Form, IToolShop, IDisposable
    {
        public readonly List<string> Commands = new List<string>();
        public readonly string Folder;
        /// <summary>
        /// Old values of the Globals fields this host replaces, put back in Dispose.
        /// </summary>
        private readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        private readonly bool addedSheet;

        public ArtCadTestHost()
        {
            // User settings of this run go to a folder of their own, as ProgramFolder arranges.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ProgramFolder).TypeHandle);
            Name = "FormMain";
            ShowInTaskbar = false;
            // A fresh GUID per host, so no two hosts or leftover runs share a folder. The path
            // ends in a separator.
            Folder = Path.Combine(Path.GetTempPath(), "toolshop-009-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Folder);
            foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                // Only these fields are swapped, and each one's old value is saved first. Every
                // other static field of Globals keeps its value.
                if (field.Name == "mp" || field.Name == "mt_MdiParentType" || field.Name == "mt_ToolShopDir" || field.Name.StartsWith("mi_"))
                {
                    saved[field] = field.GetValue(null);
                    // "mp" gets this host and "mt_ToolShopDir" the temp folder. "mt_MdiParentType"
                    // and every "mi_" field are set to null.
                    field.SetValue(null, field.Name == "mp" ? this : field.Name == "mt_ToolShopDir" ? (object)Folder : null);
                }
            }
            Globals.StartWorkSheetManager();
            // Records whether this host made sheet 1, so Dispose deletes only a sheet it added and
            // leaves one that already existed.
            addedSheet = !Globals.GetWorkSheets().Contains(1);
            if (addedSheet)
                Globals.AddWorkSheet(1, new Material(new Material_Proto { Width = 1000, Height = 500 }));
            Globals.WorkSheet = 1;
        }

        public object Execute(string command)
        {
            // Stored trimmed, so the tests compare commands without their surrounding spaces.
            // Every command returns null.
            Commands.Add(command.Trim());
            return null;
        }

        public bool MainObjects_Contains(string moduleName)
        {
            // The host reports every module as not loaded.
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The sheet is deleted before the fields are restored, while Globals still points
                // at this host.
                if (addedSheet) Globals.WorksheetManager.DeleteWorkSheet(1);
                foreach (KeyValuePair<FieldInfo, object> field in saved) field.Key.SetValue(null, field.Value);
                saved.Clear();
                // Only an IOException, such as a file still open, is ignored. Other failures of
                // the delete reach the test.
                try { Directory.Delete(Folder, true); } catch (IOException) { }
            }
            base.Dispose(disposing);
        }
    }
}

namespace ToolShop.Tests
{
    using ToolShop.Tests.ArtCadHost;

    public class ArtCadTests
    {
        static T Field<T>(FormArtCad form, string name)
        {
            // A name that is not a private instance field of FormArtCad gives a null FieldInfo, so
            // this throws a NullReferenceException.
            return (T)typeof(FormArtCad).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static ClosedShape Square(double x, double y, double size, string layer)
        {
            var shape = new ClosedShape(Shapes.Square(x, y, size));
            shape.Layer = layer;
            return shape;
        }


        /// <summary>
        /// Opens the module's dialog through one of its menu items, as the user does, runs
        /// inDialog once it shows and gives back what the VeCAD control held then.
        /// </summary>
        static void RunDialog(FormArtCad form, string menuItem, Action<AxVecad> inDialog)
        {
            AxVecad vecad = Field<AxVecad>(form, "VeCAD");
            Exception failure = null;
            EventHandler shown = null;
            shown = delegate
            {
                // Unsubscribes at once, so a later dialog of the same form (Create runs twice on
                // one form) does not run inDialog again.
                form.Shown -= shown;
                // BeginInvoke lets the Shown handlers return first; inDialog then runs on the
                // dialog's own message loop.
                form.BeginInvoke((MethodInvoker)delegate
                {
                    try { inDialog(vecad); }
                    catch (Exception e) { failure = e; Field<ToolStripButton>(form, "exitToolStripButton").PerformClick(); }
                });
            };
            form.Shown += shown;
            Field<ToolStripMenuItem>(form, menuItem).PerformClick();
            // This is read after PerformClick returns, so it relies on the menu item blocking
            // until the dialog closes.
            if (failure != null) throw new Exception("in the dialog", failure);
        }

        static List<int> Selected(AxVecad vecad)
        {
            var ids = new List<int>();
            vecad.SelectEntity(0, 1);
            // A pointer of 0 ends the selection list. Each pointer is turned into the entity's id.
            for (int ptr = vecad.SelGetFirstPtr(); ptr != 0; ptr = vecad.SelGetNextPtr(ptr)) ids.Add(vecad.GetEntityByPtr(ptr));
            // Clearing afterwards leaves the control's selection as empty as Accept or Exit would
            // find it.
            vecad.SelClear();
            return ids;
        }

        [Fact]
        public void ModuleIsFoundAsTheHostLoadsModules()
        {
            using (new ArtCadTestHost())
            {
                var assembly = typeof(FormArtCad).Assembly;
                var title = (AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
                // Compared upper-cased, so the case of the assembly title does not matter.
                Assert.Equal("SYSARTCAD", title.Title.ToUpper());
                // Forms whose names start with "Dyn" are not counted. Exactly one other public
                // Form subclass must remain.
                var modules = Array.FindAll(assembly.GetTypes(), t => t.IsClass && t.IsPublic && t.BaseType == typeof(Form) && !t.Name.StartsWith("Dyn"));
                Assert.Equal(typeof(FormArtCad), Assert.Single(modules));
                using (var form = (Form)Activator.CreateInstance(modules[0]))
                {
                    Assert.NotNull(modules[0].GetMethod("SetDataBase", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod));
                    // The host merges the main menu: Create and Modify Shapes go into its Edit menu.
                    var edit = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
                    Assert.Equal("&Edit", edit.Text);
                    Assert.Contains(edit.DropDownItems.Cast<ToolStripItem>(), i => i.Name == "modifyShapesToolStripMenuItem");
                }
            }
        }

        [Fact]
        public void ModifyShapesCopiesTheSelectionIntoTheControlAndAcceptPutsItBack()
        {
            using (var host = new ArtCadTestHost())
            {
                ClosedShape square = Square(0, 0, 10, "Cut");
                // A quarter arc of radius 5 from 0 to π/2, which the control reports as 90
                // degrees.
                var arc = new OpenContour(new List<DSegment2D> { new DArc3D(new DPoint2D(50, 0), 5, 0, Math.PI / 2, 0) });
                arc.Layer = "Engrave";
                ClosedShape untouched = Square(100, 0, 10, "Cut");
                ArtTSDataBase db = Drawing(square, arc, untouched);
                db.SelectItem(square);
                db.SelectItem(arc);

                using (var form = new FormArtCad())
                {
                    form.SetDataBase(db);
                    var layers = new List<string>();
                    int lines = 0, arcs = 0;
                    RunDialog(form, "modifyShapesToolStripMenuItem", vecad =>
                    {
                        for (int layer = vecad.GetFirstLayer(); layer != 0; layer = vecad.GetNextLayer(layer)) layers.Add(vecad.LayerGetName(layer));
                        foreach (int id in Selected(vecad))
                        {
                            if (vecad.ArcGetType(id) == 0)
                            {
                                lines++;
                                Assert.Equal("Cut", vecad.LayerGetName(vecad.GetLayerByID(vecad.EntityGetLayerID(id))));
                            }
                            else
                            {
                                arcs++;
                                Assert.Equal(5.0, vecad.ArcGetRadius(id), 6);
                                Assert.Equal(90.0, vecad.ArcGetAngle(id), 6);
                                Assert.Equal("Engrave", vecad.LayerGetName(vecad.GetLayerByID(vecad.EntityGetLayerID(id))));
                            }
                        }
                        Field<ToolStripButton>(form, "acceptToolStripButton").PerformClick();
                    });

                    // Sorted, because the order of layers in the control is not asserted.
                    Assert.Equal(new[] { "Cut", "Engrave" }, layers.OrderBy(l => l));
                    // The square's four edges arrive as lines (arc type 0). The unselected square
                    // is not sent, or this would be 8.
                    Assert.Equal(4, lines);
                    Assert.Equal(1, arcs);
                }

                // The selected shapes are replaced by what the control held; the other stays.
                Assert.DoesNotContain(square, db.Entities);
                Assert.DoesNotContain(arc, db.Entities);
                Assert.Contains(untouched, db.Entities);
                Entity newSquare = Assert.Single(db.Entities, e => e != untouched && e.Layer == "Cut");
                Assert.IsType<ClosedShape>(newSquare);
                Assert.Equal(4, newSquare.Segments.Count);
                Entity newArc = Assert.Single(db.Entities, e => e.Layer == "Engrave");
                DArc2D segment = Assert.IsAssignableFrom<DArc2D>(Assert.Single(newArc.Segments));
                Assert.Equal(5.0, segment.Radius, 6);
                // Sheet 1 is the host's current work sheet.
                Assert.Equal(1, newSquare.SheetNumber);

                // The view is held while the drawing changes, the new shapes are selected and cleaned.
                Assert.Equal("VIEW:SUSPENDUPDATEON", host.Commands.First());
                Assert.Contains("Select:ADDENTITYID " + newSquare.EntityID, host.Commands);
                Assert.Contains("Select:ADDENTITYID " + newArc.EntityID, host.Commands);
                // The last four commands, in this order.
                Assert.Equal(new[] { "Select:RefreshSelection", "Transform:SimpleCleanup", "VIEW:SUSPENDUPDATEOFF", "VIEW:ZoomExtents" }, host.Commands.Skip(host.Commands.Count - 4));
            }
        }

        [Fact]
        public void TextGoesIntoTheControlInAVectorFontStyleAndComesBackAsOutlines()
        {
            using (var host = new ArtCadTestHost())
            {
                string face = "DejaVu Sans";
                string fromFile = "";
                double width = 0;
                List<DSegment2D> letters = DataTools.TrueTypeFont.GetTextOutLine("HI", face, System.Drawing.FontStyle.Bold, 5, 5, 0, 0, 10, ref fromFile, ref width);
                var text = new SimpleText("HI", face, System.Drawing.FontStyle.Bold, "Text", letters, 0.0, 0.0, 0.0, 10.0, width, new DPoint2D(5, 5));
                ArtTSDataBase db = Drawing(text);
                db.SelectItem(text);

                using (var form = new FormArtCad())
                {
                    form.SetDataBase(db);
                    string font = null;
                    int bold = 0;
                    double height = 0;
                    RunDialog(form, "modifyShapesToolStripMenuItem", vecad =>
                    {
                        int id = Assert.Single(Selected(vecad));
                        Assert.Equal("HI", vecad.TextGetText(id));
                        height = vecad.TextGetHeight(id);
                        int style = vecad.GetTStyleByID(vecad.TextGetStyleID(id));
                        font = vecad.TStyleGetFont(style);
                        bold = vecad.TStyleGetBold(style);
                        Field<ToolStripButton>(form, "acceptToolStripButton").PerformClick();
                    });
                    // The bold style is picked as the font's " B.vcf" file.
                    Assert.Equal(face + " B.vcf", font);
                    Assert.Equal(1, bold);
                    Assert.Equal(10.0, height);
                }

                SimpleText back = Assert.IsType<SimpleText>(Assert.Single(db.Entities));
                Assert.NotSame(text, back);
                Assert.Equal("HI", back.Text);
                Assert.Equal("Text", back.Layer);
                Assert.Equal(10.0, back.Height);
                Assert.True((back.FontStyle & System.Drawing.FontStyle.Bold) != 0);
                // "H" and "I": three closed letter outlines from the baseline at y 5 to the capitals' top.
                List<DSegment2D> outline = back.Shapes.SelectMany(s => s.Segments).ToList();
                Assert.True(outline.Count >= 12, "letter outlines");
                double ymin = outline.Min(s => Math.Min(s.P1.Y, s.P2.Y));
                double ymax = outline.Max(s => Math.Max(s.P1.Y, s.P2.Y));
                double xmin = outline.Min(s => Math.Min(s.P1.X, s.P2.X));
                // The baseline y 5 given to GetTextOutLine; the top is 5 + height 10 = 15. Both
                // are checked to one decimal place.
                Assert.Equal(5.0, ymin, 1);
                Assert.Equal(15.0, ymax, 1);
                // The range allows for the H's left side bearing after x 5.
                Assert.InRange(xmin, 5.0, 7.0);
            }
        }

        [Fact]
        public void CreateShapesAddsWhatWasDrawnAndKeepsTheEmptiedDrawingAsTemplate()
        {
            using (var host = new ArtCadTestHost())
            {
                ClosedShape existing = Square(0, 0, 10, "Cut");
                ArtTSDataBase db = Drawing(existing);
                db.SelectItem(existing);

                using (var form = new FormArtCad())
                {
                    form.SetDataBase(db);
                    RunDialog(form, "createShapesToolStripMenuItem", vecad =>
                    {
                        // Create opens empty even though a square is selected in the database.
                        Assert.Equal(0, vecad.CountEntities());
                        // What the user draws: a triangle on a new layer.
                        int layer = vecad.AddLayer("Drawn", 7, 0, -3);
                        // The three lines close at (0, 0), so they come back as one shape of three
                        // segments.
                        foreach (int line in new[] { vecad.AddLine(0, 0, 0, 20, 0, 0), vecad.AddLine(20, 0, 0, 10, 10, 0), vecad.AddLine(10, 10, 0, 0, 0, 0) })
                        {
                            vecad.EntityPutLayerID(line, vecad.LayerGetID(layer));
                        }
                        Field<ToolStripButton>(form, "acceptToolStripButton").PerformClick();
                    });

                    // Create adds: the selected square stays, the triangle joins on its own layer.
                    Assert.Contains(existing, db.Entities);
                    Entity triangle = Assert.Single(db.Entities, e => e.Layer == "Drawn");
                    Assert.Equal(3, triangle.Segments.Count);
                    Assert.True(db.LayerSetDictionary.ContainsKey("Drawn"));
                    Assert.Contains("Select:ADDENTITYID " + triangle.EntityID, host.Commands);

                    // Closing saved the emptied drawing; the next Create starts from it.
                    Assert.True(File.Exists(Path.Combine(host.Folder, Globals.FilenameArtCadSettings)));
                    int layers = -1, entities = -1;
                    RunDialog(form, "createShapesToolStripMenuItem", vecad =>
                    {
                        entities = vecad.CountEntities();
                        layers = vecad.GetLayerByName("Drawn");
                        Field<ToolStripButton>(form, "exitToolStripButton").PerformClick();
                    });
                    // The template keeps the "Drawn" layer but none of the triangle's lines.
                    Assert.Equal(0, entities);
                    Assert.NotEqual(0, layers);
                    // Exit adds nothing: still the square and the triangle.
                    Assert.Equal(2, db.Entities.Count);
                }
            }
        }

        [Fact]
        public void SnapAndToolbarMenuCommandsReachTheControlAndTheBars()
        {
            using (new ArtCadTestHost())
            using (var form = new FormArtCad())
            {
                AxVecad vecad = Field<AxVecad>(form, "VeCAD");
                // Snap mode starts from 0 so each click's effect can be read off alone.
                vecad.SnapPutMode(0);
                Field<ToolStripMenuItem>(form, "toEndpointToolStripMenuItem").PerformClick();
                Field<ToolStripMenuItem>(form, "toMidpointToolStripMenuItem").PerformClick();
                int both = vecad.SnapGetMode();
                // The same item again switches endpoint snapping off, leaving only the midpoint
                // bits.
                Field<ToolStripMenuItem>(form, "toEndpointToolStripMenuItem").PerformClick();
                int mid = vecad.SnapGetMode();
                Assert.NotEqual(0, mid);
                Assert.NotEqual(mid, both);
                Assert.Equal(mid, both & mid);
                Field<ToolStripMenuItem>(form, "clearAllToolStripMenuItem").PerformClick();
                Assert.Equal(0, vecad.SnapGetMode());

                // A control reports Visible false until its form is shown, so the toolbar can only
                // be checked while shown.
                form.Show();
                ToolStrip draw = Field<ToolStrip>(form, "drawToolStrip");
                Assert.True(draw.Visible);
                Field<ToolStripMenuItem>(form, "drawtbToolStripMenuItem").PerformClick();
                Assert.False(draw.Visible);
                form.Hide();
            }
        }
    }
}

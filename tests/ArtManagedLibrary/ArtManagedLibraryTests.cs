using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using ArtManagedLibrary;
using CaldaRen.Dxf;
using SettingsData;
using SettingsData.Toolpathing;
using Xunit;
using static ToolShop.Tests.Cultures;
using static ToolShop.Tests.Shapes;

namespace ToolShop.Tests
{
    public class ArtManagedLibraryTests : IClassFixture<DrawingFolder>
    {
        private readonly DrawingFolder folder;

        public ArtManagedLibraryTests(DrawingFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Writes group code and value pairs given as "code value" words, one pair a line each.
        /// </summary>
        private string WriteDxf(string name, params string[] records)
        {
            List<string> lines = new List<string>();
            foreach (string record in records)
            {
                string[] words = record.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < words.Length; i += 2)
                {
                    lines.Add(words[i]);
                    lines.Add(words[i + 1]);
                }
            }
            string file = folder.File(name);
            File.WriteAllLines(file, lines);
            return file;
        }

        private static double Area(Entity e)
        {
            return Math.Abs(DSegment2D.Area(e.Segments));
        }

        private static void Wait(ManualResetEventSlim done)
        {
            // Completion handlers may be posted to the thread that started the work.
            for (int i = 0; i < 600 && !done.IsSet; i++)
            {
                Application.DoEvents();
                done.Wait(50);
            }
            Assert.True(done.IsSet, "the background work did not finish");
        }

        // Imports the NC file through the parser's background work and gives its completion.
        private static RunWorkerCompletedEventArgs ImportCnc(ArtTSDataBase db, string file)
        {
            CNCParser parser = new CNCParser(db);
            ManualResetEventSlim done = new ManualResetEventSlim();
            RunWorkerCompletedEventArgs result = null;
            parser.runWorkerCompleted += (s, e) => { result = e; done.Set(); };

            Assert.True(parser.ParseCNCInput(file));
            Wait(done);
            return result;
        }

        private static ArtTSDataBase ReadDxf(string file)
        {
            ArtTSDataBase db = new ArtTSDataBase();
            using (Form host = new Form())
            {
                DXFParserManaged parser = new DXFParserManaged(db, host);
                parser.FillDataSet(ReadAll(file));
            }
            return db;
        }

        private static DxfReader ReadAll(string file)
        {
            DxfReader reader = new DxfReader(file);
            reader.ParseDxfInput();
            return reader;
        }

        [Fact]
        public void DxfImportReadsEachEntityTypeOntoItsLayer()
        {
            string file = WriteDxf("import.dxf",
                "0 SECTION 2 TABLES 0 TABLE 2 STYLE",
                "0 STYLE 2 STANDARD 70 0 3 txt",
                "0 STYLE 2 SANS 70 0 3 sans.ttf 1001 ACAD 1000 Sans",
                "0 ENDTAB 0 ENDSEC",
                "0 SECTION 2 ENTITIES",
                "0 LINE 8 Walls 10 0 20 0 30 0 11 100 21 0 31 0",
                "0 LINE 8 Walls 10 100 20 0 11 100 21 50",
                "0 ARC 8 Walls 10 50 20 50 30 0 40 50 50 0 51 180",
                "0 LINE 8 Walls 10 0 20 50 11 0 21 0",
                "0 CIRCLE 8 Holes 10 20 20 20 40 5",
                "0 LWPOLYLINE 8 Holes 90 4 70 1 10 200 20 0 10 210 20 0 10 210 20 10 10 200 20 10",
                "0 ELLIPSE 8 Holes 10 400 20 0 30 0 11 20 21 0 31 0 40 0.5 41 0 42 6.283185307179586",
                "0 POLYLINE 8 Open 66 1 70 0 0 VERTEX 8 Open 10 300 20 0 42 1 0 VERTEX 8 Open 10 310 20 0 0 SEQEND 8 Open",
                "0 SPLINE 8 Open 70 8 71 2 72 6 73 3 40 0 40 0 40 0 40 1 40 1 40 1 10 500 20 0 10 510 20 10 10 520 20 0",
                "0 TEXT 8 Text 10 0 20 100 30 0 40 10 1 AB 7 SANS",
                "0 MTEXT 8 Text 10 0 20 150 30 0 40 10 1 CD 7 SANS",
                "0 TEXT 8 Text 10 0 20 200 40 10 1 X 7 STANDARD",
                "0 INSERT 8 Walls 2 BLOCK1 10 0 20 0",
                "0 ENDSEC 0 EOF");

            List<string> invalid = new List<string>();
            Assert.Equal(new[] { "Holes", "Open", "Text", "Walls" }, DXFParserManaged.GetDXFLayers(new[] { file }, ref invalid).Keys.OrderBy(k => k));
            Assert.Empty(invalid);

            ArtTSDataBase db = new ArtTSDataBase();
            DXFParserManaged parser;
            ManualResetEventSlim done = new ManualResetEventSlim();
            RunWorkerCompletedEventArgs result = null;
            using (Form host = new Form())
            {
                parser = new DXFParserManaged(db, host);
                parser.ParsingCompleted += (s, e) => { result = e; done.Set(); };
                Assert.True(parser.parseDXFInput(file, null));
                Wait(done);
            }
            Assert.Null(result.Error);
            Assert.True((bool)result.Result);

            ClosedShape walls = db.Entities.OfType<ClosedShape>().Single(e => e.Layer == "Walls");
            Assert.Equal(5000 + Math.PI * 50 * 50 / 2, Area(walls), 1);
            Assert.Equal(new[] { Math.PI * 20 * 10, 100, Math.PI * 5 * 5 }, db.Entities.OfType<ClosedShape>().Where(e => e.Layer == "Holes").Select(Area).OrderByDescending(a => a), new DoublesNear(0.5));
            OpenContour polyline = db.Entities.OfType<OpenContour>().Single(e => e.Bounds.XMin == 300);
            Assert.IsAssignableFrom<DArc2D>(polyline.Segments.Single());
            OpenContour spline = db.Entities.OfType<OpenContour>().Single(e => e.Bounds.XMin == 500);
            Assert.True(spline.Segments.Count > 2 && spline.Segments.Last().P2.IsWithinDistance(new DPoint2D(520, 0), 1e-6));
            Assert.Equal(new[] { "AB", "CD" }, db.Entities.OfType<SimpleText>().Select(t => t.Text.Trim()).OrderBy(t => t));
            Assert.True(db.Entities.OfType<SimpleText>().All(t => t.Layer == "Text" && t.FontName == "Sans"));
            Assert.Equal(8, db.Entities.Count);
            Assert.Equal(1, parser.BlockCount);
            Assert.Equal(new[] { "txt.SHX" }, parser.FontErrorList);
        }

        [Fact]
        public void DxfExportReadsBackToTheSameShapes()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            db.Add(new ClosedShape(Square(0, 0, 40)));
            db.Add(new ClosedShape(new List<DSegment2D> {
                new DArc3D(new DPoint2D(100, 0), 10, 0, 2 * Math.PI / 3, true, 0),
                new DArc3D(new DPoint2D(100, 0), 10, 2 * Math.PI / 3, -2 * Math.PI / 3, true, 0),
                new DArc3D(new DPoint2D(100, 0), 10, -2 * Math.PI / 3, 0, true, 0) }));
            DArc3D turn = new DArc3D(new DPoint2D(50, 100), new DPoint2D(50, 120), 1, 0);
            db.Add(new OpenContour(new List<DSegment2D> { new DLine3D(0, 100, 0, 50, 100, 0), turn }));
            string file = folder.File("export.dxf");

            DXFParserManaged.WriteToDXF(db, file, false);

            ArtTSDataBase back = ReadDxf(file);
            Assert.Equal(3, back.Entities.Count);
            Assert.Equal(new[] { 1600, Math.PI * 100 }, back.Entities.OfType<ClosedShape>().Select(Area).OrderByDescending(a => a), new DoublesNear(1e-6));
            OpenContour contour = back.Entities.OfType<OpenContour>().Single();
            Assert.Equal(2, contour.Segments.Count);
            DArc2D arc = contour.Segments.OfType<DArc2D>().Single();
            Assert.Equal(10, arc.Radius, 6);
            Assert.Equal(turn.Bounds.XMin, arc.Bounds.XMin, 6);
            Assert.Equal(turn.Bounds.XMax, arc.Bounds.XMax, 6);
        }

        // A square with a hole and an open contour inside it is written once each: four lines
        // for the square, four for the hole and one for the contour.
        [Fact]
        public void DxfExportWritesAShapesHoleAndContourOnce()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            ClosedShape outer = new ClosedShape(Square(0, 0, 40));
            ClosedShape hole = new ClosedShape(Square(10, 10, 10));
            OpenContour contour = new OpenContour(new List<DSegment2D> { new DLine3D(25, 25, 0, 35, 25, 0) });
            db.Add(outer);
            db.Add(hole);
            db.Add(contour);
            db.AddChildElement(outer, hole);
            db.AddChildElement(outer, contour);
            string file = folder.File("holes-export.dxf");

            DXFParserManaged.WriteToDXF(db, file, false);

            Assert.Equal(9, File.ReadAllLines(file).Count(l => l.Trim() == "LINE"));
        }

        [Fact]
        public void DxfImportReadsDottedNumbersUnderADecimalCommaCulture()
        {
            string file = WriteDxf("comma-import.dxf",
                "0 SECTION 2 ENTITIES",
                "0 LINE 8 Lines 10 0.5 20 0.25 11 10.5 21 0.25",
                "0 LWPOLYLINE 8 Plates 90 4 70 1 10 0 20 0 10 12.5 20 0 10 12.5 20 2.5 10 0 20 2.5",
                "0 ENDSEC 0 EOF");

            ArtTSDataBase db = null;
            InCulture("de-DE", () => db = ReadDxf(file));

            Assert.Equal(12.5 * 2.5, Area(db.Entities.OfType<ClosedShape>().Single()), 6);
            Entity line = db.Entities.Single(e => !(e is ClosedShape));
            Assert.Equal(0.5, line.Bounds.XMin, 9);
            Assert.Equal(10.5, line.Bounds.XMax, 9);
            Assert.Equal(0.25, line.Bounds.YMax, 9);
        }

        [Fact]
        public void DxfExportWritesDottedNumbersUnderADecimalCommaCulture()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            db.Add(new OpenContour(new List<DSegment2D> {
                new DLine3D(0.5, 0.25, 0, 10.5, 0.25, 0),
                new DArc3D(new DPoint2D(10.5, 0.25), new DPoint2D(10.5, 20.25), 0.5, 0) }));
            string file = folder.File("comma-export.dxf");

            InCulture("de-DE", () => DXFParserManaged.WriteToDXF(db, file, false));

            Assert.DoesNotContain(File.ReadAllLines(file), l => l.Contains(","));
            OpenContour back = ReadDxf(file).Entities.OfType<OpenContour>().Single();
            Assert.Equal(0.5, back.Bounds.XMin, 6);
            Assert.Equal(15.5, back.Bounds.XMax, 6);
            Assert.Equal(20.25, back.Bounds.YMax, 6);
            Assert.Equal(12.5, back.Segments.OfType<DArc2D>().Single().Radius, 6);
        }

        [Fact]
        public void DxfImportOfATiltedNormalKeepsSizesAndClockwiseBulges()
        {
            // The normal (0.6, 0, 0.8) maps object X to world Y and object Y to (-0.8, 0, 0.6).
            string file = WriteDxf("tilted.dxf",
                "0 SECTION 2 ENTITIES",
                "0 CIRCLE 8 Tilted 10 0 20 0 30 0 40 10 210 0.6 220 0 230 0.8",
                "0 LWPOLYLINE 8 Tilted 90 2 70 0 10 0 20 0 42 -1 10 20 20 0 210 0.6 220 0 230 0.8",
                "0 ENDSEC 0 EOF");

            ArtTSDataBase db = ReadDxf(file);

            ClosedShape circle = db.Entities.OfType<ClosedShape>().Single();
            Assert.InRange(circle.Bounds.YMax, 9.99, 10.0001);
            Assert.InRange(circle.Bounds.XMax, 7.99, 8.0001);
            // The clockwise half circle from (0,0) to (20,0) passes (10,10).
            Entity half = db.Entities.Single(e => !(e is ClosedShape));
            Assert.Equal(20, half.Bounds.YMax, 6);
            Assert.InRange(half.Bounds.XMin, -8.0001, -7.99);
            Assert.Equal(0, half.Bounds.XMax, 6);
        }

        [Fact]
        public void CncImportReadsMovesIntoContours()
        {
            string file = folder.File("part.nc");
            File.WriteAllLines(file, new[] {
                "(OUTLINE)", "G71 G90 G90.1", "G0 X0 Y0 Z5", "G1 Z-1", "G1 X20", "G3 X20 Y20 I20 J10",
                "G91", "G1 X-20", "G90", "G1 X0 Y0", "G0 Z5",
                "G0 X50 Y50", "G1 Z-1", "G91.1", "G2 X60 Y50 I5 J0", "G0 Z5" });
            ArtTSDataBase db = new ArtTSDataBase();
            RunWorkerCompletedEventArgs result = ImportCnc(db, file);

            Assert.Null(result.Error);
            Assert.True((bool)result.Result);
            Assert.Equal(2, db.Entities.Count);
            IList<DSegment2D> outline = db.Entities[0].Segments;
            Assert.Equal(5, outline.Count);
            DArc2D turn = Assert.IsAssignableFrom<DArc2D>(outline[2]);
            Assert.Equal(10, turn.Radius, 6);
            Assert.Equal(30, turn.Bounds.XMax, 6);
            Assert.True(outline[3].P2.IsWithinDistance(new DPoint2D(0, 20), 1e-9));
            Assert.Equal(-1, outline[4].Z2, 9);
            DArc2D bump = Assert.IsAssignableFrom<DArc2D>(db.Entities[1].Segments[1]);
            Assert.Equal(55, bump.Centre.X, 6);
            Assert.Equal(55, bump.Bounds.YMax, 6);
        }

        // After G70 the coordinates are inches and come in as millimetres; G71 goes back to millimetres.
        [Fact]
        public void CncImportConvertsInchCoordinates()
        {
            string file = folder.File("inch.nc");
            File.WriteAllLines(file, new[] {
                "G70 G90 G90.1", "G0 X0 Y0 Z0.2", "G1 Z-0.1", "G1 X1", "G2 X2 Y0 I1.5 J0", "G0 Z0.2",
                "G71", "G0 X100 Y0", "G1 Z-1", "G1 X150", "G0 Z5" });
            ArtTSDataBase db = new ArtTSDataBase();
            RunWorkerCompletedEventArgs result = ImportCnc(db, file);

            Assert.Null(result.Error);
            Assert.Equal(2, db.Entities.Count);
            IList<DSegment2D> inch = db.Entities[0].Segments;
            Assert.Equal(-2.54, inch[0].Z2, 9);
            Assert.Equal(25.4, inch[1].P2.X, 9);
            Assert.Equal(12.7, Assert.IsAssignableFrom<DArc2D>(inch[2]).Radius, 6);
            Assert.Equal(150, db.Entities[1].Bounds.XMax, 6);
        }

        [Fact]
        public void JobImportLoadsASavedDrawing()
        {
            ArtTSDataBase saved = new ArtTSDataBase();
            ClosedShape shape = new ClosedShape(Square(0, 0, 30));
            shape.Layer = "Parts";
            saved.Add(shape);
            saved.Add(new OpenContour(new List<DSegment2D> { new DLine3D(0, 50, 0, 30, 50, 0) }));
            string file = folder.File("job.ats");
            saved.Save(file);

            ArtTSDataBase db = new ArtTSDataBase();
            ATSParser parser = new ATSParser(db);
            ManualResetEventSlim done = new ManualResetEventSlim();
            RunWorkerCompletedEventArgs result = null;
            parser.runWorkerCompleted += (s, e) => { result = e; done.Set(); };
            parser.ParseATSInput(file, true);
            Wait(done);

            Assert.Null(result.Error);
            ATSParserParam param = (ATSParserParam)result.Result;
            Assert.True(param.Result);
            Assert.True(param.ImportJob);
            Assert.Equal(2, db.Entities.Count);
            Assert.Equal(900, Area(db.Entities.OfType<ClosedShape>().Single(e => e.Layer == "Parts")), 6);
        }

        [Fact]
        public void NcOutputWritesOneFilePerSheetInCutOrder()
        {
            // Two sheets of their own, taken away again at the end: the sheets are shared by all
            // drawings.
            {
                ToolShopDataSet.MaterialLibraryRow row = new ToolShopDataSet().MaterialLibrary.NewMaterialLibraryRow();
                row.MaterialID = 1;
                row.MaterialName = "Steel";
                row.MaterialWidth = 1000;
                row.MaterialHeight = 500;
                row.MaterialThickness = 3;
                row.Remnant = false;
                row.RemnantShape = "";
                Globals.AddWorkSheet(7, new Material(row));
                Globals.AddWorkSheet(8, new Material(row));
            }
            Type toolType = ToolTypeBuilder.GenerateToolType(new[] { ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate }, 1);
            ArtTSDataBase db = new ArtTSDataBase();
            Action<double, int, int> part = (x, sheet, toolNumber) =>
            {
                ClosedShape shape = new ClosedShape(Square(x, 0, 20));
                db.Add(shape);
                db.SetSheetNumber(shape, sheet);
                ClosedToolPath path = new ClosedToolPath(Square(x, 0, 20), null, 0, 0);
                path.Strategy = new ToolpathingStrategy();
                object tool = Activator.CreateInstance(toolType);
                toolType.GetProperty(ToolParameter.ToolNumber.Name).SetValue(tool, toolNumber);
                path.Strategy.MainTool = tool;
                db.AddToolPath(path, shape);
            };
            part(0, 7, 1);
            part(50, 7, 2);
            part(100, 8, 1);
            db.SetNewCutOrder(db.CutOrderOfSheet(7).Reverse().ToList(), 7);

            MachineOutput output = new MachineOutput(db, null);
            ManualResetEventSlim done = new ManualResetEventSlim();
            RunWorkerCompletedEventArgs result = null;
            output.RunWorkerCompleted += (s, e) => { result = e; done.Set(); };
            int sheets;
            try
            {
                sheets = Globals.GetWorkSheets().Count;
                output.WriteMachineOutput(folder.File("cut.nc"), ExportModeEnum.AllWorksheets);
                Wait(done);
            }
            finally
            {
                Globals.WorksheetManager.DeleteWorkSheet(7);
                Globals.WorksheetManager.DeleteWorkSheet(8);
            }

            Assert.Null(result.Error);
            Assert.True(((ResultParameters)result.Result).Result);
            Assert.Equal(sheets, output.ExportedFilenames.Count);
            string[] sheet7 = File.ReadAllLines(output.ExportedFilenames.Single(f => f.EndsWith("cut7.nc")));
            string[] sheet8 = File.ReadAllLines(output.ExportedFilenames.Single(f => f.EndsWith("cut8.nc")));
            Assert.Equal("(MATERIAL = Steel)", sheet7[0]);
            // The second part is cut first, with its own tool, and each outline is cut round.
            Func<string[], string[]> rapids = lines => lines.Where(l => l.StartsWith("G0 X")).Select(l => l.Split(new[] { " F" }, StringSplitOptions.None)[0]).ToArray();
            Assert.Equal(new[] { "G0 X50.00 Y0.00", "G0 X0.00 Y0.00" }, rapids(sheet7));
            Assert.Equal(new[] { "2", "1" }, sheet7.Where(l => l.Contains("Tool_Number")).Select(l => l.Substring(l.Length - 1)));
            Assert.Contains(sheet7, l => l.StartsWith("G1 X70.00 Y20.00 Z0.00"));
            Assert.Equal(new[] { "G0 X100.00 Y0.00" }, rapids(sheet8));
        }

        private class DoublesNear : IEqualityComparer<double>
        {
            private readonly double tolerance;
            public DoublesNear(double tolerance) { this.tolerance = tolerance; }
            public bool Equals(double a, double b) { return Math.Abs(a - b) <= tolerance; }
            public int GetHashCode(double a) { return 0; }
        }
    }
}

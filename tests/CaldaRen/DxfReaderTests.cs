using System;
using System.IO;
using CaldaRen.Dxf;
using Xunit;

namespace ToolShop.Tests
{
    // Reads small drawing files written here through DxfReader and its DxfTokenizer.
    public class DxfReaderTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "dxfreader-" + Path.GetRandomFileName());

        public DxfReaderTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        string Write(params string[] lines)
        {
            string file = Path.Combine(folder, Path.GetRandomFileName() + ".dxf");
            File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n");
            return file;
        }

        static readonly string[] Header = { "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1009", "9", "$INSUNITS", "70", "4", "0", "ENDSEC" };
        static readonly string[] Tables = { "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "0", "LAYER", "2", "CUT", "70", "0", "0", "ENDTAB", "0", "ENDSEC" };
        static readonly string[] Blocks = { "0", "SECTION", "2", "BLOCKS", "0", "BLOCK", "8", "0", "2", "PART", "70", "0", "10", "0", "20", "0", "30", "0",
                                            "0", "LINE", "8", "0", "10", "0", "20", "0", "30", "0", "11", "1", "21", "1", "31", "0", "0", "ENDBLK", "0", "ENDSEC" };
        static readonly string[] Entities = { "0", "SECTION", "2", "ENTITIES",
                                              "0", "LINE", "8", "CUT", "10", "1.5", "20", "2", "30", "0", "11", "4", "21", "6", "31", "0",
                                              "0", "ARC", "8", "CUT", "10", "0", "20", "0", "30", "0", "40", "5", "50", "0", "51", "90",
                                              "0", "ENDSEC" };

        static string[] Join(params string[][] parts)
        {
            var all = new System.Collections.Generic.List<string>();
            foreach (var part in parts) all.AddRange(part);
            return all.ToArray();
        }

        [Fact]
        public void ReadsHeaderTablesBlocksAndEntities()
        {
            using (var reader = new DxfReader(Write(Join(Header, Tables, Blocks, Entities, new[] { "0", "EOF" }))))
            {
                reader.ParseDxfInput();
                Assert.Equal(4, reader.DxfHeaderSetting("$INSUNITS")["DrawingUnits"]);
                Assert.Equal("CUT", reader.GetLayerTable(reader.DxfTablesOfType("LAYER"), "cut")["LayerName"]);
                Assert.Equal("LINE", Assert.Single(reader.DxfBlockEntities["PART"]).Type);
                Assert.Equal(2, reader.DxfEntities.Count);
                var line = reader.DxfEntities[0];
                Assert.Equal("LINE", line.Type);
                Assert.Equal("CUT", line["Layer"]);
                Assert.Equal(1.5, line["X1"]);
                Assert.Equal(6.0, line["Y2"]);
                Assert.Equal(90.0, reader.DxfEntities[1]["EndAngleDegrees"]);
            }
        }
        [Fact]
        public void EntitiesOnlySkipsHeaderTablesAndBlocks()
        {
            using (var reader = new DxfReader(Write(Join(Header, Tables, Blocks, Entities, new[] { "0", "EOF" }))))
            {
                reader.ParseDxfInput(true);
                Assert.Empty(reader.DxfHeaderList);
                Assert.Empty(reader.DxfTables);
                Assert.Empty(reader.DxfBlockEntities);
                Assert.Equal(2, reader.DxfEntities.Count);
            }
        }

        [Fact]
        public void FileThatIsNoAsciiDrawingIsRefused()
        {
            Assert.Throws<IOException>(() => new DxfReader(Write("Hello", "world")));
            Assert.Throws<IOException>(() => new DxfReader(Write("AutoCAD Binary DXF")));
            Assert.Throws<IOException>(() => new DxfReader(Write()));
        }

        [Fact]
        public void BrokenGroupCodeInsideASectionFailsTheRead()
        {
            using (var reader = new DxfReader(Write("0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "CUT", "ten", "1", "0", "ENDSEC", "0", "EOF")))
            {
                Assert.Throws<IOException>(() => reader.ParseDxfInput());
            }
        }

        [Fact]
        public void BadNumberDropsTheRestOfItsSectionOnly()
        {
            string[] bad = { "0", "SECTION", "2", "ENTITIES", "0", "CIRCLE", "10", "1", "20", "1", "40", "2",
                             "0", "LINE", "10", "abc", "0", "CIRCLE", "10", "5", "20", "5", "40", "1", "0", "ENDSEC" };
            using (var reader = new DxfReader(Write(Join(bad, Tables, new[] { "0", "EOF" }))))
            {
                reader.ParseDxfInput();
                Assert.Equal("CIRCLE", Assert.Single(reader.DxfEntities).Type);
                Assert.Single(reader.DxfTablesOfType("LAYER"));
            }
        }

        [Fact]
        public void InsertScaleFactorsAreNumbers()
        {
            string[] insert = { "0", "SECTION", "2", "ENTITIES", "0", "INSERT", "8", "CUT", "2", "PART", "10", "5", "20", "5", "30", "0",
                                "41", "2", "42", "3", "43", "1", "50", "0", "0", "ENDSEC", "0", "EOF" };
            using (var reader = new DxfReader(Write(insert)))
            {
                reader.ParseDxfInput();
                var part = Assert.Single(reader.DxfEntities);
                Assert.Equal(2.0, part["XScaleFactor"]);
                Assert.Equal(3.0, part["YScaleFactor"]);
            }
        }
    }
}

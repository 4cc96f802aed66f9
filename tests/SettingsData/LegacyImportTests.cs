using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;
using SettingsData;
using SettingsData.Toolpathing;
using Xunit;
using Old = SettingsData.Toolpathing.Legacy.ToolShop_1_3_x;

namespace ToolShop.Tests
{
    public class LegacyImportTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public LegacyImportTests()
        {
            Assert.True(folder.Start());
            folder.SelectMaterial("steel", 2500, 1250, 10, -1);
        }

        public void Dispose() { folder.Dispose(); }

        static object ToolValue(object tool, ToolParameter parameter)
        {
            return tool.GetType().GetProperty(parameter.Name).GetValue(tool, null);
        }

        // Before 1.4.0 the templates were kept in toolpathconfig.xml; without newer files the
        // template loader converts them, tool settings included.
        [Fact]
        public void TemplatesOfVersion13AreImportedFromTheirXmlFile()
        {
            var oldTemplates = new Old.ToolpathingStrategyMap();
            oldTemplates.Templates.Add("Steel 3mm", new Old.ToolpathingStrategy
            {
                ToolName = "Plasma 40A", ToolNumber = 3, CutWidth = 1.5, XYFeedRate = 2000,
                PlasmaParameters = new Old.PlasmaParameters { Volts = 120 },
            });
            Old.ToolpathingStrategyMap.WriteStrategies(folder.File("toolpathconfig.xml"), oldTemplates);

            folder.Start();
            object tool = ProgramFolder.WithoutDialog(() => AllTemplates.LoadToolpathingTemplates()).Templates["Steel 3mm"].MainTool;

            Assert.Equal("Plasma 40A", ToolValue(tool, ToolParameter.ToolName));
            Assert.Equal(3, ToolValue(tool, ToolParameter.ToolNumber));
            Assert.Equal(1.5, ToolValue(tool, ToolParameter.CutWidth));
            Assert.Equal(2000.0, ToolValue(tool, ToolParameter.XYFeedRate));
            Assert.Equal(120.0, ToolValue(tool, ToolParameter.ArcVolts));
        }

        // The 1.3 file keeps its numbers with a decimal point, as the template loader reads them,
        // also when it is written on a thread set to a language with a decimal comma.
        [Fact]
        public void TemplatesOfVersion13WrittenUnderADecimalCommaAreImported()
        {
            var oldTemplates = new Old.ToolpathingStrategyMap();
            oldTemplates.Templates.Add("Steel 3mm", new Old.ToolpathingStrategy { ToolName = "Plasma 40A", CutWidth = 1.5 });
            Cultures.InCulture("de-DE", () => Old.ToolpathingStrategyMap.WriteStrategies(folder.File("toolpathconfig.xml"), oldTemplates));

            folder.Start();
            object tool = ProgramFolder.WithoutDialog(() => AllTemplates.LoadToolpathingTemplates()).Templates["Steel 3mm"].MainTool;
            Assert.Equal(1.5, ToolValue(tool, ToolParameter.CutWidth));
        }

        // Up to 1.4.0 ToolpathingTemplates.soap held a table of strategies by name, the current
        // one under "__CurrentStrategy"; the 1.4.1 reader turns it into a template map.
        [Fact]
        public void TemplatesOfVersion140AreImportedFromTheirSoapTable()
        {
            var strategy = new ToolpathingStrategy(TemplatesTests.Cutter(1, 400));
            var table = new Hashtable { { "Steel 10mm", strategy }, { "__CurrentStrategy", strategy } };
            var soap = new MemoryStream();
            new SoapFormatter().Serialize(soap, table);
            // as version 1.4.0 named its assembly
            File.WriteAllText(folder.File(Globals.Filename_Pre_1_6_4_ToolpathingTemplates), Encoding.UTF8.GetString(soap.ToArray()).Replace(
                "SettingsData%2C%20Version%3D1.0.0.0%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull",
                "SettingsData%2C%20Version%3D1.4.0.12%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3De09ef948b944d54f"));

            folder.Start();
            var templates = ProgramFolder.WithoutDialog(() => AllTemplates.LoadToolpathingTemplates());

            Assert.Equal(400.0, ToolValue(templates.Templates["Steel 10mm"].MainTool, ToolParameter.XYFeedRate));
            Assert.Equal(400.0, ToolValue(templates.CurrentStrategy.MainTool, ToolParameter.XYFeedRate));
        }
    }
}

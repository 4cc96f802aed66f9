using System;
using System.Collections.Generic;
using System.ComponentModel;
using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    public class TemplatesTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public TemplatesTests()
        {
            Assert.True(folder.Start());
            folder.SelectMaterial("steel", 2500, 1250, 10, -1);
        }

        public void Dispose() { folder.Dispose(); }

        /// <summary> A cutter as the template forms take it, from its place in the tool changer. </summary>
        internal static ToolDefaults Cutter(int place, double feedRate)
        {
            var defaults = new ToolDefaults("Cutter 6mm", new List<ToolParameter>
            {
                new ToolParameter(ToolParameter.ToolName),
                new ToolParameter(ToolParameter.ToolNumber),
                new ToolParameter(ToolParameter.Depth),
                new ToolParameter(ToolParameter.XYFeedRate),
                new ToolParameter(ToolParameter.HasLeadin),
            });
            Assert.True(defaults.TryAssign(ToolParameter.XYFeedRate.Name, feedRate));
            var changer = ToolChangerType.GetToolChanger();
            ToolChangerType.AddToolToChanger(changer, place, defaults.Name, defaults);
            ToolChangerType.SaveToolChanger(changer);
            return changer[place].ToolDefaults;
        }

        static object ToolValue(object tool, ToolParameter parameter)
        {
            return tool.GetType().GetProperty(parameter.Name).GetValue(tool, null);
        }

        static PropertyDescriptorCollection GridProperties(object strategy)
        {
            return TypeDescriptor.GetProperties(strategy, new Attribute[] { BrowsableAttribute.Yes });
        }

        // Toolpathing and fills templates go into the master file Templates.soap and come back,
        // with their tools, at the next start.
        [Fact]
        public void MasterTemplatesAreSavedAndLoadedAgain()
        {
            var toolpathing = AllTemplates.LoadToolpathingTemplates();
            var steel = new ToolpathingStrategy(Cutter(1, 400));
            steel.MainTool.GetType().GetProperty(ToolParameter.Depth.Name).SetValue(steel.MainTool, 4.0, null);
            toolpathing.AddTemplate("Steel 10mm", steel);
            AllTemplates.SaveToolpathingTemplates(toolpathing);
            var fills = AllTemplates.LoadFillsTemplates();
            fills.AddTemplate("Hatch", new EngravingStrategy(Cutter(2, 150)));
            AllTemplates.SaveFillsTemplates(fills);

            folder.Start();
            AllTemplates loaded = ProgramFolder.WithoutDialog(() => AllTemplates.LoadMasterTemplates());

            Assert.Equal(4.0, ToolValue(loaded.ToolpathingTemplates.Templates["Steel 10mm"].MainTool, ToolParameter.Depth));
            Assert.Equal(400.0, ToolValue(loaded.ToolpathingTemplates.Templates["Steel 10mm"].MainTool, ToolParameter.XYFeedRate));
            Assert.Equal(150.0, ToolValue(loaded.FillsTemplates.Templates["Hatch"].Tool, ToolParameter.XYFeedRate));
        }

        // A nesting template made in this version keeps the rail cut part clearance the user set
        // when it is saved and loaded at the next start.
        [Fact]
        public void NestingTemplatesKeepTheirPartClearance()
        {
            var nesting = AllTemplates.LoadNestingTemplates();
            nesting.Strategies.Add("Sheet", new QuataTia.SearchStrategy { PartClearance = 3 });
            AllTemplates.SaveNestingTemplates(nesting);

            folder.Start();
            Assert.Equal(3.0, ProgramFolder.WithoutDialog(() => AllTemplates.LoadNestingTemplates()).Strategies["Sheet"].PartClearance);
        }

        // The template forms show a strategy in a property grid: the tool's parameters stand
        // among the strategy's own, an edit there reaches the tool, and what a mode cannot use
        // is not offered.
        [Fact]
        public void StrategiesAreEditedThroughTheirTypeDescriptors()
        {
            var toolpathing = new ToolpathingStrategy(Cutter(1, 400));
            GridProperties(toolpathing)[ToolParameter.XYFeedRate.Name].SetValue(toolpathing, 250.0);
            Assert.Equal(250.0, ToolValue(toolpathing.MainTool, ToolParameter.XYFeedRate));
            toolpathing.DrillPointToolPathing = true;
            Assert.Null(GridProperties(toolpathing)[ToolParameter.XYFeedRate.Name]);

            var engraving = new EngravingStrategy(Cutter(2, 150));
            GridProperties(engraving)[ToolParameter.XYFeedRate.Name].SetValue(engraving, 120.0);
            Assert.Equal(120.0, ToolValue(engraving.Tool, ToolParameter.XYFeedRate));
        }
    

        // A strategy made from tool defaults cuts at the depth those defaults give, in the
        // toolpathing and in the fills templates.
        [Fact]
        public void StrategiesFromToolDefaultsCutAtTheDefaultDepth()
        {
            ToolDefaults cutter = Cutter(1, 400);
            Assert.True(cutter.TryAssign(ToolParameter.Depth.Name, 3.0));
            Assert.Equal(3.0, ToolValue(new ToolpathingStrategy(cutter).MainTool, ToolParameter.Depth));
            Assert.Equal(3.0, ToolValue(new EngravingStrategy(cutter).Tool, ToolParameter.Depth));
        }

        static ToolpathingStrategy SavedAndLoaded(ToolpathingStrategy strategy)
        {
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new System.IO.MemoryStream())
            {
                formatter.Serialize(stream, strategy);
                stream.Position = 0;
                return (ToolpathingStrategy)formatter.Deserialize(stream);
            }
        }

        // A loaded strategy that is changed and saved again before its tool is looked at keeps
        // the change, and its tool.
        [Fact]
        public void ChangesToALoadedStrategyAreSavedBeforeItsToolIsRead()
        {
            var strategy = new ToolpathingStrategy(Cutter(1, 400));
            strategy.LayerName = "Outline";
            ToolpathingStrategy loaded = SavedAndLoaded(strategy);
            loaded.LayerName = "Engrave";

            ToolpathingStrategy again = SavedAndLoaded(loaded);
            Assert.Equal("Engrave", again.LayerName);
            Assert.Equal(400.0, ToolValue(again.MainTool, ToolParameter.XYFeedRate));
        }

        // Names saved with spaces around them are trimmed when the templates are loaded, and an
        // older per-category file naming classes that are gone gives an empty category.
        [Fact]
        public void LoadingTrimsTemplateNamesAndSkipsDamagedOldFiles()
        {
            var toolpathing = AllTemplates.LoadToolpathingTemplates();
            toolpathing.AddTemplate(" Pine ", new ToolpathingStrategy(Cutter(1, 400)));
            AllTemplates.SaveToolpathingTemplates(toolpathing);
            folder.Start();
            Assert.Contains("Pine", ProgramFolder.WithoutDialog(() => AllTemplates.LoadToolpathingTemplates()).Templates.Keys);

            System.IO.File.Delete(folder.File(Globals.TemplateFile));
            var soap = new System.IO.MemoryStream();
            new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(soap, new ToolpathingStrategyMap());
            System.IO.File.WriteAllText(folder.File(Globals.Filename_Pre_1_6_4_ToolpathingTemplates),
                System.Text.Encoding.UTF8.GetString(soap.ToArray()).Replace("SettingsData.Toolpathing/SettingsData", "SettingsData.Toolpathing/Gone"));
            folder.Start();
            Assert.Empty(ProgramFolder.WithoutDialog(() => AllTemplates.LoadToolpathingTemplates()).Templates);
        }
    }
}

using System;
using System.IO;
using SettingsData;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    public class MachineConfigurationTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public MachineConfigurationTests()
        {
            Assert.True(folder.Start());
            folder.SelectMaterial("steel", 2500, 1250, 10, -1);
        }

        public void Dispose() { folder.Dispose(); }

        // The machine settings form saves the current machine (tools, templates, settings) as a
        // .machine file among the drivers and reads it back to install it. (Install itself asks
        // the main form whether the toolpath module is loaded, so it runs only in the program.)
        [Fact]
        public void MachineIsSavedAsAFileAndLoadedFromIt()
        {
            var toolpathing = AllTemplates.LoadToolpathingTemplates();
            toolpathing.AddTemplate("Steel 10mm", new ToolpathingStrategy(TemplatesTests.Cutter(1, 400)));
            AllTemplates.SaveToolpathingTemplates(toolpathing);
            Globals.PostProcessorExportExt = ".tap";
            Directory.CreateDirectory(Globals.DriversDir);
            Assert.True(ProgramFolder.WithoutDialog(() => MachineConfiguration.SaveCurrentMachineAs("Router", Globals.DriversDir)));
            Assert.Contains("Router", MachineConfiguration.GetCurrentMachines());

            Assert.True(folder.Start());
            MachineConfiguration machine = MachineConfiguration.LoadFromNameNoExceptions("Router");

            Assert.Equal("Cutter 6mm", machine.ToolChanger.ToolChanger[1].ToolName);
            var template = machine.ToolpathingStrategyMap.Templates["Steel 10mm"];
            Assert.Equal(400.0, template.MainTool.GetType().GetProperty(ToolParameter.XYFeedRate.Name).GetValue(template.MainTool, null));
            Assert.Equal(".tap", machine.Settings["PostProcessorExportExt"]);
        }
    }
}

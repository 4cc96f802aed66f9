using System;
using System.Collections.Generic;
using System.Linq;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    public class ToolingTests : IDisposable
    {
        readonly ProgramFolder folder = new ProgramFolder();

        public void Dispose() { folder.Dispose(); }

        static List<ToolParameter> RouterParameters()
        {
            return new List<ToolParameter>
            {
                new ToolParameter(ToolParameter.ToolName),
                new ToolParameter(ToolParameter.ToolNumber),
                new ToolParameter(ToolParameter.Depth),
                new ToolParameter(ToolParameter.XYFeedRate),
            };
        }

        // A tool type is kept in ToolTypes.soap and turned into a class at run time, whose
        // properties tell of their changes.
        [Fact]
        public void ToolTypesAreSavedLoadedAndBuiltIntoToolClasses()
        {
            var types = new ToolTypes();
            types.CurrentToolTypes.Add("Router", RouterParameters());
            ToolTypeBuilder.SaveToolTypes(types);
            folder.Start();

            var loaded = ToolTypeBuilder.GetToolTypes().CurrentToolTypes["Router"];
            Assert.Equal(RouterParameters().Select(p => p.Name), loaded.Select(p => p.Name));

            Type toolType = ToolTypeBuilder.GenerateToolType(loaded, 1);
            object tool = Activator.CreateInstance(toolType);
            bool changed = false;
            toolType.GetEvent(ToolParameter.Depth.Name + "Changed").AddEventHandler(tool, new EventHandler((s, e) => changed = true));
            toolType.GetProperty(ToolParameter.Depth.Name).SetValue(tool, 4.5, null);
            Assert.True(changed);
            Assert.Equal(4.5, toolType.GetProperty(ToolParameter.Depth.Name).GetValue(tool, null));
        }

        // Tool defaults and the tool changer that holds them are saved and read back at the next
        // start; the tool built from a changer place carries its number and defaults.
        [Fact]
        public void ToolDefaultsAndToolChangerAreSavedAndLoaded()
        {
            var defaults = new ToolDefaults("Cutter 6mm", RouterParameters());
            Assert.True(defaults.TryAssign(ToolParameter.Depth.Name, 3.0));
            ToolDefaults.SaveDefaults(new Dictionary<string, ToolDefaults> { { defaults.Name, defaults } });

            var changer = new Dictionary<int, ToolChangerType>();
            ToolChangerType.AddToolToChanger(changer, 2, defaults.Name, defaults);
            ToolChangerType.SaveToolChanger(changer);

            folder.Start();

            Assert.Equal(defaults, ToolDefaults.GetDefaults()["Cutter 6mm"]);
            ToolChangerType place = ToolChangerType.GetToolChanger()[2];
            Assert.Equal("Cutter 6mm", place.ToolName);
            object tool = place.GetTool(false);
            Assert.Equal(3.0, tool.GetType().GetProperty(ToolParameter.Depth.Name).GetValue(tool, null));
            Assert.Equal(2, tool.GetType().GetProperty(ToolParameter.ToolNumber.Name).GetValue(tool, null));
        }
    

        // Tool parameters go into the machine code with a decimal point, also on a computer set
        // to a language that writes numbers with a decimal comma.
        [Fact]
        public void ToolParametersAreWrittenWithADecimalPointInEveryCulture()
        {
            var parameters = RouterParameters();
            parameters.Add(new ToolParameter(ToolParameter.Dwell));
            Type toolType = ToolTypeBuilder.GenerateToolType(parameters, 1);
            object tool = Activator.CreateInstance(toolType);
            toolType.GetProperty(ToolParameter.Dwell.Name).SetValue(tool, 0.5, null);

            Cultures.InCulture("de-DE", () => Assert.EndsWith("=0.5", Assert.Single(ToolParameter.GetToolParameters(tool, SequenceLocations.StartCut))));
        }

        // Damaged tool files do not stop the program: the defaults and the changer come back
        // empty, and a tool types file of another kind is refused for the form to start empty.
        [Fact]
        public void DamagedToolFilesGiveEmptyTables()
        {
            System.IO.File.WriteAllText(folder.File("ToolDefaults.soap"), "<SOAP-ENV:Envelope>no end");
            System.IO.File.WriteAllText(folder.File("ToolChanger.soap"), "not soap at all");
            using (var file = System.IO.File.Create(folder.File("ToolTypes.soap")))
                new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Serialize(file, "a text");
            folder.Start();

            Assert.Empty(ToolDefaults.GetDefaults());
            Assert.Empty(ToolChangerType.GetToolChanger());
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => ToolTypeBuilder.GetToolTypes());
        }

        // A changer place is taken once; places left without tool defaults are not saved.
        [Fact]
        public void ChangerPlacesAreTakenOnceAndEmptyPlacesAreNotSaved()
        {
            var defaults = new ToolDefaults("Drill 8mm", RouterParameters());
            var changer = new Dictionary<int, ToolChangerType>();
            ToolChangerType.AddToolToChanger(changer, 1, defaults.Name, defaults);
            Assert.Throws<ArgumentException>(() => ToolChangerType.AddToolToChanger(changer, 1, "Other", defaults));
            changer.Add(5, new ToolChangerType(5, "Nothing", null));
            ToolChangerType.SaveToolChanger(changer);

            folder.Start();
            Assert.Equal(new[] { 1 }, ToolChangerType.GetToolChanger().Keys);
        }
    }
}

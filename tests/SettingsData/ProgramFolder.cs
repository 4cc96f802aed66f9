using System;
using System.IO;
using System.Reflection;
using SettingsData;
using SettingsData.Toolpathing;

namespace ToolShop.Tests
{
    /// <summary>
    /// The program takes its folder from the entry assembly (ToolShop.exe), which the test runner
    /// does not have; each test gets a new temporary program folder instead, holding the
    /// database and tool types the build ships, as shipped.
    /// </summary>
    public sealed class ProgramFolder : IDisposable
    {
        public readonly string Path;

        public ProgramFolder()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "toolshop-" + Guid.NewGuid().ToString("N")) + System.IO.Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path);
            // The data files as the part ships them (built into the tests): the copies in the output
            // folder are the program's own, which a start of ToolShop.exe there changes.
            foreach (string name in new[] { "ToolShop.mdb", "ToolTypes.soap" })
                using (Stream shipped = typeof(ProgramFolder).Assembly.GetManifestResourceStream(name))
                using (Stream copy = System.IO.File.Create(System.IO.Path.Combine(Path, name)))
                    shipped.CopyTo(copy);
            typeof(Globals).GetField("mt_ToolShopDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path);
            // A new installation: the first load of the templates has not yet written them with
            // their upgrades (the user setting says it has, once any earlier test loaded them).
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(Globals).Assembly.GetType("SettingsData.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Upgrade2014_09_16Installed_RailCutPathClearance"] = false;
        }

        /// <summary>
        /// A start of the program: nothing loaded yet, then what the main form does before the
        /// user works: the database check, the worksheets (settling a cache file left by the last
        /// run) and the output options.
        /// </summary>
        public bool Start()
        {
            Forget();
            bool forceExit = false;
            bool ok = WithoutDialog(() => MaterialLibrary.IsDatabaseOK(out forceExit)) && !forceExit;
            ok &= WithoutDialog(() => Globals.StartWorkSheetManager());
            Globals.StartOutputOptionsManager();
            return ok;
        }

        /// <summary> The stock the user picks for the first worksheet after the start. </summary>
        public Material SelectMaterial(string name, double width, double height, double thickness, int quantity)
        {
            var row = MaterialLibrary.Add(name, width, height, thickness, true, false, quantity < 0, false, Math.Max(quantity, 0), string.Empty);
            Globals.SetWorkSheetMaterial(new Material(row));
            return Globals.GetWorkSheetMaterial();
        }

        public string File(string name)
        {
            return System.IO.Path.Combine(Path, name);
        }

        /// <summary>
        /// Runs a job that reports failures in a message box; a box nobody can answer would stop
        /// the run, so the job runs on its own thread and the test fails when it has not ended.
        /// </summary>
        public static T WithoutDialog<T>(Func<T> job)
        {
            T result = default(T);
            Exception error = null;
            var thread = new System.Threading.Thread(() => { try { result = job(); } catch (Exception e) { error = e; } });
            thread.IsBackground = true;
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("The job is waiting on a message box.");
            if (error != null)
                throw new System.Reflection.TargetInvocationException(error);
            return result;
        }

        /// <summary> Nothing loaded and no worksheets, as before a start of the program. </summary>
        static void Forget()
        {
            Restart(typeof(AllTemplates), "masterTemplates");
            Restart(typeof(ToolChangerType), "currentToolChanger");
            Restart(typeof(ToolDefaults), "currentDefaults");
            Restart(typeof(ToolTypeBuilder), "currentToolTypes");
            typeof(WorksheetManager).GetField("worksheetMaterials", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new CaldaRen.LinkedListDictionary<int, Material>());
            Globals.WorksheetManager = null;
            Globals.OutputOptionsManager = null;
        }

        static void Restart(Type type, string field)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            Forget();
            Directory.SetCurrentDirectory(System.IO.Path.GetTempPath());
            for (int attempt = 0; attempt < 3 && Directory.Exists(Path); attempt++)
                try { Directory.Delete(Path, true); } catch (IOException) { System.Threading.Thread.Sleep(100); }
        }
    }
}

namespace ToolShop.Tests
{
    static class SettingsFolder
    {
        // The user settings of this run go to a folder of their own (Mono keeps them under
        // XDG_DATA_HOME), set before any test reads a setting: what an earlier run saved does
        // not count, and the user's own folder is left alone.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Use()
        {
            string settings = Path.Combine(Path.GetTempPath(), "toolshop-settings-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", settings);
            EventHandler remove = (s, e) => { try { Directory.Delete(settings, true); } catch (IOException) { } };
            AppDomain.CurrentDomain.DomainUnload += remove;
            AppDomain.CurrentDomain.ProcessExit += remove;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    // The attribute the compiler looks for; net48 does not have it.
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

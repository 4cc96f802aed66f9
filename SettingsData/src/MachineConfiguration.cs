/*
 * Packs a machine's configuration into one object, writes it to a SOAP file, and reads it back so
 * it can be installed into the live configuration. The configuration covers the tool changer, tool
 * defaults, the toolpathing and engraving strategy maps, material templates, output-option
 * accessories and a settings dictionary. LoadFromCurrent and SaveCurrentMachineAs gather each part
 * from its own store. SaveAs serializes the object, and the LoadFrom methods and IsVersionOK
 * deserialize through the same binder. Install pushes each non-null part back to its store,
 * restarts the output options manager and raises MachineInstalled. The settings dictionary is
 * persisted through parallel key and value arrays that OnDeserialized rebuilds into a dictionary.
 */
using System.IO;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using ArtMessageBox;
using SettingsData.Toolpathing;
using SettingsData.Toolpathing.SaveFileTypes;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using SettingsData.Engraving;

namespace SettingsData {
    /// <summary>
    /// Fields marked OptionalField may be absent from a saved file; they then load as null unless
    /// OnDeserialized supplies a default.
    /// </summary>
    [Serializable()]
    public class MachineConfiguration {
        /// <summary>
        /// Backing delegate shared by every instance; both TriggerMachineInstalled and Install
        /// invoke it.
        /// </summary>
        private static EventHandler machineInstalled;


        public static event EventHandler MachineInstalled {
            // Lock-free subscribe: combine the handler into a snapshot of the delegate and publish
            // it only if the field still holds that snapshot. If another thread changed the field
            // in between, CompareExchange returns the newer value and the loop retries, so
            // concurrent subscriptions are not lost.
            add {
                EventHandler orig, def;
                orig = machineInstalled;
                do {
                    def = orig;
                    EventHandler res = (EventHandler)Delegate.Combine(def, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref machineInstalled, res, def);
                } while (orig != def);
            }
            // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler that
            // was never added leaves the delegate unchanged.
            remove {
                EventHandler orig, def;
                orig = machineInstalled;
                do {
                    def = orig;
                    EventHandler res = (EventHandler)Delegate.Remove(def, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref machineInstalled, res, def);
                } while (orig != def);
            }
        }

        /// <summary>
        /// Raises the event with a null sender, whereas Install passes the installed configuration
        /// as the sender.
        /// </summary>
        public static void TriggerMachineInstalled() {
            if (machineInstalled != null)
                machineInstalled(null, new EventArgs());
        }
        /// <summary>
        /// Stored in versioned save-format wrappers; Install and the load paths reach the live
        /// objects through their ToolChanger and Defaults members.
        /// </summary>
        private ToolChangerSaveFormat_1_4_1 toolChanger;
        private ToolDefaultsSaveFormat_1_4_0 toolDefaults;
        [OptionalField()]
        private ToolTypesSaveFormat_1_4_0 toolTypes;
        private ToolpathingStrategyMap toolpathingStrategyMap;
        /// <summary>
        /// If a file lacks this or a later optional map, it stays null and Install skips it,
        /// leaving the current templates untouched.
        /// </summary>
        [OptionalField()]
        private ToolpathingStrategyMap drillToolpathingStrategyMap;
        [OptionalField()]
        private EngravingStrategyMap fillsToolpathingStrategyMap;
        /// <summary>
        /// Replaced by an empty DiamondCut map in OnDeserialized when a file lacks it.
        /// </summary>
        [OptionalField()]
        private EngravingStrategyMap diamondCutToolpathingStrategyMap;
        [OptionalField()]
        private ToolpathingStrategyMap textToolpathingStrategyMap;
        [OptionalField()]
        private ToolpathingStrategyMap centreLineToolpathingStrategyMap;
        [OptionalField()]
        private ToolpathingStrategyMap threadMillingToolpathingStrategyMap;
        /// <summary>
        /// Stored in the file, but SaveAs builds the file name from its machine argument, not from
        /// this field.
        /// </summary>
        private string name;
        /// <summary>
        /// Not serialized directly; settingsKeys and settingsValues carry its contents through
        /// serialization.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, object> settings;
        /// <summary>
        /// Parallel arrays: index i in settingsKeys pairs with index i in settingsValues. Only the
        /// Settings setter fills them, so edits made to the dictionary after it is assigned are not
        /// saved until Settings is assigned again.
        /// </summary>
        private string[] settingsKeys;
        private object[] settingsValues;
        [OptionalField()]
        private MaterialTemplate[] materialDefaultTemplates;
        [OptionalField()]
        private OutputOption[] machineAccessories;

        /// <summary>
        /// The setter snapshots the dictionary into the parallel arrays in enumeration order. For
        /// example, {"a":1,"b":2} gives keys ["a","b"] and values [1,2]. Assigning null clears both
        /// arrays, so nothing is saved. The getter returns the same dictionary instance that was
        /// assigned.
        /// </summary>
        public IDictionary<string, object> Settings { get { return settings; } set { settings = value; if (settings != null) { settingsKeys = new string[settings.Count]; settingsValues = new object[settingsKeys.Length]; int i = 0; foreach (var kvp in settings) { settingsKeys[i] = kvp.Key; settingsValues[i] = kvp.Value; ++i; } } else { settingsKeys = null; settingsValues = null; } } }
        public ToolChangerSaveFormat_1_4_1 ToolChanger { get { return toolChanger; } set { toolChanger = value; } }
        public ToolDefaultsSaveFormat_1_4_0 ToolDefaults { get { return toolDefaults; } set { toolDefaults = value; } }
        public ToolpathingStrategyMap ToolpathingStrategyMap { get { return toolpathingStrategyMap; } set { toolpathingStrategyMap = value; } }
        public ToolpathingStrategyMap DrillToolpathingStrategyMap { get { return drillToolpathingStrategyMap; } set { drillToolpathingStrategyMap = value; } }
        public EngravingStrategyMap FillsToolpathingStrategyMap { get { return fillsToolpathingStrategyMap; } set { fillsToolpathingStrategyMap = value; } }
        public EngravingStrategyMap DiamondCutToolpathingStrategyMap { get { return diamondCutToolpathingStrategyMap; } set { diamondCutToolpathingStrategyMap = value; } }
        public ToolpathingStrategyMap TextToolpathingStrategyMap { get { return textToolpathingStrategyMap; } set { textToolpathingStrategyMap = value; } }
        public ToolpathingStrategyMap ThreadMillingStrategyMap { get { return threadMillingToolpathingStrategyMap; } set { threadMillingToolpathingStrategyMap = value; } }
        public ToolpathingStrategyMap CentreLineToolpathingStrategyMap { get { return centreLineToolpathingStrategyMap; } set { centreLineToolpathingStrategyMap = value; } }
        public string Name { get { return name; } set { name = value; } }
        public MaterialTemplate[] MaterialDefaultTemplates { get { return materialDefaultTemplates; } set { materialDefaultTemplates = value; } }


        /// <summary>
        /// Runs after the formatter has restored the fields. The dictionary is rebuilt only when
        /// both arrays exist and have equal lengths; otherwise settings stays null and Install
        /// skips applying settings. Keys came from a dictionary, so Add does not meet duplicates in
        /// files written by the Settings setter.
        /// </summary>
        [OnDeserialized()]
        void OnDeserialized(StreamingContext ctx) {
            // reconstruct dictionary from keys and values.
            if (settingsKeys != null && settingsValues != null && settingsKeys.Length == settingsValues.Length) {
                settings = new Dictionary<string, object>();
                for (int i = 0; i < settingsKeys.Length; ++i) {
                    settings.Add(settingsKeys[i], settingsValues[i]);
                }
            }


            // After loading an older file, this map is non-null, so Install will pass an empty
            // diamond-cut map to EngravingStrategyMap.SaveTemplates.
            if (diamondCutToolpathingStrategyMap == null) {
                diamondCutToolpathingStrategyMap = new SettingsData.Engraving.EngravingStrategyMap();
                diamondCutToolpathingStrategyMap.EngravingType = SettingsData.Engraving.EngravingType.DiamondCut;
            }

            // An empty array instead of null lets callers enumerate the result without a null
            // check; Install still passes this array to MaterialTemplate.SaveSettings.
            if (materialDefaultTemplates == null) {
                materialDefaultTemplates = new MaterialTemplate[0];
            }
        }

        /// <summary>
        /// Saves the machine installation instructions for the specified machine with the specified machine name.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <param name="savePath">The save path.</param>
        /// <exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        /// <exception cref="ArgumentException">when passed parameters without positive lengths.</exception>
        public bool SaveAs(string machine, string savePath) {
            // These argument checks throw before the try block, so they reach the caller instead
            // of producing the message box.
            if (machine == null) { throw new ArgumentNullException(R._DriverCouldNotBeSaved_MACHINE_PARAMETER); }
            if (savePath == null) { throw new ArgumentNullException(R._DriverCouldNotBeSaved_SAVEPATH_PARAMETER); }
            if (machine.Length < 1) { throw new ArgumentException(R._DriverCouldNotBeSaved_MACHINE_PARAMETER); }
            // savePath needs at least two characters and machine at least one; an empty or
            // one-character path is rejected.
            if (savePath.Length < 2) { throw new ArgumentException(R._DriverCouldNotBeSaved_SAVEPATH_PARAMETER); }

            // Example: savePath "D:\Drivers" and machine "Mill" give "D:\Drivers\Mill" followed by
            // the machine file extension constant.
            string filename = Path.Combine(savePath, machine + Constants.ART3_MACHINE_FILE_EXTENSION);
            try {
                // FileMode.Create replaces any existing file of the same name.
                using (FileStream stream = new FileStream(filename, FileMode.Create)) {
                    SoapFormatter formatter = new SoapFormatter();
                    // The same binder type is used by every deserialize path in this class, so
                    // saving and loading resolve types the same way.
                    formatter.Binder = new GenericArtSerializationBinder();
                    formatter.Serialize(stream, this);
                }
            }
            catch (Exception ex) {
                // Any failure is reported to the user and turned into false; the exception is not
                // rethrown.
                ArtMessageBox.MessageBoxEx.Show(R._DriverCouldNotBeSaved_INTRO_STRING + filename + Environment.NewLine + Environment.NewLine + R._EXCEPTION_STRING_TYPE + ex.GetType().ToString() + R._EXCEPTION_STRING_MESSAGE + ex.Message, R._DriverCouldNotBeSaved_TITLE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Installs the instructions from this machine configuration data into the current machine configuration.
        /// </summary>
        public void Install()
        {
            // Each part is written to its own store only when present. A configuration with a null
            // part therefore leaves that part of the current machine unchanged.
            if (ToolChanger != null)
                ToolChangerType.SaveToolChanger(ToolChanger.ToolChanger);
            if (ToolDefaults != null)
                Toolpathing.ToolDefaults.SaveDefaults(ToolDefaults.Defaults);
            if (ToolpathingStrategyMap != null)
                Toolpathing.ToolpathingStrategyMap.SaveTemplates(ToolpathingStrategyMap);
            if (DrillToolpathingStrategyMap != null)
                ToolpathingStrategyMap.SaveDrillPointTemplates(DrillToolpathingStrategyMap);
            // Fill and diamond-cut maps use the same save call; LoadFromCurrent reads them with
            // EngravingType.None and EngravingType.DiamondCut respectively.
            if (FillsToolpathingStrategyMap != null)
                EngravingStrategyMap.SaveTemplates(FillsToolpathingStrategyMap);
            if (TextToolpathingStrategyMap != null)
                Toolpathing.ToolpathingStrategyMap.SaveTextTemplates(TextToolpathingStrategyMap);
            if (ThreadMillingStrategyMap != null)
                Toolpathing.ToolpathingStrategyMap.SaveThreadMillingTemplates(ThreadMillingStrategyMap);
            if (CentreLineToolpathingStrategyMap != null)
                Toolpathing.ToolpathingStrategyMap.SaveCentrelineTemplates(CentreLineToolpathingStrategyMap);
            if (DiamondCutToolpathingStrategyMap != null)
                EngravingStrategyMap.SaveTemplates(DiamondCutToolpathingStrategyMap);
            if (MaterialDefaultTemplates != null)
                MaterialTemplate.SaveSettings(MaterialDefaultTemplates);

            // The output options manager is stopped before its settings are rewritten and started
            // again afterwards, so it restarts with the accessories just saved.
            Globals.EndOutputOptionsManager();
            // With no accessories in this configuration, an empty list is saved, which clears the
            // current accessories rather than keeping them.
            if (machineAccessories != null)
                OutputOptionsManager.SaveSettings(machineAccessories);
            else
                OutputOptionsManager.SaveSettings(new List<OutputOption>());

            Globals.StartOutputOptionsManager();

            // Settings are applied last, after every template and option has been saved.
            if (Settings != null)
                Globals.SetMachineSettings(Settings);

            // Handlers receive this configuration as the sender, and run only after every part has
            // been installed.
            if (machineInstalled != null)
                machineInstalled(this, new EventArgs());
        }

        /// <summary>
        /// Loads from current machine settings.
        /// </summary>
        /// <param name="currentMachineName">Name of the current machine.</param>
        /// <returns></returns>
        public static MachineConfiguration LoadFromCurrent(string currentMachineName) {
            // Builds a snapshot of the live configuration without writing anything. It expects
            // Globals.OutputOptionsManager to be available already, unlike SaveCurrentMachineAs,
            // which starts it first.
            MachineConfiguration machine = new MachineConfiguration();
            machine.Name = currentMachineName;
            machine.ToolChanger = new ToolChangerSaveFormat_1_4_1(ToolChangerType.GetToolChanger());
            machine.ToolDefaults = new ToolDefaultsSaveFormat_1_4_0(Toolpathing.ToolDefaults.GetDefaults());
            machine.ToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadTemplates();
            machine.DrillToolpathingStrategyMap = ToolpathingStrategyMap.LoadDrillPointTemplates();
            machine.FillsToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(EngravingType.None);
            machine.DiamondCutToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(EngravingType.DiamondCut);
            machine.TextToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadTextTemplates();
            machine.ThreadMillingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadThreadMillingTemplates();
            machine.CentreLineToolpathingStrategyMap = ToolpathingStrategyMap.LoadCentrelineTemplates();
            machine.MaterialDefaultTemplates = MaterialTemplate.ReadSettings();
            machine.machineAccessories = Globals.OutputOptionsManager.GetOptions().ToArray();
            machine.Settings = Globals.GetMachineSettings();

            return machine;
        }

        /// <summary>
        /// Loads the machine installation instructions from a machine name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>the machine installation instructions from machine name</returns>
        ///<exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        public static MachineConfiguration LoadFromName(string name) {
            // The name is resolved only inside Globals.DriversDir; load failures are shown to the
            // user and come back as null.
            return LoadFromPath(MachineFileName(name));
        }
        /// <summary>
        /// Loads the machine installation instructions from a machine name without showing error messages.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>the machine installation instructions from machine name</returns>
        public static MachineConfiguration LoadFromNameNoExceptions(string name) {
            // Unlike LoadFromName, open and deserialize exceptions reach the caller and no message
            // box is shown.
            return LoadFromPathNoExceptions(MachineFileName(name));
        }
        /// <summary>
        /// Loads the installation instructions from a file without showing error messages.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>the machine installation instructions from the file at path</returns>
        public static MachineConfiguration LoadFromPathNoExceptions(string path) {
            return loadFromPathNoExceptions(path);
        }

        /// <summary>
        /// Determines whether the version of the specified file is accessable.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>
        /// 	<c>true</c> if the specified file has a readable version; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        public static bool IsVersionOK(string path) {
            // Deserializes the whole file and discards the result, so any exception while opening
            // or reading gives false. A file whose root object is some other type still gives
            // true.
            if (path == null) { throw new ArgumentNullException(R._LOAD_FROM_PATH_PARAMETER); }
            try {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                    SoapFormatter formatter = new SoapFormatter();
                    formatter.Binder = new GenericArtSerializationBinder();
                    formatter.Deserialize(stream);
                }
            } catch (Exception) {
                return false;
            }
            return true;
        }

        static MachineConfiguration loadFromPathNoExceptions(string path) {
            // The BufferedStream wraps the file stream, and both are disposed before the method
            // returns. The `as` cast yields null when the root object is not a
            // MachineConfiguration instead of throwing.
            using (FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                using (BufferedStream stream = new BufferedStream(s)) {
                    SoapFormatter formatter = new SoapFormatter();
                    formatter.Binder = new GenericArtSerializationBinder();
                    return formatter.Deserialize(stream) as MachineConfiguration;
                }
            }
        }
        /// <summary>
        /// Loads the machine installation instructions from the specified file name.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        /// <returns></returns>
        public static MachineConfiguration LoadFromPath(string path) {
            // Only a null path throws; every other failure is shown in a message box, which reuses
            // the save-failure title, and the method returns null.
            if (path == null) { throw new ArgumentNullException(R._LOAD_FROM_PATH_PARAMETER); }
            try {
                return loadFromPathNoExceptions(path);
            } catch (Exception ex) {
                ArtMessageBox.MessageBoxEx.Show(R._MACHINE_CONFIGURATION_COULD_NOT_LOAD_INTRO_STRING + path + Environment.NewLine + Environment.NewLine + R._EXCEPTION_STRING_TYPE + ex.GetType().ToString() + R._EXCEPTION_STRING_MESSAGE + ex.Message, R._DriverCouldNotBeSaved_TITLE);
                return null;
            }
        }


        /// <summary>
        /// Saves the current machine as specified with the specified machine name.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        public static bool SaveCurrentMachineAs(string machine, string path) {
            // Gathers the same parts as LoadFromCurrent, but starts the output options manager
            // before reading accessories. The machine argument serves as both the stored Name and
            // the file name passed to SaveAs.
            MachineConfiguration machineConfig = new MachineConfiguration();
            machineConfig.Name = machine;
            machineConfig.ToolChanger = new ToolChangerSaveFormat_1_4_1(ToolChangerType.GetToolChanger());
            machineConfig.ToolDefaults = new ToolDefaultsSaveFormat_1_4_0(Toolpathing.ToolDefaults.GetDefaults());
            machineConfig.ToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadTemplates();
            machineConfig.DrillToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadDrillPointTemplates();
            machineConfig.FillsToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(EngravingType.None);
            machineConfig.DiamondCutToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(EngravingType.DiamondCut);
            machineConfig.TextToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadTextTemplates();
            machineConfig.ThreadMillingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadThreadMillingTemplates();
            machineConfig.CentreLineToolpathingStrategyMap = Toolpathing.ToolpathingStrategyMap.LoadCentrelineTemplates();
            machineConfig.MaterialDefaultTemplates = MaterialTemplate.ReadSettings();
            Globals.StartOutputOptionsManager();
            machineConfig.machineAccessories = Globals.OutputOptionsManager.GetOptions().ToArray();
            machineConfig.Settings = Globals.GetMachineSettings();
            // SaveAs validates machine and path only here, after every part has already been read.
            return machineConfig.SaveAs(machine, path);
        }

        /// <summary>
        /// Deletes the specified machine.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <returns><c>true</c> if the machine is deleted, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException">when passed a <value>null</value> parameter.</exception>
        public static bool DeleteMachine(string machine) {
            // A machine with no file counts as deleted and returns true. Only a failing
            // File.Delete returns false, after showing the error.
            if (machine == null) { throw new ArgumentNullException(R._DriverCouldNotBeSaved_MACHINE_PARAMETER); }
            if (Exists(machine)) {
                try {
                    File.Delete(MachineFileName(machine));
                } catch (Exception ex) {
                    ArtMessageBox.MessageBoxEx.Show(R._DriverCouldNotBeDeleted_INTRO_STRING + MachineFileName(machine) + Environment.NewLine + Environment.NewLine + R._EXCEPTION_STRING_TYPE + ex.GetType().ToString() + R._EXCEPTION_STRING_MESSAGE + ex.Message, R._DriverCouldNotBeSaved_TITLE);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the current machines.
        /// </summary>
        /// <returns>the list of currently installed machine names</returns>
        public static string[] GetCurrentMachines() {
            // Returns an empty array when the directory is missing. Otherwise each file path is
            // reduced to a bare machine name, so "...\Mill" plus the extension becomes "Mill".
            string[] paths = new string[0];
            if (Directory.Exists(Globals.DriversDir)) {
                // Only the top directory is searched for files ending in the machine extension.
                paths = Directory.GetFiles(Globals.DriversDir, "*" + Constants.ART3_MACHINE_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
                for (int i = 0; i < paths.Length; ++i) {
                    paths[i] = MachineName(paths[i]);
                }
            }
            return paths;
        }

        /// <summary>
        /// Gets the system machine drivers.
        /// </summary>
        /// <returns>the list of system installed machine names</returns>
        public static string[] GetSystemDrivers() {
            // Names here come from Globals.SystemDriversDir, but MachineFileName and LoadFromName
            // resolve names against Globals.DriversDir. To load one of these, a caller must build
            // the full path itself.
            string[] paths = new string[0];
            if (Directory.Exists(Globals.SystemDriversDir)) {
                paths = Directory.GetFiles(Globals.SystemDriversDir, "*" + Constants.ART3_MACHINE_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
                for (int i = 0; i < paths.Length; ++i) {
                    paths[i] = MachineName(paths[i]);
                }
            }
            return paths;
        }
        /// <summary>
        /// Determines whether the specified machine name exists in the file system.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <returns>
        /// 	<c>true</c> if the specified machine name exists; otherwise, <c>false</c>.
        /// </returns>
        public static bool Exists(string machineName) {
            // Any exception while building or checking the path, such as invalid file-name
            // characters, is reported as false.
            try {
                return File.Exists(MachineFileName(machineName));
            } catch {
                return false;
            }
        }
        /// <summary>
        /// Gets the name of the path to this machine.
        /// </summary>
        /// <param name="machineName">Name of the machine.</param>
        /// <returns>the name of the path to this machine</returns>
        public static string MachineFileName(string machineName) {
            // Inverse of MachineName: "Mill" becomes the DriversDir path of "Mill" plus the
            // extension, which is the location SaveAs uses when given DriversDir.
            return Path.Combine(Globals.DriversDir, machineName + Constants.ART3_MACHINE_FILE_EXTENSION);
        }
        /// <summary>
        /// Gets the machine name from the path.
        /// </summary>
        /// <param name="machineFileName">Name of the machine.</param>
        /// <returns>the machine name from the path</returns>
        public static string MachineName(string machineFileName) {
            // Strips the directory and the last extension; the file is not checked for existence.
            return Path.GetFileNameWithoutExtension(machineFileName);
        }
    }
}

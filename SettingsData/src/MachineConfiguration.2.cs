/*
 * Captures a machine's tool changer, tool defaults, five strategy template maps, a name and a
 * string-keyed settings dictionary into one object, writes it to a ".machine" file with a SOAP
 * formatter, and reads it back. LoadFromCurrent and SaveCurrentMachineAs fill the object from the
 * live stores, and Install pushes each non-null part back into those stores. The settings
 * dictionary is not serialized itself: the Settings setter copies it into two parallel arrays, and
 * OnDeserialized rebuilds the dictionary from them after loading. The loaders differ only in
 * whether a failure shows a message box and returns null or reaches the caller as an exception.
 * The static name helpers map machine names to files in the drivers directory and back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Collections.Generic;

using SettingsData.Toolpathing;
using SettingsData.Toolpathing.SaveFileTypes;
using SettingsData.Engraving;

namespace SettingsData
{
    /// <summary>
    /// Every field not marked NonSerialized is written by the SOAP formatter under its field name,
    /// so renaming or removing a field changes the stored format.
    /// </summary>
    [Serializable]
    public class MachineConfiguration
    {
        private ToolChangerSaveFormat_1_4_1			toolChanger	            = null;
        private ToolDefaultsSaveFormat_1_4_0		toolDefaults            = null;

        /// <summary>
        /// OptionalField lets a file that lacks this member still load, leaving the field null;
        /// Install then skips it.
        /// </summary>
        [OptionalField]
        private ToolTypesSaveFormat_1_4_0           toolTypes               = null;
        /// <summary>
        /// This map has no OptionalField, so a file without it fails to deserialize.
        /// </summary>
        private ToolpathingStrategyMap              toolpathingStrategyMap  = null;

        [OptionalField]
        private ToolpathingStrategyMap              drillToolpathingStrategyMap      = null;

        [OptionalField]
        private EngravingStrategyMap              fillsToolpathingStrategyMap     = null;

        [OptionalField]
        private ToolpathingStrategyMap              textToolpathingStrategyMap      = null;

        [OptionalField]
        private ToolpathingStrategyMap              centreLineToolpathingStrategyMap = null;

        private string                              name                    = null;

        /// <summary>
        /// The dictionary is not written to the file; its contents travel in the two arrays below
        /// and are rebuilt in OnDeserialized.
        /// </summary>
        [NonSerialized]
        private IDictionary<string, object>	        settings	            = null;
        // must be parallel arrays (for serialization)
        private string[]                            settingsKeys            = null;
        /// <summary>
        /// Entry i of settingsKeys pairs with entry i of settingsValues; the two arrays have the
        /// same length whenever the setter fills them.
        /// </summary>
        private Object[]                            settingsValues          = null;

        
        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public IDictionary<string, object> Settings
        {
            get { return settings; }
            set { 
                // The assignment stores the value first and then tests it, so a null value clears
                // the arrays as well as the dictionary.
                if ((settings = value) != null)
                {
                    // The arrays are a snapshot of the dictionary at the moment of assignment; for
                    // example, a dictionary holding 3 entries yields two arrays of length 3 in the
                    // dictionary's enumeration order.
                    settingsKeys = new string[settings.Count];
                    settingsValues = new Object[settingsKeys.Length];
                    int i=0;
                    foreach (KeyValuePair<string, object> kv in settings)
                    {
                        settingsKeys[i] = kv.Key;
                        settingsValues[i] = kv.Value;
                        ++i;
                    }
                }
                else
                {
                    // With null arrays a saved file carries no settings, and after loading
                    // Settings stays null, so Install skips it.
                    settingsKeys = null;
                    settingsValues = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the tool changer.
        /// </summary>
        /// <value>The tool changer.</value>
        public ToolChangerSaveFormat_1_4_1 ToolChanger
        {
            get { return toolChanger; }
            set { toolChanger = value; }
        }

        /// <summary>
        /// Gets or sets the tool defaults.
        /// </summary>
        /// <value>The tool defaults.</value>
        public ToolDefaultsSaveFormat_1_4_0 ToolDefaults
        {
            get { return toolDefaults; }
            set { toolDefaults = value; }
        }

        /// <summary>
        /// Gets or sets the toolpathing strategy map.
        /// </summary>
        /// <value>The toolpathing strategy map.</value>
        public ToolpathingStrategyMap ToolpathingStrategyMap
        {
            get { return toolpathingStrategyMap; }
            set { toolpathingStrategyMap = value; }
        }

        /// <summary>
        /// Gets or sets the drill toolpathing strategy map.
        /// </summary>
        /// <value>The drill toolpathing strategy map.</value>
        public ToolpathingStrategyMap DrillToolpathingStrategyMap
        {
            get { return drillToolpathingStrategyMap; }
            set { drillToolpathingStrategyMap = value; }
        }

        /// <summary>
        /// Gets or sets the fills toolpathing strategy map.
        /// </summary>
        /// <value>The fills toolpathing strategy map.</value>
        public EngravingStrategyMap FillsToolpathingStrategyMap
        {
            get { return fillsToolpathingStrategyMap; }
            set { fillsToolpathingStrategyMap = value; }
        }

        /// <summary>
        /// Gets or sets the text toolpathing strategy map.
        /// </summary>
        /// <value>The text toolpathing strategy map.</value>
        public ToolpathingStrategyMap TextToolpathingStrategyMap
        {
            get { return textToolpathingStrategyMap; }
            set { textToolpathingStrategyMap = value; }
        }

        /// <summary>
        /// Gets or sets the Centreline toolpathing strategy map.
        /// </summary>
        /// <value>The Centreline toolpathing strategy map.</value>
        public ToolpathingStrategyMap CentreLineToolpathingStrategyMap
        {
            get { return centreLineToolpathingStrategyMap; }
            set { centreLineToolpathingStrategyMap = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

		/// <summary>
		/// Runs after the formatter has filled the fields. The dictionary is rebuilt only when both
		/// arrays are present and equally long; otherwise settings stays null. Add throws on a
		/// duplicate or null key.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// reconstitute Settings dictionary...
            if (settingsKeys != null && settingsValues != null && settingsKeys.Length == settingsValues.Length)
            {
                settings = new Dictionary<string, object>();
                for (int i = 0; i < settingsKeys.Length; ++i)
                    settings.Add(settingsKeys[i], settingsValues[i]);
            }
		}

		/// <summary>
		/// Argument errors throw before any file is touched; any failure while creating or writing
		/// the file is shown in a message box and reported as false.
		/// </summary>
		public bool SaveAs(string machine, string savePath)
		{
			if (machine == null)
				throw new ArgumentNullException("machine");
			if (savePath == null)
				throw new ArgumentNullException("savePath");

			if (machine.Length < 1)
				throw new ArgumentException("machine");
			// A savePath shorter than two characters is rejected, so an empty or one-character
			// directory cannot be used.
			if (savePath.Length < 2)
				throw new ArgumentException("savePath");

			// For machine "Mill" and savePath "Drivers" the file is "Drivers\Mill.machine";
			// FileMode.Create overwrites an existing file of that name.
			string fileName = Path.Combine(savePath, machine + ".machine");
			try
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Create))
				{
					SoapFormatter formatter = new SoapFormatter();
					// The same binder is set when loading, so types map the same way in both
					// directions.
					formatter.Binder = new GenericArtSerializationBinder();
					formatter.Serialize(fs, this);
				}
			}
			catch (Exception x)
			{
				// The message includes the exception's type name as well as its text.
				MessageBox.Show("Cannot save machine as " + fileName + Environment.NewLine + 
					Environment.NewLine + "(" + x.GetType().ToString() + ") " + x.Message,
					"Machine Settings");
				return false;
			}
			return true;
		}

        /// <summary>
        /// Each part is pushed to its matching store only when it is non-null, so a configuration
        /// loaded from a file lacking a part leaves that store unchanged. Settings are applied
        /// last.
        /// </summary>
        public void Install()
        {
            // reconstitute all settings
            if (ToolChanger != null)
				ToolChangerType.SaveToolChanger(ToolChanger.ToolChanger);

			if (ToolDefaults != null)
				Toolpathing.ToolDefaults.SaveDefaults(ToolDefaults.Defaults);

            if (ToolpathingStrategyMap != null)
				ToolpathingStrategyMap.SaveTemplates(ToolpathingStrategyMap);

            if (DrillToolpathingStrategyMap != null)
                ToolpathingStrategyMap.SaveDrillPointTemplates(DrillToolpathingStrategyMap);

            if (FillsToolpathingStrategyMap != null)
                EngravingStrategyMap.SaveTemplates(FillsToolpathingStrategyMap);

            if (TextToolpathingStrategyMap != null)
                ToolpathingStrategyMap.SaveTextTemplates(TextToolpathingStrategyMap);

            if (CentreLineToolpathingStrategyMap != null)
                ToolpathingStrategyMap.SaveCentrelineTemplates(CentreLineToolpathingStrategyMap);

            if (Settings != null)
                Globals.SetMachineSettings(Settings);
        }

        /// <summary>
        /// Builds a configuration from the live stores without writing anything; the Settings
        /// setter takes its array snapshot here.
        /// </summary>
        public static MachineConfiguration LoadFromCurrent(string currentMachineName)
        {
            return new MachineConfiguration()
                {
                    Name                        = currentMachineName,
                    ToolChanger                 = new ToolChangerSaveFormat_1_4_1(ToolChangerType.GetToolChanger()),
                    ToolDefaults                = new ToolDefaultsSaveFormat_1_4_0(Toolpathing.ToolDefaults.GetDefaults()),
                    ToolpathingStrategyMap      = ToolpathingStrategyMap.LoadTemplates(),
                    DrillToolpathingStrategyMap = ToolpathingStrategyMap.LoadDrillPointTemplates(),
                    FillsToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(),
                    TextToolpathingStrategyMap  = ToolpathingStrategyMap.LoadTextTemplates(),
                    CentreLineToolpathingStrategyMap = ToolpathingStrategyMap.LoadCentrelineTemplates(),
                    Settings                    = Globals.GetMachineSettings()
                };
        }

        /// <summary>
        /// Resolves the name inside the drivers directory and loads through LoadFromPath, so
        /// failures show a message box and give null.
        /// </summary>
        public static MachineConfiguration LoadFromName(string name)
        {
            return LoadFromPath(MachineFileName(name));
        }

        /// <summary>
        /// Goes straight to LoadFromPathInternal, so a missing file or a bad format reaches the
        /// caller as an exception and no message box appears.
        /// </summary>
        public static MachineConfiguration LoadFromNameNoExceptions(string name)
        {
            return LoadFromPathInternal(MachineFileName(name));
        }

        public static MachineConfiguration LoadFromPathNoExceptions(string path)
        {
            return LoadFromPathInternal(path);
        }

		/// <summary>
		/// Returns true only if the file deserializes with the binder; the result is discarded and
		/// its type is not checked. A null path throws, and every other failure, including a
		/// missing file, gives false.
		/// </summary>
		public static bool IsVersionOK(string path)
		{
			if (path == null)
				throw new ArgumentNullException("path");

			try
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
				{
					SoapFormatter formatter = new SoapFormatter();
					formatter.Binder = new GenericArtSerializationBinder();
					formatter.Deserialize(fs);
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Exceptions from opening or deserializing propagate. The "as" cast gives null when the
		/// file's root object is not a MachineConfiguration.
		/// </summary>
		private static MachineConfiguration LoadFromPathInternal(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				using (BufferedStream bs = new BufferedStream(fs))
				{
					return new SoapFormatter()
					{
						Binder = new GenericArtSerializationBinder()
					}.Deserialize(bs) as MachineConfiguration;
				}
			}
		}
        /// <summary>
        /// A null path throws before the try; any other failure is shown in a message box and gives
        /// null. A root object of the wrong type also gives null, with no message.
        /// </summary>
        public static MachineConfiguration LoadFromPath(string path)
        {
            if (path == null)
                throw new ArgumentNullException("path");

            try
            {
                return LoadFromPathInternal(path);
            }
            catch (Exception x)
            {
                MessageBox.Show("Cannot load machine from " + path + Environment.NewLine + 
                    Environment.NewLine + "(" + x.GetType().ToString() + ") " + x.Message, 
                    "Machine Settings");
            }
            return null;
        }

        /// <summary>
        /// Captures the live state the same way as LoadFromCurrent, then writes it through SaveAs,
        /// whose argument checks can throw.
        /// </summary>
        public static bool SaveCurrentMachineAs(string machine, string path)
        {
            MachineConfiguration	configuration	= new MachineConfiguration()
            {
                Name = machine,
                ToolChanger = new ToolChangerSaveFormat_1_4_1(ToolChangerType.GetToolChanger()),
                ToolDefaults = new ToolDefaultsSaveFormat_1_4_0(Toolpathing.ToolDefaults.GetDefaults()),
                ToolpathingStrategyMap = ToolpathingStrategyMap.LoadTemplates(),
                DrillToolpathingStrategyMap = ToolpathingStrategyMap.LoadDrillPointTemplates(),
                FillsToolpathingStrategyMap = EngravingStrategyMap.LoadTemplates(),
                TextToolpathingStrategyMap = ToolpathingStrategyMap.LoadTextTemplates(),
                CentreLineToolpathingStrategyMap = ToolpathingStrategyMap.LoadCentrelineTemplates(),
                Settings = Globals.GetMachineSettings()
            };
            return configuration.SaveAs(machine, path);
        }

        /// <summary>
        /// Returns true when the file is missing as well as when it is deleted; only a failing
        /// delete gives false.
        /// </summary>
        public static bool DeleteMachine(string machine)
        {
            if (machine == null)
                throw new ArgumentNullException("machine");

            if (Exists(machine))
            {
                try
                {
                    File.Delete(MachineFileName(machine));
                }
                catch (Exception x)
                {
                    MessageBox.Show("Cannot delete machine configuration " + MachineFileName(machine) + Environment.NewLine + 
                        Environment.NewLine + "(" + x.GetType().ToString() + ") " + x.Message, 
                        "Machine Settings");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the current _Machine_ names available.
        /// </summary>
        public static string[] GetCurrentMachines()
        {
            // Stays empty when the directory is missing, so callers get an empty array rather than
            // null.
            string[]	names	= new string[0];

            if (Directory.Exists(Globals.DriversDir))
            {
                // GetFiles returns full paths, and each one is reduced to a bare machine name, for
                // example "Drivers\Mill.machine" to "Mill".
                names = Directory.GetFiles(Globals.DriversDir, "*.machine", SearchOption.TopDirectoryOnly);
                for (int i=0; i < names.Length; ++i)
                {
                    names[i] = MachineName(names[i]);
                }
            }
            return names;
        }

        /// <summary>
        /// Gets the current _Driver_ names available.
        /// </summary>
        public static string[] GetSystemDrivers()
        {
            string[]	names	= new string[0];

            // Same listing as GetCurrentMachines, but over the system drivers directory, which
            // MachineFileName never points to.
            if (Directory.Exists(Globals.SystemDriversDir))
            {
                names = Directory.GetFiles(Globals.SystemDriversDir, "*.machine", SearchOption.TopDirectoryOnly);
                for (int i=0; i < names.Length; ++i)
                {
                    names[i] = MachineName(names[i]);
                }
            }
            return names;
        }

        /// <summary>
        /// Any exception while building the path or checking the file gives false.
        /// </summary>
        public static bool Exists(string machineName)
        {
            try
            {
                return File.Exists(MachineFileName(machineName));
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Always resolves inside Globals.DriversDir: for "Mill" the path is DriversDir combined
        /// with "Mill.machine", and a null name gives ".machine".
        /// </summary>
        public static string MachineFileName(string machineName)
        {
            return Path.Combine(Globals.DriversDir, machineName + ".machine");
        }

        /// <summary>
        /// Strips the directory and only the last extension, the reverse of MachineFileName for
        /// names without dots.
        /// </summary>
        public static string MachineName(string machineFileName)
        {
            return Path.GetFileNameWithoutExtension(machineFileName);
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml;
using ArtMessageBox;

namespace SettingsData
{
    /// <summary>
    /// The machine's output options (accessories and their modes), kept in OutputOptions.soap
    /// beside the program.
    /// </summary>
    public partial class OutputOptionsManager
    {
        private List<OutputOption> options;

        public OutputOptionsManager(IEnumerable<OutputOption> options)
        {
            // The sequence is copied, so later changes to the caller's collection do not show
            // here.
            this.options = new List<OutputOption>(options);
        }

        public IList<OutputOption> GetOptions()
        {
            // Returns the live list, so edits through it change this manager.
            return options;
        }

        /// <summary>
        /// The option of that name, or null.
        /// </summary>
        public OutputOption GetOptionByName(string name)
        {
            // Names compare case-sensitively. The first match wins.
            return options.FirstOrDefault(o => o.Name == name);
        }

        /// <summary>
        /// The saved options; none when the file is missing or unreadable.
        /// </summary>
        public static IList<OutputOption> ReadSettings()
        {
            string path = Globals.GetFullPath(Globals.FilenameMachineAccessories);
            List<OutputOption> list = new List<OutputOption>();
            try
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The cast gives null when the file holds anything other than an
                    // OutputOption[], leaving the list empty.
                    OutputOption[] saved = new SoapFormatter().Deserialize(fileStream) as OutputOption[];
                    if (saved != null)
                        list.AddRange(saved);
                }
            }
            catch (Exception ex)
            {
                // Only serialization, IO and XML failures are handled. Any other exception reaches
                // the caller.
                if (!(ex is SerializationException) && !(ex is IOException) && !(ex is XmlException))
                    throw;
                // FileNotFoundException is an IOException. A missing file is therefore silent,
                // while other failures, including a missing folder, are shown with the path.
                if (!(ex is FileNotFoundException))
                    MessageBoxEx.Show(path + Environment.NewLine + Environment.NewLine + ex.GetType().ToString() + ": " + ex.Message, Globals.FilenameMachineAccessories);
            }
            return list;
        }

        public static void SaveSettings(IEnumerable<OutputOption> options)
        {
            if (options == null)
                throw new ArgumentNullException("options");
            // FileMode.Create replaces any existing file. An array is written because ReadSettings
            // reads back only an OutputOption[].
            using (FileStream fileStream = new FileStream(Globals.GetFullPath(Globals.FilenameMachineAccessories), FileMode.Create))
                new SoapFormatter().Serialize(fileStream, options.ToArray());
        }
    }

    /// <summary>
    /// The mode a tool uses for each output option, by option name.
    /// </summary>
    [Serializable]
    public class OutputOptionsModeList : List<OutputOptionsMode>
    {
        public OutputOptionsModeList()
        {
        }

        public OutputOptionsModeList(IEnumerable<OutputOptionsMode> modes)
            : base(modes)
        {
        }

        public OutputOptionsMode Find(string name)
        {
            // Calls List.Find with a predicate, so this is the first mode with that name, or null.
            return Find(m => m.Name == name);
        }

        public bool ContainsKey(string name)
        {
            return Find(name) != null;
        }

        public void AddOrUpdate(string name, string mode)
        {
            // Only the first entry with that name is updated, so names stay unique when entries
            // are added only through here.
            OutputOptionsMode existing = Find(name);
            if (existing != null)
                existing.Mode = mode;
            else
                Add(new OutputOptionsMode { Name = name, Mode = mode });
        }
    }
}

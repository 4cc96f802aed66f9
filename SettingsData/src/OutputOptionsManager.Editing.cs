using System.Collections.Generic;

namespace SettingsData
{
    /// <summary>
    /// Editing the options, as the output options dialog does: add, rename and remove by name.
    /// </summary>
    public partial class OutputOptionsManager
    {
        /// <summary>
        /// The options by name: removing a name removes that option.
        /// </summary>
        public OptionsByName Options
        {
            get { return new OptionsByName(options); }
        }

        /// <summary>
        /// Adds an option with the given name and modes, and returns it.
        /// </summary>
        public OutputOption AddOption(string name, string[] modes)
        {
            OutputOption option = new OutputOption();
            option.Name = name;
            option.Modes = modes;
            options.Add(option);
            return option;
        }

        /// <summary>
        /// Gives the option called oldName the name newName.
        /// </summary>
        public void RenameOption(string oldName, string newName)
        {
            OutputOption option = GetOptionByName(oldName);
            if (option != null)
                option.Name = newName;
        }

        public sealed class OptionsByName
        {
            private readonly List<OutputOption> options;

            internal OptionsByName(List<OutputOption> options)
            {
                this.options = options;
            }

            public bool Remove(string name)
            {
                return options.RemoveAll(o => o.Name == name) > 0;
            }
        }
    }
}

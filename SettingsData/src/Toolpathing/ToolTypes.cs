/*
 * Keeps tool parameter lists keyed by string, plus a list of paired parameter lists named upgrade
 * paths.
 */
using System.Collections.Generic;

namespace SettingsData.Toolpathing
{
    public class ToolTypes
    {
        public ToolTypes()
        {
            this.CurrentToolTypes= new Dictionary<string,IList<ToolParameter>>();
            this.UpgradePaths= new List<KeyValuePair<IList<ToolParameter>,IList<ToolParameter>>>();
        }
        public ToolTypes(IDictionary<string,IList<ToolParameter>> oldTable)
        {
            // Copies the entries into a new dictionary, so adding or removing keys here leaves
            // oldTable unchanged, though the parameter lists stay shared; a null oldTable throws.
            this.CurrentToolTypes=new Dictionary<string,IList<ToolParameter>>(oldTable);
            this.UpgradePaths= new List<KeyValuePair<IList<ToolParameter>,IList<ToolParameter>>>();
        }

        public IList<KeyValuePair<IList<ToolParameter>,IList<ToolParameter>>> UpgradePaths { get; set; }
        public IDictionary<string,IList<ToolParameter>> CurrentToolTypes { get; set; }

    }
}

/*
 * Holds parameter lists for each tool type in a Hashtable of ArrayLists keyed by tool name, so the
 * data serializes with non-generic collections. Encode fills the table, and Decode copies it back
 * into generic lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SettingsData.Toolpathing.SaveFileTypes
{
    [Serializable]
    public class ToolTypesSaveFormat_1_4_0 : IToolTypesSaveFormat
    {
         private Hashtable table;
        public void Encode(IDictionary<string, IList<ToolParameter>> dataTable)
        {
            // Each call replaces the previous table rather than merging into it.
            table = new Hashtable();
            foreach (KeyValuePair<string, IList<ToolParameter>> element in dataTable)
            {
                ArrayList list = new ArrayList();
                foreach (ToolParameter param in element.Value)
                    list.Add(param);
                table.Add(element.Key, list);
            }
        }

        /// <summary>
        /// This method assumes the dataTable doesn't have any entries.
        /// </summary>
        public void Decode(IDictionary<string, IList<ToolParameter>> dataTable)
        {
            // table must already be set by Encode or by deserialization. Adding a name that is
            // already present in dataTable fails for a standard Dictionary.
            foreach (DictionaryEntry element in table)
            {
                List<ToolParameter> tool = new List<ToolParameter>();
                foreach (ToolParameter param in element.Value as ArrayList)
                    tool.Add(param);
                dataTable.Add(element.Key as string, tool);
            }
        }

    }
}

/*
 * Serializes a ToolTypes object as a Hashtable of parameter lists plus two index-aligned
 * ArrayLists of upgrade paths, where entry i of fromList pairs with entry i of toList. Decode
 * rebuilds the tool table first. It restores upgrade paths only when both lists are present, equal
 * in length and hold nothing but ArrayLists of ToolParameter.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing.SaveFileTypes
{
    [Serializable]
    public class ToolTypesSaveFormat_1_6_5 : IToolTypesSaveFormat
    {
        private Hashtable table;
        /// <summary>
        /// OptionalField lets files written without these lists still load, leaving the lists null.
        /// </summary>
        [OptionalField]
        private ArrayList fromList;
        [OptionalField]
        private ArrayList toList;
        public void Encode(ToolTypes toolTypes)
        {
            table = new Hashtable();
            foreach (KeyValuePair<string, IList<ToolParameter>> element in toolTypes.CurrentToolTypes)
            {
                ArrayList list = new ArrayList();
                foreach (ToolParameter param in element.Value)
                    list.Add(param);
                table.Add(element.Key, list);
            }
            fromList = new ArrayList();
            toList = new ArrayList();

            foreach (KeyValuePair<IList<ToolParameter>, IList<ToolParameter>> upgrade in toolTypes.UpgradePaths)
            {
                // The cast assumes each upgrade list also implements non-generic ICollection, as
                // List<T> does; otherwise it throws InvalidCastException.
                ArrayList from = new ArrayList((ICollection)upgrade.Key);
                ArrayList to = new ArrayList((ICollection)upgrade.Value);
                fromList.Add(from);
                toList.Add(to);
            }
        }

        public ToolTypes Decode()
        {
            Dictionary<string, IList<ToolParameter>> dataTable = new Dictionary<string, IList<ToolParameter>>();
            foreach (DictionaryEntry element in table)
            {
                List<ToolParameter> tool = new List<ToolParameter>();
                foreach (ToolParameter param in element.Value as ArrayList)
                    tool.Add(param);
                dataTable.Add(element.Key as string,tool);
            }

            ToolTypes toolTypes = new ToolTypes(dataTable);
            // Missing lists, or lists of different lengths, skip upgrade paths silently, and the
            // tool table is still returned.
            if (fromList != null && toList != null && fromList.Count == toList.Count)
            {
                //Simple Integrity check. All entries need to be ToolParameters!
                foreach (object obj in fromList)
                {
                    ArrayList subList = obj as ArrayList;
                    // One bad element discards every upgrade path, not just the faulty pair,
                    // because the method returns before any path is added.
                    if (subList == null)
                        return toolTypes;
                    foreach (object sobj in subList)
                    {
                        if (!(sobj is ToolParameter))
                            return toolTypes;
                    }
                }
                 foreach (object obj in toList)
                {
                    ArrayList subList = obj as ArrayList;
                    if (subList == null)
                        return toolTypes;
                    foreach (object sobj in subList)
                    {
                        if (!(sobj is ToolParameter))
                            return toolTypes;
                    }
                }

                // Paths are added only after both lists pass the check, so a partial set is never
                // produced.
                for (int i = 0; i < fromList.Count; ++i)
                {
                    List<ToolParameter> from = new List<ToolParameter>();  
                    foreach (ToolParameter param in fromList[i] as ArrayList)
                        from.Add(param);
                    List<ToolParameter> to = new List<ToolParameter>();
                    foreach (ToolParameter param in toList[i] as ArrayList)
                        to.Add(param);
                    toolTypes.UpgradePaths.Add(new KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>(from,to));

                }
            }
            return toolTypes;
        }

    }
}

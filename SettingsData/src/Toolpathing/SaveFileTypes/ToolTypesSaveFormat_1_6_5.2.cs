/*
 * Converts a ToolTypes object to and from a serializable form for the 1.6.5 .ToolTypes file
 * format, built only from Hashtable and ArrayList. The constructor calls Encode, which copies each
 * named parameter list into the table. Encode also splits each upgrade path into two parallel
 * lists, so that entry i of fromList and entry i of toList together form one path. Decode rebuilds
 * the name-to-list dictionary first. It then restores upgrade paths only when both lists pass its
 * checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using AI.DataClasses;
using AI.Misc;
using AI.Persistence.Interfaces;

namespace SettingsData.Toolpathing.SaveFileTypes
{
    /// <summary>
    /// Defines a .ToolTypes file format for version 1.6.5.
    /// </summary>
    [Serializable]
    public class ToolTypesSaveFormat_1_6_5 : IToolTypesSaveFormat
    {
        /// <summary>
        /// The Hashtable to deserialize.
        /// </summary>
        private Hashtable table;

        /// <summary>
        /// OptionalField lets streams that lack these two fields still deserialize; the fields are
        /// then null and Decode restores no upgrade paths.
        /// </summary>
        [OptionalField]
        private ArrayList fromList;

        [OptionalField]
        private ArrayList toList;

        public void Encode(ToolTypes toolTypes)
        {
            this.table = new Hashtable();
            foreach (KeyValuePair<string, IList<ToolParameter>> keyValuePair in toolTypes.CurrentToolTypes)
            {
                ArrayList arrayList = new ArrayList();
                foreach (ToolParameter item in keyValuePair.Value)
                {
                    arrayList.Add(item);
                }
                this.table.Add(keyValuePair.Key, arrayList);
            }
            this.fromList = new ArrayList();
            this.toList = new ArrayList();
            foreach (KeyValuePair<IList<ToolParameter>, IList<ToolParameter>> keyValuePair2 in toolTypes.UpgradePaths)
            {
                // The cast requires each path's list to also implement the non-generic
                // ICollection, as List<T> does; otherwise it throws InvalidCastException.
                ArrayList arrayList2 = new ArrayList((ICollection)keyValuePair2.Key);
                ArrayList arrayList3 = new ArrayList((ICollection)keyValuePair2.Value);
                this.fromList.Add(arrayList2);
                this.toList.Add(arrayList3);
            }
        }

        public ToolTypes Decode()
        {
            Dictionary<string, IList<ToolParameter>> dictionary = new Dictionary<string, IList<ToolParameter>>();
            foreach (DictionaryEntry dictionaryEntry in this.table)
            {
                List<ToolParameter> list = new List<ToolParameter>();
                foreach (object obj in ((ArrayList)dictionaryEntry.Value))
                {
                    list.Add((ToolParameter)obj);
                }
                dictionary.Add((string)dictionaryEntry.Key, list);
            }
            ToolTypes toolTypes = new ToolTypes(dictionary);
            // Any failed check drops all upgrade paths rather than some. For example, a fromList
            // of 3 entries with a toList of 2 leaves toolTypes with only what its constructor set
            // up.
            if (this.fromList != null && this.toList != null && this.fromList.Count == this.toList.Count
                && IsParameterListCollection(this.fromList) && IsParameterListCollection(this.toList))
            {
                for (int i = 0; i < this.fromList.Count; i++)
                {
                    List<ToolParameter> list2 = new List<ToolParameter>();
                    // The foreach casts each element to ToolParameter, which the
                    // IsParameterListCollection check above has already confirmed.
                    foreach (ToolParameter item in (ArrayList)this.fromList[i])
                    {
                        list2.Add(item);
                    }
                    List<ToolParameter> list3 = new List<ToolParameter>();
                    foreach (ToolParameter item2 in (ArrayList)this.toList[i])
                    {
                        list3.Add(item2);
                    }
                    toolTypes.UpgradePaths.Add(new KeyValuePair<IList<ToolParameter>, IList<ToolParameter>>(list2, list3));
                }
            }
            return toolTypes;
        }

        /// <summary>
        /// Returns false on the first element that is not an ArrayList, or on the first item that
        /// is not a ToolParameter; a null item also fails. An empty collection returns true.
        /// </summary>
        private static bool IsParameterListCollection(ArrayList lists)
        {
            foreach (object o in lists)
            {
                ArrayList arrayList = o as ArrayList;
                if (arrayList == null)
                {
                    return false;
                }
                foreach (object obj in arrayList)
                {
                    if (!(obj is ToolParameter))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public ToolTypesSaveFormat_1_6_5(ToolTypes toolTypes)
        {
            this.Encode(toolTypes);
        }
    }
}

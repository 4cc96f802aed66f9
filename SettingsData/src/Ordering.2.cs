using System.Linq;

namespace SettingsData
{
    /// <summary>
    /// Static wrapper over the application settings; every getter and setter reads or writes
    /// Properties.Settings.Default directly, and nothing here saves the settings.
    /// </summary>
    public static class Ordering
    {
        /// <summary>
        /// Get/Sets whether certain objects should be output before others, or be output in drawn order
        /// </summary>
        public static bool OverrideCutOrder
        {
            get => Properties.Settings.Default.OverrideCutOrder;
            set => Properties.Settings.Default.OverrideCutOrder = value;
        }


        /// <summary>
        /// Gets/Sets whether only certain layers should be outputted or all should be used.
        /// </summary>
        public static bool OutputSpecificLayers
        {
            get => Properties.Settings.Default.OutputSpecificLayers;
            set => Properties.Settings.Default.OutputSpecificLayers = value;
        }


        /// <summary>
        /// Get/Sets the list of all layers that should be output in tool pathing.
        /// </summary>
        public static System.Collections.Generic.List<string> OutputLayerList
        {
            // Returns a fresh copy each call, so editing the returned list does not change the
            // settings; assign it back to store changes. A null setting gives an empty list.
            get
            {
                System.Collections.Generic.List<string> tl = new System.Collections.Generic.List<string>();
                if (Properties.Settings.Default.OutputLayerList != null)
                {
                    foreach (string str in Properties.Settings.Default.OutputLayerList)
                    {
                        tl.Add(str);
                    }
                }
                return tl;
            }
            // A null value throws while enumerating; an empty list stores an empty collection, not
            // null.
            set
            {
                System.Collections.Specialized.StringCollection tsc = new System.Collections.Specialized.StringCollection();
                foreach (string str in value)
                {
                    tsc.Add(str);
                }
                Properties.Settings.Default.OutputLayerList = tsc;
            }
        }


        /// <summary>
        /// Returns a list of all OutputOrderingEnum types in an order wherein the Preferences are ordered consistently and all enum types are represented in the list.
        /// </summary>
        public static OutputOrderingEnum[] OuputOrderingPreferences
        {
            // Saved entries come first in saved order, then every enum value not yet named, in
            // declaration order, so each value appears exactly once.
            get
            {
                //get all ouput ordering types
                CaldaRen.OrderedDictionary<OutputOrderingEnum, string> toList = new CaldaRen.OrderedDictionary<OutputOrderingEnum, string>();
                foreach (OutputOrderingEnum oo in System.Enum.GetValues(typeof(OutputOrderingEnum)))
                {
                    string td = oo.ToString();
                    // The description replaces the enum name and is used below to match saved
                    // entries that are not enum names.
                    foreach (object oa in typeof(OutputOrderingEnum).GetField(td).GetCustomAttributes(false))
                    {
                        if (oa is System.ComponentModel.DescriptionAttribute da)
                        {
                            td = da.Description;
                        }
                    }
                    toList.Add(oo, td);
                }

                //remove preferenced members
                if (Properties.Settings.Default.CutOrderPreference != null)
                {
                    System.Collections.Generic.List<OutputOrderingEnum> ret = new System.Collections.Generic.List<OutputOrderingEnum>();
                    foreach (string tstr in Properties.Settings.Default.CutOrderPreference)
                    {
                        try
                        {
                            // Enum.Parse also accepts numeric strings, so "1" resolves to
                            // ToolNumber; a saved name repeated twice is added twice.
                            OutputOrderingEnum toppl = (OutputOrderingEnum)System.Enum.Parse(typeof(OutputOrderingEnum), tstr);
                            toList.Remove(toppl);
                            ret.Add(toppl);
                        }
                        catch (System.ArgumentNullException)
                        {
                        }
                        catch (System.ArgumentException)
                        {
                            // An entry that is not an enum name is matched against the
                            // descriptions, e.g. "Shape Order" resolves to ShapeNumber; entries
                            // matching neither are dropped.
                            foreach (System.Collections.Generic.KeyValuePair<OutputOrderingEnum, string> tkvp in toList)
                            {
                                if (tkvp.Value == tstr)
                                {
                                    toList.Remove(tkvp.Key);
                                    ret.Add(tkvp.Key);
                                    break;
                                }
                            }
                        }
                    }
                    //add remaining keys and default valued items
                    ret.AddRange(toList.Keys);
                    return ret.ToArray();
                }
                else
                {
                    return toList.Keys.ToArray();
                }
            }
            // Stores enum names, which the getter reads back through the Enum.Parse branch.
            set
            {
                System.Collections.Specialized.StringCollection tsc = new System.Collections.Specialized.StringCollection();
                foreach (OutputOrderingEnum tstr in value)
                {
                    tsc.Add(tstr.ToString());
                }
                Properties.Settings.Default.CutOrderPreference = tsc;
            }
        }


        /// <summary>
        /// Returns a list of all OutputOrderingEnum types in an order wherein the Preferences are ordered consistently and all enum types are represented in the list.
        /// This uses Description attributes instead of the string of the enumeration name
        /// </summary>
        public static string[] OuputOrderingPreferenceDescriptions
        {
            // Same merge as OuputOrderingPreferences, but returns descriptions, e.g. "Cut
            // Ordering" instead of CutOrder.
            get
            {
                //get all ouput ordering types
                CaldaRen.OrderedDictionary<OutputOrderingEnum, string> toList = new CaldaRen.OrderedDictionary<OutputOrderingEnum, string>();
                foreach (OutputOrderingEnum oo in System.Enum.GetValues(typeof(OutputOrderingEnum)))
                {
                    string td = oo.ToString();
                    foreach (object oa in typeof(OutputOrderingEnum).GetField(td).GetCustomAttributes(false))
                    {
                        if (oa is System.ComponentModel.DescriptionAttribute da)
                        {
                            td = da.Description;
                        }
                    }
                    toList.Add(oo, td);
                }

                //remove preferenced members
                if (Properties.Settings.Default.CutOrderPreference != null)
                {
                    System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>();
                    foreach (string tstr in Properties.Settings.Default.CutOrderPreference)
                    {
                        try
                        {
                            OutputOrderingEnum toppl = (OutputOrderingEnum)System.Enum.Parse(typeof(OutputOrderingEnum), tstr);
                            // A repeated saved name is skipped because its key was already
                            // removed.
                            if (toList.Keys.Contains(toppl))
                            {
                                ret.Add(toList[toppl]);
                                toList.Remove(toppl);
                            }
                        }
                        catch (System.ArgumentNullException)
                        {
                        }
                        catch (System.ArgumentException)
                        {
                            foreach (System.Collections.Generic.KeyValuePair<OutputOrderingEnum, string> tkvp in toList)
                            {
                                if (tkvp.Value == tstr)
                                {
                                    ret.Add(tkvp.Value);
                                    toList.Remove(tkvp.Key);
                                    break;
                                }
                            }
                        }
                    }
                    //add remaining keys and default valued items
                    ret.AddRange(toList.Values);
                    return ret.ToArray();
                }
                else
                {
                    return toList.Values.ToArray();
                }
            }
            // Stores descriptions, which the getter resolves through the description-matching
            // branch.
            set
            {
                System.Collections.Specialized.StringCollection tsc = new System.Collections.Specialized.StringCollection();
                foreach (string tstr in value)
                {
                    tsc.Add(tstr);
                }
                Properties.Settings.Default.CutOrderPreference = tsc;
            }
        }


        /// <summary>
        /// Returns a list of all ToolChanger DisplayNumber types in an order wherein the Preferences are ordered consistently and all tool numbers are represented in the list.
        /// </summary>
        public static int[] ToolNumberOrdering
        {
            // Saved tool numbers come first in saved order, then any remaining tool changer
            // numbers in ascending order, e.g. saved "5","2" with tools 1,2,5,7 gives 5,2,1,7.
            get
            {
                //get all ToolChanger types
                System.Collections.Generic.IDictionary<int, Toolpathing.ToolChangerType> toList = Toolpathing.ToolChangerType.GetToolChanger();

                //create and populated an ordered list based on the Settings file
                System.Collections.Generic.List<int> ret = new System.Collections.Generic.List<int>();
                if (Properties.Settings.Default.ToolOrdering != null)
                {
                    foreach (string i in Properties.Settings.Default.ToolOrdering)
                    {
                        try
                        {
                            int j = int.Parse(i);
                            // Numbers with no current tool changer are dropped, and a repeated
                            // number is kept once because it is removed after its first use.
                            if (toList.ContainsKey(j))
                            {
                                ret.Add(j);
                                toList.Remove(j);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Only unparsable, null or out-of-range entries are skipped; any other
                            // failure propagates.
                            switch (ex)
                            {
                                //Ignore and continue execution past
                                case System.ArgumentNullException _:
                                case System.FormatException _:
                                case System.OverflowException _:
                                    break;
                                default:
                                    throw;
                            }
                        }
                    }
                }
                //create an ordered list of all the remaining tool numbers
                System.Collections.Generic.List<int> names = new System.Collections.Generic.List<int>(toList.Keys);
                names.Sort();

                //Combine both lists and convert back to an array
                ret.AddRange(names);
                return ret.ToArray();
            }
            set
            {
                System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
                foreach (int i in value)
                {
                    sc.Add(i.ToString());
                }
                Properties.Settings.Default.ToolOrdering = sc;
            }
        }


        /// <summary>
        /// Returns and sets an ordered list of Tool Changer numbers with an added suffix for the tool descriptions. The descriptions are ignored when setting.
        /// Returns an array of strings that represents a list of all possible tool changer numbers in an order that
        /// can be modified by the user and saved.
        /// </summary>
        public static string[] ToolNumberOrderingDescriptions
        {
            get
            {
                System.Collections.Generic.List<string> ret = new System.Collections.Generic.List<string>();
                System.Collections.Generic.IDictionary<int, Toolpathing.ToolChangerType> tc = Toolpathing.ToolChangerType.GetToolChanger();
                foreach (int i in ToolNumberOrdering)
                {
                    // Builds entries such as "3: " followed by the tool name; the setter relies on
                    // the colon to recover the number.
                    ret.Add(i + ": " + tc[i].ToolName);
                }
                return ret.ToArray();
            }
            set
            {
                System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
                foreach (string i in value)
                {
                    // Keeps the text before the first colon as the tool number; a string without a
                    // colon makes IndexOf return -1 and Substring throw.
                    sc.Add(i.Substring(0, i.IndexOf(':')));
                }
                Properties.Settings.Default.ToolOrdering = sc;
            }
        }
    }
}

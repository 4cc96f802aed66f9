/*
 * Models one tool changer position: a fixed tool number, a tool name whose changes listeners can
 * veto, and an optional private copy of ToolDefaults whose tool-number parameter is forced to
 * match the position. Static members keep a process-wide cache of the changer dictionary. The
 * cache is loaded lazily from ToolChanger.soap and replaced on save. Callers get a new dictionary
 * each time, so adding or removing entries does not reach the cache until SaveToolChanger, though
 * the ToolChangerType objects inside are shared. EnactChange routes a change request to the add,
 * remove or replace helpers, which edit a dictionary the caller supplies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.ComponentModel;

using SettingsData.Toolpathing.SaveFileTypes;

using CaldaRen.DelegateTypes;

namespace SettingsData.Toolpathing {
    [Serializable]
    public class ToolChangerType {
        private string toolName;
        private int toolNumber;
        private ToolDefaults toolDefaults = null;

        [Browsable(false)]
        public ToolDefaults ToolDefaults {
            get { return toolDefaults; }
            // Stores the value, then writes toolNumber into both NormalDefaults and
            // PrepiercingDefaults at the first parameter named like ToolParameter.ToolNumber. This
            // mutates the object passed in. If no such parameter exists, nothing is written.
            set {
                toolDefaults = value;
                if (toolDefaults != null) {
                    for (int i = 0; i < toolDefaults.Parameters.Count; i++) {
                        if (toolDefaults.Parameters[i].Name == ToolParameter.ToolNumber.Name) {
                            toolDefaults.NormalDefaults[i] = toolNumber;
                            toolDefaults.PrepiercingDefaults[i] = toolNumber;
                            break;
                        }
                    }
                }
            }
        }

        [TypeConverter(typeof(ToolChangerTypeToolNameTypeConverter))]
        [DisplayName("Tool Name")]
        public string ToolName {
            get { return toolName; }
            set {
                // OnToolNameChanging returns the Cancel flag. If any handler sets it, the name
                // stays as it was and ToolNameChanged is not raised.
                if (!OnToolNameChanging(value)) {
                    toolName = value;
                    OnToolNameChanged();
                }
            }
        }

        /// <summary>
        /// There is no setter, so the number is fixed by the constructors; for tools built through
        /// AddToolToChanger it equals the position ID.
        /// </summary>
        [DisplayName("Tool Number")]
        public int ToolNumber {
            get { return toolNumber; }
        }

        #region Events
        /// <summary>
        /// The handler fields are not serialized, so they are null after deserialization; the raise
        /// methods check for null before invoking.
        /// </summary>
        [field: NonSerialized]
        private EventHandler<ValueChangingEventArgs<string>> toolNameChanging;
        [Browsable(false)]
        public event EventHandler<ValueChangingEventArgs<string>> ToolNameChanging {
            add {
                toolNameChanging += value;
            }
            remove {
                toolNameChanging -= value;
            }
        }

        [field: NonSerialized]
        private EventHandler toolNameChanged;
        [Browsable(false)]
        public event EventHandler ToolNameChanged {
            add {
                toolNameChanged += value;
            }
            remove {
                toolNameChanged -= value;
            }
        }

        private bool OnToolNameChanging(string newName) {
            ValueChangingEventArgs<string> e = new ValueChangingEventArgs<string>();
            e.Value = newName;
            if (toolNameChanging != null) {
                toolNameChanging(this, e);
            }
            return e.Cancel;
        }

        private void OnToolNameChanged() {
            if (toolNameChanged != null) {
                toolNameChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// Tools are equal when number, name and defaults match; two null defaults count as equal,
        /// otherwise the comparison goes to ToolDefaults.Equals.
        /// </summary>
        public override bool Equals(object obj) {
            ToolChangerType other = obj as ToolChangerType;
            if ((other != null) && (toolNumber == other.toolNumber) && (toolName == other.toolName)) {
                if (toolDefaults != null) {
                    return (toolDefaults.Equals(other.toolDefaults));
                }
                return (other.toolDefaults == null);
            }
            return false;
        }

        /// <summary>
        /// Wraps the three fields that Equals compares in nested KeyValuePair structs and hashes
        /// the result.
        /// </summary>
        public override int GetHashCode() {
            return new KeyValuePair<int, KeyValuePair<string, ToolDefaults>>(
                toolNumber, new KeyValuePair<string, ToolDefaults>(toolName, toolDefaults)).GetHashCode();
        }

        public ToolChangerType(int toolNumber, string currentName, ToolDefaults defaults) {
            // toolNumber is assigned before ToolDefaults so that the setter writes the correct
            // number into the defaults. The defaults are copied, so that write and any later edits
            // never reach the caller's object.
            this.toolNumber = toolNumber;
            toolName = currentName;
            if (defaults != null) {
                this.ToolDefaults = new ToolDefaults(defaults);
            }
        }

        public ToolChangerType(ToolChangerType other) {
            toolNumber = other.toolNumber;
            toolName = other.toolName;
            if (other.ToolDefaults != null) {
                this.ToolDefaults = new ToolDefaults(other.ToolDefaults);
            }
        }

        /// <summary>
        /// Null until the first load or save. Afterwards every caller in the process shares it.
        /// </summary>
        private static IDictionary<int, ToolChangerType> currentToolChanger = null;
        public static IDictionary<int, ToolChangerType> GetToolChanger() {
            // If the load fails with any of the listed exceptions, an empty dictionary is cached,
            // so the file is not read again until a save replaces the cache.
            if (currentToolChanger == null) {
                try {
                    currentToolChanger =
 ToolChangerSaveFormat_1_4_1.DeSerialize(Globals.GetFullPath(@"ToolChanger.soap")).ToolChanger;
                } catch (XmlException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                } catch (ArgumentException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                } catch (SecurityException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                } catch (IOException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                } catch (SerializationException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                } catch (InvalidCastException) {
                    currentToolChanger = new Dictionary<int, ToolChangerType>();
                }
            }
            return new Dictionary<int, ToolChangerType>(currentToolChanger);
        }

        public static void SaveToolChanger(IDictionary<int, ToolChangerType> toolChanger) {
            if (toolChanger == null) {
                throw new ArgumentNullException("toolChanger");
            }
            // Iterates over a snapshot of the keys, because removing while enumerating Keys
            // directly would invalidate the enumerator. Entries with a null tool or null defaults
            // are removed from the caller's dictionary as well as from the saved data.
            foreach (int i in new List<int>(toolChanger.Keys)) {
                if ((toolChanger[i] == null) || (toolChanger[i].ToolDefaults == null)) {
                    toolChanger.Remove(i);
                }
            }
            currentToolChanger = new Dictionary<int, ToolChangerType>(toolChanger);
            SaveToolChanger(toolChanger, Globals.GetFullPath(@"ToolChanger.soap"));
        }

        /// <summary>
        /// The listed write failures are swallowed. The cache set by the overload above then holds
        /// data that the file does not.
        /// </summary>
        public static void SaveToolChanger(IDictionary<int, ToolChangerType> toolChanger, string path) {
            try {
                ToolChangerSaveFormat_1_4_1.Serialize(toolChanger, path);
            } catch (ArgumentException) {
            } catch (SecurityException) {
            } catch (IOException) {
            } catch (SerializationException) {
            } catch (InvalidCastException) {
            }
        }

        public static void EnactChange(IDictionary<int, ToolChangerType> toolChanger, ToolChangerChangeRequest cr) {
            if (cr == null) {
                throw new ArgumentNullException("cr");
            }
            // ToolChangerChangeType.None and any unlisted value throw ArgumentException.
            switch (cr.Type) {
                case ToolChangerChangeType.Add:
                    AddToolToChanger(toolChanger, cr.PositionID, cr.ToolName, cr.ToolDefaults);
                    break;
                case ToolChangerChangeType.Remove:
                    RemoveToolFromChanger(toolChanger, cr.PositionID);
                    break;
                case ToolChangerChangeType.Replace:
                    ReplaceToolInChanger(toolChanger, cr.PositionID, cr.ToolName, cr.ToolDefaults);
                    break;
                case ToolChangerChangeType.None:
                default:
                    throw new ArgumentException("Invalid Request Type", "cr");
            }
        }

        public static void ReplaceToolInChanger(
 IDictionary<int, ToolChangerType> toolChanger, int positionID, string toolName, ToolDefaults toolDefaults) {
            // Replacing an empty position does nothing. Otherwise the tool is removed and
            // re-added, which builds a new ToolChangerType with its own defaults copy.
            if (!toolChanger.ContainsKey(positionID)) {
                return;
            }
            RemoveToolFromChanger(toolChanger, positionID);
            AddToolToChanger(toolChanger, positionID, toolName, toolDefaults);
        }

        public static void RemoveToolFromChanger(IDictionary<int, ToolChangerType> toolChanger, int positionID) {
            if (toolChanger.ContainsKey(positionID)) {
                toolChanger.Remove(positionID);
            }
        }

        public static void AddToolToChanger(
 IDictionary<int, ToolChangerType> toolChanger, int positionID, string toolName, ToolDefaults toolDefaults) {
            // Adding to an occupied position throws; a request that needs to overwrite should use
            // Replace.
            if (toolChanger.ContainsKey(positionID)) {
                throw new ArgumentException("Position already taken", "positionID");
            }
            toolChanger.Add(positionID, new ToolChangerType(positionID, toolName, toolDefaults));
        }



    }
}

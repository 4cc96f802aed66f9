/*
 * Holds a tool's default settings as three parallel lists with the same indexing: parameter
 * descriptions, normal-mode default values, and pre-piercing default values, which are null where
 * a parameter is not a pre-piercing option. The constructors build or copy these lists, and
 * ISerializable writes them and reads them back. TryAssign validates and writes a single value,
 * and ConvertTo carries values onto a new parameter set by matching names.
 * GenerateToolDefaultsProxy exposes the values as properties of a generated type whose change
 * events write back into the lists. The static GetDefaults and SaveDefaults keep a process-wide,
 * name-keyed cache backed by ToolDefaults.soap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Xml;

using SettingsData.Toolpathing.SaveFileTypes;


namespace SettingsData.Toolpathing {
    [Serializable]
    public class ToolDefaults : ISerializable {
        private string _name = null;
        public string Name {
            get {
                // The name is computed lazily from the normal value of the tool-name parameter.
                // There is no break, so the last match wins. It stays null when no such parameter
                // exists, and TryAssign clears it when the tool name changes.
                if (_name == null) {
                    for (int i = 0; i < _parameters.Count; i++) {
                        if (_parameters[i].Name == ToolParameter.ToolName.Name) {
                            _name = (string)_normalDefaults[i];
                        }
                    }
                }
                return _name;
            }
        }

        private IList<ToolParameter> _parameters = new List<ToolParameter>();
        public IList<ToolParameter> Parameters {
            get { return _parameters; }
            set { _parameters = value; }
        }

        private IList<object> _normalDefaults = new List<object>();
        public IList<object> NormalDefaults {
            get { return _normalDefaults; }
            set { _normalDefaults = value; }
        }

        private IList<object> _prepiercingDefaults = new List<object>();
        public IList<object> PrepiercingDefaults {
            get { return _prepiercingDefaults; }
            set { _prepiercingDefaults = value; }
        }

        /// <summary>
        /// Each parameter adds a copy of itself and one entry to each values list, which keeps all
        /// three lists the same length. For example, with name "A" and parameters [Tool Name, X
        /// (floating point, not a pre-piercing option)], normal becomes ["A", X.DefaultD] and
        /// pre-piercing becomes ["A", null].
        /// </summary>
        public ToolDefaults(string name, IEnumerable<ToolParameter> parameters) {
            _name = name;
            bool hasName = false;
            object toAdd;
            foreach (ToolParameter param in parameters) {
                _parameters.Add(new ToolParameter(param));
                // The tool-name parameter always gets the given name in both lists, whatever its
                // IsPrepiercingOption flag.
                if (param.Name == ToolParameter.ToolName.Name) {
                    hasName = true;
                    _normalDefaults.Add(name);
                    _prepiercingDefaults.Add(name);
                } else {
                    switch (param.ParameterType) {
                        case ParameterTypes.Boolean:
                            toAdd = param.DefaultB;
                            break;
                        case ParameterTypes.FloatingPoint:
                            toAdd = param.DefaultD;
                            break;
                        case ParameterTypes.Integer:
                            toAdd = param.DefaultI;
                            break;
                        case ParameterTypes.None:
                            toAdd = "";
                            break;
                        case ParameterTypes.Text:
                            toAdd = param.DefaultS;
                            break;
                        default:
                            throw new InvalidOperationException("Should never reach this location");
                    }
                    _normalDefaults.Add(toAdd);
                    if (param.IsPrepiercingOption) {
                        _prepiercingDefaults.Add(toAdd);
                    } else {
                        _prepiercingDefaults.Add(null);
                    }
                }
            }

            // The check runs after the loop, so the lists are fully built before the exception is
            // thrown.
            if (!hasName) {
                throw new InvalidOperationException("Tool does not have a \"Tool Name\" field");
            }
        }

        /// <summary>
        /// Parameters are copied through the ToolParameter copy constructor, while the values are
        /// copied as references. _name is not copied; Name recomputes it from the copied values.
        /// </summary>
        public ToolDefaults(ToolDefaults other) {
            if (other == null) {
                throw new ArgumentNullException("other");
            }
            foreach (ToolParameter param in other.Parameters) {
                Parameters.Add(new ToolParameter(param));
            }
            foreach (object obj in other.NormalDefaults) {
                NormalDefaults.Add(obj);
            }
            foreach (object obj in other.PrepiercingDefaults) {
                PrepiercingDefaults.Add(obj);
            }
        }

        #region ISerializable Members

        /// <summary>
        /// The three keys written here must match the ones the protected constructor reads back.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            ArrayList params2 = new ArrayList();
            foreach (ToolParameter param in _parameters) {
                params2.Add(param);
            }
            info.AddValue("parameters", params2);

            params2 = new ArrayList();
            foreach (object normal in _normalDefaults) {
                params2.Add(normal);
            }
            info.AddValue("normalDefaults", params2);

            params2 = new ArrayList();
            foreach (object pre in _prepiercingDefaults) {
                params2.Add(pre);
            }
            info.AddValue("prepiercingDefaults", params2);
        }

        /// <summary>
        /// Deserialization constructor. It restores the three lists in their saved order and leaves
        /// _name null until Name is first read.
        /// </summary>
        protected ToolDefaults(SerializationInfo info, StreamingContext context) {
            ArrayList loaded = (ArrayList)info.GetValue("parameters", typeof(ArrayList));
            foreach (object o in loaded) {
                _parameters.Add((ToolParameter)o);
            }
            loaded = (ArrayList)info.GetValue("normalDefaults", typeof(ArrayList));
            foreach (object o in loaded) {
                _normalDefaults.Add(o);
            }
            loaded = (ArrayList)info.GetValue("prepiercingDefaults", typeof(ArrayList));
            foreach (object o in loaded) {
                _prepiercingDefaults.Add(o);
            }
        }

        #endregion

        /// <summary>
        /// Builds a property-editing object for td. Each parameter that can have a default yields a
        /// "Normal Defaults" entry unless it is PrepiercingOnly. It also yields a "Pre-Piercing
        /// Defaults" entry if it is a pre-piercing option; that entry's name is prefixed with a
        /// backtick so both can exist as separate properties. The mapping lists record each entry's
        /// index in td. For example, parameters [A (no default), B (both kinds)] give normal [B]
        /// mapped to [1] and pre-piercing [`B] mapped to [1].
        /// </summary>
        public static object GenerateToolDefaultsProxy(ToolDefaults td) {
            List<ToolParameter> normalDefaultParameters = new List<ToolParameter>();
            List<ToolParameter> prepiercingDefaultParameters = new List<ToolParameter>();
            List<int> normalToDefaultsMapping = new List<int>();
            List<int> prepiercingToDefaultsMapping = new List<int>();
            int counter = 0;
            foreach (ToolParameter param in td.Parameters) {
                if (param.CanHaveDefault) {
                    if (!param.PrepiercingOnly) {
                        ToolParameter normalDefaultParam = new ToolParameter(param);
                        normalDefaultParam.Category = "Normal Defaults";
                        normalDefaultParam.CategoryNumber = 1;
                        normalDefaultParam.SharedSettingOnly = false;
                        normalDefaultParameters.Add(normalDefaultParam);
                        normalToDefaultsMapping.Add(counter);
                    }
                    if (param.IsPrepiercingOption) {
                        ToolParameter prePiercingParam = new ToolParameter(param);
                        prePiercingParam.Category = "Pre-Piercing Defaults";
                        prePiercingParam.CategoryNumber = 2;
                        if (param.DisplayName != null && param.DisplayName != "") {
                            prePiercingParam.DisplayName = param.DisplayName;
                        } else {
                            prePiercingParam.DisplayName = prePiercingParam.Name;
                        }
                        prePiercingParam.Name = "`" + prePiercingParam.Name;
                        prePiercingParam.SharedSettingOnly = false;
                        prepiercingDefaultParameters.Add(prePiercingParam);
                        prepiercingToDefaultsMapping.Add(counter);
                    }
                }
                // The counter advances for every parameter, including skipped ones, so it stays
                // aligned with td's lists.
                counter++;
            }
            List<ToolParameter> allDefaultParameters = new List<ToolParameter>(normalDefaultParameters);
            allDefaultParameters.AddRange(prepiercingDefaultParameters);
            // The reflection lookups below require the generated type to have a settable property
            // named after each entry and an event named after it plus "Changed".
            Type proxyType =
                ToolTypeBuilder.GenerateToolType(
                allDefaultParameters,
                1);
            object proxyObject = Activator.CreateInstance(proxyType);
            for (int i = 0; i < normalDefaultParameters.Count; i++) {
                int currentIndex = normalToDefaultsMapping[i];
                object value = td.NormalDefaults[currentIndex];
                // Null values are not pushed into the proxy, so those properties keep whatever
                // value the generated type starts with.
                if (value != null) {
                    System.Reflection.MethodInfo setMethod = proxyType.GetProperty(normalDefaultParameters[i].Name).GetSetMethod();
                    setMethod.Invoke(proxyObject, new object[] { value });
                }
                System.Reflection.EventInfo eventInfo = proxyType.GetEvent(normalDefaultParameters[i].Name + "Changed");
                object tempVar = proxyObject;
                // currentIndex is declared inside the loop, so each handler captures its own
                // index. When the proxy property changes, its current value replaces td's entry at
                // that index.
                EventHandler tempVar2 = new EventHandler(delegate {
                    object o2 = proxyType.GetProperty(td.Parameters[currentIndex].Name).GetGetMethod().
Invoke(proxyObject, new object[] {});
                    td.NormalDefaults.RemoveAt(currentIndex);
                    td.NormalDefaults.Insert(currentIndex, o2);
                });
                eventInfo.AddEventHandler(tempVar, tempVar2);
            }
            for (int i = 0; i < prepiercingDefaultParameters.Count; i++) {
                int currentIndex = prepiercingToDefaultsMapping[i];
                string prePiercingName = prepiercingDefaultParameters[i].Name;
                object value = td.PrepiercingDefaults[currentIndex];
                if (value != null) {
                    System.Reflection.MethodInfo setMethod = proxyType.GetProperty(prePiercingName).GetSetMethod();
                    setMethod.Invoke(proxyObject, new object[] { value });
                }
                System.Reflection.EventInfo eventInfo = proxyType.GetEvent(prePiercingName + "Changed");
                object tempVar = proxyObject;
                // The pre-piercing handler reads the backtick-prefixed property, which is what
                // keeps it separate from the normal property of the same parameter.
                EventHandler tempVar2 = new EventHandler(delegate {
                    object o2 = proxyType.GetProperty(prePiercingName).GetGetMethod().Invoke(proxyObject, new object[] {});
                    td.PrepiercingDefaults.RemoveAt(currentIndex);
                    td.PrepiercingDefaults.Insert(currentIndex, o2);
                });
                eventInfo.AddEventHandler(tempVar, tempVar2);
            }
            return proxyObject;
        }

        private static IDictionary<string, ToolDefaults> currentDefaults = null;
        /// <summary>
        /// A failed load leaves the cache null, so the next call tries the file again. Exceptions
        /// other than the four listed propagate to the caller.
        /// </summary>
        public static IDictionary<string, ToolDefaults> GetDefaults() {
            if (currentDefaults != null) {
                return new Dictionary<string, ToolDefaults>(currentDefaults);
            }
            try {
                currentDefaults = ToolDefaultsSaveFormat_1_4_0.DeSerialize(Globals.GetFullPath(@"ToolDefaults.soap")).
Defaults;
                return new Dictionary<string, ToolDefaults>(currentDefaults);
            } catch (FileNotFoundException) {
            } catch (XmlException) {
            } catch (SerializationException) {
            } catch (InvalidCastException) {
            }
            return new Dictionary<string, ToolDefaults>();
        }

        public static void SaveDefaults(IDictionary<string, ToolDefaults> toolDefaults) {
            if (toolDefaults == null) {
                throw new ArgumentNullException("toolDefaults");
            }
            // The cache is updated before the write, so a swallowed IO or serialization failure
            // leaves the cache ahead of the file. It is a copy of the dictionary, so later edits
            // to the caller's dictionary do not reach it; the ToolDefaults entries themselves are
            // shared.
            currentDefaults = new Dictionary<string, ToolDefaults>(toolDefaults);
            try {
                ToolDefaultsSaveFormat_1_4_0.Serialize(toolDefaults, Globals.GetFullPath(@"ToolDefaults.soap"));
            } catch (IOException) {
            } catch (SerializationException) {
            }
        }

        /// <summary>
        /// Finds the first parameter with the given name and accepts the value only if its exact
        /// runtime type matches. A boxed int for a floating-point parameter returns false. Numeric
        /// values must also lie within the inclusive minimum and maximum, and NaN is rejected. Text
        /// and None parameters accept null or a string. An unknown name returns false.
        /// </summary>
        public bool TryAssign(string parameterName, object value) {
            if (parameterName == null) {
                return false;
            }
            if (_parameters == null) {
                return false;
            }
            for (int i = 0; i < _parameters.Count; i++) {
                if (_parameters[i].Name == parameterName) {
                    switch (_parameters[i].ParameterType) {
                        case ParameterTypes.Boolean:
                            if ((value == null) || (value.GetType() != typeof(Boolean))) {
                                return false;
                            }
                            break;
                        case ParameterTypes.FloatingPoint:
                            if ((value == null) || (value.GetType() != typeof(double))) {
                                return false;
                            }
                            double d = (double)value;
                            if ((d < _parameters[i].MinimumD) || (d > _parameters[i].MaximumD) || Double.IsNaN(d)) {
                                return false;
                            }
                            break;
                        case ParameterTypes.Integer:
                            if ((value == null) || (value.GetType() != typeof(Int32))) {
                                return false;
                            }
                            int j = (int)value;
                            if ((j < _parameters[i].MinimumI) || (j > _parameters[i].MaximumI)) {
                                return false;
                            }
                            break;
                        case ParameterTypes.Text:
                        case ParameterTypes.None:
                            if ((value != null) && (value.GetType() != typeof(string))) {
                                return false;
                            }
                            break;
                        default:
                            return false;
                    }
                    _normalDefaults[i] = value;
                    if (_parameters[i].Name == ToolParameter.ToolName.Name) {
                        // Clears the cached name so that the next read of Name picks up the new
                        // tool-name value.
                        _name = null;
                    }
                    // A parameter that is not a pre-piercing option keeps its null pre-piercing
                    // slot.
                    if (_parameters[i].IsPrepiercingOption) {
                        _prepiercingDefaults[i] = value;
                    }
                    return true;
                }
            }
            return false;
        }

        public ToolDefaults ConvertTo(IEnumerable<ToolParameter> parameters) {
            // Starts from the new parameter set's own defaults, then overwrites both values for
            // every parameter whose name exists in both sets. Parameters only in the new set keep
            // their defaults, and parameters only in this object are dropped. IndexOf returns the
            // first match.
            ToolDefaults retValue = new ToolDefaults(_name, parameters);
            for (int i = 0; i < Parameters.Count; i++) {
                int other = retValue.IndexOf(Parameters[i].Name);
                if (other >= 0) {
                    retValue.PrepiercingDefaults.RemoveAt(other);
                    retValue.PrepiercingDefaults.Insert(other, PrepiercingDefaults[i]);
                    retValue.NormalDefaults.RemoveAt(other);
                    retValue.NormalDefaults.Insert(other, NormalDefaults[i]);
                }
            }
            return retValue;
        }

        public int IndexOf(string parameterName) {
            for (int i = 0; i < Parameters.Count; i++) {
                if (Parameters[i].Name == parameterName) {
                    return i;
                }
            }
            return -1;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            ToolDefaults other = obj as ToolDefaults;
            if (other == null) {
                return false;
            }
            if (other.Parameters.Count != Parameters.Count) {
                return false;
            }
            for (int i = 0; i < Parameters.Count; i++) {
                if (!Parameters[i].Equals(other.Parameters[i])) {
                    return false;
                }
                // The normal value is skipped only for parameters that are both a pre-piercing
                // option and pre-piercing only. Pre-piercing values are compared for every
                // pre-piercing option. A null on exactly one side is unequal, and parameter order
                // must match.
                if (!Parameters[i].IsPrepiercingOption || !Parameters[i].PrepiercingOnly) {
                    if ((NormalDefaults[i] == null) ^ (other.NormalDefaults[i] == null)) {
                        return false;
                    }
                    if ((NormalDefaults[i] != null) &&
 (!(NormalDefaults[i].Equals(other.NormalDefaults[i])))) {
                        return false;
                    }
                }
                if (Parameters[i].IsPrepiercingOption) {
                    if ((PrepiercingDefaults[i] == null) ^ (other.PrepiercingDefaults[i] == null)) {
                        return false;
                    }
                    if ((PrepiercingDefaults[i] != null) &&
 (!(PrepiercingDefaults[i].Equals(other.PrepiercingDefaults[i])))) {
                        return false;
                    }
                }
            }
            return true;
        }

        public override int GetHashCode() {

            // The hash uses only the lazily computed Name.
            return Name.GetHashCode();
        }


    }
}

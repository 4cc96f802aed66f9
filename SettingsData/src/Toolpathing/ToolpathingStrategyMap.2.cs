/*
 * Keeps the current toolpathing strategy plus a dictionary of template strategies keyed by name.
 * It applies change requests that add or remove templates, or that replace, upgrade or remove
 * tools in either a named template or the current strategy. The dictionary is NonSerialized, so
 * the serialization callbacks flatten it into two parallel arrays before writing and rebuild it
 * after reading, then drop the arrays. The static Save and Load methods pass the map to
 * AllTemplates, with one pair per template family.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using CaldaRen;

using System.Runtime.Serialization;


namespace SettingsData.Toolpathing {
    [Serializable()]
    public class ToolpathingStrategyMap {
        /// <summary>
        /// Not written by the serializer itself; OnSerializing and OnDeserialized carry its entries
        /// through serializedNames and serializedStrategies.
        /// </summary>
        [NonSerialized()]
        private IDictionary<string, ToolpathingStrategy> _templates = new Dictionary<string, ToolpathingStrategy>();

        public ToolpathingStrategy CurrentStrategy {
            get { return _currentStrategy; }
            set { _currentStrategy = value; }
        }
        private ToolpathingStrategy _currentStrategy;

        public IDictionary<string, ToolpathingStrategy> Templates {
            get { return _templates; }
            set { _templates = value; }
        }

        /// <summary>
        /// Parallel arrays in which serializedNames[i] is the key for serializedStrategies[i].
        /// OnSerializing fills them, and OnDeserialized reads and then clears them.
        /// </summary>
        private string[] serializedNames;
        private ToolpathingStrategy[] serializedStrategies;

        public ToolpathingStrategyMap() {
            Templates = new Dictionary<string, ToolpathingStrategy>();
        }
        /// <summary>
        /// Stores a new ToolpathingStrategy constructed from the argument, not the argument itself.
        /// Adding a name that is already present makes the dictionary throw ArgumentException, and
        /// a null name throws ArgumentNullException.
        /// </summary>
        public void AddTemplate(string name, ToolpathingStrategy strategy) {
            Templates.Add(new KeyValuePair<string, ToolpathingStrategy>(name, new ToolpathingStrategy(strategy)));
        }
        /// <summary>
        /// A null TemplateName targets CurrentStrategy; otherwise the named template is targeted,
        /// and a name not in the map throws KeyNotFoundException from the indexer. Strategy is read
        /// only by the AddTemplate case, and Tool only by the replace and upgrade cases.
        /// </summary>
        public void EnactChange(ToolpathingTemplateChangeRequest cr) {
            if (cr == null) {
                throw new ArgumentNullException("cr");
            }
            switch (cr.Type) {
                case ToolpathingTemplateChangeType.AddTemplate:
                    AddTemplate(cr.TemplateName, cr.Strategy);
                    break;
                case ToolpathingTemplateChangeType.RemoveTemplate:
                    // An absent name is ignored because Dictionary.Remove just returns false. A
                    // null name throws ArgumentNullException.
                    _templates.Remove(cr.TemplateName);
                    break;
                case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    if (cr.TemplateName == null) {
                        CurrentStrategy.MainTool = cr.Tool;
                    }
                    else {
                        _templates[cr.TemplateName].MainTool = cr.Tool;
                    }
                    break;
                case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    if (cr.TemplateName == null) {
                        CurrentStrategy.PrepiercingTool = cr.Tool;
                    }
                    else {
                        _templates[cr.TemplateName].PrepiercingTool = cr.Tool;
                    }
                    break;
                case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                    if (cr.TemplateName == null) {
                        // Clears both the tool and the flag together, so the strategy keeps no
                        // prepiercing flag without a prepiercing tool.
                        CurrentStrategy.PrepiercingTool = null;
                        CurrentStrategy.HasPrePiercing = false;
                    }
                    else {
                        _templates[cr.TemplateName].PrepiercingTool = null;
                        _templates[cr.TemplateName].HasPrePiercing = false;
                    }
                    break;
                case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                    if (cr.TemplateName == null) {
                        // Order matters here. Settings are copied from the tool being replaced
                        // onto the incoming tool before it is installed, so the new tool keeps the
                        // old values for every property name both types share.
                        CopyToolDetails(cr.Tool, CurrentStrategy.MainTool);
                        CurrentStrategy.MainTool = cr.Tool;
                    }
                    else {
                        CopyToolDetails(cr.Tool, _templates[cr.TemplateName].MainTool);
                        _templates[cr.TemplateName].MainTool = cr.Tool;
                    }
                    break;
                case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                    if (cr.TemplateName == null) {
                        CopyToolDetails(cr.Tool, CurrentStrategy.PrepiercingTool);
                        CurrentStrategy.PrepiercingTool = cr.Tool;
                    }
                    else {
                        CopyToolDetails(cr.Tool, _templates[cr.TemplateName].PrepiercingTool);
                        _templates[cr.TemplateName].PrepiercingTool = cr.Tool;
                    }
                    break;
                default:
                    throw new ArgumentException("Invalid Request Type", "cr");
            }
        }

        /// <summary>
        /// For each public property of oldTool, this looks up a public property with the same name
        /// on newTool's type and assigns the old value to it. Names the new type lacks are skipped.
        /// For example, with an old tool having A and B and a new tool having B and C, only B is
        /// copied and C keeps its own value. A same-named property that is read-only or of an
        /// incompatible type makes SetValue throw, and a null oldTool fails on GetType.
        /// </summary>
        static void CopyToolDetails(object newTool, object oldTool) {
            PropertyInfo newToolSidePressure;
            foreach (PropertyInfo pi in oldTool.GetType().GetProperties()) {
                newToolSidePressure = newTool.GetType().GetProperty(pi.Name);
                if (newToolSidePressure != null) {
                    newToolSidePressure.SetValue(newTool, pi.GetValue(oldTool, null), null);
                }
            }
        }

        [OnSerializing()]
        void OnSerializing(StreamingContext context) {
            // When the dictionary is null, the arrays keep whatever they held before.
            if (_templates != null) {
                serializedNames = new string[_templates.Count];
                serializedStrategies = new ToolpathingStrategy[serializedNames.Length];
                int i = 0;
                // The dictionary's enumeration order fixes the pairing: the same index i is
                // written to both arrays.
                foreach (KeyValuePair<string, ToolpathingStrategy> entry in _templates) {
                    serializedNames[i] = entry.Key;
                    serializedStrategies[i] = entry.Value;
                    i++;
                }
            }
        }
        [OnDeserialized()]
        void OnDeserialized(StreamingContext context) {
            // Always starts from a fresh dictionary. If either array is missing or their lengths
            // differ, the map comes back with no templates. A name repeated in the arrays makes
            // Add throw.
            _templates = new Dictionary<string, ToolpathingStrategy>();
            if (serializedNames != null && serializedStrategies != null &&  serializedNames.Length == serializedStrategies.Length) {
                for (int i = 0; i < serializedNames.Length; i++ ) {
                    _templates.Add(serializedNames[i], serializedStrategies[i]);
                }
            }
            // Config data structs are supposed to be as small as possible to send across RMI, so not going to keep this around
            serializedNames = null;
            serializedStrategies = null;
        }

        // Serialization/deserialization
        public static void SaveTemplates(ToolpathingStrategyMap tpsm) {
            // Each Save and Load method here forwards to AllTemplates with a separate call for its
            // family: toolpathing, text, drill point or centreline templates.
            AllTemplates.SaveToolpathingTemplates(tpsm);
        }
        public static void SaveTextTemplates(ToolpathingStrategyMap tpsm) {
            AllTemplates.SaveTextTemplates(tpsm);
        }

        public static void SaveDrillPointTemplates(ToolpathingStrategyMap tpsm) {
            AllTemplates.SaveDrillPointTemplates(tpsm);
        }

        public static void SaveCentrelineTemplates(ToolpathingStrategyMap tpsm) {
            AllTemplates.SaveCentrelineTemplates(tpsm);
        }
        public static ToolpathingStrategyMap LoadTemplates() {
            return AllTemplates.LoadToolpathingTemplates();
        }
        public static ToolpathingStrategyMap LoadTextTemplates() {
            return AllTemplates.LoadTextTemplates();
        }

        public static ToolpathingStrategyMap LoadDrillPointTemplates() {
            return AllTemplates.LoadDrillPointTemplates();
        }

        public static ToolpathingStrategyMap LoadCentrelineTemplates() {
            return AllTemplates.LoadCentrelineTemplates();
        }

    }




}

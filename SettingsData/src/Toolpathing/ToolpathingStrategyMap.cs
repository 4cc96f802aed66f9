/*
 * Keeps a current toolpathing strategy plus a dictionary of named template strategies, and applies
 * change requests to either of them. A request with a null template name acts on the current
 * strategy, and any other name acts on that template. Because the dictionary is excluded from
 * binary serialization, the serialization callbacks copy it into parallel name and strategy arrays
 * before writing and rebuild it after reading. The static load and save methods hand each template
 * category to AllTemplates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace SettingsData.Toolpathing
{
    [Serializable()]
    public class ToolpathingStrategyMap
    {
        /// <summary>
        /// Serialized with the map; EnactChange uses it whenever a request has a null template
        /// name, so it must be set before such requests arrive.
        /// </summary>
        ToolpathingStrategy _currentStrategy;
        [NonSerialized]
        IDictionary<string, ToolpathingStrategy> _templates = new Dictionary<string, ToolpathingStrategy>();

        /// <summary>
        /// Parallel to serializedStrategies by index; both are filled only while serializing and
        /// cleared after deserializing.
        /// </summary>
        string[] serializedNames;
        ToolpathingStrategy[] serializedStrategies;

        public ToolpathingStrategyMap()
        {
            Templates = new Dictionary<string,ToolpathingStrategy>();
        }

        public ToolpathingStrategy CurrentStrategy { get { return _currentStrategy; } set { _currentStrategy = value; } }

        public IDictionary<string, ToolpathingStrategy> Templates { get { return _templates; } set { _templates = value; } }

        /// <summary>
        /// Stores a copy, so later edits to the caller's strategy do not reach the template. A
        /// duplicate or null name throws from Dictionary.Add.
        /// </summary>
        public void AddTemplate(string name, ToolpathingStrategy strategy)
        {
            Templates.Add(name, new ToolpathingStrategy(strategy));
        }

        /// <summary>
        /// Unknown template names throw KeyNotFoundException from the indexer. RemoveTemplate with
        /// an unknown name does nothing, and a request of type None, or of any other unhandled
        /// type, throws ArgumentException.
        /// </summary>
        public void EnactChange(ToolpathingTemplateChangeRequest cr)
        {
            if (cr == null) throw new ArgumentNullException("cr");

            switch (cr.Type)
            {
                case ToolpathingTemplateChangeType.AddTemplate:
                    AddTemplate(cr.TemplateName, cr.Strategy);
                    break;
                case ToolpathingTemplateChangeType.RemoveTemplate:
                    _templates.Remove(cr.TemplateName);
                    break;
                case ToolpathingTemplateChangeType.ReplaceMainToolInTemplate:
                    if (cr.TemplateName == null) CurrentStrategy.MainTool = cr.Tool;
                    else _templates[cr.TemplateName].MainTool = cr.Tool;
                    break;
                case ToolpathingTemplateChangeType.ReplacePPToolInTemplate:
                    if (cr.TemplateName == null) CurrentStrategy.PrepiercingTool = cr.Tool;
                    else _templates[cr.TemplateName].PrepiercingTool = cr.Tool;
                    break;
                // Clearing the tool also turns prepiercing off, so the strategy does not claim
                // prepiercing with no tool.
                case ToolpathingTemplateChangeType.RemovePPToolInTemplate:
                    if (cr.TemplateName == null)
                    {
                        CurrentStrategy.PrepiercingTool = null;
                        CurrentStrategy.HasPrePiercing = false;
                    }
                    else
                    {
                        _templates[cr.TemplateName].PrepiercingTool = null;
                        _templates[cr.TemplateName].HasPrePiercing = false;
                    }
                    break;
                // Upgrade copies every same-named property value from the old tool onto the new
                // tool object, then installs the new object. Settings that both types share carry
                // over, while properties only the new type has keep their own values. A null old
                // tool throws when its type is read.
                case ToolpathingTemplateChangeType.UpgradeMainToolInTemplate:
                    if (cr.TemplateName == null)
                    {
                        copyPropertyValues(cr.Tool, CurrentStrategy.MainTool);
                        CurrentStrategy.MainTool = cr.Tool;
                    }
                    else
                    {
                        copyPropertyValues(cr.Tool, _templates[cr.TemplateName].MainTool);
                        _templates[cr.TemplateName].MainTool = cr.Tool;
                    }
                    break;
                case ToolpathingTemplateChangeType.UpgradePPToolInTemplate:
                    if (cr.TemplateName == null)
                    {
                        copyPropertyValues(cr.Tool, CurrentStrategy.PrepiercingTool);
                        CurrentStrategy.PrepiercingTool = cr.Tool;
                    }
                    else
                    {
                        copyPropertyValues(cr.Tool, _templates[cr.TemplateName].PrepiercingTool);
                        _templates[cr.TemplateName].PrepiercingTool = cr.Tool;
                    }
                    break;
                case ToolpathingTemplateChangeType.None:
                default:
                    throw new ArgumentException("Cannot enact a change with type None.", "cr");

            }
        }

        /// <summary>
        /// Reads every public property of source and writes its value to the same-named property on
        /// target, so the argument order is target first. A target property without a setter or of
        /// an incompatible type makes SetValue throw.
        /// </summary>
        static void copyPropertyValues(object target, object source)
        {
            foreach (PropertyInfo sourceProperty in source.GetType().GetProperties())
            {
                PropertyInfo targetProperty = target.GetType().GetProperty(sourceProperty.Name);
                if (targetProperty != null) targetProperty.SetValue(target, sourceProperty.GetValue(source, null), null);
            }
        }

        /// <summary>
        /// The dictionary itself is NonSerialized, so its entries are copied into the two arrays
        /// here by index. For example, templates {A, B} give names [A, B] and strategies [A's,
        /// B's].
        /// </summary>
        [OnSerializing()]
        private void OnSerializingMethod(StreamingContext context)
        {
            if (_templates != null)
            {
                serializedNames = new string[_templates.Count];
                serializedStrategies = new ToolpathingStrategy[serializedNames.Length];
                int idx = 0;
                foreach (KeyValuePair<string, ToolpathingStrategy> e in _templates)
                {
                    serializedNames[idx] = e.Key;
                    serializedStrategies[idx] = e.Value;
                    idx++;
                }
            }
        }

        /// <summary>
        /// Binary deserialization does not run constructors or field initializers, so the
        /// dictionary must be created here. Missing arrays, or arrays whose lengths differ, leave
        /// an empty dictionary, and a duplicate name throws from Add.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserializedMethod(StreamingContext context)
        {
            _templates = new Dictionary<string, ToolpathingStrategy>();
            if (serializedNames != null)
            {
                if (serializedStrategies != null && serializedNames.Length == serializedStrategies.Length)
                {
                    for (int i = 0; i < serializedNames.Length; i++)
                        _templates.Add(serializedNames[i], serializedStrategies[i]);
                }
            }
            serializedNames = null;
            serializedStrategies = null;
        }

        // Load and Save of default templates

        public static void SaveTemplates(ToolpathingStrategyMap tpsm)
        {
            // Each save and load method hands one template category to the matching AllTemplates
            // method and adds no logic of its own.
            AllTemplates.SaveToolpathingTemplates(tpsm);
        }

        public static void SaveTextTemplates(ToolpathingStrategyMap tpsm)
        {
            AllTemplates.SaveTextTemplates(tpsm);
        }

        public static void SaveDrillPointTemplates(ToolpathingStrategyMap tpsm)
        {
            AllTemplates.SaveDrillPointTemplates(tpsm);
        }

        public static void SaveCentrelineTemplates(ToolpathingStrategyMap tpsm)
        {
            AllTemplates.SaveCentrelineTemplates(tpsm);
        }

        public static void SaveThreadMillingTemplates(ToolpathingStrategyMap tpsm)
        {
            AllTemplates.SaveThreadMillingTemplates(tpsm);
        }

        public static ToolpathingStrategyMap LoadTemplates()
        {
            return AllTemplates.LoadToolpathingTemplates();
        }

        public static ToolpathingStrategyMap LoadTextTemplates()
        {
            return AllTemplates.LoadTextTemplates();
        }

        public static ToolpathingStrategyMap LoadDrillPointTemplates()
        {
            return AllTemplates.LoadDrillPointTemplates();
        }

        public static ToolpathingStrategyMap LoadCentrelineTemplates()
        {
            return AllTemplates.LoadCentrelineTemplates();
        }

        public static ToolpathingStrategyMap LoadThreadMillingTemplates()
        {
            return AllTemplates.LoadThreadMillingTemplates();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization;

namespace SettingsData.Engraving
{
    /// <summary>
    /// A Strategy Map to format to and from when reading/writing an
    /// EngravingStrategy object to a template directory.
    /// </summary>
    [Serializable]
    public class EngravingStrategyMap
    {
        /// <summary>
        /// Gets or sets the "main" strategy (the one that holds the current settings.).
        /// </summary>
        public EngravingStrategy CurrentStrategy
        {
            get { return this._currentStrategy; }
            set { this._currentStrategy = value; }
        }
        EngravingStrategy _currentStrategy;
        /// <summary>
        /// Gets or sets the templates for this map.
        /// </summary>
        public IDictionary<String, EngravingStrategy> Templates
        {
            get { return this._templates; }
            set { this._templates = value; }
        }

        [NonSerializedAttribute]
        IDictionary<String, EngravingStrategy> _templates = new Dictionary<String, EngravingStrategy>();

        /// <summary>
        /// Constructor. Initializes a bunch of stuff.
        /// </summary>
        public EngravingStrategyMap()
        {
            this.Templates = new Dictionary<String, EngravingStrategy>();
        }

        /// <summary>
        /// Adds a new template.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="strategy"></param>
        public void AddTemplate(String name, EngravingStrategy strategy)
        {
            // A copy is stored, so later edits to the caller's strategy do not reach the template.
            // A name that already exists throws from the dictionary.
            Templates.Add(new KeyValuePair<String, EngravingStrategy>(name, new EngravingStrategy(strategy)));
        }

        /// <summary>
        /// Fires before serialization. Used for initializing serialized-specific variables.
        /// </summary>
        /// <param name="context"></param>
        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
            if (_templates != null)
            {
                // The arrays are index-aligned: name i belongs to strategy i.
                this.serializedNames = new String[_templates.Count];
                this.serializedStrategies = new EngravingStrategy[serializedNames.Length];
                Int32 i = 0;
                foreach(KeyValuePair<String,EngravingStrategy> kvp in _templates)
                {
                    this.serializedNames[i] = kvp.Key;
                    this.serializedStrategies[i] = kvp.Value;
                    ++i;
                }
            }
        }

        /// <summary>
        /// Used for initializing serializing data.
        /// </summary>
        String[] serializedNames;
        /// <summary>
        /// Used for initializing serializing data.
        /// </summary>
        EngravingStrategy[] serializedStrategies;

        /// <summary>
        /// Called after deserialization, used to set up the variables that don't get serialized.
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            this.Templates = new Dictionary<string, EngravingStrategy>();
            // If the arrays are missing or their lengths differ, the map loads with no templates.
            // The arrays are cleared afterwards in either case.
            if (serializedNames != null && serializedStrategies != null &&
                serializedNames.Length == serializedStrategies.Length)
            {
                for (Int32 i = 0; i < serializedNames.Length; ++i)
                {
                    _templates.Add(serializedNames[i], serializedStrategies[i]);
                }
            }
            this.serializedNames = null;
            this.serializedStrategies = null;
        }

        /// <summary>
        /// Saves the settings into templates.
        /// </summary>
        /// <param name="tpsm"></param>
        public static void SaveTemplates(EngravingStrategyMap tpsm)
        {
            AllTemplates.SaveFillsTemplates(tpsm);
        }

        /// <summary>
        /// Loads templates into settings.
        /// </summary>
        public static EngravingStrategyMap LoadTemplates()
        {
            EngravingStrategyMap tpsm = AllTemplates.LoadFillsTemplates();
            return tpsm;
        }

        /// <summary>
        /// Makes a change to this map as dictated by a request object.
        /// </summary>
        /// <param name="cr"></param>
        public void EnactChange(EngravingTemplateChangeRequest cr)
        {
            if (cr == null)
            {
                throw new ArgumentNullException("cr");
            }
            switch (cr.Type)
            {
                case EngravingTemplateChangeType.AddTemplate:
                    {
                        AddTemplate(cr.TemplateName, cr.Strategy);
                        break;
                    }
                case EngravingTemplateChangeType.RemoveTemplate:
                    {
                        Templates.Remove(cr.TemplateName);
                        break;
                    }
                case EngravingTemplateChangeType.ReplaceToolInTemplate:
                    {
                        // A null template name targets CurrentStrategy instead of a named
                        // template. An unknown name throws KeyNotFoundException.
                        if (cr.TemplateName == null)
                        {
                            CurrentStrategy.Tool = cr.Tool;
                        }
                        else
                        {
                            Templates[cr.TemplateName].Tool = cr.Tool;
                        }
                        break;
                    }

                case EngravingTemplateChangeType.UpgradeMainToolInTemplate:
                    {
                        if (cr.TemplateName == null)
                        {
                            // The old tool's values are copied into the new tool before the swap,
                            // so that settings shared by name carry over.
                            CopyToolDetails(cr.Tool, CurrentStrategy.Tool);
                            CurrentStrategy.Tool = cr.Tool;
                        }
                        else
                        {
                            CopyToolDetails(cr.Tool, Templates[cr.TemplateName].Tool);
                            Templates[cr.TemplateName].Tool = cr.Tool;
                        }
                        break;
                    }
                default:
                    {
                        throw new ArgumentException("Invalid Request Type", "cr");
                    }
                case EngravingTemplateChangeType.None:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Copys the value of each property defined for OldTool to NewTool if NewTool defines
        /// the property too.
        /// </summary>
        private static void CopyToolDetails(Object newTool, Object oldTool)
        {
            // Properties are matched by name only. A property that the new tool lacks is skipped,
            // and a matching property of a different type would fail in SetValue.
            foreach (System.Reflection.PropertyInfo p in oldTool.GetType().GetProperties())
            {
                System.Reflection.PropertyInfo op;
                op = newTool.GetType().GetProperty(p.Name);
                if (op != null)
                {
                    op.SetValue(newTool, p.GetValue(oldTool, null), null);
                }
            }
        }
    }
}

/*
 * Keeps a set of named engraving strategy templates alongside a current strategy, and keeps the
 * map's engraving type copied onto whichever strategy is current. Change requests add templates,
 * remove them, or swap a tool. For serialization, the template dictionary is flattened into two
 * parallel arrays before writing and rebuilt from them after reading. Saving and loading are
 * handed to AllTemplates.
 */
using SettingsData;
using SettingsData.Toolpathing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace SettingsData.Engraving
{
    [Serializable]
    public class EngravingStrategyMap
    {
        [NonSerialized]
        private IDictionary<string, EngravingStrategy> _templates = new Dictionary<string, EngravingStrategy>();
        private EngravingStrategy _currentStrategy;

        /// <summary>
        /// Streams written without this field still deserialize, leaving engravingType at the
        /// enum's default.
        /// </summary>
        [OptionalField]
        private EngravingType engravingType;
        private string[] serializedNames;
        private EngravingStrategy[] serializedStrategies;

        public EngravingStrategyMap() { Templates = new Dictionary<string, EngravingStrategy>(); }

        public EngravingType EngravingType
        {
            get => engravingType;
            // Setting the type also pushes it into the current strategy, so the two stay equal.
            set
            {
                engravingType = value;
                if (CurrentStrategy != null)
                {
                    CurrentStrategy.EngravingType = engravingType;
                }
            }
        }

        public EngravingStrategy CurrentStrategy
        {
            get => _currentStrategy;
            // Assigning a strategy overwrites that strategy's own EngravingType with the map's
            // value.
            set
            {
                _currentStrategy = value;
                if (value != null)
                {
                    value.EngravingType = engravingType;
                }
            }
        }

		public IDictionary<string, EngravingStrategy> Templates {
			get => _templates;
			set => _templates = value;
		}

		/// <summary>
		/// A null TemplateName makes both tool cases edit CurrentStrategy; otherwise the named
		/// template is looked up by indexer, which throws KeyNotFoundException for an unknown name.
		/// Removing an absent name is a silent no-op.
		/// </summary>
		public void EnactChange(EngravingTemplateChangeRequest cr)
        {
            if (cr == null)
            {
                throw new ArgumentNullException(nameof(cr));
            }

            switch (cr.Type)
            {
                case EngravingTemplateChangeType.AddTemplate:
                    AddTemplate(cr.TemplateName, cr.Strategy);
                    break;
                case EngravingTemplateChangeType.RemoveTemplate:
                    _templates.Remove(cr.TemplateName);
                    break;
                case EngravingTemplateChangeType.ReplaceToolInTemplate:
                    if (cr.TemplateName == null) { CurrentStrategy.Tool = cr.Tool; }
                    else
                    {
                        _templates[cr.TemplateName].Tool = cr.Tool;
                    }
                    break;
                case EngravingTemplateChangeType.UpgradeToolInTemplate:
                    if (cr.TemplateName == null) { CurrentStrategy.Tool = cr.Tool; }
                    else
                    {
                        _templates[cr.TemplateName].Tool = cr.Tool;
                    }
                    break;
                case EngravingTemplateChangeType.None:
                    break;
                default:
                    throw new ArgumentException("data has incorrect type", nameof(cr));
            }
        }     

        /// <summary>
        /// Copies each public property of from onto the property of the same name on to; the target
        /// type must have a settable match for every source property.
        /// </summary>
        private static void CopyPropertiesOf(object to, object from)
        {
            foreach (var prop in from.GetType().GetProperties())
            {
               PropertyInfo field = to.GetType().GetProperty(prop.Name);
               field.SetValue(to, prop.GetValue(from, null), null);                
            }
        }

        public void AddTemplate(string name, EngravingStrategy strategy)
        {
            // Stores the result of the EngravingStrategy constructor given strategy, not strategy
            // itself. Dictionary.Add throws on a duplicate or null name.
            _templates.Add(name, new EngravingStrategy(strategy));
        }

        [OnSerializing]
        private void PreSerialize(StreamingContext sc)
        {
            // When there is no dictionary, the arrays are left untouched.
            if (_templates == null) { return; }
            serializedNames = new string[_templates.Count];
            serializedStrategies = new EngravingStrategy[serializedNames.Length];
            // The single counter fills both arrays in step, so serializedNames[k] always names
            // serializedStrategies[k].
            int i = 0;
            foreach (var item in _templates)
            {
                serializedNames[i] = item.Key;
                serializedStrategies[i++] = item.Value;
            }
        }

        [OnDeserialized]
        private void PostDeSerialize(StreamingContext sc)
        {
            // Needed because deserialization does not run field initializers or constructors, so
            // the non-serialized dictionary would otherwise be null.
            _templates = new Dictionary<string, EngravingStrategy>();
            // Missing arrays or a length mismatch leave the map empty instead of pairing names and
            // strategies wrongly.
            if (serializedNames != null && serializedStrategies != null
                && serializedNames.Length == serializedStrategies.Length)
            {
                for (int i = 0; i < serializedNames.Length; i++)
                {
                    _templates.Add(serializedNames[i], serializedStrategies[i]);
                }
            }
            // The arrays are cleared so only the dictionary holds the templates between
            // serializations.
            serializedNames = null;
            serializedStrategies = null;
        }

        public static void SaveTemplates(EngravingStrategyMap tpsm)
        {
            AllTemplates.SaveFillsTemplates(tpsm);
        }

        public static EngravingStrategyMap LoadTemplates(EngravingType engravingType)
        {
            return AllTemplates.LoadFillsTemplates(engravingType);
        }

        public override string ToString()
        {
            return "EngravingStrategyMap " + EngravingType + " with CutStrategy member";
        }
    }
}

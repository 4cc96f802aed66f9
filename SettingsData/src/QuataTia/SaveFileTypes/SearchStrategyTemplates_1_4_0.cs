/*
 * Stores a NestingStrategyMap on disk as a SOAP document. The constructor flattens the map into
 * the current strategy plus two parallel arrays of names and strategies. Serialize writes that
 * object, and DeSerialize reads it back and checks its type. After deserialization the arrays are
 * checked, so that Templates can rebuild the name and strategy pairs by shared index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace QuataTia.SaveFileTypes {
    [Serializable]
    public class SearchStrategyTemplates_1_4_0 {
        [OnDeserialized]
        void OnDeserialized(StreamingContext context) {
            // Comparing the two null tests catches the case where only one array arrived; the
            // length check then rejects arrays whose entries would not pair up.
            if (names == null != (templateStrategies == null))
                throw new SerializationException("Mismatch in templates count");
            if (names.Length != templateStrategies.Length)
                throw new SerializationException("Mismatch in templates count");
        }

        public SearchStrategyTemplates_1_4_0(NestingStrategyMap templates) {
            currentStrategy = templates.CurrentStrategy;
            // Both arrays are sized from the same Count and filled in one pass over the
            // dictionary, so entry i of names always belongs to entry i of templateStrategies, in
            // dictionary enumeration order.
            names = new string[templates.Strategies.Count];
            templateStrategies = new SearchStrategy[templates.Strategies.Count];
            int index = 0;
            foreach (KeyValuePair<string, SearchStrategy> template in templates.Strategies) {
                names[index] = template.Key;
                templateStrategies[index] = template.Value;
                ++index;
            }
        }

        public SearchStrategy CurrentStrategy {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return currentStrategy;
            }
        }

        public IList<KeyValuePair<string, SearchStrategy>> Templates {
            get {
                // A new list is built on every call, so changes to the returned list are not
                // written back to the arrays.
                List<KeyValuePair<string, SearchStrategy>> res = new List<KeyValuePair<string, SearchStrategy>>();
                if (names != null) {
                    for (int i = 0; i < names.Length; ++i)
                        res.Add(new KeyValuePair<string, SearchStrategy>(names[i], templateStrategies[i]));
                }
                return res;
            }
        }
        SearchStrategy currentStrategy;
        string[] names;
        SearchStrategy[] templateStrategies;

        public static void Serialize(SearchStrategyTemplates_1_4_0 data, string path) {
            // FileMode.Create replaces any existing file at path.
            using (FileStream stream = new FileStream(path, FileMode.Create)) {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new SettingsData.GenericArtSerializationBinder();
                formatter.Serialize(stream, data);
            }
        }

        public static SearchStrategyTemplates_1_4_0 DeSerialize(string path) {
            // FileMode.Open throws if the file does not exist.
            using (FileStream stream = new FileStream(path, FileMode.Open)) {
                SoapFormatter formatter = new SoapFormatter();
                // The same binder type is set for writing and reading, so type names are mapped
                // the same way in both directions.
                formatter.Binder = new SettingsData.GenericArtSerializationBinder();
                object res = formatter.Deserialize(stream);
                SearchStrategyTemplates_1_4_0 merged = res as SearchStrategyTemplates_1_4_0;
                // A readable file whose root object is of another type is rejected rather than
                // returned as null.
                if (merged == null)
                    throw new SerializationException("No parameter set found");
                return merged;
            }
        }
    }
}

/*
 * Saves a current SearchStrategy and a list of named template strategies to a SOAP file, and loads
 * them back. Names and strategies are kept in two parallel arrays. The constructor fills both
 * arrays by index, and Templates joins them back into pairs. The deserialization callback rejects
 * data where the two arrays do not line up. Serialize and DeSerialize set the same binder on the
 * formatter, so type names are mapped the same way when writing and when reading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.IO;
using System.Diagnostics;
using CaldaRen;
using System.Runtime.Serialization.Formatters.Soap;
using CaldaRen.UITypeEditing;
using SettingsData;

namespace QuataTia.SaveFileTypes
{
    [Serializable()]
    public class SearchStrategyTemplates_1_4_0
    {
        
        #region Variables
        private SearchStrategy currentStrategy;
        /// <summary>
        /// names[i] is the name of templateStrategies[i], so the two arrays must always have the
        /// same length.
        /// </summary>
        private string[] names;
        private SearchStrategy[] templateStrategies;
        #endregion

        #region Properties
        public SearchStrategy CurrentStrategy
        {
            [DebuggerStepThrough]
            get { return currentStrategy; }
        }

        public IList<KeyValuePair<string, SearchStrategy>> Templates
        {
            get
            {
                // A new list is built on each call, so adding or removing items in it does not
                // change the stored arrays, although the strategy objects themselves are shared.
                List<KeyValuePair<string,SearchStrategy>> returnList = new List<KeyValuePair<string,SearchStrategy>>();
                // The callback below allows null names only when templateStrategies is also null,
                // so this check also protects the index into templateStrategies; in that case an
                // empty list is returned.
                if (names != null)
                {
                    for(int i=0; i<names.Length;i++)
                    {
                        returnList.Add(new KeyValuePair<string, SearchStrategy>(names[i], templateStrategies[i]));
                    }
                }

                return returnList;
            }
        } 
        #endregion


        #region Serialization

        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            // Both arrays must be null together, or present with equal lengths; for example, 3
            // names with 2 strategies, or names with no strategy array, throws "Invalid Template
            // File".
            if ((names == null) != (templateStrategies == null)
               || (names != null && names.Length != templateStrategies.Length))
            {
                throw new SerializationException("Invalid Template File");
            }
        }

        //For serialization only...
        [DebuggerStepThrough]
        private SearchStrategyTemplates_1_4_0() { }

        public SearchStrategyTemplates_1_4_0(
            SearchStrategy current,
            IList<KeyValuePair<string, SearchStrategy>> templates)
        {
            currentStrategy = current;
            // An empty templates list gives zero-length arrays, not null ones, so a saved empty
            // set reads back as empty.
            names = new string[templates.Count];
            templateStrategies = new SearchStrategy[templates.Count];

            for(int i=0 ; i<templates.Count ; i++)
            {
                names[i] = templates[i].Key;
                templateStrategies[i] = templates[i].Value;
            }
        }

        public static void Serialize(SearchStrategyTemplates_1_4_0 data, string path)
        {
            SoapFormatter formatter;
            // FileMode.Create replaces any existing file at the path.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                formatter = new SoapFormatter();
                //Since V1.6.0, Solution has been moved to a different project, CaldaRen
                //So in order to stay compatible with templates created prior to V1.6.0
                //Forece the Binder to replace the string
                formatter.Binder = new GenericArtSerializationBinder();
                formatter.Serialize(stream, data);
            }
        }

        /// <exception cref="Exception">invalid file type</exception>
        /// <exception cref="SerializationException"></exception>
        public static SearchStrategyTemplates_1_4_0 DeSerialize(string path)
        {
            SoapFormatter formatter;
            // FileMode.Open throws if the file does not exist, before any parsing happens.
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                object deserializedData = formatter.Deserialize(stream);

                // The as-cast gives null for any other root object type, and that case is turned
                // into a SerializationException.
                SearchStrategyTemplates_1_4_0 returnStratTemplates =
                    deserializedData as SearchStrategyTemplates_1_4_0;

                if (returnStratTemplates == null)
                    throw new SerializationException("Invalid data in file.");

                return returnStratTemplates;
            }
        }

        #endregion
    }
}

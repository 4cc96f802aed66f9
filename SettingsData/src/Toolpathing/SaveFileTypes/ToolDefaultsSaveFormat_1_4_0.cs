/*
 * Saves a map from name to ToolDefaults in a SOAP file as parallel name and value arrays, and
 * rebuilds the NonSerialized dictionary from them in the OnDeserialized callback. Unlike the tool
 * changer format, DeSerialize accepts only this type as the file's root object and converts
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Reflection;
using System.Diagnostics;

namespace SettingsData.Toolpathing.SaveFileTypes
{
    [Serializable]
    public class ToolDefaultsSaveFormat_1_4_0
    {

        /// <summary>
        /// Keys and values are copied in the dictionary's enumeration order, so index i of names
        /// pairs with index i of toolDefaultsValues. Defaults stays null on an instance built here
        /// until it is deserialized.
        /// </summary>
        public ToolDefaultsSaveFormat_1_4_0(IDictionary<string, ToolDefaults> defaults)
        {
            names = new string[defaults.Count];
            toolDefaultsValues = new ToolDefaults[defaults.Count];


            int i = 0;
            foreach (KeyValuePair<string, ToolDefaults> pair in defaults)
            {
                names[i] = pair.Key;
                toolDefaultsValues[i] = pair.Value;
                ++i;
            }
        }

        private string[] names;
        private ToolDefaults[] toolDefaultsValues;

        [NonSerialized]
        private IDictionary<string, ToolDefaults> defaults;
        public IDictionary<string, ToolDefaults> Defaults { [DebuggerStepThrough] get { return defaults; } }

        [OnDeserialized]
        private void SetObjectData(StreamingContext context)
        {
            defaults = new Dictionary<string, ToolDefaults>();
            // The data is rejected when exactly one array is null or when the lengths differ. For
            // example, three names with two values throws.
            if ((names == null != (toolDefaultsValues == null)) || (names.Length != toolDefaultsValues.Length))
                throw new SerializationException("Positions and ToolDefaultsType array length mismatch!");

            if (names != null)
            {
                for (int i = 0; i < names.Length; i++)
                {
                    // A name that appears twice makes Dictionary.Add throw ArgumentException,
                    // which fails the whole load.
                    defaults.Add(names[i], toolDefaultsValues[i]);
                }
            }
        }

        public static void Serialize(IDictionary<string, ToolDefaults> data, string path)
        {
            Serialize(new ToolDefaultsSaveFormat_1_4_0(data), path);
        }

        public static void Serialize(ToolDefaultsSaveFormat_1_4_0 data, string path)
        {
            // FileMode.Create replaces any existing file at path. The same binder type is set on
            // the reading side in DeSerialize.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                formatter.Serialize(stream, data);
            }
        }

        public static ToolDefaultsSaveFormat_1_4_0 DeSerialize(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                object result = formatter.Deserialize(stream);
                ToolDefaultsSaveFormat_1_4_0 defaults = result as ToolDefaultsSaveFormat_1_4_0;
                if (defaults == null)
                    throw new SerializationException("Unrecognized tool defaults format.");
                return defaults;
            }
        }
    }
}

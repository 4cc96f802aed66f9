/*
 * Stores a map from pocket number to tool changer entry in SOAP files as two parallel arrays,
 * positions and toolChangerValues, because the generic dictionary itself is marked NonSerialized.
 * After deserialization, SetObjectData rebuilds the dictionary from the arrays. DeSerialize also
 * accepts a 1.4.0 file and converts its string-keyed map through the private constructor, so
 * callers always receive this format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Soap;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Reflection;
using SettingsData.Toolpathing.Legacy;
using System.IO;
using System.Collections;

namespace SettingsData.Toolpathing.SaveFileTypes
{
    [Serializable]
    public class ToolChangerSaveFormat_1_4_1
    {
        /// <summary>
        /// Entries whose ToolDefaults is null are dropped, so empty pockets are not written.
        /// ToolChanger stays null on an instance built here; only SetObjectData fills it.
        /// </summary>
        public ToolChangerSaveFormat_1_4_1(IDictionary<int, ToolChangerType> changer)
        {
            List<int> tempPositions = new List<int>();
            List<ToolChangerType> tempToolChanger = new List<ToolChangerType>();
            foreach (KeyValuePair<int, ToolChangerType> pair in changer)
            {
                if (pair.Value.ToolDefaults != null)
                {
                    tempPositions.Add(pair.Key);
                    tempToolChanger.Add(pair.Value);
                }
            }
            positions = tempPositions.ToArray();
            toolChangerValues = tempToolChanger.ToArray();
        }
        private ToolChangerSaveFormat_1_4_1(ToolChangerSaveFormat_1_4_0 changer)
        {
            positions = new int[changer.ToolChanger.Count];
            toolChangerValues = new ToolChangerType[positions.Length];

            int i = 0;
            foreach (KeyValuePair<string,ToolChangerType> pair in changer.ToolChanger)
            {
                // Each string key must parse as an integer. "3" becomes pocket 3, while a
                // non-numeric key throws FormatException.
                positions[i] = Int32.Parse(pair.Key);
                toolChangerValues[i] = pair.Value;
                ++i;
            }
            // OnDeserialized does not run for an object built by a constructor, so the dictionary
            // is rebuilt by calling the callback directly.
            SetObjectData(new StreamingContext(StreamingContextStates.Other));
        }

        private int[] positions;
        private ToolChangerType[] toolChangerValues;

        [NonSerialized]
        private IDictionary<int, ToolChangerType> toolChanger;
        public IDictionary<int, ToolChangerType> ToolChanger { [DebuggerStepThrough] get { return toolChanger; } }

        [OnDeserialized]
        private void SetObjectData(StreamingContext context)
        {
            toolChanger = new Dictionary<int, ToolChangerType>();
            // A null array counts as length zero, so two null arrays give an empty map, while
            // unequal lengths are rejected. A position that appears twice makes Dictionary.Add
            // throw ArgumentException.
            if ((positions == null ? 0 : positions.Length) != (toolChangerValues == null ? 0 : toolChangerValues.Length))
                throw new SerializationException("Positions and test results array length mismatch!");

            if (positions != null)
            {
                for (int i = 0; i < positions.Length; i++)
                {
                    toolChanger.Add(positions[i], toolChangerValues[i]);
                }
            }
        }

        public static void Serialize(IDictionary<int, ToolChangerType> toolChanger, string path)
        {
            Serialize(new ToolChangerSaveFormat_1_4_1(toolChanger), path);
        }

        public static void Serialize(ToolChangerSaveFormat_1_4_1 data, string path)
        {
            // FileMode.Create overwrites an existing file at path.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                formatter.Serialize(stream, data);
            }
        }

        public static ToolChangerSaveFormat_1_4_1 DeSerialize(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open))
            {
                SoapFormatter formatter = new SoapFormatter();
                formatter.Binder = new GenericArtSerializationBinder();
                // The root object may be either the 1.4.1 or the 1.4.0 type; anything else throws
                // SerializationException.
                object result = formatter.Deserialize(stream);
                ToolChangerSaveFormat_1_4_1 toolChanger = result as ToolChangerSaveFormat_1_4_1;
                if (toolChanger == null)
                {
                    ToolChangerSaveFormat_1_4_0 legacy = result as ToolChangerSaveFormat_1_4_0;
                    if (legacy == null)
                        throw new SerializationException("Unrecognized tool changer format.");
                    toolChanger = new ToolChangerSaveFormat_1_4_1(legacy);
                }
                return toolChanger;
            }
        }

    }
}

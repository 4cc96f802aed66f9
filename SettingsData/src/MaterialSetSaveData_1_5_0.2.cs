/*
 * Turns a material set keyed by int into a serializable form and rebuilds it when read back. The
 * constructor copies each pair of the LinkedListDictionary into an ArrayList of DictionaryEntry
 * values, and that list is the only part that gets serialized. The deserialization callback
 * rebuilds the dictionary from the list. SavedData calls the same callback on first access when
 * the dictionary is still missing.
 */
using System;
using System.Collections.Generic;
using CaldaRen;
using System.Collections;
using System.Runtime.Serialization;

namespace SettingsData
{
    /// <summary>
    /// Description of MaterialSetSaveData.
    /// </summary>
    /// Serialized in version 1.5.0-1.5.4.1
    [Serializable]
    public class MaterialSetSaveData_1_5_0
    {
        private static string ErrorMessage = "Invalid Data value in Material Set";

        public LinkedListDictionary<int, Material> SavedData
        {
            get
            {
                // An instance made by the constructor has no dictionary yet, because only the
                // callback fills it; the first read builds it from the list, and later reads
                // return that same dictionary.
                if (reconstitutedSheetSet == null)
                {
                    OnDeserialized(new StreamingContext());
                }

                return reconstitutedSheetSet;
            }
        }

        private ArrayList sheetsAsArrayList;
        [NonSerialized()]
        private LinkedListDictionary<int, Material> reconstitutedSheetSet;

        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            //need to initialize the non serialized data.
            reconstitutedSheetSet = new LinkedListDictionary<int, Material>();

            // A missing list gives an empty dictionary, so SavedData never returns null.
            if (sheetsAsArrayList == null)
            {
                return;
            }

            DictionaryEntry deserializedData;
            foreach (object o in sheetsAsArrayList)
            {
                if (!(o is DictionaryEntry))
                    throw new SerializationException(ErrorMessage);

                deserializedData = (DictionaryEntry)o;
                // Each entry must hold an int key and a Material value; any other shape stops the
                // whole load with SerializationException.
                if (!(deserializedData.Key is int) || !(deserializedData.Value is Material))
                    throw new SerializationException(ErrorMessage);

                reconstitutedSheetSet.Add((int)deserializedData.Key, (Material)deserializedData.Value);
            }
        }

        public MaterialSetSaveData_1_5_0(LinkedListDictionary<int, Material> materialSet)
        {
            //required becasue ArrayList doesnt support generics
            sheetsAsArrayList = new ArrayList();
            // Pairs are stored in the dictionary's enumeration order, and the rebuild adds them
            // back in that order.
            foreach (KeyValuePair<int, Material> kvp in materialSet)
            {
                sheetsAsArrayList.Add(new DictionaryEntry(kvp.Key, kvp.Value));
            }
        }

    }
}

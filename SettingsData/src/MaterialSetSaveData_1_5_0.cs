/*
 * Stores an ordered, int-keyed set of Material objects as an ArrayList of DictionaryEntry pairs,
 * so the formatter deals with framework collection types plus Material. The constructor flattens
 * the dictionary in enumeration order. After deserialization, or on the first read of SavedData,
 * the pairs are checked and rebuilt into a new LinkedListDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CaldaRen;
using ProtoBuf;

namespace SettingsData
{
  [Serializable]
  public class MaterialSetSaveData_1_5_0
  {
    private ArrayList sheetsAsArrayList;
    [NonSerialized]
    private LinkedListDictionary<int, Material> materials;

    public MaterialSetSaveData_1_5_0(LinkedListDictionary<int, Material> materialSet)
    {
      this.sheetsAsArrayList = new ArrayList();
      foreach (KeyValuePair<int, Material> keyValuePair in materialSet)
        this.sheetsAsArrayList.Add(new DictionaryEntry(keyValuePair.Key, keyValuePair.Value));
    }

    private static string ErrorMessage = v.fo(1989463719);

    public LinkedListDictionary<int, Material> SavedData
    {
      get
      {
        // The constructor never sets materials, so on an instance it built, the first access
        // rebuilds the dictionary here from the flattened list.
        if (this.materials == null)
          this.OnDeserialized(new StreamingContext());
        return this.materials;
      }
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
      this.materials = new LinkedListDictionary<int, Material>();
      if (this.sheetsAsArrayList == null)
        return;
      foreach (object obj in this.sheetsAsArrayList)
      {
        // Any entry that is not an int-to-Material pair stops the whole rebuild with a
        // SerializationException.
        if (!(obj is DictionaryEntry))
          throw new SerializationException(MaterialSetSaveData_1_5_0.ErrorMessage);
        DictionaryEntry dictionaryEntry = (DictionaryEntry) obj;
        if (!(dictionaryEntry.Key is int) || !(dictionaryEntry.Value is Material))
          throw new SerializationException(MaterialSetSaveData_1_5_0.ErrorMessage);
        this.materials.Add((int) dictionaryEntry.Key, (Material) dictionaryEntry.Value);
      }
    }
  }
}

/*
 * Protobuf counterpart that stores the material set as a list of int-to-Material_Proto pairs in
 * field 1. The constructor converts each Material in enumeration order, and OnAfterDeserialization
 * converts them back into a new LinkedListDictionary.
 */
using System;
using System.Collections.Generic;
using CaldaRen;
using ProtoBuf;

namespace SettingsData
{
  [Serializable]
  [ProtoContract(UseProtoMembersOnly = true)]
  public class MaterialSetSaveData_1_5_0_Proto
  {
    [ProtoMember(1)]
    private List<KeyValuePair<int, Material_Proto>> sheetsList;
    [NonSerialized]
    private LinkedListDictionary<int, Material> materials;

    public MaterialSetSaveData_1_5_0_Proto(LinkedListDictionary<int, Material> materialSet)
    {
      this.sheetsList = new List<KeyValuePair<int, Material_Proto>>();
      foreach (KeyValuePair<int, Material> keyValuePair in materialSet)
        this.sheetsList.Add(new KeyValuePair<int, Material_Proto>(keyValuePair.Key, new Material_Proto(keyValuePair.Value)));
    }

    public LinkedListDictionary<int, Material> SavedData
    {
      get
      {
        // There is no lazy rebuild here, so this is null on an instance made by the constructor
        // and is filled only after deserialization.
        return this.materials;
      }
    }

    [ProtoAfterDeserialization]
    private void OnAfterDeserialization()
    {
      this.materials = new LinkedListDictionary<int, Material>();
      if (this.sheetsList == null)
        return;
      foreach (KeyValuePair<int, Material_Proto> keyValuePair in this.sheetsList)
      {
        // A pair with no material keeps its key and gets a new Material built from
        // Globals.GetWorkSheetMaterial() instead of being dropped.
        if (keyValuePair.Value == null)
          this.materials.Add(keyValuePair.Key, new Material(Globals.GetWorkSheetMaterial()));
        else
          this.materials.Add(keyValuePair.Key, new Material(keyValuePair.Value));
      }
    }
  }
}

/*
 * Snapshots every worksheet number and its material from a worksheet manager into an ordered
 * dictionary, and persists that snapshot through .NET serialization. The dictionary itself is not
 * serialized, so the serializing callback copies its keys and values into two parallel ArrayLists.
 * The deserialized callback then rebuilds the dictionary from those lists, pairing entries by
 * index.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using CaldaRen;

namespace SettingsData

{
	[Serializable]
    internal sealed class WorksheetCacheFile
	{
		public const string WorksheetCacheFileName = "WorksheetCache.soap";

		/// <summary>
		/// Never written directly; savedSheetNums and savedData carry its contents in the saved
		/// file.
		/// </summary>
		[NonSerialized]
		private LinkedListDictionary<int, Material> worksheetNumToWorksheetMat;

		ArrayList savedSheetNums;
		ArrayList savedData;

		public WorksheetCacheFile(WorksheetManager worksheetManager)
		{
			worksheetNumToWorksheetMat = new LinkedListDictionary<int, Material>();

			foreach(int worksheetNum in worksheetManager.GetWorkSheets())
			{
				worksheetNumToWorksheetMat.Add(worksheetNum, worksheetManager.GetWorkSheetMaterial(worksheetNum));
			}
		}

		public LinkedListDictionary<int, Material> GetMapWorksheetNumToWorksheetMat() 
		{
			return worksheetNumToWorksheetMat;
		}

		public void SetMapWorksheetNumToWorksheetMat(LinkedListDictionary<int, Material> tmpHolder)
		{
			worksheetNumToWorksheetMat = tmpHolder;
		}

		[OnSerializing]
		void SaveData(StreamingContext context)
		{
			if(worksheetNumToWorksheetMat != null)
			{
				savedData = new ArrayList();
				savedSheetNums = new ArrayList();
				foreach(KeyValuePair<int,Material> kvp in worksheetNumToWorksheetMat)
				{
					savedSheetNums.Add(kvp.Key);
					savedData.Add(kvp.Value);
				}
			}
		}

		[OnDeserialized]
		public void LoadData(StreamingContext context)
		{
			// If either list is missing or their counts differ, the map is not rebuilt and stays
			// as deserialization left it.
			if(savedData != null && savedSheetNums != null && savedData.Count == savedSheetNums.Count)
			{
				worksheetNumToWorksheetMat = new LinkedListDictionary<int, Material>();

				for(int index = 0; index < savedSheetNums.Count; index++)
				{
					// An entry whose key or value fails its cast is skipped, so the rebuilt map
					// can hold fewer entries than were saved.
					try
					{
						worksheetNumToWorksheetMat.Add((int)savedSheetNums[index], (Material)savedData[index]);
					}
					catch(InvalidCastException)
					{
					}
				}
			}
		}
	}
}

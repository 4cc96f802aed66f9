/*
 * Saves and loads a dictionary of tool changer settings as a SOAP file. The keys and values are
 * stored in two parallel arrays, because the dictionary field itself is not serialized. After
 * loading, FinishSetup pairs the arrays back into the dictionary that ToolChanger exposes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace SettingsData.Toolpathing.Legacy
{
	[Serializable]
	public class ToolChangerSaveFormat_1_4_0
	{
		private string[] names;
		private ToolChangerType[] toolChangerValues;
		[NonSerialized]
		private IDictionary<string, ToolChangerType> toolChanger;

		/// <summary>
		/// Keeps only entries whose ToolDefaults is non-null; names[i] pairs with
		/// toolChangerValues[i].
		/// </summary>
		public ToolChangerSaveFormat_1_4_0(IDictionary<string, ToolChangerType> changer)
		{
			List<string> n = new List<string>();
			List<ToolChangerType> tc = new List<ToolChangerType>();
			foreach (var item in changer)
			{
				if (item.Value.ToolDefaults != null)
				{
					n.Add(item.Key);
					tc.Add(item.Value);
				}
			}
			names = n.ToArray();
			toolChangerValues = tc.ToArray();
		}

		public IDictionary<string, ToolChangerType> ToolChanger
		{
			// Filled only by FinishSetup, so it is null on an instance built by the constructor
			// rather than read from a file.
			get { return toolChanger; }
		}

		[OnDeserialized]
		private void FinishSetup(StreamingContext context)
		{
			toolChanger = new Dictionary<string, ToolChangerType>();
			// A null array counts as length zero and differing lengths throw; duplicate names
			// would throw from Dictionary.Add.
			if ((names == null ? 0 : names.Length) != (toolChangerValues == null ? 0 : toolChangerValues.Length))
			{
				throw new SerializationException(Resources.ResourceMessages.SaveFormat_140_SerializationException);
			}
			if (names != null)
			{
				for (int i = 0; i < names.Length; i++)
				{
					toolChanger.Add(names[i], toolChangerValues[i]);
				}
			}
		}

		public static void Serialize(IDictionary<string, ToolChangerType> toolChanger, string path)
		{
			Serialize(new ToolChangerSaveFormat_1_4_0(toolChanger), path);
		}

		public static void Serialize(ToolChangerSaveFormat_1_4_0 data, string path)
		{
			// FileMode.Create overwrites any existing file at the path.
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Binder = new GenericArtSerializationBinder();
				formatter.Serialize(fs, data);
			}
		}

		public static ToolChangerSaveFormat_1_4_0 DeSerialize(string path)
		{
			// Throws if the file does not exist; a root object of any other type raises
			// SerializationException.
			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				SoapFormatter formatter = new SoapFormatter();
				formatter.Binder = new GenericArtSerializationBinder();
				object o = formatter.Deserialize(fs);
				ToolChangerSaveFormat_1_4_0 data = o as ToolChangerSaveFormat_1_4_0;
				if (data == null)
				{
					throw new SerializationException(Resources.ResourceMessages.SaveFormat_140_DeserializationException);
				}
				return data;
			}
		}
	}
}

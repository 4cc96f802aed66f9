using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

using SettingsData.Toolpathing.Legacy;

namespace SettingsData.Toolpathing.SaveFileTypes
{
	/// <summary>
	/// Represents one method of saving control assignments for
	/// some piece of software in a portable manner.
	///
	/// These save file types are defined to support the save the
	/// object data across multiple revisions and in any number of
	/// ways identified so far.  Each revision of this class also
	/// has the new requirement allowing upsizing the old structure
	/// to the new structure.  This allows automatic upgrades of
	/// old functionality without loss of user customizations.
	/// </summary>
	[Serializable]
	public class ToolChangerSaveFormat_1_4_1
	{
		/// <summary>
		/// Parallel arrays keyed by tool position, where the 1.4.0 format used string names.
		/// positions[i] pairs with toolChangerValues[i].
		/// </summary>
		int[] positions;
		ToolChangerType[] toolChangerValues;

		[NonSerialized]
		IDictionary<int, ToolChangerType> changer;

		/// <summary>
		/// Gets the default tool changer.
		/// </summary>
		/// <value>The default tool changer.</value>
		public IDictionary<int, ToolChangerType> ToolChanger
		{
			get { return changer; }
		}

		/// <summary>
		/// Rebuilds the tool changer lookup from the serialized arrays.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			changer = new Dictionary<int, ToolChangerType>();

			// The same rule as 1.4.0: a null array counts as length 0, and unequal counts are
			// rejected.
			if ((positions?.Length ?? 0) != (toolChangerValues?.Length ?? 0))
				throw new SerializationException("Invalid ToolChanger File");

			// A duplicate position makes Dictionary.Add throw.
			if (positions != null)
				for (int i = 0; i < positions.Length; i++)
					changer.Add(positions[i], toolChangerValues[i]);
		}

		ToolChangerSaveFormat_1_4_1() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolChangerSaveFormat_1_4_1"/> class.
		/// </summary>
		public ToolChangerSaveFormat_1_4_1(IDictionary<int, ToolChangerType> changer)
		{
			List<int> names = new List<int>();
			List<ToolChangerType> values = new List<ToolChangerType>();
			// Entries whose ToolDefaults is null are dropped before saving.
			foreach (var entry in changer)
				if (entry.Value.ToolDefaults != null)
				{
					names.Add(entry.Key);
					values.Add(entry.Value);
				}

			this.positions = names.ToArray();
			this.toolChangerValues = values.ToArray();
		}

		/// <summary>
		/// Constructor used to auto-generate a new 1.4.1 data set against a 1.4.0
		/// data set for format peeps to do whatever they need before the data is
		/// returned in it's new format to support the now complete toolpathing
		/// system.
		/// </summary>
		/// <param name="data_1_4_0">The data_1_4_0.</param>
		ToolChangerSaveFormat_1_4_1(ToolChangerSaveFormat_1_4_0 data_1_4_0)
		{
			// Needs data_1_4_0.ToolChanger to be non-null, which holds only for deserialized
			// instances. Every entry is copied, with no ToolDefaults filter.
			this.positions = new int[data_1_4_0.ToolChanger.Count];
			this.toolChangerValues = new ToolChangerType[this.positions.Length];
			int i = 0;
			foreach (var changer in data_1_4_0.ToolChanger)
			{
				// Old names must be integer text: "3" becomes position 3, while "A" throws
				// FormatException and a value beyond int range throws OverflowException.
				this.positions[i] = int.Parse(changer.Key);
				this.toolChangerValues[i] = changer.Value;
				i++;
			}

			// No formatter runs for this object, so the lookup is built by hand. Keys "3" and "03"
			// both parse to 3 and make Add throw.
			this.OnDeserialized(new StreamingContext(StreamingContextStates.Other));
		}

		/// <summary>
		/// Serializes the specified tool changer.
		/// </summary>
		/// <param name="toolChanger">The tool changer.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(IDictionary<int, ToolChangerType> toolChanger, string path)
		{
			Serialize(new ToolChangerSaveFormat_1_4_1(toolChanger), path);
		}

		/// <summary>
		/// Serializes the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(ToolChangerSaveFormat_1_4_1 data, string path)
		{
			// FileMode.Create overwrites any existing file at path.
			using (FileStream fo = new FileStream(path, FileMode.Create))
			{
				SoapFormatter sf = new SoapFormatter();
				sf.Binder = new GenericArtSerializationBinder();
				sf.Serialize(fo, data);
			}
		}

		/// <summary>
		/// Deserializes the data in the specified file, upgrading 1.4.0 data.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static ToolChangerSaveFormat_1_4_1 DeSerialize(string path)
		{
			using (FileStream fi = new FileStream(path, FileMode.Open))
			{
				SoapFormatter sf = new SoapFormatter();
				sf.Binder = new GenericArtSerializationBinder();
				var data = sf.Deserialize(fi);
				var formatter = data as ToolChangerSaveFormat_1_4_1;
				
				// A 1.4.0 root is upgraded in memory. The file itself is left in the old format.
				if (formatter == null)
				{
					var formatter_1_4_0 = data as ToolChangerSaveFormat_1_4_0;
					
					if (formatter_1_4_0 == null)
						throw new SerializationException("Invalid data in file.");
						
					formatter = new ToolChangerSaveFormat_1_4_1(formatter_1_4_0);
				}
				
				return formatter;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace SettingsData.Toolpathing.Legacy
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
	public class ToolChangerSaveFormat_1_4_0
	{
		/// <summary>
		/// Parallel arrays: names[i] pairs with toolChangerValues[i]. Only these arrays are written
		/// to the file.
		/// </summary>
		string[] names;
		ToolChangerType[] toolChangerValues;

		/// <summary>
		/// Not stored. It is rebuilt from the arrays in OnDeserialized.
		/// </summary>
		[NonSerialized]
		IDictionary<string, ToolChangerType> changer;

		/// <summary>
		/// Gets the default tool changer.
		/// </summary>
		/// <value>The default tool changer.</value>
		public IDictionary<string, ToolChangerType> ToolChanger
		{
			// Only OnDeserialized assigns this, so it is null on instances built by the public
			// constructor.
			get { return changer; }
		}

		/// <summary>
		/// Rebuilds the tool changer lookup from the serialized arrays.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			changer = new Dictionary<string, ToolChangerType>();

			// A null array counts as length 0, so a null array paired with an empty one is
			// accepted, while unequal counts are rejected.
			if ((names?.Length ?? 0) != (toolChangerValues?.Length ?? 0))
				throw new SerializationException("Invalid ToolChanger File");

			// A duplicate name makes Dictionary.Add throw, which fails the whole load.
			if (names != null)
				for (int i = 0; i < names.Length; i++)
					changer.Add(names[i], toolChangerValues[i]);
		}

		ToolChangerSaveFormat_1_4_0() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolChangerSaveFormat_1_4_0"/> class.
		/// </summary>
		public ToolChangerSaveFormat_1_4_0(IDictionary<string, ToolChangerType> changer)
		{
			List<string> names = new List<string>();
			List<ToolChangerType> values = new List<ToolChangerType>();
			// Entries whose ToolDefaults is null are dropped and do not survive a save.
			foreach (var entry in changer)
				if (entry.Value.ToolDefaults != null)
				{
					names.Add(entry.Key);
					values.Add(entry.Value);
				}

			this.names = names.ToArray();
			this.toolChangerValues = values.ToArray();
		}

		/// <summary>
		/// Serializes the specified tool changer.
		/// </summary>
		/// <param name="toolChanger">The tool changer.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(IDictionary<string, ToolChangerType> toolChanger, string path)
		{
			Serialize(new ToolChangerSaveFormat_1_4_0(toolChanger), path);
		}

		/// <summary>
		/// Serializes the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(ToolChangerSaveFormat_1_4_0 data, string path)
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
		/// Deserializes the data in the specified file.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static ToolChangerSaveFormat_1_4_0 DeSerialize(string path)
		{
			using (FileStream fi = new FileStream(path, FileMode.Open))
			{
				SoapFormatter sf = new SoapFormatter();
				sf.Binder = new GenericArtSerializationBinder();
				var data = sf.Deserialize(fi);
				var formatter = data as ToolChangerSaveFormat_1_4_0;
				// Any other root type is rejected here, with no upgrade attempted.
				if (formatter == null)
					throw new SerializationException("Invalid data in file.");
					
				return formatter;
			}
		}
	}
}

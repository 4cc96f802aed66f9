using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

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
	public class ToolDefaultsSaveFormat_1_4_0
	{
		#region Members

		/// <summary>
		/// Parallel arrays: names[i] pairs with toolDefaultsValues[i].
		/// </summary>
		string[] names;
		ToolDefaults[] toolDefaultsValues;

		/// <summary>
		/// Not stored. It is rebuilt from the arrays in OnDeserialized.
		/// </summary>
		[NonSerialized]
		IDictionary<string, ToolDefaults> defaultsSet;

		/// <summary>
		/// Gets the defaults.
		/// </summary>
		public IDictionary<string, ToolDefaults> Defaults
		{
			// Null unless this instance came from deserialization.
			get { return defaultsSet; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Rebuilds the defaults lookup from the serialized arrays.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			defaultsSet = new Dictionary<string, ToolDefaults>();

			// This check is stricter than the tool changer formats. One null array with one empty
			// array is rejected, while both null gives an empty dictionary.
			if ((names == null) != (toolDefaultsValues == null) ||
				(names != null && names.Length != toolDefaultsValues.Length))
				throw new SerializationException("Invalid ToolDefaults File");

			// A duplicate name makes Dictionary.Add throw.
			if (names != null)
				for (int i = 0; i < names.Length; i++)
					defaultsSet.Add(names[i], toolDefaultsValues[i]);
		}

		ToolDefaultsSaveFormat_1_4_0() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolDefaultsSaveFormat_1_4_0"/> class.
		/// </summary>
		public ToolDefaultsSaveFormat_1_4_0(IDictionary<string, ToolDefaults> defaults)
		{
			// Unlike the tool changer formats, every entry is kept, including null values.
			this.names = new string[defaults.Count];
			this.toolDefaultsValues = new ToolDefaults[defaults.Count];
			int i = 0;
			foreach (var item in defaults)
			{
				this.names[i] = item.Key;
				this.toolDefaultsValues[i] = item.Value;
				i++;
			}
		}

		/// <summary>
		/// Serializes the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(IDictionary<string, ToolDefaults> data, string path)
		{
			Serialize(new ToolDefaultsSaveFormat_1_4_0(data), path);
		}

		/// <summary>
		/// Serializes the specified data.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="path">The path.</param>
		public static void Serialize(ToolDefaultsSaveFormat_1_4_0 data, string path)
		{
			// FileMode.Create overwrites any existing file at path.
			using (FileStream fo = new FileStream(path, FileMode.Create))
			{
				var sf = new SoapFormatter();
				sf.Binder = new GenericArtSerializationBinder();
				sf.Serialize(fo, data);
			}
		}

		/// <summary>
		/// Deserializes the data in the specified file.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <returns></returns>
		public static ToolDefaultsSaveFormat_1_4_0 DeSerialize(string path)
		{
			using (var fi = new FileStream(path, FileMode.Open))
			{
				var sf = new SoapFormatter();
				sf.Binder = new GenericArtSerializationBinder();
				var data = sf.Deserialize(fi);
				var formatter = data as ToolDefaultsSaveFormat_1_4_0;
				// There is no older defaults format to upgrade from, so any other root type is
				// rejected.
				if (formatter == null)
					throw new SerializationException("Invalid data in file.");
					
				return formatter;
			}
		}

		#endregion
	}
}

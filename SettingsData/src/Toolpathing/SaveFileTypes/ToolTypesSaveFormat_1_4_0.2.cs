using System;
using System.Collections;
using System.Collections.Generic;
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
	public class ToolTypesSaveFormat_1_4_0 : IToolTypesSaveFormat
	{
		#region Members

		/// <summary>
		/// Maps each type name to an ArrayList of ToolParameter. Non-generic collections are what
		/// end up in the saved graph.
		/// </summary>
		Hashtable table;

		/// <summary>
		/// Encodes the specified data table.
		/// </summary>
		/// <param name="dataTable">The data table.</param>
		public void Encode( IDictionary<string, IList<ToolParameter>> dataTable)
		{
			// Encoding replaces any earlier table rather than merging into it.
			table = new Hashtable();

			foreach( KeyValuePair<string, IList<ToolParameter>> entry in dataTable )
			{
				// The list is copied, so later changes to the caller's lists do not reach the
				// encoded table. The ToolParameter objects themselves are shared.
				ArrayList list = new ArrayList();

				foreach( ToolParameter item in entry.Value )
				{
					list.Add(item);
				}

				table.Add(entry.Key, list);
			}
		}

		/// <summary>
		/// Decodes the specified data table.
		/// </summary>
		/// <param name="dataTable">The data table.</param>
		public void Decode( IDictionary<string, IList<ToolParameter>> dataTable )
		{
			// Adds into the caller's dictionary without clearing it, so a name already present
			// makes Add throw.
			foreach( DictionaryEntry entry in table )
			{
				List<ToolParameter> list = new List<ToolParameter>();

				// A value that is not an ArrayList throws InvalidCastException.
				foreach( ToolParameter item in (ArrayList)entry.Value )
				{
					list.Add(item);
				}

				dataTable.Add((string)entry.Key, list);
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolTypesSaveFormat_1_4_0"/> class.
		/// </summary>
		/// <param name="dataTable">The data table.</param>
		public ToolTypesSaveFormat_1_4_0( IDictionary<string, IList<ToolParameter>> dataTable )
		{
			Encode(dataTable);
		}
	}
}
